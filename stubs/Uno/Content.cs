// Stand-in for the Uno runtime's content (Uno.Content.Models, Uno.Content.Fonts, Uno.Scenes.Batching), which can't be had.
// Meshes are real geometry; the font is a plain fixed-metric face whose measures follow from the size.
using System.Collections.Generic;
using Uno.Graphics;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;

namespace Uno.Content.Models
{
	public class VertexAttributeArray
	{
		readonly List<Float4> _items = new List<Float4>();
		public int Count { get { return _items.Count; } }
		public void Add(Float4 v) { _items.Add(v); }
		public Float4 GetFloat4(int index) { return _items[index]; }
	}

	public class IndexArray
	{
		readonly List<int> _items = new List<int>();
		public int Count { get { return _items.Count; } }
		public void Add(int i) { _items.Add(i); }
		public int GetInt(int index) { return _items[index]; }
	}

	public class ModelMesh
	{
		public readonly VertexAttributeArray Positions = new VertexAttributeArray();
		public readonly VertexAttributeArray Normals = new VertexAttributeArray();
		public readonly VertexAttributeArray TexCoords = new VertexAttributeArray();
		public readonly IndexArray Indices = new IndexArray();
		public int VertexCount { get { return Positions.Count; } }
		public int IndexCount { get { return Indices.Count; } }

		internal void AddVertex(Float3 position, Float3 normal, Float2 texCoord)
		{
			Positions.Add(new Float4(position, 1));
			Normals.Add(new Float4(normal, 0));
			TexCoords.Add(new Float4(texCoord.X, texCoord.Y, 0, 0));
		}
	}

	/** A model of the bundle: the designer's models are missing art, so the bundle's are empty. */
	public class Model
	{
		public readonly List<ModelMesh> Meshes = new List<ModelMesh>();
	}

	public class ModelDrawable
	{
		public readonly ModelMesh Mesh;
		/// <summary>
		/// The material argument is dropped and only the mesh is kept; the library's drawable also
		/// keeps its material.
		/// </summary>
		public ModelDrawable(ModelMesh mesh, object material) { Mesh = mesh; }
	}

	public static class PreloadedResources
	{
		public static Model Add(string path, Model model) { return model; }
	}

	public static class MeshGenerator
	{
		public static ModelMesh CreateCube(Float3 center, float halfSize)
		{
			var m = new ModelMesh();
			var axes = new[] { new Float3(1, 0, 0), new Float3(0, 1, 0), new Float3(0, 0, 1) };
			for (int a = 0; a < 3; a++)
			for (int sign = 1; sign >= -1; sign -= 2)
			{
				var n = axes[a] * sign;
				var u = axes[(a + 1) % 3] * sign;
				var v = axes[(a + 2) % 3];
				int first = m.VertexCount;
				for (int corner = 0; corner < 4; corner++)
				{
					float cu = corner == 1 || corner == 2 ? 1 : -1, cv = corner >= 2 ? 1 : -1;
					m.AddVertex(center + (n + u * cu + v * cv) * halfSize, n, new Float2((cu + 1) / 2, (cv + 1) / 2));
				}
				foreach (var i in new[] { 0, 1, 2, 2, 3, 0 }) m.Indices.Add(first + i);
			}
			return m;
		}

		public static ModelMesh CreateSphere(Float3 center, float radius, int slices, int stacks)
		{
			var m = new ModelMesh();
			for (int j = 0; j <= stacks; j++)
			for (int i = 0; i <= slices; i++)
			{
				float theta = j * System.MathF.PI / stacks, phi = i * 2 * System.MathF.PI / slices;
				var n = new Float3(Math.Sin(theta) * Math.Cos(phi), Math.Cos(theta), Math.Sin(theta) * Math.Sin(phi));
				m.AddVertex(center + n * radius, n, new Float2((float)i / slices, (float)j / stacks));
			}
			for (int j = 0; j < stacks; j++)
			for (int i = 0; i < slices; i++)
			{
				int a = j * (slices + 1) + i, b = a + slices + 1;
				foreach (var k in new[] { a, b, a + 1, a + 1, b, b + 1 }) m.Indices.Add(k);
			}
			return m;
		}
	}
}

namespace Uno.Scenes.Batching
{
	public class BatchVertexBuffer
	{
		public readonly VertexAttributeType DataType;
		public readonly VertexBuffer VertexBuffer;
		public readonly int StrideInBytes;
		int _offset;

		public BatchVertexBuffer(VertexAttributeType type, int components, int vertexCount)
		{
			DataType = type;
			StrideInBytes = components * 4;
			VertexBuffer = new VertexBuffer(new byte[StrideInBytes * vertexCount], BufferUsage.Immutable);
		}

		void Put(float f) { System.BitConverter.TryWriteBytes(new System.Span<byte>(VertexBuffer.Data, _offset, 4), f); _offset += 4; }
		public void Write(Float2 v) { Put(v.X); Put(v.Y); }
		public void Write(Float3 v) { Put(v.X); Put(v.Y); Put(v.Z); }
		public void Write(Float4 v) { Put(v.X); Put(v.Y); Put(v.Z); Put(v.W); }
	}

	public class BatchIndexBuffer
	{
		public readonly IndexType DataType = IndexType.UShort;
		public readonly IndexBuffer IndexBuffer;
		int _offset;
		public BatchIndexBuffer(int indexCount) { IndexBuffer = new IndexBuffer(new byte[indexCount * 2], BufferUsage.Immutable); }
		public void Write(ushort i) { System.BitConverter.TryWriteBytes(new System.Span<byte>(IndexBuffer.Data, _offset, 2), i); _offset += 2; }
	}

	public class Batch
	{
		public readonly int VertexCount, IndexCount;
		public readonly BatchVertexBuffer Positions, Normals, TexCoord0s, Attrib0Buffer, Attrib1Buffer;
		public readonly BatchIndexBuffer Indices;

		public Batch(int vertexCount, int indexCount, bool staticBatch)
		{
			VertexCount = vertexCount;
			IndexCount = indexCount;
			Positions = new BatchVertexBuffer(VertexAttributeType.Float3, 3, vertexCount);
			Normals = new BatchVertexBuffer(VertexAttributeType.Float3, 3, vertexCount);
			TexCoord0s = new BatchVertexBuffer(VertexAttributeType.Float2, 2, vertexCount);
			Attrib0Buffer = new BatchVertexBuffer(VertexAttributeType.Float4, 4, vertexCount);
			Attrib1Buffer = new BatchVertexBuffer(VertexAttributeType.Float4, 4, vertexCount);
			Indices = new BatchIndexBuffer(indexCount);
		}

		public Batch(Uno.Content.Models.ModelMesh mesh) : this(mesh.VertexCount, mesh.IndexCount, true)
		{
			for (int v = 0; v < mesh.VertexCount; v++)
			{
				var p = mesh.Positions.GetFloat4(v); var n = mesh.Normals.GetFloat4(v); var t = mesh.TexCoords.GetFloat4(v);
				Positions.Write(new Float3(p.X, p.Y, p.Z));
				Normals.Write(new Float3(n.X, n.Y, n.Z));
				TexCoord0s.Write(new Float2(t.X, t.Y));
			}
			for (int i = 0; i < mesh.IndexCount; i++) Indices.Write((ushort)mesh.Indices.GetInt(i));
		}
	}
}

namespace Uno.Content.Fonts
{
	/** A plain fixed-metric face: every measure follows from the size. */
	public class FontFace
	{
		public float GetLineHeight(float size) { return size; }
		internal float GetAdvance(float size) { return size / 2; }
	}

	public class BitmapFont
	{
		public struct GlyphInfo { public float Advance; }

		public struct CharPair
		{
			public char First, Second;
			public CharPair(char first, char second) { First = first; Second = second; }
		}

		public readonly Uno.Collections.Dictionary<char, GlyphInfo> Glyphs = new Uno.Collections.Dictionary<char, GlyphInfo>();
		public readonly Uno.Collections.Dictionary<CharPair, float> Kernings = new Uno.Collections.Dictionary<CharPair, float>();
		public readonly Uno.Collections.Dictionary<char, float> Advances = new Uno.Collections.Dictionary<char, float>();
		public float Ascent, Descent, LineHeight;
	}

	public static class FontFaceHelpers
	{
		public static BitmapFont RenderSpriteFont(FontFace face, float size, string chars)
		{
			var font = new BitmapFont { Ascent = size * 3 / 4, Descent = size / 4, LineHeight = face.GetLineHeight(size) };
			foreach (var c in " " + chars)
			{
				font.Glyphs[c] = new BitmapFont.GlyphInfo { Advance = face.GetAdvance(size) };
				font.Advances[c] = face.GetAdvance(size);
			}
			return font;
		}
	}

	public class SpriteFontShader
	{
		internal readonly GLDrawCall DrawCall = new GLDrawCall((GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(12));
	}

	/** Measures and writes strings of one BitmapFont between Begin and End; End draws what was written. */
	public class TextRenderer
	{
		readonly int _maxCharCount;
		readonly SpriteFontShader _shader;
		BitmapFont _font;
		int _written;

		public Float4 Color { get; set; }

		public TextRenderer(int maxCharCount, SpriteFontShader shader) { _maxCharCount = maxCharCount; _shader = shader; }

		public void Begin(BitmapFont font) { _font = font; _written = 0; }

		public Float2 MeasureString(string s)
		{
			float width = 0, line = 0, lines = 1;
			char prev = '\0';
			foreach (var c in s)
			{
				if (c == '\n') { lines++; line = 0; prev = '\0'; continue; }
				BitmapFont.GlyphInfo g;
				float k = 0;
				_font.Kernings.TryGetValue(new BitmapFont.CharPair(prev, c), out k);
				line += (_font.Glyphs.TryGetValue(c, out g) ? g.Advance : _font.Advances[' ']) + k;
				width = Math.Max(width, line);
				prev = c;
			}
			return new Float2(width, lines * _font.LineHeight);
		}

		/// <summary>
		/// Only counts characters, capped at maxCharCount in all since Begin, and keeps neither the
		/// text nor the position. The library's renderer builds glyph quads here.
		/// </summary>
		public void WriteString(Float2 position, string s) { _written += Math.Min(s.Length, _maxCharCount - _written); }

		public void End()
		{
			// Draws six vertices per counted character with only the color set, so no glyph shapes
			// or positions reach the draw.
			if (_written > 0) _shader.DrawCall.Use().Uniform(0, Color).DrawArrays(_written * 6);
			_font = null;
		}
	}
}
