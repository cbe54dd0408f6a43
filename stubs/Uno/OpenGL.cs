// Stand-in for the Uno runtime's OpenGL back end and content bundle (Uno.Runtime.Implementation.*), which can't be had.
// A draw call keeps the state and inputs set on it; each Draw or DrawArrays adds one record to the frame's draw log.
// The bundle hands out blank placeholders for the designer's missing art (shared/DESIGN.md).
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Uno.Graphics;

namespace Uno.Runtime.Implementation.ShaderBackends.OpenGL
{
	public class GLProgram
	{
		public readonly int BundleIndex;
		public GLProgram(int bundleIndex) { BundleIndex = bundleIndex; }
	}

	public struct DrawRecord
	{
		public int Program;
		public int Count;
		public Framebuffer RenderTarget;
		public Scenes.Pass Pass;
		public bool WritesColor;
	}

	public static class DrawLog
	{
		public static readonly List<DrawRecord> Frame = new List<DrawRecord>();
	}

	public class GLDrawCall
	{
		public readonly GLProgram Program;
		public readonly Dictionary<int, object> Inputs = new Dictionary<int, object>();

		public bool BlendEnabled { get; set; }
		public BlendOperand BlendSrcRgb { get; set; }
		public BlendOperand BlendSrcAlpha { get; set; }
		public BlendOperand BlendDstRgb { get; set; }
		public BlendOperand BlendDstAlpha { get; set; }
		public bool DepthTestEnabled { get; set; }
		public bool WriteDepth { get; set; }
		public bool WriteRed { get; set; }
		public bool WriteGreen { get; set; }
		public bool WriteBlue { get; set; }
		public bool WriteAlpha { get; set; }
		public float LineWidth { get; set; }
		public PolygonFace CullFace { get; set; }

		public GLDrawCall(GLProgram program)
		{
			Program = program;
			DepthTestEnabled = WriteDepth = WriteRed = WriteGreen = WriteBlue = WriteAlpha = true;
			CullFace = PolygonFace.Back;
			BlendSrcRgb = BlendSrcAlpha = BlendOperand.One;
		}

		/// <summary>
		/// Binds nothing and returns itself; in the runtime, Use makes the program current for the
		/// inputs that follow.
		/// </summary>
		public GLDrawCall Use() { return this; }
		public GLDrawCall Const<T>(int index, T value) { Inputs[index] = value; return this; }
		public GLDrawCall Uniform<T>(int index, T value) { Inputs[index] = value; return this; }
		public GLDrawCall Sampler(int index, Texture2D texture) { return Sampler(index, texture, SamplerState.LinearWrap); }
		/// <summary>
		/// The sampler state is ignored here, and only the texture is kept.
		/// </summary>
		public GLDrawCall Sampler(int index, Texture2D texture, SamplerState state) { Inputs[index] = texture; return this; }

		/// <summary>
		/// Keeps only the buffer. The type, stride and offset, which the runtime hands to its
		/// vertex attribute setup, are dropped.
		/// </summary>
		public GLDrawCall Attrib(int index, VertexAttributeType type, VertexBuffer buffer, int stride, int offset)
		{
			Inputs[index] = buffer;
			return this;
		}

		public void Draw(int indexCount, IndexType type, IndexBuffer indices) { Record(indexCount); }
		public void DrawArrays(int vertexCount) { Record(vertexCount); }

		void Record(int count)
		{
			DrawLog.Frame.Add(new DrawRecord { Program = Program.BundleIndex, Count = count, RenderTarget = Scenes.Context.RenderTarget, Pass = Scenes.Context.Pass, WritesColor = WriteRed || WriteGreen || WriteBlue || WriteAlpha });
		}
	}
}

namespace Uno.Runtime.Implementation.Internal
{
	using Uno.Content.Fonts;
	using Uno.Content.Models;
	using Uno.Runtime.Implementation.ShaderBackends.OpenGL;

	public static class BufferConverters
	{
		public static byte[] ToBuffer(ushort[] data) { return MemoryMarshal.AsBytes(new System.ReadOnlySpan<ushort>(data)).ToArray(); }
		public static byte[] ToBuffer(Float2[] data) { return MemoryMarshal.AsBytes(new System.ReadOnlySpan<Float2>(data)).ToArray(); }
		public static byte[] ToBuffer(Float3[] data) { return MemoryMarshal.AsBytes(new System.ReadOnlySpan<Float3>(data)).ToArray(); }
	}

	public static class BundleRegistry
	{
		static readonly Dictionary<int, object> _entries = new Dictionary<int, object>();

		/** 0 and 1 font faces, 2 to 5 and 11 blank textures, 7 and 8 empty models, 9 a silent music file, else a GLProgram. */
		public static object Get(int index)
		{
			object entry;
			if (_entries.TryGetValue(index, out entry)) return entry;
			switch (index)
			{
				case 0: case 1: entry = new FontFace(); break;
				case 2: case 3: case 4: case 5: case 11: entry = new Texture2D(new Int2(64, 64)); break;
				case 7: case 8: entry = new Model(); break;
				case 9: entry = new BundleFile("music"); break;
				default: entry = new GLProgram(index); break;
			}
			_entries[index] = entry;
			return entry;
		}
	}
}

namespace Uno
{
	public class BundleFile
	{
		public readonly string Name;
		public BundleFile(string name) { Name = name; }
	}
}
