/*
 * Runs one blur pass of bundle program 97 over a unit quad built once. The blur direction is
 * turned into a texel step for the source texture. The source is sampled linearly and the
 * normal-depth texture nearest, so the packed values stay unmixed.
 */
using Uno;
using Uno.Graphics;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;

namespace Lorsara.WowFactory
{
	/** Blurs a texture along Direction, weighting each tap down where the G-buffer's normal or depth differs. */
	class BilateralBlur
	{
		public float NormalEffect { get; set; }
		public float DepthEffect { get; set; }
		public Float2 Direction { get; set; }

		IndexBuffer _indices;
		VertexBuffer _vertices;
		GLDrawCall _draw;

		public BilateralBlur()
		{
			init_DrawCalls();
		}

		void init_DrawCalls()
		{
			_indices = new IndexBuffer(BufferConverters.ToBuffer(new ushort[] { 0, 1, 2, 2, 3, 0 }), BufferUsage.Immutable);
			_vertices = new VertexBuffer(BufferConverters.ToBuffer(new Float2[] { new Float2(0.0f, 0.0f), new Float2(1.0f, 0.0f), new Float2(1.0f, 1.0f), new Float2(0.0f, 1.0f) }), BufferUsage.Immutable);
			_draw = new GLDrawCall((GLProgram)BundleRegistry.Get(97));
		}

		public void Draw(GBuffer gBuffer, Texture2D source)
		{
			_draw.DepthTestEnabled = false;
			_draw.WriteDepth = false;
			_draw.LineWidth = 1.0f;
			_draw.Use();
			_draw.Attrib(0, VertexAttributeType.Float2, _vertices, 8, 0);
			// Divides by the source size to get a step in texture coordinates: Direction (2,0) on
			// a 512-wide source gives (2/512, 0), which is two texels sideways.
			_draw.Uniform(1, new Float2(Direction.X / source.Size.X, Direction.Y / source.Size.Y));
			_draw.Uniform(2, NormalEffect);
			_draw.Uniform(3, DepthEffect);
			_draw.Sampler(4, source, SamplerState.LinearClamp);
			_draw.Sampler(5, gBuffer.NormalDepth.Texture, SamplerState.NearestClamp);
			_draw.Draw(6, IndexType.UShort, _indices);
		}
	}
}
