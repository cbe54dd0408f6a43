/*
 * Draws rounded rectangles through one shared instance that _TypeInit must create first, because
 * both static Draw methods dereference it. Position and size are rounded to whole pixels before
 * the instance draws them. The instance chooses one of three bundle programs by brush type; a
 * SolidColorBrush is drawn as its plain color.
 */
using Uno;
using Uno.Graphics;
using Uno.Scenes;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;

namespace Uno.Drawing
{
	public static class RoundedRectangle
	{
		class RoundedRectangleImpl
		{
			VertexBuffer _coord;
			Float2[] Vertices;

			GLDrawCall _draw_1;
			GLDrawCall _draw_2;
			GLDrawCall _draw_3;

			public RoundedRectangleImpl()
			{
				init_DrawCalls();
			}

			/// <summary>
			/// Caps the radius at half the shorter side. For a 40x20 rectangle with radius 15, this
			/// gives min(15, 10) = 10.
			/// </summary>
			GLDrawCall Begin(GLDrawCall draw, Float2 position, Float2 size, float cornerRadius)
			{
				draw.BlendEnabled = true;
				draw.BlendSrcRgb = BlendOperand.SrcAlpha;
				draw.BlendDstRgb = BlendOperand.OneMinusSrcAlpha;
				draw.BlendDstAlpha = BlendOperand.OneMinusSrcAlpha;
				draw.DepthTestEnabled = false;
				draw.LineWidth = 1;
				draw.CullFace = PolygonFace.None;

				return draw.Use()
					.Attrib(1, VertexAttributeType.Float2, _coord, 8, 0)
					.Uniform(2, size)
					.Uniform(3, position)
					.Uniform(4, Context.VirtualResolution)
					.Uniform(5, Math.Min(cornerRadius, Math.Min(size.X, size.Y) / 2));
			}

			public void Draw(Float2 position, Float2 size, Brush brush, float cornerRadius)
			{
				// A brush of any other type, including the bare Brush, draws nothing.
				if (brush is Untitled.GreetBrush)
				{
					var greetBrush = (Untitled.GreetBrush)brush;
					Begin(_draw_1, position, size, cornerRadius)
						.Uniform(6, greetBrush.StartColor)
						.Uniform(7, greetBrush.EndColor)
						.Uniform(8, greetBrush.Alpha)
						.DrawArrays(Vertices.Length);
				}
				else if (brush is UI.Brush)
				{
					var uiBrush = (UI.Brush)brush;
					// The textured flag is set before Begin calls Use, and it is set again on each
					// draw. A null TargetTexture turns it off.
					_draw_2.Const(0, uiBrush.TargetTexture != null);
					Begin(_draw_2, position, size, cornerRadius)
						.Uniform(6, uiBrush.TargetElement.Color)
						.Sampler(7, uiBrush.TargetTexture)
						.DrawArrays(Vertices.Length);
				}
				else if (brush is SolidColorBrush)
					Draw(position, size, ((SolidColorBrush)brush).Color, cornerRadius);
			}

			public void Draw(Float2 position, Float2 size, Float4 color, float cornerRadius)
			{
				Begin(_draw_3, position, size, cornerRadius)
					.Uniform(6, color)
					.DrawArrays(Vertices.Length);
			}

			void init_DrawCalls()
			{
				// Six vertices, two triangles covering the unit square. Vertices is kept only so
				// each DrawArrays call passes 6.
				var vertices = new Float2[]
				{
					new Float2(0, 0),
					new Float2(0, 1),
					new Float2(1, 1),
					new Float2(0, 0),
					new Float2(1, 1),
					new Float2(1, 0)
				};
				_coord = new VertexBuffer(BufferConverters.ToBuffer(vertices), BufferUsage.Immutable);
				Vertices = vertices;
				_draw_1 = new GLDrawCall((GLProgram)BundleRegistry.Get(56));
				_draw_2 = new GLDrawCall((GLProgram)BundleRegistry.Get(57));
				_draw_3 = new GLDrawCall((GLProgram)BundleRegistry.Get(58));
			}
		}
		static RoundedRectangleImpl impl;

		public static void Draw(Float2 position, Float2 size, Brush brush, float cornerRadius)
		{
			// Adding 0.5 and flooring rounds to the nearest pixel. An x of 10.4 becomes 10, and
			// 10.5 becomes 11.
			impl.Draw(Math.Floor(position + 0.5f), Math.Floor(size + 0.5f), brush, cornerRadius);
		}
		public static void Draw(Float2 position, Float2 size, Float4 color)
		{
			// The color overload passes radius 0, so its corners are square.
			impl.Draw(Math.Floor(position + 0.5f), Math.Floor(size + 0.5f), color, 0);
		}
		public static void _TypeInit()
		{
			impl = new RoundedRectangleImpl();
		}
	}
}
