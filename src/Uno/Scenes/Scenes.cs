/*
 * Declares the scene contracts: a flush hook, a light visitor with one overload per light type,
 * handler delegates that pair a sender with typed event arguments, and a node interface. The node
 * interface covers coordinate conversion, update, fixed update, draw and initialize calls, hit
 * testing, predicate-driven traversal, and notifications on being added to or removed from a
 * parent.
 */
using System;
using Uno;

namespace Uno.Scenes
{

	public interface IFlush
	{
		void Flush ();
	}

	public delegate void HitTestCallback (HitTestResult result);

	public delegate void KeyDownHandler (object sender, KeyDownArgs args);
	public delegate void KeyUpHandler (object sender, KeyUpArgs args);
	public delegate void PointerDownHandler (object sender, PointerDownArgs args);
	public delegate void PointerMoveHandler (object sender, PointerMoveArgs args);
	public delegate void PointerUpHandler (object sender, PointerUpArgs args);
	public delegate void SceneEventHandler (object sender, SceneEventArgs args);
	public delegate void TextInputHandler (object sender, TextInputArgs args);

	/// <summary>
	/// Overloads are chosen at compile time by the argument's static type, so a PointLight held in
	/// a Light variable reaches Visit(Light) unless the caller dispatches on the runtime type.
	/// </summary>
	public interface ILightVisitor
	{
		void Visit (Light light);
		void Visit (PointLight light);
		void Visit (DirectionalLight light);
		void Visit (SpotLight light);
		void Visit (EnvironmentLight light);
	}

	public interface INode
	{
		Float2 ToAbsolute (Float2 pointCoord);
		Float2 FromAbsolute (Float2 pointCoord);

		void Update ();
		void FixedUpdate ();
		void Draw ();
		void Initialize ();

		void HitTest (HitTestArgs args);

		bool Traverse (Predicate<INode> visit);

		void OnAdded (INode parent);
		void OnRemoved (INode parent);
		void RaiseEvent (SceneEventArgs args);
	}

}
