/*
 * Draws a nine-slice rectangle: a 4-by-4 grid of vertices forms 3-by-3 cells, and the inner edges
 * sit at margin offsets from each side. As in ImageRectangle, a static wrapper rounds position and
 * size and forwards them to a single Scale9Impl. _TypeInit must create that instance first. The
 * instance picks one of three GL draw calls by brush type. The grid is stored as one-hot column
 * and row tags, and the edge positions arrive as uniforms, so the same immutable buffers serve any
 * size.
 */
using Uno;
using Uno.Graphics;
using System;
using Uno.Scenes;
using Uno.Runtime.Implementation;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;
using Uno.UI;


namespace Uno.Drawing
{
	public static class Scale9Rectangle
	{
		class Scale9Impl
		{
			/// <summary>
			/// Each draw call gets its own index, column and row buffers, all built from the same
			/// three arrays. _indices is the shared source array, kept for its length of 54.
			/// </summary>
			IndexBuffer _indexBuffer1;
			VertexBuffer _columns1;
			VertexBuffer _rows1;
			ushort[] _indices;
			IndexBuffer _indexBuffer2;
			VertexBuffer _columns2;
			VertexBuffer _rows2;
			IndexBuffer _indexBuffer3;
			VertexBuffer _columns3;
			VertexBuffer _rows3;

			GLDrawCall _draw_1;
			GLDrawCall _draw_2;
			GLDrawCall _draw_3;

			public Scale9Impl()
			{
				init_DrawCalls();
			}

			/// <summary>
			/// Brush types are tested in order and the first match wins; any other brush draws
			/// nothing. The margin's X and Z are combined with widths, and its Y and W with
			/// heights.
			/// </summary>
			public void Draw(Float2 position, Float2 size, Float2 scaleTextureSize, Brush brush, Float4 margin)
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

					// Stride 12 is three 4-byte floats, matching the Float3 tags.
					_draw_1.Attrib(0, VertexAttributeType.Float3, _columns1, 12, 0);
					_draw_1.Attrib(1, VertexAttributeType.Float3, _rows1, 12, 0);
					// These uniforms give the non-zero x edges of the grid. For size.X = 100,
					// margin.X = 10 and margin.Z = 20 they are 10, 80 and 100. The y edges follow
					// from margin.Y, margin.W and size.Y in the same way.
					_draw_1.Uniform(2, margin.X);
					_draw_1.Uniform(3, size.X - margin.Z);
					_draw_1.Uniform(4, size.X);
					_draw_1.Uniform(5, margin.Y);
					_draw_1.Uniform(6, size.Y - margin.W);
					_draw_1.Uniform(7, size.Y);
					_draw_1.Uniform(8, position);
					_draw_1.Uniform(9, Context.VirtualResolution);
					// The texture-space edges subtract the same right and bottom margins from
					// scaleTextureSize; for example, a 64-wide texture with margin.Z = 20 gives 44
					// and 64.
					_draw_1.Uniform(10, scaleTextureSize.X - margin.Z);
					_draw_1.Uniform(11, scaleTextureSize.X);
					_draw_1.Uniform(12, scaleTextureSize.Y - margin.W);
					_draw_1.Uniform(13, scaleTextureSize.Y);
					_draw_1.Uniform(14, scaleTextureSize);
					_draw_1.Uniform(15, greetBrush.StartColor);
					_draw_1.Uniform(16, greetBrush.EndColor);
					_draw_1.Uniform(17, greetBrush.Alpha);

					_draw_1.Draw(_indices.Length, IndexType.UShort, _indexBuffer1);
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
					// the texture itself goes to the sampler at slot 17.
					_draw_2.Const(0, uiBrush.TargetTexture != null);

					_draw_2.Use();

					_draw_2.Attrib(1, VertexAttributeType.Float3, _columns2, 12, 0);
					_draw_2.Attrib(2, VertexAttributeType.Float3, _rows2, 12, 0);
					_draw_2.Uniform(3, margin.X);
					_draw_2.Uniform(4, size.X - margin.Z);
					_draw_2.Uniform(5, size.X);
					_draw_2.Uniform(6, margin.Y);
					_draw_2.Uniform(7, size.Y - margin.W);
					_draw_2.Uniform(8, size.Y);
					_draw_2.Uniform(9, position);
					_draw_2.Uniform(10, Context.VirtualResolution);
					_draw_2.Uniform(11, scaleTextureSize.X - margin.Z);
					_draw_2.Uniform(12, scaleTextureSize.X);
					_draw_2.Uniform(13, scaleTextureSize.Y - margin.W);
					_draw_2.Uniform(14, scaleTextureSize.Y);
					_draw_2.Uniform(15, scaleTextureSize);
					_draw_2.Uniform(16, uiBrush.TargetElement.Color);
					_draw_2.Sampler(17, uiBrush.TargetTexture);

					_draw_2.Draw(_indices.Length, IndexType.UShort, _indexBuffer2);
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

					// The solid-color program receives only the geometry uniforms and a color,
					// without the texture-space edges.
					_draw_3.Attrib(0, VertexAttributeType.Float3, _columns3, 12, 0);
					_draw_3.Attrib(1, VertexAttributeType.Float3, _rows3, 12, 0);
					_draw_3.Uniform(2, margin.X);
					_draw_3.Uniform(3, size.X - margin.Z);
					_draw_3.Uniform(4, size.X);
					_draw_3.Uniform(5, margin.Y);
					_draw_3.Uniform(6, size.Y - margin.W);
					_draw_3.Uniform(7, size.Y);
					_draw_3.Uniform(8, position);
					_draw_3.Uniform(9, Context.VirtualResolution);
					_draw_3.Uniform(10, new Float4(1) * (solidBrush.Color));

					_draw_3.Draw(_indices.Length, IndexType.UShort, _indexBuffer3);
				}
			}

			void init_DrawCalls()
			{
				// Column tags repeat every four vertices: all zero for column 0, then a one in x,
				// y or z for columns 1 to 3, so vertex i sits in column i % 4.
				var columns = new Float3[]
				{
					new Float3(0, 0, 0),
					new Float3(1, 0, 0),
					new Float3(0, 1, 0),
					new Float3(0, 0, 1),
					new Float3(0, 0, 0),
					new Float3(1, 0, 0),
					new Float3(0, 1, 0),
					new Float3(0, 0, 1),
					new Float3(0, 0, 0),
					new Float3(1, 0, 0),
					new Float3(0, 1, 0),
					new Float3(0, 0, 1),
					new Float3(0, 0, 0),
					new Float3(1, 0, 0),
					new Float3(0, 1, 0),
					new Float3(0, 0, 1)
				};
				// Eighteen triangles, two for each cell of the 3-by-3 grid. The cell at row r,
				// column c uses vertices 4r+c, 4r+c+4, 4r+c+5 and 4r+c+1. For r = 0, c = 0 that
				// gives triangles 0,4,5 and 0,5,1.
				var indices = new ushort[]
				{
					0, 4, 5,
					0, 5, 1,
					1, 5, 6,
					1, 6, 2,
					2, 6, 7,
					2, 7, 3,
					4, 8, 9,
					4, 9, 5,
					5, 9, 10,
					5, 10, 6,
					6, 10, 11,
					6, 11, 7,
					8, 12, 13,
					8, 13, 9,
					9, 13, 14,
					9, 14, 10,
					10, 14, 15,
					10, 15, 11
				};
				_indexBuffer1 = new IndexBuffer(BufferConverters.ToBuffer(indices), BufferUsage.Immutable);
				_columns1 = new VertexBuffer(BufferConverters.ToBuffer(columns), BufferUsage.Immutable);
				// Row tags change every four vertices using the same one-hot scheme, so vertex i
				// sits in row i / 4. Combined with the column tags, vertex 6 is column 2, row 1.
				var rows = new Float3[]
				{
					new Float3(0, 0, 0),
					new Float3(0, 0, 0),
					new Float3(0, 0, 0),
					new Float3(0, 0, 0),
					new Float3(1, 0, 0),
					new Float3(1, 0, 0),
					new Float3(1, 0, 0),
					new Float3(1, 0, 0),
					new Float3(0, 1, 0),
					new Float3(0, 1, 0),
					new Float3(0, 1, 0),
					new Float3(0, 1, 0),
					new Float3(0, 0, 1),
					new Float3(0, 0, 1),
					new Float3(0, 0, 1),
					new Float3(0, 0, 1)
				};
				_rows1 = new VertexBuffer(BufferConverters.ToBuffer(rows), BufferUsage.Immutable);
				_indices = indices;
				_indexBuffer2 = new IndexBuffer(BufferConverters.ToBuffer(indices), BufferUsage.Immutable);
				_columns2 = new VertexBuffer(BufferConverters.ToBuffer(columns), BufferUsage.Immutable);
				_rows2 = new VertexBuffer(BufferConverters.ToBuffer(rows), BufferUsage.Immutable);
				_indexBuffer3 = new IndexBuffer(BufferConverters.ToBuffer(indices), BufferUsage.Immutable);
				_columns3 = new VertexBuffer(BufferConverters.ToBuffer(columns), BufferUsage.Immutable);
				_rows3 = new VertexBuffer(BufferConverters.ToBuffer(rows), BufferUsage.Immutable);
				// Programs come from BundleRegistry by fixed index; an entry of another type makes
				// the GLProgram cast throw.
				_draw_1 = new GLDrawCall((GLProgram)BundleRegistry.Get(48));
				_draw_2 = new GLDrawCall((GLProgram)BundleRegistry.Get(49));
				_draw_3 = new GLDrawCall((GLProgram)BundleRegistry.Get(50));
			}

		}
    	static Scale9Impl impl;

		public static void Draw(Float2 position, Float2 size, Float2 scaleTextureSize, Brush brush, Float4 margin)
		{
			// Position and size are rounded to the nearest whole unit, so 10.5 becomes 11.
			// scaleTextureSize and margin pass unchanged, so margins are not rounded.
			impl.Draw(Math.Floor(position + 0.5f), Math.Floor(size + 0.5f), scaleTextureSize, brush, margin);
		}
		public static void _TypeInit()
		{
			impl = new Scale9Impl();
		}
	}
}
