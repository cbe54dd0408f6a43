/*
 * Checks BufferPacker's float and normal/depth packing, and where the Frustum's corners land in
 * view space, using fixed inputs with expected values worked by hand.
 */
using Lorsara.WowFactory;
using Uno;
using Uno.Scenes;
using Xunit;

namespace Indigo.Tests
{
	/** The packing and frustum rules that the deferred renderer's draws rest on. */
	public class WowFactoryTests
	{
		[Fact]
		public void Two_floats_pack_at_eight_bits_each_high_byte_first_and_clamped()
		{
			// Packing is (hi * 255 * 256 + lo * 255) / 65535 after clamping to [0, 1]. For (1, 1)
			// that is 65535 / 65535 = 1, and (-2, 3) clamps to (0, 1).
			Assert.Equal(0, BufferPacker.PackTwoFloats(0, 0));
			Assert.Equal(1, BufferPacker.PackTwoFloats(1, 1));
			Assert.Equal(255 * 256 / 65535.0f, BufferPacker.PackTwoFloats(1, 0), 6);
			Assert.Equal(255 / 65535.0f, BufferPacker.PackTwoFloats(-2, 3), 6);
		}

		[Fact]
		public void A_normal_and_depth_pack_into_the_four_channels()
		{
			var packed = BufferPacker.PackNormalDepth(new Float3(0, -1, 0), 0.5f);
			// The normal's x and y map from [-1, 1] to [0, 1], so 0 becomes 0.5 and -1 becomes 0.
			// A depth of 2 gives Z of 1.
			Assert.Equal(new Float4(0.5f, 0, 127 / 255.0f, 0.5f), packed);
			Assert.Equal(1, BufferPacker.PackNormalDepth(new Float3(0, 0, 1), 2).Z);
		}

		[Fact]
		public void Frustum_corners_lie_on_the_near_and_far_planes_in_view_space()
		{
			// An application is created before the Frustum is built. UseContextAspect is off, so
			// the given aspect of 2 is the one used.
			Frames.NewApplication();
			var frustum = new Frustum(90, 2, 1, 100) { UseContextAspect = false };
			var corners = new FrustumCorners(frustum.InverseProjection);
			Assert.Equal(-1, corners.NearCorners.Row0.Z, 4);
			Assert.Equal(-100, corners.FarCorners.Row2.Z, 2);
			// With a 90 degree field of view, the near plane at 1 has a half-height of 1 and a
			// half-width of 2. At the far plane of 100 these become 100 and 200.
			Assert.Equal(new Float2(-2, -1), new Float2(Math.Round(corners.NearCorners.Row0.X), Math.Round(corners.NearCorners.Row0.Y)));
			Assert.Equal(200, corners.FarCorners.Row2.X, 2);
		}
	}
}
