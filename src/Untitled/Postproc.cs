/*
 * Draws a node's children, optionally through a full-screen distortion pass, and then blends
 * several full-screen overlays on top. When postProc equals 1 the children are rendered into a
 * pooled offscreen framebuffer, which a shader then draws to the current target using the Sin
 * distortion settings; otherwise the children draw directly. An image overlay, a flat color
 * overlay, a scanline texture and a vignette texture are then blended over the result in that
 * order, and the first two are skipped when their alpha is at or near zero. Each pass has its own
 * quad buffers and GLDrawCall, built once by the constructor through init_DrawCalls. OnDraw
 * depends on that setup having run. The designer-facing properties store values that OnDraw reads
 * each frame, and only Index clamps its input.
 */
using Uno;
using Uno.Collections;
using Uno.Graphics;
using Uno.Content.Models;
using Uno.Scenes;
using Uno.Designer;
using Uno.Platform;
using Uno.Compiler;

namespace Untitled
{
	/// <summary>
	/// Scene node whose OnDraw wraps base.OnDraw, so every child of this node is drawn before the
	/// overlays are blended over it.
	/// </summary>
	public class Postproc: Node
	{
		/// <summary>
		/// Candidate images for the image overlay pass; its two-element length bounds the Index
		/// clamp, so adding entries widens the selectable range automatically.
		/// </summary>
		Texture2D[] textures = new [] {
			(Texture2D)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(4),
			(Texture2D)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(5)
		};

		/// <summary>
		/// Texture drawn with multiplicative blending as the final pass of every frame.
		/// </summary>
		Texture2D vignette = (Texture2D)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(3);
		/// <summary>
		/// Texture multiplied over the frame by the scanline pass, which samples it with
		/// NearestClamp filtering.
		/// </summary>
		Texture2D scanlines = (Texture2D)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(2);
		/// <summary>
		/// One index buffer and one vertex buffer per draw pass, all filled in init_DrawCalls; the
		/// suffix after OnDraw_VertexData pairs each buffer with the _draw field of the same code.
		/// </summary>
		IndexBuffer OnDraw_VertexData_d6efa62b_2_5_2;
		VertexBuffer OnDraw_VertexData_d6efa62b_2_5_3;
		IndexBuffer OnDraw_VertexData_d6efa60c_2_5_2;
		VertexBuffer OnDraw_VertexData_d6efa60c_2_5_3;
		IndexBuffer OnDraw_VertexData_d6efa66d_2_5_2;
		VertexBuffer OnDraw_VertexData_d6efa66d_2_5_3;
		IndexBuffer OnDraw_VertexData_d6efa64e_2_5_2;
		VertexBuffer OnDraw_VertexData_d6efa64e_2_5_3;
		IndexBuffer OnDraw_VertexData_d6efa6af_2_5_2;
		VertexBuffer OnDraw_VertexData_d6efa6af_2_5_3;
		/// <summary>
		/// One GLDrawCall per pass, each bound to its own program from BundleRegistry; OnDraw
		/// reconfigures blend and depth state on each before every use.
		/// </summary>
		Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall _draw_d6efa62b;
		Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall _draw_d6efa60c;
		Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall _draw_d6efa66d;
		Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall _draw_d6efa64e;
		Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall _draw_d6efa6af;
		/// <summary>
		/// Background written into the offscreen framebuffer before children draw, with alpha
		/// forced to 1; it has no effect when postProc is not 1, because no clear is issued then.
		/// </summary>
		[Uno.Designer.ColorAttribute]
		public Float3 ClearColor
		{
			[Uno.Designer.ColorAttribute]
			get { return _ClearColor; }
			[Uno.Designer.ColorAttribute]
			set { _ClearColor = value; }
		}

		[global::Uno.Designer.ColorAttribute]
		Float3 _ClearColor;

		/// <summary>
		/// Selects which entry of textures the image overlay samples; write-only, and the stored
		/// value goes to the index field.
		/// </summary>
		[Uno.Designer.GroupAttribute("Image overlay")]
		public float Index
		{
			// Clamp keeps the array index in range: with two textures a value of 7 becomes 1 and
			// -3 becomes 0.
			[Uno.Designer.GroupAttribute("Image overlay")]
			set { index = Uno.Math.Clamp(value, 0.0f, textures.Length - 1); }
		}

		/// <summary>
		/// Truncated by an int cast in OnDraw, so 0.9 still picks textures[0]; only a value of
		/// exactly 1.0 reaches textures[1].
		/// </summary>
		float index = 0;
		/// <summary>
		/// Base opacity of the image overlay; OnDraw skips that pass entirely when this is at or
		/// below 0.01, and the setter itself does not clamp.
		/// </summary>
		[Uno.Designer.DesignerName("Image alpha")]
		[Uno.Designer.RangeAttribute(0.0f, 1.0f)]
		[Uno.Designer.GroupAttribute("Image overlay")]
		public float Alpha
		{
			[Uno.Designer.DesignerName("Image alpha")]
			[Uno.Designer.RangeAttribute(0.0f, 1.0f)]
			[Uno.Designer.GroupAttribute("Image overlay")]
			get { return _Alpha; }
			[Uno.Designer.GroupAttribute("Image overlay")]
			[Uno.Designer.RangeAttribute(0.0f, 1.0f)]
			[Uno.Designer.DesignerName("Image alpha")]
			set { _Alpha = value; }
		}

		/// <summary>
		/// Strength of the time-based dip subtracted from Alpha; 0 gives a steady overlay.
		/// </summary>
		[Uno.Designer.GroupAttribute("Image overlay")]
		[Uno.Designer.DesignerName("Image flicker")]
		public float Flicker
		{
			[Uno.Designer.GroupAttribute("Image overlay")]
			[Uno.Designer.DesignerName("Image flicker")]
			get { return _Flicker; }
			[Uno.Designer.DesignerName("Image flicker")]
			[Uno.Designer.GroupAttribute("Image overlay")]
			set { _Flicker = value; }
		}

		[global::Uno.Designer.DesignerNameAttribute("Image alpha")]
		[global::Uno.Designer.RangeAttribute(0.0f, 1.0f)]
		[global::Uno.Designer.GroupAttribute("Image overlay")]
		float _Alpha;

		[global::Uno.Designer.GroupAttribute("Image overlay")]
		[global::Uno.Designer.DesignerNameAttribute("Image flicker")]
		float _Flicker;

		/// <summary>
		/// Compared for exact equality with 1.0 in OnDraw, so it acts as an on/off switch despite
		/// being a float.
		/// </summary>
		[global::Uno.Designer.DesignerNameAttribute("Enable postproc")]
		float _postProc;
		/// <summary>
		/// Only the value 1.0 turns on the offscreen distortion pass; any other value, including
		/// 0.999, draws children directly.
		/// </summary>
		[Uno.Designer.DesignerName("Enable postproc")]
		public float postProc
		{
			[Uno.Designer.DesignerName("Enable postproc")]
			get { return _postProc; }
			[Uno.Designer.DesignerName("Enable postproc")]
			set { _postProc = value; }
		}

		/// <summary>
		/// Passed straight to the scanline shader as uniform 1 every frame, whatever its value.
		/// </summary>
		[Uno.Designer.DesignerName("Scanline Alpha")]
		[Uno.Designer.RangeAttribute(0.0f, 1.0f)]
		public float ScanAlpha
		{
			[Uno.Designer.DesignerName("Scanline Alpha")]
			[Uno.Designer.RangeAttribute(0.0f, 1.0f)]
			get { return _ScanAlpha; }
			[Uno.Designer.DesignerName("Scanline Alpha")]
			[Uno.Designer.RangeAttribute(0.0f, 1.0f)]
			set { _ScanAlpha = value; }
		}

		[global::Uno.Designer.DesignerNameAttribute("Scanline Alpha")]
		[global::Uno.Designer.RangeAttribute(0.0f, 1.0f)]
		float _ScanAlpha;

		/// <summary>
		/// Write-only; the value is stored in _RGBDist as given.
		/// </summary>
		[Uno.Designer.DesignerName("Distance")]
		[Uno.Designer.RangeAttribute(0.0f, 0.2f)]
		[Uno.Designer.GroupAttribute("RGB Distort")]
		public float RGBDist
		{
			[Uno.Designer.DesignerName("Distance")]
			[Uno.Designer.RangeAttribute(0.0f, 0.2f)]
			[Uno.Designer.GroupAttribute("RGB Distort")]
			set { _RGBDist = value; }
		}

		[global::Uno.Designer.DesignerNameAttribute("Distance")]
		[global::Uno.Designer.RangeAttribute(0.0f, 0.2f)]
		[global::Uno.Designer.GroupAttribute("RGB Distort")]
		float _RGBDist;

		/// <summary>
		/// Write-only; the value is stored in _RGBAngle as given.
		/// </summary>
		[Uno.Designer.RangeAttribute(0.0f, 6.28f)]
		[Uno.Designer.GroupAttribute("RGB Distort")]
		[Uno.Designer.DesignerName("Angle")]
		public float RGBAngle
		{
			[Uno.Designer.GroupAttribute("RGB Distort")]
			[Uno.Designer.DesignerName("Angle")]
			[Uno.Designer.RangeAttribute(0.0f, 6.28f)]
			set { _RGBAngle = value; }
		}

		[global::Uno.Designer.DesignerNameAttribute("Angle")]
		[global::Uno.Designer.RangeAttribute(0.0f, 6.28f)]
		[global::Uno.Designer.GroupAttribute("RGB Distort")]
		float _RGBAngle;

		/// <summary>
		/// Sent to the distortion shader as uniform 3 only while postProc is 1.
		/// </summary>
		[Uno.Designer.RangeAttribute(0.0f, 1.0f)]
		[Uno.Designer.GroupAttribute("Sin Distort")]
		[Uno.Designer.DesignerName("Amplitude")]
		public float SinAmp
		{
			[Uno.Designer.RangeAttribute(0.0f, 1.0f)]
			[Uno.Designer.GroupAttribute("Sin Distort")]
			[Uno.Designer.DesignerName("Amplitude")]
			get { return _SinAmp; }
			[Uno.Designer.RangeAttribute(0.0f, 1.0f)]
			[Uno.Designer.DesignerName("Amplitude")]
			[Uno.Designer.GroupAttribute("Sin Distort")]
			set { _SinAmp = value; }
		}

		[global::Uno.Designer.RangeAttribute(0.0f, 1.0f)]
		[global::Uno.Designer.DesignerNameAttribute("Amplitude")]
		[global::Uno.Designer.GroupAttribute("Sin Distort")]
		float _SinAmp;

		/// <summary>
		/// Sent both directly as uniform 1 and cubed as uniform 4 of the distortion pass.
		/// </summary>
		[Uno.Designer.RangeAttribute(0.0f, 10.0f)]
		[Uno.Designer.GroupAttribute("Sin Distort")]
		[Uno.Designer.DesignerName("Frequence")]
		public float SinFreq
		{
			[Uno.Designer.RangeAttribute(0.0f, 10.0f)]
			[Uno.Designer.DesignerName("Frequence")]
			[Uno.Designer.GroupAttribute("Sin Distort")]
			get { return _SinFreq; }
			[Uno.Designer.GroupAttribute("Sin Distort")]
			[Uno.Designer.RangeAttribute(0.0f, 10.0f)]
			[Uno.Designer.DesignerName("Frequence")]
			set { _SinFreq = value; }
		}

		[global::Uno.Designer.DesignerNameAttribute("Frequence")]
		[global::Uno.Designer.GroupAttribute("Sin Distort")]
		[global::Uno.Designer.RangeAttribute(0.0f, 10.0f)]
		float _SinFreq;

		/// <summary>
		/// Sent to the distortion shader as uniform 2.
		/// </summary>
		[Uno.Designer.RangeAttribute(0.0f, 50.0f)]
		[Uno.Designer.DesignerName("Noise")]
		[Uno.Designer.GroupAttribute("Sin Distort")]
		public float SinNoise
		{
			[Uno.Designer.RangeAttribute(0.0f, 50.0f)]
			[Uno.Designer.GroupAttribute("Sin Distort")]
			[Uno.Designer.DesignerName("Noise")]
			get { return _SinNoise; }
			[Uno.Designer.DesignerName("Noise")]
			[Uno.Designer.RangeAttribute(0.0f, 50.0f)]
			[Uno.Designer.GroupAttribute("Sin Distort")]
			set { _SinNoise = value; }
		}

		[global::Uno.Designer.DesignerNameAttribute("Noise")]
		[global::Uno.Designer.RangeAttribute(0.0f, 50.0f)]
		[global::Uno.Designer.GroupAttribute("Sin Distort")]
		float _SinNoise;

		/// <summary>
		/// Multiplied by frame time before upload, so the uniform grows steadily; a negative value
		/// makes it decrease instead.
		/// </summary>
		[Uno.Designer.GroupAttribute("Sin Distort")]
		[Uno.Designer.RangeAttribute(-5.0f, 5.0f)]
		[Uno.Designer.DesignerName("Roll speed")]
		public float SinRoll
		{
			[Uno.Designer.GroupAttribute("Sin Distort")]
			[Uno.Designer.RangeAttribute(-5.0f, 5.0f)]
			[Uno.Designer.DesignerName("Roll speed")]
			get { return _SinRoll; }
			[Uno.Designer.RangeAttribute(-5.0f, 5.0f)]
			[Uno.Designer.DesignerName("Roll speed")]
			[Uno.Designer.GroupAttribute("Sin Distort")]
			set { _SinRoll = value; }
		}

		[global::Uno.Designer.GroupAttribute("Sin Distort")]
		[global::Uno.Designer.RangeAttribute(-5.0f, 5.0f)]
		[global::Uno.Designer.DesignerNameAttribute("Roll speed")]
		float _SinRoll;

		/// <summary>
		/// RGBA color of the flat overlay; W is its base opacity, and the pass is skipped when W is
		/// zero or negative.
		/// </summary>
		[Uno.Designer.DesignerName("Color")]
		[Uno.Designer.GroupAttribute("First overlay")]
		[Uno.Designer.ColorAttribute]
		public Float4 OverlayColor
		{
			[Uno.Designer.ColorAttribute]
			[Uno.Designer.GroupAttribute("First overlay")]
			[Uno.Designer.DesignerName("Color")]
			get { return _OverlayColor; }
			[Uno.Designer.ColorAttribute]
			[Uno.Designer.DesignerName("Color")]
			[Uno.Designer.GroupAttribute("First overlay")]
			set { _OverlayColor = value; }
		}

		[global::Uno.Designer.ColorAttribute]
		[global::Uno.Designer.DesignerNameAttribute("Color")]
		[global::Uno.Designer.GroupAttribute("First overlay")]
		Float4 _OverlayColor;

		/// <summary>
		/// Amount the overlay opacity dips with time, using the same oscillation as the image
		/// flicker.
		/// </summary>
		[Uno.Designer.ColorAttribute]
		[Uno.Designer.DesignerName("Flicker")]
		[Uno.Designer.GroupAttribute("First overlay")]
		public float OverlayFlicker
		{
			[Uno.Designer.DesignerName("Flicker")]
			[Uno.Designer.GroupAttribute("First overlay")]
			[Uno.Designer.ColorAttribute]
			get { return _OverlayFlicker; }
			[Uno.Designer.GroupAttribute("First overlay")]
			[Uno.Designer.DesignerName("Flicker")]
			[Uno.Designer.ColorAttribute]
			set { _OverlayFlicker = value; }
		}

		[global::Uno.Designer.ColorAttribute]
		[global::Uno.Designer.DesignerNameAttribute("Flicker")]
		[global::Uno.Designer.GroupAttribute("First overlay")]
		float _OverlayFlicker;

		/// <summary>
		/// Runs every pass in a fixed order: the children (possibly via the offscreen distortion),
		/// then the image overlay, the color overlay, the scanlines and the vignette. Later passes
		/// blend over earlier ones, so reordering changes the result.
		/// </summary>
		protected override void OnDraw()
		{
			if (postProc == 1.0f)
			{
				var size = Context.Viewport.Size;
				// Borrows a framebuffer of viewport size; it must be returned with
				// FramebufferPool.Release after its color buffer has been sampled.
				var framebuffer = FramebufferPool.Lock(size, Format.RGBA8888, true);
				// Redirects base.OnDraw into the borrowed framebuffer so the children's output can
				// be sampled as a texture.
				Context.PushRenderTarget(framebuffer, true);
				// Clears color to ClearColor with alpha 1 and depth to 1.0, so each frame starts
				// from an empty depth buffer.
				Context.Clear(new Float4(ClearColor, 1.0f), 1.0f);
				base.OnDraw();
				// Restores the previous render target before the distortion quad draws, so the
				// quad lands on the screen target and not on the texture it samples.
				Context.PopRenderTarget();
				_draw_d6efa62b.LineWidth = 1.0f;
				_draw_d6efa62b.Use();
				// Stride 8 is one Float2 of two 4-byte floats per vertex, matching the quad data
				// built in init_DrawCalls.
				_draw_d6efa62b.Attrib(0, VertexAttributeType.Float2, OnDraw_VertexData_d6efa62b_2_5_3, 8, 0);
				_draw_d6efa62b.Uniform(1, SinFreq);
				_draw_d6efa62b.Uniform(2, SinNoise);
				_draw_d6efa62b.Uniform(3, SinAmp);
				// Cube of SinFreq, for example 2 gives 8 and 0.5 gives 0.125.
				_draw_d6efa62b.Uniform(4, Math.Pow(SinFreq, 3.0f));
				// Time-scaled roll offset, for example SinRoll -2 at FrameTime 3 gives -6.
				_draw_d6efa62b.Uniform(5, SinRoll * (float)Uno.Application.Current.FrameTime);
				// Samples the children's rendering with nearest filtering and clamped edges.
				_draw_d6efa62b.Sampler(6, framebuffer.ColorBuffer, Uno.Graphics.SamplerState.NearestClamp);
				_draw_d6efa62b.Sampler(7, (Texture2D)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(11));
				// Six ushort indices are two triangles covering the unit quad.
				_draw_d6efa62b.Draw(6, IndexType.UShort, OnDraw_VertexData_d6efa62b_2_5_2);
				// Released only after Draw has used its color buffer; releasing earlier would hand
				// the buffer back to the pool while it is still bound as a sampler.
				FramebufferPool.Release(framebuffer);
			}
			else
				base.OnDraw();
			// Negated comparison skips the pass for any Alpha at or below 0.01, while a NaN Alpha
			// still draws.
			if (!(Alpha <= 0.01))
			{
				// Source factor One with OneMinusSrcAlpha as the destination factor is
				// premultiplied-alpha over blending for both color and alpha.
				_draw_d6efa60c.BlendEnabled = true;
				_draw_d6efa60c.BlendSrcRgb = BlendOperand.One;
				_draw_d6efa60c.BlendSrcAlpha = BlendOperand.One;
				_draw_d6efa60c.BlendDstRgb = BlendOperand.OneMinusSrcAlpha;
				_draw_d6efa60c.BlendDstAlpha = BlendOperand.OneMinusSrcAlpha;
				_draw_d6efa60c.DepthTestEnabled = false;
				_draw_d6efa60c.LineWidth = 1.0f;
				_draw_d6efa60c.Use();
				_draw_d6efa60c.Attrib(0, VertexAttributeType.Float2, OnDraw_VertexData_d6efa60c_2_5_3, 8, 0);
				// Opacity is Alpha minus |sin(35.3t)·cos(24.3t)·Flicker|; for example, with Alpha
				// 0.8, Flicker 0.5 and a sin·cos product of 0.6, the uniform is 0.8 - 0.3 = 0.5.
				// The dip never exceeds Flicker, so the result can go negative when Flicker is
				// larger than Alpha.
				_draw_d6efa60c.Uniform(1, Alpha - Math.Abs(Math.Sin((float)Uno.Application.Current.FrameTime * 35.3f) * Math.Cos((float)Uno.Application.Current.FrameTime * 24.3f) * Flicker));
				// Truncates the clamped index, so the value stays within textures for any Index
				// written through the setter.
				_draw_d6efa60c.Sampler(2, textures[(int)index]);
				_draw_d6efa60c.Draw(6, IndexType.UShort, OnDraw_VertexData_d6efa60c_2_5_2);
			}
			// Skips the color overlay when its alpha is zero or negative.
			if (!(OverlayColor.W <= 0.0f))
			{
				// Frame time is read once, so the sine and the cosine use the same instant.
				var time = (float)Uno.Application.Current.FrameTime;
				_draw_d6efa66d.BlendEnabled = true;
				_draw_d6efa66d.BlendSrcRgb = BlendOperand.One;
				_draw_d6efa66d.BlendDstRgb = BlendOperand.OneMinusSrcAlpha;
				_draw_d6efa66d.DepthTestEnabled = false;
				_draw_d6efa66d.LineWidth = 1.0f;
				_draw_d6efa66d.Use();
				_draw_d6efa66d.Attrib(0, VertexAttributeType.Float2, OnDraw_VertexData_d6efa66d_2_5_3, 8, 0);
				// RGB is passed unchanged, and alpha is W minus the same flicker term used by the
				// image overlay, scaled by OverlayFlicker.
				_draw_d6efa66d.Uniform(1, new Float4(new Float3(OverlayColor.X, OverlayColor.Y, OverlayColor.Z), OverlayColor.W - Math.Abs(Math.Sin(time * 35.3f) * Math.Cos(time * 24.3f) * OverlayFlicker)));
				_draw_d6efa66d.Draw(6, IndexType.UShort, OnDraw_VertexData_d6efa66d_2_5_2);
			}
			// Zero times source plus SrcColor times destination multiplies the frame by the
			// shader's color output, so this pass can only darken the frame.
			_draw_d6efa64e.BlendEnabled = true;
			_draw_d6efa64e.BlendSrcRgb = BlendOperand.Zero;
			_draw_d6efa64e.BlendDstRgb = BlendOperand.SrcColor;
			_draw_d6efa64e.DepthTestEnabled = false;
			_draw_d6efa64e.LineWidth = 1.0f;
			_draw_d6efa64e.Use();
			_draw_d6efa64e.Attrib(0, VertexAttributeType.Float2, OnDraw_VertexData_d6efa64e_2_5_3, 8, 0);
			_draw_d6efa64e.Uniform(1, ScanAlpha);
			// Nearest filtering with clamped edges keeps the scanline texels crisp.
			_draw_d6efa64e.Sampler(2, scanlines, Uno.Graphics.SamplerState.NearestClamp);
			_draw_d6efa64e.Draw(6, IndexType.UShort, OnDraw_VertexData_d6efa64e_2_5_2);
			// The vignette is multiplied over everything drawn before it, with the same
			// Zero/SrcColor blend as the scanlines, and is drawn unconditionally every frame.
			_draw_d6efa6af.BlendEnabled = true;
			_draw_d6efa6af.BlendSrcRgb = BlendOperand.Zero;
			_draw_d6efa6af.BlendDstRgb = BlendOperand.SrcColor;
			_draw_d6efa6af.DepthTestEnabled = false;
			_draw_d6efa6af.LineWidth = 1.0f;
			_draw_d6efa6af.Use();
			_draw_d6efa6af.Attrib(0, VertexAttributeType.Float2, OnDraw_VertexData_d6efa6af_2_5_3, 8, 0);
			// Sampled with the draw call's default sampler state, unlike the scanlines.
			_draw_d6efa6af.Sampler(1, vignette);
			_draw_d6efa6af.Draw(6, IndexType.UShort, OnDraw_VertexData_d6efa6af_2_5_2);
		}

		/// <summary>
		/// Builds identical quad geometry and one draw call for each of the five passes; it must
		/// run before the first OnDraw, which uses every buffer and draw call without null checks.
		/// </summary>
		void init_DrawCalls()
		{
			// Unit square corners in counter-clockwise order from (0,0).
			var vertexData_d6efa62b = new Float2[] { new Float2(0.0f, 0.0f), new Float2(1.0f, 0.0f), new Float2(1.0f, 1.0f), new Float2(0.0f, 1.0f) };
			// Two triangles, 0-1-2 and 2-3-0, sharing the diagonal from corner 0 to corner 2.
			var indexData_d6efa62b = new ushort[] { 0, 1, 2, 2, 3, 0 };
			// Immutable usage, so this geometry cannot be changed after upload.
			OnDraw_VertexData_d6efa62b_2_5_2 = new IndexBuffer(Uno.Runtime.Implementation.Internal.BufferConverters.ToBuffer(indexData_d6efa62b), BufferUsage.Immutable);
			OnDraw_VertexData_d6efa62b_2_5_3 = new VertexBuffer(Uno.Runtime.Implementation.Internal.BufferConverters.ToBuffer(vertexData_d6efa62b), BufferUsage.Immutable);
			var vertexData_d6efa60c = new Float2[] { new Float2(0.0f, 0.0f), new Float2(1.0f, 0.0f), new Float2(1.0f, 1.0f), new Float2(0.0f, 1.0f) };
			var indexData_d6efa60c = new ushort[] { 0, 1, 2, 2, 3, 0 };
			OnDraw_VertexData_d6efa60c_2_5_2 = new IndexBuffer(Uno.Runtime.Implementation.Internal.BufferConverters.ToBuffer(indexData_d6efa60c), BufferUsage.Immutable);
			OnDraw_VertexData_d6efa60c_2_5_3 = new VertexBuffer(Uno.Runtime.Implementation.Internal.BufferConverters.ToBuffer(vertexData_d6efa60c), BufferUsage.Immutable);
			var vertexData_d6efa66d = new Float2[] { new Float2(0.0f, 0.0f), new Float2(1.0f, 0.0f), new Float2(1.0f, 1.0f), new Float2(0.0f, 1.0f) };
			var indexData_d6efa66d = new ushort[] { 0, 1, 2, 2, 3, 0 };
			OnDraw_VertexData_d6efa66d_2_5_2 = new IndexBuffer(Uno.Runtime.Implementation.Internal.BufferConverters.ToBuffer(indexData_d6efa66d), BufferUsage.Immutable);
			OnDraw_VertexData_d6efa66d_2_5_3 = new VertexBuffer(Uno.Runtime.Implementation.Internal.BufferConverters.ToBuffer(vertexData_d6efa66d), BufferUsage.Immutable);
			var vertexData_d6efa64e = new Float2[] { new Float2(0.0f, 0.0f), new Float2(1.0f, 0.0f), new Float2(1.0f, 1.0f), new Float2(0.0f, 1.0f) };
			var indexData_d6efa64e = new ushort[] { 0, 1, 2, 2, 3, 0 };
			OnDraw_VertexData_d6efa64e_2_5_2 = new IndexBuffer(Uno.Runtime.Implementation.Internal.BufferConverters.ToBuffer(indexData_d6efa64e), BufferUsage.Immutable);
			OnDraw_VertexData_d6efa64e_2_5_3 = new VertexBuffer(Uno.Runtime.Implementation.Internal.BufferConverters.ToBuffer(vertexData_d6efa64e), BufferUsage.Immutable);
			var vertexData_d6efa6af = new Float2[] { new Float2(0.0f, 0.0f), new Float2(1.0f, 0.0f), new Float2(1.0f, 1.0f), new Float2(0.0f, 1.0f) };
			var indexData_d6efa6af = new ushort[] { 0, 1, 2, 2, 3, 0 };
			OnDraw_VertexData_d6efa6af_2_5_2 = new IndexBuffer(Uno.Runtime.Implementation.Internal.BufferConverters.ToBuffer(indexData_d6efa6af), BufferUsage.Immutable);
			OnDraw_VertexData_d6efa6af_2_5_3 = new VertexBuffer(Uno.Runtime.Implementation.Internal.BufferConverters.ToBuffer(vertexData_d6efa6af), BufferUsage.Immutable);
			// Each draw call wraps a GLProgram fetched from BundleRegistry by index and cast; the
			// cast throws if that entry holds another type.
			_draw_d6efa62b = new Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall((Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(70));
			_draw_d6efa60c = new Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall((Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(71));
			_draw_d6efa66d = new Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall((Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(72));
			_draw_d6efa64e = new Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall((Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(73));
			_draw_d6efa6af = new Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLDrawCall((Uno.Runtime.Implementation.ShaderBackends.OpenGL.GLProgram)Uno.Runtime.Implementation.Internal.BundleRegistry.Get(74));
		}

		/// <summary>
		/// Creates all GPU buffers and draw calls up front, so drawing allocates none of them per
		/// frame.
		/// </summary>
		public Postproc()
		{
			this.init_DrawCalls();
		}
	}
}
