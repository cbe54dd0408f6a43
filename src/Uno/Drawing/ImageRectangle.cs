/*
 * Draws a unit quad at a given position and size using one of three prebuilt GL draw calls, chosen
 * by the brush's runtime type. The static ImageRectangle holds one shared ImageRectangleImpl.
 * _TypeInit must create it before any Draw, because impl is null until then. Draw rounds position
 * and size to whole units and passes them to the instance. The instance sets blending, binds its
 * program, feeds the brush's uniforms and draws six vertices.
 */
using Uno;
using Uno.Graphics;
using System;
using Uno.UI;
using Uno.Scenes;
using Uno.Runtime.Implementation;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;


namespace Uno.Drawing
{
	public static class ImageRectangle
	{
		/// <summary>
		/// Owns one quad vertex buffer and one draw call per supported brush kind; all three
		/// buffers hold the same six vertices.
		/// </summary>
		class ImageRectangleImpl
		{
			VertexBuffer _coord1;
			/// <summary>
			/// Kept so Draw can pass its length (6) as the vertex count.
			/// </summary>
			Float2[] Vertices;
			VertexBuffer _coord2;
			VertexBuffer _coord3;

			GLDrawCall _draw_1;
			GLDrawCall _draw_2;
			GLDrawCall _draw_3;

			public ImageRectangleImpl()
			{
				init_DrawCalls();
			}

			/// <summary>
			/// Brush types are tested in order and the first match wins; a brush matching none of
			/// the three draws nothing. Each branch uses straight alpha blending, no depth test and
			/// no face culling, so triangle winding does not matter.
			/// </summary>
			public void Draw(Float2 position, Float2 size, Float2 uvPosition, Float2 uvSize, Brush brush)
			{
				if (brush is Untitled.GreetBrush)
				{
					var greetBrush = (Untitled.GreetBrush)brush;
					_draw_1.BlendEnabled = true;
					_draw_1.BlendSrcRgb = BlendOperand.SrcAlpha;
					_draw_1.BlendDstRgb = BlendOperand.OneMinusSrcAlpha;
					_draw_1.BlendDstAlpha = BlendOperand.OneMinusSrcAlpha;
					_draw_1.DepthTestEnabled = false;
					_draw_1.LineWidth = 1;
					_draw_1.CullFace = PolygonFace.None;

					_draw_1.Use();

					// Stride 8 is two 4-byte floats per vertex, matching the Float2 entries built
					// in init_DrawCalls.
					_draw_1.Attrib(0, VertexAttributeType.Float2, _coord1, 8, 0);
					// Size, position and virtual resolution are passed as separate X and Y
					// scalars, while uvSize and uvPosition are passed whole.
					_draw_1.Uniform(1, size.X);
					_draw_1.Uniform(2, position.X);
					_draw_1.Uniform(3, Context.VirtualResolution.X);
					_draw_1.Uniform(4, size.Y);
					_draw_1.Uniform(5, position.Y);
					_draw_1.Uniform(6, Context.VirtualResolution.Y);
					_draw_1.Uniform(7, uvSize);
					_draw_1.Uniform(8, uvPosition);
					_draw_1.Uniform(9, greetBrush.StartColor);
					_draw_1.Uniform(10, greetBrush.EndColor);
					_draw_1.Uniform(11, greetBrush.Alpha);

					_draw_1.DrawArrays(Vertices.Length);
				}
				else if (brush is UI.Brush)
				{
					var uiBrush = (UI.Brush)brush;
					_draw_2.BlendEnabled = true;
					_draw_2.BlendSrcRgb = BlendOperand.SrcAlpha;
					_draw_2.BlendDstRgb = BlendOperand.OneMinusSrcAlpha;
					_draw_2.BlendDstAlpha = BlendOperand.OneMinusSrcAlpha;
					_draw_2.DepthTestEnabled = false;
					_draw_2.LineWidth = 1;
					_draw_2.CullFace = PolygonFace.None;
					// Records whether the brush has a target texture and is set ahead of Use();
					// the texture itself goes to the sampler at slot 11.
					_draw_2.Const(0, uiBrush.TargetTexture != null);

					_draw_2.Use();

					_draw_2.Attrib(1, VertexAttributeType.Float2, _coord2, 8, 0);
					_draw_2.Uniform(2, size.X);
					_draw_2.Uniform(3, position.X);
					_draw_2.Uniform(4, Context.VirtualResolution.X);
					_draw_2.Uniform(5, size.Y);
					_draw_2.Uniform(6, position.Y);
					_draw_2.Uniform(7, Context.VirtualResolution.Y);
					_draw_2.Uniform(8, uvSize);
					_draw_2.Uniform(9, uvPosition);
					_draw_2.Uniform(10, uiBrush.TargetElement.Color);
					_draw_2.Sampler(11, uiBrush.TargetTexture);

					_draw_2.DrawArrays(Vertices.Length);
				}
				else if (brush is SolidColorBrush)
				{
					var solidBrush = (SolidColorBrush)brush;
					_draw_3.BlendEnabled = true;
					_draw_3.BlendSrcRgb = BlendOperand.SrcAlpha;
					_draw_3.BlendDstRgb = BlendOperand.OneMinusSrcAlpha;
					_draw_3.BlendDstAlpha = BlendOperand.OneMinusSrcAlpha;
					_draw_3.DepthTestEnabled = false;
					_draw_3.LineWidth = 1;
					_draw_3.CullFace = PolygonFace.None;

					_draw_3.Use();

					_draw_3.Attrib(0, VertexAttributeType.Float2, _coord3, 8, 0);
					_draw_3.Uniform(1, size.X);
					_draw_3.Uniform(2, position.X);
					_draw_3.Uniform(3, Context.VirtualResolution.X);
					_draw_3.Uniform(4, size.Y);
					_draw_3.Uniform(5, position.Y);
					_draw_3.Uniform(6, Context.VirtualResolution.Y);
					// Multiplying by a Float4 of ones leaves each component of the brush color
					// unchanged.
					_draw_3.Uniform(7, new Float4(1) * (solidBrush.Color));

					_draw_3.DrawArrays(Vertices.Length);
				}
			}

			void init_DrawCalls()
			{
				// Two triangles, (0,0)-(0,1)-(1,1) and (0,0)-(1,1)-(1,0), together cover the unit
				// square from (0,0) to (1,1).
				var vertices = new Float2[]
				{
					new Float2(0, 0),
					new Float2(0, 1),
					new Float2(1, 1),
					new Float2(0, 0),
					new Float2(1, 1),
					new Float2(1, 0)
				};
				_coord1 = new VertexBuffer(BufferConverters.ToBuffer(vertices), BufferUsage.Immutable);
				Vertices = vertices;
				_coord2 = new VertexBuffer(BufferConverters.ToBuffer(vertices), BufferUsage.Immutable);
				_coord3 = new VertexBuffer(BufferConverters.ToBuffer(vertices), BufferUsage.Immutable);
				// Programs are fetched from BundleRegistry by fixed index; an entry of another
				// type makes the GLProgram cast throw.
				_draw_1 = new GLDrawCall((GLProgram)BundleRegistry.Get(51));
				_draw_2 = new GLDrawCall((GLProgram)BundleRegistry.Get(52));
				_draw_3 = new GLDrawCall((GLProgram)BundleRegistry.Get(53));
			}

		}
    	static ImageRectangleImpl impl;

		public static void Draw(Float2 position, Float2 size, Float2 uvPosition, Float2 uvSize, Brush brush)
		{
			// Math.Floor(v + 0.5f) rounds each component to the nearest whole unit, with halves
			// going up: 3.5 becomes 4, 3.49 becomes 3 and -2.5 becomes -2. UV values pass through
			// unrounded.
			impl.Draw(Math.Floor(position + 0.5f), Math.Floor(size + 0.5f), uvPosition, uvSize, brush);
		}
		public static void _TypeInit()
		{
			impl = new ImageRectangleImpl();
		}
	}
}
