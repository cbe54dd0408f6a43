/*
 * Draws a texture as a screen-space quad with a chosen blend mode and opacity, including an
 * element's cached color buffer. A single lazily created instance owns one quad buffer and one GL
 * draw call. Composit takes blend factors from BlendModeHelpers, binds the program, passes size,
 * resolution, opacity and position, and draws six vertices.
 */
using Uno.Graphics;
using System;
using Uno.Drawing;
using Uno.Runtime.Implementation;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;
using Uno.Scenes;
using Uno.UI;

namespace Uno.UI
{
	class Compositor
	{
		VertexBuffer Coord;
		Float2[] Vertices;

		public Compositor()
		{
			init_DrawCalls();
		}
		static Compositor _instance;
		public static Compositor Instance
		{
			// The instance is created on first access and reused afterwards.
			get { return _instance ?? (_instance = new Compositor()); }
		}
		internal void Composit(Element v, Float2 position)
		{
			// Uses the element's cached color buffer at its actual size, with normal blending and
			// full opacity. The cache object must exist, or the dereference throws.
			Composit(v._visualCache.Object.ColorBuffer, position, v.ActualSize, BlendMode.Normal, 1);
		}
		internal void Composit(Texture2D tex, Float2 position, Float2 size, BlendMode blendMode, float opacity)
		{
			_draw_1.BlendEnabled = true;
			_draw_1.BlendSrcRgb = BlendModeHelpers.GetSrcRgb(blendMode);
			_draw_1.BlendSrcAlpha = BlendModeHelpers.GetSrcAlpha(blendMode);
			_draw_1.BlendDstRgb = BlendModeHelpers.GetDstRgb(blendMode);
			_draw_1.BlendDstAlpha = BlendModeHelpers.GetDstAlpha(blendMode);
			_draw_1.DepthTestEnabled = false;
			_draw_1.LineWidth = 1;
			_draw_1.CullFace = PolygonFace.None;

			_draw_1.Use();

			_draw_1.Attrib(0, VertexAttributeType.Float2, Coord, 8, 0);
			_draw_1.Uniform(1, size.X);
			_draw_1.Uniform(2, Context.VirtualResolution.X);
			_draw_1.Uniform(3, size.Y);
			_draw_1.Uniform(4, Context.VirtualResolution.Y);
			_draw_1.Uniform(5, opacity);
			// Position is rounded up per component (2.1 becomes 3), unlike the round-to-nearest
			// used by ImageRectangle.
			_draw_1.Uniform(6, Math.Ceil(position));

			// Nearest filtering with clamping samples the texture without mixing neighbouring
			// texels.
			_draw_1.Sampler(7, tex, SamplerState.NearestClamp);

			_draw_1.DrawArrays(Vertices.Length);
		}

		void init_DrawCalls()
		{
			var vertices = new Float2[]
			{
				new Float2(0, 0),
				new Float2(0, 1),
				new Float2(1, 1),
				new Float2(0, 0),
				new Float2(1, 1),
				new Float2(1, 0)
			};
			Coord = new VertexBuffer(BufferConverters.ToBuffer(vertices), BufferUsage.Immutable);
			Vertices = vertices;
			_draw_1 = new GLDrawCall((GLProgram)BundleRegistry.Get(54));
		}

		GLDrawCall _draw_1;
	}
}
