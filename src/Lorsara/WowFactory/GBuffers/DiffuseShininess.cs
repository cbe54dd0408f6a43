/*
 * Renders a G-buffer target for diffuse and shininess data. Begin takes an RGBA8888 framebuffer
 * from the pool, pushes its own pass and the framebuffer as render target, and clears it. End
 * flushes and pops both in reverse order. EndFrame returns the framebuffer to the pool, so Texture
 * should be read between Begin and EndFrame.
 */
namespace Lorsara.WowFactory.GBuffers
{
    using Uno;
    using Uno.Graphics;
    using Uno.Scenes;

    class DiffuseShininess
    {
        private readonly DiffuseShininessPass _diffuseShininessPass;
        private Framebuffer _framebuffer;

        public Texture2D Texture
        {
            // _framebuffer is null until the first Begin, so reading this earlier throws.
            get { return _framebuffer.ColorBuffer; }
        }

        public Framebuffer Framebuffer
        {
            get { return _framebuffer; }
        }

        public void Begin()
        {
            _framebuffer = FramebufferPool.Lock(Format.RGBA8888, true);

            Context.PushPass(_diffuseShininessPass);
            Context.PushRenderTarget(_framebuffer, true);
            Context.Clear(Application.Current.ClearColor, 1);
        }

        public void End()
        {
            Context.Flush();
            Context.PopRenderTarget();
            Context.PopPass();
        }

        public void EndFrame()
        {
            FramebufferPool.Release(_framebuffer);
        }

        public DiffuseShininess()
        {
            _diffuseShininessPass = new DiffuseShininessPass();
        }
    }
}
