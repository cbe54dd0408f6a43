using Lorsara.WowFactory.GBuffers;

namespace Lorsara.WowFactory
{
	class GBuffer
	{
		readonly DiffuseShininess _diffuseShininess = new DiffuseShininess();
		readonly NormalDepth _normalDepth = new NormalDepth();

		public DiffuseShininess DiffuseShininess
		{
			get { return _diffuseShininess; }
		}

		public NormalDepth NormalDepth
		{
			get { return _normalDepth; }
		}
	}
}
