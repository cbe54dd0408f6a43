/*
 * Draws the final quad with bundle program 98. Two flags choose the shader's behaviour:
 * ColorRampEnabled and the per-call depthOfField. The draw also gets the focus settings, the
 * G-buffer's near and far, the lit result sampled linearly, and the normal-depth texture sampled
 * nearest.
 */
using Uno;
using Uno.Graphics;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;

namespace Lorsara.WowFactory
{
	/** Blits the lit result; with depth of field it writes each pixel's blur amount, from its distance to FocusDepth, into alpha. */
	class ResultBlitter
	{
		readonly GBuffer _gBuffer;

		public bool ColorRampEnabled { get; set; }
		public float FocusRange { get; set; }
		public float FocusDepth { get; set; }

		IndexBuffer _indices;
		VertexBuffer _vertices;
		GLDrawCall _draw;

		public ResultBlitter(GBuffer gBuffer)
		{
			_gBuffer = gBuffer;
			init_DrawCalls();
		}

		void init_DrawCalls()
		{
			_indices = new IndexBuffer(BufferConverters.ToBuffer(new ushort[] { 0, 1, 2, 2, 3, 0 }), BufferUsage.Immutable);
			_vertices = new VertexBuffer(BufferConverters.ToBuffer(new Float2[] { new Float2(0.0f, 0.0f), new Float2(1.0f, 0.0f), new Float2(1.0f, 1.0f), new Float2(0.0f, 1.0f) }), BufferUsage.Immutable);
			_draw = new GLDrawCall((GLProgram)BundleRegistry.Get(98));
		}

		public void Draw(Texture2D result, bool depthOfField)
		{
			_draw.DepthTestEnabled = false;
			_draw.WriteDepth = false;
			_draw.LineWidth = 1.0f;
			// Both flags are written on every Draw, so a false value from this call replaces a
			// true one left from the call before.
			_draw.Const(0, ColorRampEnabled);
			_draw.Const(1, depthOfField);
			_draw.Use();
			_draw.Attrib(2, VertexAttributeType.Float2, _vertices, 8, 0);
			_draw.Uniform(3, FocusRange);
			_draw.Uniform(4, FocusDepth);
			_draw.Uniform(5, _gBuffer.NormalDepth.Near);
			_draw.Uniform(6, _gBuffer.NormalDepth.Far);
			_draw.Sampler(7, result, SamplerState.LinearClamp);
			_draw.Sampler(8, _gBuffer.NormalDepth.Texture, SamplerState.NearestClamp);
			_draw.Draw(6, IndexType.UShort, _indices);
		}
	}
}
