using Uno;
using Uno.Scenes;
using Lorsara.WowFactory.GBuffers;

namespace Lorsara.WowFactory
{
	/** Draws lights into the G-buffer's result; a light kind that a renderer does not override is not drawn by it. */
	abstract class LightRendererBase
	{
		readonly GBuffer _gBuffer;

		protected LightRendererBase(GBuffer gBuffer)
		{
			_gBuffer = gBuffer;
		}

		protected NormalDepth NormalDepth
		{
			get { return _gBuffer.NormalDepth; }
		}

		protected DiffuseShininess DiffuseShininess
		{
			get { return _gBuffer.DiffuseShininess; }
		}

		protected static float Sum(Float3 v)
		{
			return v.X + v.Y + v.Z;
		}

		public virtual void Visit(Light light) { }
		public virtual void Visit(PointLight light) { }
		public virtual void Visit(DirectionalLight light) { }
		public virtual void Visit(SpotLight light) { }
		public virtual void Visit(EnvironmentLight light) { }
	}
}
