/*
 * Follows the same Begin, End and EndFrame cycle as the diffuse target, but for packed normal and
 * depth data. Begin also builds frustum corners from the camera's inverse projection, so Near and
 * Far describe the camera as it was when this frame's target was started.
 */
namespace Lorsara.WowFactory.GBuffers
{
    using Uno;
    using Uno.Graphics;
    using Uno.Scenes;

    class NormalDepth
    {
        private readonly NormalDepthPass _normalDepthPass;
        private FrustumCorners _frustumCorners;
        private Framebuffer _framebuffer;

        public Float4x4 Near
        {
            get { return _frustumCorners.NearCorners; }
        }

        public Float4x4 Far
        {
            get { return _frustumCorners.FarCorners; }
        }

        public Texture2D Texture
        {
            get { return _framebuffer.ColorBuffer; }
        }

        public void Begin()
        {
            // Recomputed on every Begin, so camera changes between frames are picked up.
            _frustumCorners = new FrustumCorners(Context.Camera.Frustum.InverseProjection);
            _framebuffer = FramebufferPool.Lock(Format.RGBA8888, true);

            Context.PushPass(_normalDepthPass);
            Context.PushRenderTarget(_framebuffer, true);
            // Clears to the packed form of normal (0,0,1) with depth 0.99999, so every pixel that
            // nothing draws over keeps that value.
            Context.Clear(BufferPacker.PackNormalDepth(new Float3(0, 0, 1), 1 - 0.00001f), 1);
        }

        public void End()
        {
            Context.Flush();
            Context.PopRenderTarget();
            Context.PopPass();
        }

        public void EndFrame()
        {
            // After this the framebuffer belongs to the pool again, and the next Begin locks a new
            // one.
            FramebufferPool.Release(_framebuffer);
        }

        public NormalDepth()
        {
            _normalDepthPass = new NormalDepthPass();
        }
    }
}
