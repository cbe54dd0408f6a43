/*
 * Runs the demo headlessly for tests: NewApplication replaces the global application and input
 * state and captures window output, Run performs one frame, and Get and Set reach non-public
 * fields through reflection.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Uno;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;
using Uno.Scenes;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Indigo.Tests
{
	/** Runs frames the way the start does, on a fresh headless application. */
	static class Frames
	{
		/// <summary>
		/// Type initializers run only once per process, whereas the application is recreated for
		/// every test.
		/// </summary>
		static bool _typesInitialized;

		public static StringWriter NewApplication()
		{
			if (!_typesInitialized)
			{
				Uno.Drawing.ImageRectangle._TypeInit();
				Uno.Drawing.Scale9Rectangle._TypeInit();
				Uno.Drawing.RoundedRectangle._TypeInit();
				Untitled.Scene1._TypeInit();
				_typesInitialized = true;
			}
			Application.Current = new Application();
			Input.Root = null;
			Input.FocusedObject = null;
			var output = new StringWriter();
			Application.Current.Window.Output = output;
			return output;
		}

		public static void Run(INode root)
		{
			var app = Application.Current;
			app.BeginFrame();
			root.Update();
			root.Draw();
			// One frame in fixed order: begin, update, draw, present.
			app.Window.Present();
		}

		public static int[] Programs() { return DrawLog.Frame.Select(d => d.Program).ToArray(); }

		static FieldInfo Field(object o, string name)
		{
			// Walks up the base types because GetField does not return private fields declared on
			// a base class.
			for (var t = o.GetType(); t != null; t = t.BaseType)
			{
				var f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
				if (f != null) return f;
			}
			// An unknown field name fails the test at once instead of reading a default value.
			throw new System.MissingFieldException(name);
		}

		public static T Get<T>(object o, string field) { return (T)Field(o, field).GetValue(o); }
		public static void Set(object o, string field, object value) { Field(o, field).SetValue(o, value); }
	}
}
