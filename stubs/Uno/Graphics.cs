// Stand-in for the Uno runtime's renderer (Uno.Graphics), which can't be had. Nothing is rasterised:
// textures and framebuffers hold their sizes, buffers their data.
namespace Uno.Graphics
{
	public enum Format { RGBA8888 }
	public enum BufferUsage { None, Immutable, Dynamic }
	public enum VertexAttributeType { Float, Float2, Float3, Float4 }
	public enum IndexType { UShort }
	public enum PolygonFace { None, Front, Back }

	public enum BlendOperand
	{
		Zero, One, SrcColor, OneMinusSrcColor, SrcAlpha, OneMinusSrcAlpha,
		DstColor, OneMinusDstColor, DstAlpha, OneMinusDstAlpha
	}

	public struct SamplerState
	{
		public bool Linear, Wrap;
		public SamplerState(bool linear, bool wrap) { Linear = linear; Wrap = wrap; }
		public static SamplerState NearestClamp { get { return new SamplerState(false, false); } }
		public static SamplerState LinearClamp { get { return new SamplerState(true, false); } }
		public static SamplerState LinearWrap { get { return new SamplerState(true, true); } }
	}

	public class Texture2D
	{
		public Int2 Size { get; private set; }
		public Format Format { get; private set; }
		public Texture2D(Int2 size, Format format = Format.RGBA8888) { Size = size; Format = format; }
	}

	public class Framebuffer
	{
		public Int2 Size { get { return ColorBuffer.Size; } }
		public Texture2D ColorBuffer { get; private set; }
		public bool HasDepth { get; private set; }
		public Framebuffer(Int2 size, Format format, bool depth)
		{
			ColorBuffer = new Texture2D(size, format);
			HasDepth = depth;
		}
	}

	public class VertexBuffer
	{
		public byte[] Data;
		public BufferUsage Usage;
		public VertexBuffer(byte[] data, BufferUsage usage) { Data = data; Usage = usage; }
	}

	public class IndexBuffer
	{
		public byte[] Data;
		public BufferUsage Usage;
		public IndexBuffer(byte[] data, BufferUsage usage) { Data = data; Usage = usage; }
	}
}
