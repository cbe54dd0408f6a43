/*
 * Draws its children as stacked layers. Each child except the last renders into a pooled
 * framebuffer, and the next child can read the previous output as its background texture through
 * IBackgroundProvider. From three children on, a second framebuffer holds a copy of the previous
 * result while the first is cleared and reused. The last child draws straight onto the current
 * render target, over a blit of the accumulated result.
 */
using Uno.Scenes;
using static Uno.Math;
using Uno.Graphics;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;

namespace Uno.UI
{
	public class LayerPanel : Panel, IBackgroundProvider
	{
		protected override IBackgroundProvider BackgroundProvider
		{
			get { return this; }
		}

		Texture2D _background;
		bool _backgroundChanged;

		IndexBuffer _blitIndices;
		VertexBuffer _blitVertices;
		GLDrawCall _blitDrawCall;

		Texture2D IBackgroundProvider.BackgroundTexture
		{
			get { return _background; }
		}

		bool IBackgroundProvider.BackgroundChanged
		{
			get { return _backgroundChanged; }
		}

		public LayerPanel()
		{
			InitDrawCalls();
		}

		void InitDrawCalls()
		{
			_blitIndices = new IndexBuffer(BufferConverters.ToBuffer(new ushort[] { 0, 1, 2, 2, 3, 0 }), BufferUsage.Immutable);
			_blitVertices = new VertexBuffer(BufferConverters.ToBuffer(new Float2[]
				{
					new Float2(0f, 0f),
					new Float2(1f, 0f),
					new Float2(1f, 1f),
					new Float2(0f, 1f)
				}), BufferUsage.Immutable);
			_blitDrawCall = new GLDrawCall((GLProgram)BundleRegistry.Get(55));
		}

		void Blit(Texture2D tex)
		{
			_blitDrawCall.BlendEnabled = true;
			_blitDrawCall.BlendSrcRgb = BlendOperand.SrcAlpha;
			_blitDrawCall.BlendDstRgb = BlendOperand.OneMinusSrcAlpha;
			_blitDrawCall.BlendDstAlpha = BlendOperand.OneMinusSrcAlpha;
			_blitDrawCall.DepthTestEnabled = false;
			_blitDrawCall.LineWidth = 1f;
			_blitDrawCall.Use();
			// The four corners of the unit square are two floats each (stride 8 bytes) and are
			// drawn as two triangles from six indices, blended over the target by source alpha.
			_blitDrawCall.Attrib(0, VertexAttributeType.Float2, _blitVertices, 8, 0);
			_blitDrawCall.Sampler(1, tex);
			_blitDrawCall.Draw(6, IndexType.UShort, _blitIndices);
		}

		protected override void OnDraw(Float2 origin)
		{
			// Framebuffer size is in pixels and truncated, so an ActualSize of 100.5x40 at zoom 2
			// gives 201x80.
			var size = ActualSize * AbsoluteZoom;

			var fb0 = FramebufferPool.Lock((int)size.X, (int)size.Y, Format.RGBA8888, true);
			Framebuffer fb1 = null;
			// fb1 is touched only for i > 0 in the loop below, which happens only with three or
			// more children.
			if (Children.Count > 2)
				fb1 = FramebufferPool.Lock((int)size.X, (int)size.Y, Format.RGBA8888, false);

			_background = null;
			_backgroundChanged = false;

			for (int i = 0; i < Children.Count - 1; ++i)
			{
				var c = Children[i];
				var changed = c.IsVisualInvalid || c.IsLayoutInvalid;

				if (i > 0)
				{
					Context.PushRenderTarget(fb1, true);
					Blit(fb0.ColorBuffer);
					Context.PopRenderTarget(); 
					_background = fb1.ColorBuffer;
				}

				Context.PushRenderTarget(fb0, true);
				Context.Clear(new Float4(0f, 0f, 0f, 1f), 1f);
				var prevCaching = Element.IsCaching;
				Element.IsCaching = true;

				// Once an earlier child has changed, every later child's background differs, so
				// that child is invalidated and notified before it draws.
				if (_backgroundChanged)
				{
					c.InvalidateVisual();
					c.OnBackgroundChanged();
				}
				c.Draw(origin);
				Element.IsCaching = prevCaching;
				Context.PopRenderTarget();

				if (changed)
					_backgroundChanged = true;
			}

			// дополняем последним элементом
			if (Children.Count > 0)
			{
				var c = Children[Children.Count - 1];
				if (Children.Count > 1)
				{
					Blit(fb0.ColorBuffer);
					_background = fb0.ColorBuffer;
				}
				if (_backgroundChanged)
				{
					c.OnBackgroundChanged();
					c.InvalidateVisual();
				}
				c.Draw(origin);
			}

			// The background is cleared so the provider exposes no texture outside this draw, and
			// then both framebuffers go back to the pool.
			_background = null;
			FramebufferPool.Release(fb0);
			if (fb1 != null)
				FramebufferPool.Release(fb1);
		}
	}
}
