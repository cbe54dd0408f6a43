/*
 * Renders the child scene with deferred lighting. Each frame the scene is drawn twice into a
 * G-buffer, once for diffuse/shininess and once for normal/depth. An ambient-occlusion term is
 * built into a pooled framebuffer, can get a two-direction bilateral blur, and is multiplied by
 * the diffuse texture. Per-light contributions and an optional glow are then added, and
 * ResultBlitter writes the image out with optional depth-of-field blurring. Most designer
 * properties forward into the owned renderers, while some flags are kept here and read during
 * OnDraw. Quad buffers and GL draw calls are built once in the constructor, and every pooled
 * framebuffer locked in a frame is released before the G-buffer targets get EndFrame.
 */
using System;
using Uno;
using Uno.Designer;
using Uno.Graphics;
using Uno.Scenes;
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;

namespace Lorsara.WowFactory
{
	public class WowFactory : Node
	{
		/// <summary>
		/// Shared with the light, shadow and environment renderers and the blitter through their
		/// constructors, so they all work on the targets filled during OnDraw.
		/// </summary>
		readonly GBuffer _gBuffer;

		readonly AORenderer _ao;
		readonly BilateralBlur _aoBlur;

		readonly LightRenderer _lightRenderer;
		readonly ShadowMapLightRenderer _shadowRenderer;
		readonly EnvironmentLightRenderer _envRenderer;

		readonly ResultBlitter _blitter;

		readonly Frustum _cam;

		public WowFactory()
		{
			_ao = new AORenderer();
			_aoBlur = new BilateralBlur();
			_emissivePass = new EmissivePass();
			_gBuffer = new GBuffer();
			_lightRenderer = new LightRenderer(_gBuffer);
			// Receives DrawScene as a delegate, letting it render the child scene itself.
			_shadowRenderer = new ShadowMapLightRenderer(_gBuffer, DrawScene);
			_envRenderer = new EnvironmentLightRenderer(_gBuffer);
			_blitter = new ResultBlitter(_gBuffer);

			// Defaults go through the property setters so they reach _ao, _aoBlur and _blitter;
			// DOFEnabled, GEnabled and CCEnabled keep their default of false.
			Enabled = true;
			AOEnabled = true;
			AOMultiplier = 5.0f;
			AOExponent = 2.0f;
			AORadius = 10.0f;
			AOBias = 0.001f;
			AOEps = 10.0f;
			BBEnabled = true;
			BBNormalEffect = 30.0f;
			BBDepthEffect = 1.0f;
			AOMaxScreenRadius = 0.24f;
			DOFPasses = 5;
			Supersampling = true;
			DOFFocusRange = 500.0f;
			LEnabled = true;
			LShadows = true;

			// Private camera on its own entity with a fresh Transform; it is reachable only
			// through _cam.Entity, and RenderLights copies the active camera's frustum settings
			// and pose into it before pushing it.
			_cam = new Frustum(1.0f, 1.0f, 1.0f, 1000000.0f);
			var camEntity = new Entity();
			camEntity.Components.Add(new Transform());
			camEntity.Components.Add(_cam);

			// Builds the quad buffers and draw calls, which the full-screen helpers need before
			// any frame is drawn.
			init_DrawCalls();
		}

		public bool Enabled
		{
			get;
			set;
		}

		[DesignerName("Ambient Color")]
		[Color]
		[Group("Environment")]
		public Float3 AOColor
		{
			get { return _ao.Color; }
			set { _ao.Color = value; }
		}

		bool _LEnabled;
		[DesignerName("Enabled")]
		[Group("Direct lights")]
		public bool LEnabled
		{
			get { return _LEnabled; }
			set { _LEnabled = value; }
		}

		bool _LShadows;
		[DesignerName("Cast shadows")]
		[Group("Direct lights")]
		public bool LShadows
		{
			get { return _LShadows; }
			set { _LShadows = value; }
		}

		bool _AOEnabled;
		[Group("Ambient occlusion")]
		[DesignerName("Enabled")]
		public bool AOEnabled
		{
			get { return _AOEnabled; }
			set { _AOEnabled = value; }
		}

		/// <summary>
		/// Write-only pass-through to the AO renderer, like the other getter-less float properties
		/// below; the value is kept only by the target object.
		/// </summary>
		[DesignerName("Darkness")]
		[Group("Ambient occlusion")]
		[Range(0.0f, 10.0f)]
		public float AOMultiplier
		{
			set { _ao.Multiplier = value; }
		}

		[DesignerName("Contrast")]
		[Group("Ambient occlusion")]
		[Range(0.0f, 20.0f)]
		public float AOExponent
		{
			set { _ao.Exponent = value; }
		}

		[DesignerName("Radius")]
		[Group("Ambient occlusion")]
		[Range(0.0f, 20.0f)]
		public float AORadius
		{
			set { _ao.Radius = value; }
		}

		[DesignerName("Hide tesselation")]
		[Group("Ambient occlusion (tweaking)")]
		[Range(0.0f, 0.1f)]
		public float AOBias
		{
			set { _ao.Bias = value; }
		}

		[Group("Ambient occlusion (tweaking)")]
		[DesignerName("Scary epsilon")]
		[Range(0.0f, 100.0f)]
		public float AOEps
		{
			set { _ao.Eps = value; }
		}


		bool _BBEnabled;
		[Group("Ambient occlusion (bilateral blur)")]
		[DesignerName("Enabled")]
		public bool BBEnabled
		{
			get { return _BBEnabled; }
			set { _BBEnabled = value; }
		}

		[Group("Ambient occlusion (bilateral blur)")]
		[DesignerName("Normal discr.")]
		[Range(0.0f, 30.0f)]
		public float BBNormalEffect
		{
			set { _aoBlur.NormalEffect = value; }
		}

		[Group("Ambient occlusion (bilateral blur)")]
		[DesignerName("Depth discr.")]
		[Range(0.0f, 3.0f)]
		public float BBDepthEffect
		{
			set { _aoBlur.DepthEffect = value; }
		}

		[Group("Performance")]
		[DesignerName("Max AO radius")]
		[Range(0.0f, 2.0f)]
		public float AOMaxScreenRadius
		{
			set { _ao.MaxScreenRadius = value; }
		}

		int _DOFPasses;
		[Group("Performance")]
		[DesignerName("Blur passes")]
		[Range(0.0f, 10.0f)]
		public int DOFPasses
		{
			get { return _DOFPasses; }
			set { _DOFPasses = value; }
		}
		
		bool _Supersampling;
		[Group("Performance")]
		[Hide]
		public bool Supersampling
		{
			set { _Supersampling = value; }
		}

		[Group("Hipster mode")]
		[DesignerName("Enabled")]
		public bool CCEnabled
		{
			set { _blitter.ColorRampEnabled = value; }
		}

		bool _DOFEnabled;
		[Group("Lens artifact simulation")]
		[DesignerName("Enabled")]
		public bool DOFEnabled
		{
			get { return _DOFEnabled; }
			set { _DOFEnabled = value; }
		}

		[Group("Lens artifact simulation")]
		[DesignerName("Focus range")]
		[Range(0.0f, 1000.0f)]
		public float DOFFocusRange
		{
			set { _blitter.FocusRange = value; }
		}

		float _DOFFocusOffset;
		[Group("Lens artifact simulation")]
		[DesignerName("Focus offset")]
		[Range(-100.0f, 100.0f)]
		public float DOFFocusOffset
		{
			get { return _DOFFocusOffset; }
			set { _DOFFocusOffset = value; }
		}

		Entity _Focus;
		[Group("Lens artifact simulation")]
		[DesignerName("Focus entity")]
		public Entity Focus
		{
			get { return _Focus; }
		}

		bool _GEnabled;
		[Group("Intensity perception enhancement")]
		[DesignerName("Enabled")]
		public bool GEnabled
		{
			get { return _GEnabled; }
			set { _GEnabled = value; }
		}

		EmissivePass _emissivePass;

		/// <summary>
		/// When disabled, or during a depth pass, the node falls back to a plain draw of its
		/// children. A missing camera returns before any framebuffer is locked, so nothing leaks
		/// from the pool.
		/// </summary>
		protected override void OnDraw()
		{
			if (!Enabled || Context.Pass is DepthPass)
			{
				base.OnDraw();
				return;
			}

			if (Context.Camera == null) return;

			// Despite its name, this buffer first receives the AO term and then the lit image, and
			// it stays bound as the target from the push below until the pop after RenderEmissive.
			var diffuseGBuffer = FramebufferPool.Lock(Format.RGBA8888, false);
			Context.PushRenderTarget(diffuseGBuffer, true);
			Context.Clear(new Float4(0, 0, 0, 1), 1.0f);
			Context.PopRenderTarget();

			var aoMapBilateralBlur = FramebufferPool.Lock(Format.RGBA8888, false);
			Context.PushRenderTarget(aoMapBilateralBlur, true);
			Context.Clear(new Float4(0, 0, 0, 1), 1.0f);
			Context.PopRenderTarget();

			// Each Begin/End pair brackets a full scene draw, so the children are rendered twice
			// per frame for the two G-buffer targets.
			_gBuffer.DiffuseShininess.Begin();
			DrawScene();
			_gBuffer.DiffuseShininess.End();

			_gBuffer.NormalDepth.Begin();
			DrawScene();
			_gBuffer.NormalDepth.End();

			Context.PushRenderTarget(diffuseGBuffer, true);
			// Clearing to the ambient colour means that with AO off the buffer holds a flat
			// AOColor for MultiplyDiffuse to scale.
			Context.Clear(new Float4(AOColor, 1), 1.0f);
			if (AOEnabled)
				_ao.Draw(_gBuffer);

			// Separable blur: the horizontal pass reads diffuseGBuffer and writes
			// aoMapBilateralBlur. The vertical pass then reads that result and writes back into
			// diffuseGBuffer, which is the still-pushed outer target. Swapping the passes would
			// make the second one read stale data.
			if (BBEnabled)
			{
				Context.PushRenderTarget(aoMapBilateralBlur, true);
				_aoBlur.Direction = new Float2(1, 0);
				_aoBlur.Draw(_gBuffer, diffuseGBuffer.ColorBuffer);
				Context.PopRenderTarget();

				_aoBlur.Direction = new Float2(0, 1);
				_aoBlur.Draw(_gBuffer, aoMapBilateralBlur.ColorBuffer);
			}

			// The order matters. AO is scaled by diffuse, lights are then added, and the emissive
			// step runs last because it reuses the DiffuseShininess framebuffer as scratch after
			// MultiplyDiffuse has sampled its texture.
			MultiplyDiffuse();
			RenderLights();
			RenderEmissive(_gBuffer.DiffuseShininess.Framebuffer);
			Context.PopRenderTarget();


			int w = diffuseGBuffer.Size.X;
			int h = diffuseGBuffer.Size.Y;

			// Both buffers match the lit image in size, so the ping-pong blur below needs no
			// rescaling.
			var result = FramebufferPool.Lock(w, h, Format.RGBA8888, false);
			var scratch = FramebufferPool.Lock(w, h, Format.RGBA8888, false);

			// With DOF off, the blitter writes straight to the caller's current target. With DOF
			// on it writes into result, which is blurred and blitted later.
			if (DOFEnabled)
				Context.PushRenderTarget(result, true);
			Context.Clear(new Float4(0, 0, 0, 1), 1.0f);
			// Distance from the camera to the focus entity plus the offset. For example, a camera
			// at the origin and a focus at (0,0,30) with offset -5 give a FocusDepth of 25.
			// Without a focus entity only the offset is used.
			_blitter.FocusDepth = (Focus != null && Focus.Transform != null) ? Vector.Length(Context.Camera.Transform.AbsolutePosition - Focus.Transform.AbsolutePosition) + DOFFocusOffset : DOFFocusOffset;
			_blitter.Draw(diffuseGBuffer.ColorBuffer, DOFEnabled);
			if (DOFEnabled)
				Context.PopRenderTarget();

			if (DOFEnabled)
			{
				var from = result;
				var to = scratch;

				// Each pass blurs horizontally and then vertically, swapping from and to after
				// each half, so a full pass leaves the newest image back in result. With DOFPasses
				// 0 the loop is skipped and the unblurred result is blitted.
				for (var pass = 0; pass < DOFPasses; pass++)
				{
					Context.PushRenderTarget(to, true);
					Context.Clear(Uno.Application.Current.ClearColor, 1.0f);
					DirectionalBlur(from.ColorBuffer, new Float2(1, 0));
					Context.PopRenderTarget();

					var temp = from;
					from = to;
					to = temp;

					Context.PushRenderTarget(to, true);
					Context.Clear(Uno.Application.Current.ClearColor, 1.0f);
					DirectionalBlur(from.ColorBuffer, new Float2(0, 1));
					Context.PopRenderTarget();

					temp = from;
					from = to;
					to = temp;
				}

				// Alpha writes are off, so the caller's target keeps its own alpha channel.
				Blit(from.ColorBuffer, false);
			}

			FramebufferPool.Release(result);
			FramebufferPool.Release(scratch);

			FramebufferPool.Release(diffuseGBuffer);
			FramebufferPool.Release(aoMapBilateralBlur);

			// Called only after every pooled buffer has been released, ending the frame for both
			// G-buffer targets.
			_gBuffer.DiffuseShininess.EndFrame();
			_gBuffer.NormalDepth.EndFrame();
		}

		/// <summary>
		/// Glow pass, run only when GEnabled is set. The scene is drawn under the emissive pass
		/// into fb, then downsampled three times, each level blurred from the previous one. All
		/// four levels are then blended onto the lit image with weights 0.1, 0.3, 0.4 and 0.5.
		/// </summary>
		void RenderEmissive(Framebuffer fb)
		{
			if (!GEnabled) return;

			Context.PushRenderTarget(fb, true);
			// Quad-based clear with depth test and depth writes off, so colour is reset while the
			// depth from the G-buffer fill stays in place for the emissive draw.
			ClearColor();
			Context.PushPass(_emissivePass);
			DrawScene();
			Context.PopPass();

			// Sizes come from fb, the current target. A 1280x720 fb gives buffers of 640x360,
			// 320x180 and 160x90.
			var halfBuf = FramebufferPool.Lock(Context.RenderTarget.Size / 2, Format.RGBA8888, true);
			var quatBuf = FramebufferPool.Lock(Context.RenderTarget.Size / 4, Format.RGBA8888, true);
			var octuBuf = FramebufferPool.Lock(Context.RenderTarget.Size / 8, Format.RGBA8888, true);

			Context.PushRenderTarget(halfBuf, true);
			Context.Clear(new Float4(0.0f), 1.0f);
			BlitBlur(fb.ColorBuffer);

			Context.PushRenderTarget(quatBuf, true);
			Context.Clear(new Float4(0.0f), 1.0f);
			BlitBlur(halfBuf.ColorBuffer);

			Context.PushRenderTarget(octuBuf, true);
			Context.Clear(new Float4(0.0f), 1.0f);
			BlitBlur(quatBuf.ColorBuffer);

			// Four pops undo the pushes of fb, halfBuf, quatBuf and octuBuf, returning to the
			// lit-image target that the blends below draw onto.
			Context.PopRenderTarget();
			Context.PopRenderTarget();
			Context.PopRenderTarget();
			Context.PopRenderTarget();

			BlitBlend(fb.ColorBuffer, 0.1f);
			BlitBlend(halfBuf.ColorBuffer, 0.3f);
			BlitBlend(quatBuf.ColorBuffer, 0.4f);
			BlitBlend(octuBuf.ColorBuffer, 0.5f);

			FramebufferPool.Release(quatBuf);
			FramebufferPool.Release(halfBuf);
			FramebufferPool.Release(octuBuf);
		}

		/// <summary>
		/// Throws rather than skipping when no camera is set, although OnDraw already returns early
		/// in that case. The private camera mirrors the active camera's aspect, FOV and pose, and
		/// it stays pushed while every entity's Light components are visited.
		/// </summary>
		void RenderLights()
		{
			if (!LEnabled) return;

			if (Context.Camera == null) throw new Exception("No camera set");
			_cam.Aspect = Context.Camera.Frustum.Aspect;
			_cam.UseContextAspect = Context.Camera.Frustum.UseContextAspect;
			_cam.FovDegrees = Context.Camera.Frustum.FovDegrees;
			_cam.Entity.Transform.AbsolutePosition = Context.Camera.FindTransform().AbsolutePosition;
			_cam.Entity.Transform.AbsoluteRotationQuaternion =  Context.Camera.FindTransform().AbsoluteRotationQuaternion;
			Context.PushCamera(_cam.Entity);

			TraverseType<Entity>(VisitEntity);

			Context.PopCamera();
		}

		void VisitEntity(Entity entity)
		{
			entity.Components.Each<Uno.Scenes.Light>(VisitLight);
		}

		/// <summary>
		/// With shadows on, a light goes to _lightRenderer with DrawShadows false and then to the
		/// shadow renderer. Otherwise only _lightRenderer handles it, with DrawShadows true. The
		/// environment renderer receives every light in both cases.
		/// </summary>
		void VisitLight(Uno.Scenes.Light light)
		{
			// attach visitors here - they will visit every light
			if (LShadows)
			{
				_lightRenderer.DrawShadows = false;
				light.Accept(_lightRenderer);
				light.Accept(_shadowRenderer);
			}
			else
			{
				_lightRenderer.DrawShadows = true;
				light.Accept(_lightRenderer);
			}
			light.Accept(_envRenderer);
		}

		/// <summary>
		/// One index/vertex pair per draw call, each holding its own copy of the same unit quad.
		/// </summary>
		IndexBuffer _clearColorIndices;

		VertexBuffer _clearColorVertices;

		IndexBuffer _multiplyDiffuseIndices;

		VertexBuffer _multiplyDiffuseVertices;

		IndexBuffer _blitBlurIndices;

		VertexBuffer _blitBlurVertices;

		IndexBuffer _blitBlendIndices;

		VertexBuffer _blitBlendVertices;

		IndexBuffer _blitIndices;

		VertexBuffer _blitVertices;

		IndexBuffer _directionalBlurIndices;

		VertexBuffer _directionalBlurVertices;

		/// <summary>
		/// The unit quad spans (0,0) to (1,1) as two triangles, 0-1-2 and 2-3-0. Each vertex is two
		/// floats, which gives the stride of 8 used in every Attrib call, and six indices per draw.
		/// </summary>
		void init_DrawCalls()
		{
			var quadVertices = new Float2[]
			{
				new Float2(0.0f, 0.0f), new Float2(1.0f, 0.0f), new Float2(1.0f, 1.0f), new Float2(0.0f, 1.0f)
			};
			var quadIndices = new ushort[]
			{
				0, 1, 2, 2, 3, 0
			};
			_clearColorIndices = new IndexBuffer(BufferConverters.ToBuffer(quadIndices), BufferUsage.Immutable);
			_clearColorVertices = new VertexBuffer(BufferConverters.ToBuffer(quadVertices), BufferUsage.Immutable);
			_multiplyDiffuseIndices = new IndexBuffer(BufferConverters.ToBuffer(quadIndices), BufferUsage.Immutable);
			_multiplyDiffuseVertices = new VertexBuffer(BufferConverters.ToBuffer(quadVertices), BufferUsage.Immutable);
			_blitBlurIndices = new IndexBuffer(BufferConverters.ToBuffer(quadIndices), BufferUsage.Immutable);
			_blitBlurVertices = new VertexBuffer(BufferConverters.ToBuffer(quadVertices), BufferUsage.Immutable);
			_blitBlendIndices = new IndexBuffer(BufferConverters.ToBuffer(quadIndices), BufferUsage.Immutable);
			_blitBlendVertices = new VertexBuffer(BufferConverters.ToBuffer(quadVertices), BufferUsage.Immutable);
			_blitIndices = new IndexBuffer(BufferConverters.ToBuffer(quadIndices), BufferUsage.Immutable);
			_blitVertices = new VertexBuffer(BufferConverters.ToBuffer(quadVertices), BufferUsage.Immutable);
			_directionalBlurIndices = new IndexBuffer(BufferConverters.ToBuffer(quadIndices), BufferUsage.Immutable);
			_directionalBlurVertices = new VertexBuffer(BufferConverters.ToBuffer(quadVertices), BufferUsage.Immutable);
			_clearColorDraw = new GLDrawCall((GLProgram)BundleRegistry.Get(64));
			_multiplyDiffuseDraw = new GLDrawCall((GLProgram)BundleRegistry.Get(65));
			_blitBlurDraw = new GLDrawCall((GLProgram)BundleRegistry.Get(66));
			_blitBlendDraw = new GLDrawCall((GLProgram)BundleRegistry.Get(67));
			_blitDraw = new GLDrawCall((GLProgram)BundleRegistry.Get(68));
			_directionalBlurDraw = new GLDrawCall((GLProgram)BundleRegistry.Get(69));
		}

		GLDrawCall _clearColorDraw;

		void ClearColor()
		{
			_clearColorDraw.DepthTestEnabled = false;
			_clearColorDraw.WriteDepth = false;
			_clearColorDraw.LineWidth = 1.0f;
			_clearColorDraw.Use();
			_clearColorDraw.Attrib(0, VertexAttributeType.Float2, _clearColorVertices, 8, 0);
			_clearColorDraw.Draw(6, IndexType.UShort, _clearColorIndices);
		}

		GLDrawCall _multiplyDiffuseDraw;

		/// <summary>
		/// Renders the child nodes under whatever pass and target the caller has set, then flushes
		/// the context. It does nothing without a camera.
		/// </summary>
		void DrawScene()
		{
			if (Context.Camera == null) return;
			base.OnDraw();
			Context.Flush();
		}

		/// <summary>
		/// The blend factors give result = output × existing colour + 0. For example, an AO value
		/// of 0.5 already in the target and a shader output of 0.8 leave 0.4.
		/// </summary>
		void MultiplyDiffuse()
		{
			_multiplyDiffuseDraw.BlendEnabled = true;
			_multiplyDiffuseDraw.BlendSrcRgb = BlendOperand.DstColor;
			_multiplyDiffuseDraw.BlendSrcAlpha = BlendOperand.DstColor;
			_multiplyDiffuseDraw.BlendDstRgb = BlendOperand.Zero;
			_multiplyDiffuseDraw.BlendDstAlpha = BlendOperand.Zero;
			_multiplyDiffuseDraw.DepthTestEnabled = false;
			_multiplyDiffuseDraw.LineWidth = 1.0f;
			_multiplyDiffuseDraw.Use();
			_multiplyDiffuseDraw.Attrib(0, VertexAttributeType.Float2, _multiplyDiffuseVertices, 8, 0);
			_multiplyDiffuseDraw.Sampler(1, _gBuffer.DiffuseShininess.Texture);
			_multiplyDiffuseDraw.Draw(6, IndexType.UShort, _multiplyDiffuseIndices);
		}

		GLDrawCall _blitBlurDraw;

		/// <summary>
		/// Samples four diagonal offsets, each 1.5 texels away. For a 640-wide texture the X offset
		/// is 1.5/640, about 0.0023, which halves the glow resolution without gaps. Alpha is left
		/// untouched.
		/// </summary>
		void BlitBlur(Texture2D texture)
		{
			_blitBlurDraw.WriteAlpha = false;
			_blitBlurDraw.LineWidth = 1.0f;
			_blitBlurDraw.Use();
			_blitBlurDraw.Attrib(0, VertexAttributeType.Float2, _blitBlurVertices, 8, 0);
			_blitBlurDraw.Uniform(1, new Float2(1.5f / texture.Size.X, 1.5f / texture.Size.Y) * new Float2(-1f, 1f));
			_blitBlurDraw.Uniform(2, new Float2(1.5f / texture.Size.X, 1.5f / texture.Size.Y) * new Float2(1f, 1f));
			_blitBlurDraw.Uniform(3, new Float2(1.5f / texture.Size.X, 1.5f / texture.Size.Y) * new Float2(-1f, -1f));
			_blitBlurDraw.Uniform(4, new Float2(1.5f / texture.Size.X, 1.5f / texture.Size.Y) * new Float2(1f, -1f));
			_blitBlurDraw.Sampler(5, texture, SamplerState.LinearClamp);
			_blitBlurDraw.Draw(6, IndexType.UShort, _blitBlurIndices);
		}

		GLDrawCall _blitBlendDraw;

		/// <summary>
		/// Applies mul as a uniform weight and enables blending with SrcColor as the source factor.
		/// Alpha writes are off, so only colour changes.
		/// </summary>
		void BlitBlend(Texture2D texture, float mul)
		{
			_blitBlendDraw.BlendEnabled = true;
			_blitBlendDraw.BlendSrcRgb = BlendOperand.SrcColor;
			_blitBlendDraw.BlendSrcAlpha = BlendOperand.SrcColor;
			_blitBlendDraw.WriteAlpha = false;
			_blitBlendDraw.LineWidth = 1.0f;
			_blitBlendDraw.Use();
			_blitBlendDraw.Attrib(0, VertexAttributeType.Float2, _blitBlendVertices, 8, 0);
			_blitBlendDraw.Uniform(1, mul);
			_blitBlendDraw.Sampler(2, texture, SamplerState.LinearClamp);
			_blitBlendDraw.Draw(6, IndexType.UShort, _blitBlendIndices);
		}

		GLDrawCall _blitDraw;

		/// <summary>
		/// writeAlpha decides whether the target's alpha channel is overwritten as well.
		/// </summary>
		void Blit(Texture2D texture, bool writeAlpha)
		{
			_blitDraw.WriteAlpha = writeAlpha;
			_blitDraw.LineWidth = 1.0f;
			_blitDraw.Use();
			_blitDraw.Attrib(0, VertexAttributeType.Float2, _blitVertices, 8, 0);
			_blitDraw.Sampler(1, texture, SamplerState.LinearClamp);
			_blitDraw.Draw(6, IndexType.UShort, _blitIndices);
		}

		GLDrawCall _directionalBlurDraw;

		/// <summary>
		/// Dividing the direction by the texture size gives a one-texel step along one axis. For
		/// example, (1,0) on a 1280-wide texture becomes (1/1280, 0). Depth test and depth writes
		/// are off, so the blur ignores scene depth.
		/// </summary>
		void DirectionalBlur(Texture2D tex, Float2 dir)
		{
			_directionalBlurDraw.DepthTestEnabled = false;
			_directionalBlurDraw.WriteDepth = false;
			_directionalBlurDraw.LineWidth = 1.0f;
			_directionalBlurDraw.Use();
			_directionalBlurDraw.Attrib(0, VertexAttributeType.Float2, _directionalBlurVertices, 8, 0);
			_directionalBlurDraw.Uniform(1, new Float2(dir.X / tex.Size.X, dir.Y / tex.Size.Y));
			_directionalBlurDraw.Sampler(2, tex);
			_directionalBlurDraw.Draw(6, IndexType.UShort, _directionalBlurIndices);
		}
	}
}
