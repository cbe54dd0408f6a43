using Uno;

namespace Lorsara.WowFactory
{
	static class BufferPacker
	{
		/** Packs a view-space normal into XY (Z is implied, as it faces the camera) and a 0..1 depth into ZW at 16 bits. */
		public static Float4 PackNormalDepth(Float3 normal, float depth)
		{
			float d = Math.Saturate(depth) * 255.0f;
			float high = Math.Floor(d);
			return new Float4(normal.X * 0.5f + 0.5f, normal.Y * 0.5f + 0.5f, high / 255.0f, d - high);
		}

		/** Packs two 0..1 values at 8 bits each into one 0..1 value: the first in the high byte. */
		public static float PackTwoFloats(float a, float b)
		{
			return (Math.Floor(Math.Saturate(a) * 255.0f) * 256.0f + Math.Floor(Math.Saturate(b) * 255.0f)) / 65535.0f;
		}
	}
}
