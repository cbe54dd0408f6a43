/*
 * Unprojects the clip-space corners at z -1 (near) and z +1 (far) through the inverse projection,
 * once at construction. Each plane is kept as a Float4x4, one corner a row in the order (-1,-1),
 * (1,-1), (1,1), (-1,1), with W set to 1.
 */
using Uno;

namespace Lorsara.WowFactory
{
	/** The corners of a frustum in view space, unprojected from clip space: one corner a row. */
	class FrustumCorners
	{
		readonly Float4x4 _nearCorners;
		readonly Float4x4 _farCorners;

		public Float4x4 NearCorners
		{
			get { return _nearCorners; }
		}

		public Float4x4 FarCorners
		{
			get { return _farCorners; }
		}

		public FrustumCorners(Float4x4 inverseProjection)
		{
			_nearCorners = Unproject(inverseProjection, -1);
			_farCorners = Unproject(inverseProjection, 1);
		}

		static Float4x4 Unproject(Float4x4 inverseProjection, float z)
		{
			return new Float4x4(
				new Float4(Vector.TransformCoordinate(new Float3(-1, -1, z), inverseProjection), 1),
				new Float4(Vector.TransformCoordinate(new Float3(1, -1, z), inverseProjection), 1),
				new Float4(Vector.TransformCoordinate(new Float3(1, 1, z), inverseProjection), 1),
				new Float4(Vector.TransformCoordinate(new Float3(-1, 1, z), inverseProjection), 1));
		}
	}
}
