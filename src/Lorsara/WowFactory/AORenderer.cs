/*
 * Draws the occlusion-darkened ambient term with one indexed draw of bundle program 96 over a unit
 * quad that the constructor builds once. Each Draw sets every input again: the settings below, the
 * G-buffer's near and far, the current camera's view-projection, and the normal-depth texture.
 */
using Uno;
using Uno.Graphics;
using Uno.Scenes;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;

namespace Lorsara.WowFactory
{
	/** Draws the ambient term, darkened by screen-space ambient occlusion from the G-buffer's normals and depths. */
	class AORenderer
	{
		public Float3 Color { get; set; }
		public float Multiplier { get; set; }
		public float Exponent { get; set; }
		public float Radius { get; set; }
		public float Bias { get; set; }
		public float Eps { get; set; }
		public float MaxScreenRadius { get; set; }

		IndexBuffer _indices;
		VertexBuffer _vertices;
		GLDrawCall _draw;

		public AORenderer()
		{
			init_DrawCalls();
		}

		void init_DrawCalls()
		{
			// Six indices make two triangles, 0-1-2 and 2-3-0, over corners (0,0) to (1,1); the
			// Attrib stride of 8 bytes is one Float2 per vertex.
			_indices = new IndexBuffer(BufferConverters.ToBuffer(new ushort[] { 0, 1, 2, 2, 3, 0 }), BufferUsage.Immutable);
			_vertices = new VertexBuffer(BufferConverters.ToBuffer(new Float2[] { new Float2(0.0f, 0.0f), new Float2(1.0f, 0.0f), new Float2(1.0f, 1.0f), new Float2(0.0f, 1.0f) }), BufferUsage.Immutable);
			_draw = new GLDrawCall((GLProgram)BundleRegistry.Get(96));
		}

		public void Draw(GBuffer gBuffer)
		{
			_draw.DepthTestEnabled = false;
			_draw.WriteDepth = false;
			_draw.LineWidth = 1.0f;
			_draw.Use();
			_draw.Attrib(0, VertexAttributeType.Float2, _vertices, 8, 0);
			_draw.Uniform(1, Color);
			_draw.Uniform(2, Multiplier);
			_draw.Uniform(3, Exponent);
			_draw.Uniform(4, Radius);
			_draw.Uniform(5, Bias);
			_draw.Uniform(6, Eps);
			_draw.Uniform(7, MaxScreenRadius);
			_draw.Uniform(8, gBuffer.NormalDepth.Near);
			_draw.Uniform(9, gBuffer.NormalDepth.Far);
			_draw.Uniform(10, Context.Camera.Frustum.ViewProjection);
			// Nearest sampling, so each texel's packed normal and depth are read as stored, not
			// blended with neighbours.
			_draw.Sampler(11, gBuffer.NormalDepth.Texture, SamplerState.NearestClamp);
			_draw.Draw(6, IndexType.UShort, _indices);
		}
	}
}
