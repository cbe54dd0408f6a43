/*
 * Element is a styleable UI node. It keeps its own layout state, runs a measure and arrange pass,
 * draws itself either directly or through a cached framebuffer, and routes input events to
 * handlers before bubbling them to its parent. Drawing starts with Draw() on the root.
 * DrawInternal then calls OnValidate, which measures and arranges when layout is dirty, picks
 * cached or direct rendering, and calls OnDraw. Style changes, being added or removed, and resizes
 * mark the element and every ancestor dirty through InvalidateLayout and InvalidateVisual. The
 * static IsCaching flag is shared by all elements and is saved and restored around each nested
 * render.
 */
using System;
using Uno.Scenes;
using Uno.Graphics;
using Uno.Styling;

namespace Uno.UI
{
	using Uno.Drawing;
	using Uno.Designer;

	/// <summary>
	/// Most style-backed properties here are read-only wrappers over GetValue. Only
	/// HorizontalAlignment, VerticalAlignment and ForegroundColor write back through SetValue.
	/// </summary>
	public class Element : Styleable, INode
	{
		/// <summary>
		/// This is the offset set by PerformPlacement during Arrange. It is relative to the origin
		/// the parent draws at, and both drawing and coordinate conversion use it.
		/// </summary>
		private Float2 _actualPosition;
		/// <summary>
		/// This is the arranged size, clamped to non-negative in PerformPlacement. When it changes,
		/// the visual is invalidated.
		/// </summary>
		private Float2 _actualSize;

		[Hide]
		public Float2 ActualPosition
		{
			[Hide] get { return _actualPosition; }
		}

		[Hide]
		public Float2 ActualSize
		{
			[Hide] get { return _actualSize; }
		}

		[Hide]
		public float LocalZoom
		{
			[Hide] get
			{
				return GetValue(LocalZoomProperty);
			}
		}

		[Hide]
		public float AbsoluteZoom
		{
			[Hide] get
			{
				float localZoom = LocalZoom;
				// The clamp to the range 0.25 to 4 is applied at every level, so a child
				// multiplies the parent's already clamped value. For example, parent local 8 gives
				// 4, and a child with local 0.5 then gives 2, not 4.
				return Math.Min(4, Math.Max(0.25f, ParentElement == null ? localZoom : ParentElement.AbsoluteZoom * localZoom));
			}
		}

		[Extension, Group("Layout"), DesignerName("Local Zoom")]
		[Range(0.25f, 4f, 3f)]
		public static StyleProperty<Element, float> LocalZoomProperty = new StyleProperty<Element, float>(1f, PropertyFlags.None, null);

		[Hide]
		public Element ParentElement
		{
			// This is null both at the root and when the parent node is not an Element. Either
			// case takes the root paths in OnValidate, Arrange and the coordinate conversions.
			[Hide]
			get { return Parent as Element; }
		}

		protected override Styleable StyleParent
		{
			get { return Parent as Styleable; }
		}

		/// <summary>
		/// This holds the last Context.FrameIndex for which Update ran OnUpdate, so OnUpdate runs
		/// at most once per frame.
		/// </summary>
		private int frameIndex;
		/// <summary>
		/// OnAdded sets this field, and OnRemoved clears it only when the removing node matches.
		/// </summary>
		private INode _parent;
		[Hide]
		public virtual INode Parent { get { return _parent; } }

		[Hide]
		public ClippingMode ClippingMode
		{
			[Hide] get
			{
				return GetValue(ClippingModeProperty);
			}
		}

		public bool IsVisualInvalid { get { return _visualDirty; } }
		public bool IsLayoutInvalid { get { return _layoutDirty; } }

		[Hide]
		public virtual bool PrefersCaching { [Hide] get { return true; } }

		[Extension, Group("Style"), DesignerName("Clipping mode")]
		public static StyleProperty<Element, ClippingMode> ClippingModeProperty = new StyleProperty<Element, ClippingMode>(ClippingMode.Optimized, PropertyFlags.None, null);

		[Extension, Content, Inline, Group("Style"), DesignerName("Effect")]
		public static StyleProperty<Element, Effect> EffectProperty = new StyleProperty<Element, Effect>(null, PropertyFlags.Cache, null);
		/// <summary>
		/// This framebuffer holds this element's rendered pixels, sized to ActualSize times the
		/// resolution multiplier. ValidateVisualCache renews its life by one frame on each use.
		/// </summary>
		internal Temporal<Uno.Graphics.Framebuffer> _visualCache;
		/// <summary>
		/// InvalidateVisual resets this count, and each DrawInternal increments it. The check `&gt;
		/// 1` means automatic caching starts only on the third draw after an invalidation, since
		/// the first two draws see 0 and 1.
		/// </summary>
		private int _visualValidFrames;

		[Hide]
		public Effect Effect
		{
			[Hide]
			get { return GetValue(EffectProperty); }
		}

		/// <summary>
		/// This is true while some element is rendering into its own cache. While it is set, nested
		/// DrawInternal calls do not start automatic caching of their own.
		/// </summary>
		internal static bool IsCaching;
		private bool _visualDirty;
		private bool _layoutDirty;
		/// <summary>
		/// This is the render target size the root last laid out against. A difference from the
		/// current target forces a relayout.
		/// </summary>
		private Float2 cachedRenderTargetSize;

		public Element()
		{
			// New elements start dirty, so their first draw measures, arranges and renders.
			_visualDirty = true;
			_layoutDirty = true;
		}

		/* Style Properties
			Bool: Visibility, IsFocusReleaser, IsEnabled
			Float: X, Y, Width, Height, MinWidth, MinHeight
			Float4: Margin, Padding
			Enum: HorizontalAlignment, VerticalAlignment, ClippingMode
			Object: Effect, Behavior
		 */

		[Extension, Group("Layout"), DesignerName("Visibility")]
		public static StyleProperty<Element, Visibility> VisibilityProperty = new StyleProperty<Element, Visibility>(Visibility.Visible, PropertyFlags.None, null);

		[Hide]
		public Visibility Visibility
		{
			// Only Visible is drawn and hit-tested. Collapsed also measures as zero and skips
			// ArrangeOverride.
			[Hide] get { return GetValue(VisibilityProperty); }
		}


		[Extension, Group("Layout"), DesignerName("X")]
		public static StyleProperty<Element, float> XProperty = new StyleProperty<Element, float>(0f, PropertyFlags.None, null);
		[Extension, Group("Layout"), DesignerName("Y")]
		public static StyleProperty<Element, float> YProperty = new StyleProperty<Element, float>(0f, PropertyFlags.None, null);
		[Hide]
		public float X
		{
			[Hide] get { return GetValue(XProperty); }
		}
		[Hide]
		public float Y
		{
			[Hide] get { return GetValue(YProperty); }
		}
		[Hide]
		public Float2 Position
		{
			// This is built from the X and Y style values, not from the arranged ActualPosition.
			[Hide] get { return new Float2(X, Y); }
		}

		[Extension, Group("Layout"), DesignerName("Width")]
		public static StyleProperty<Element, float> WidthProperty = new StyleProperty<Element, float>(0f, PropertyFlags.None, null);
		[Extension, Group("Layout"), DesignerName("Height")]
		public static StyleProperty<Element, float> HeightProperty = new StyleProperty<Element, float>(0f, PropertyFlags.None, null);
		[Hide]
		public float Width
		{
			[Hide] get { return GetValue(WidthProperty); }
		}
		[Hide]
		public float Height
		{
			[Hide] get { return GetValue(HeightProperty); }
		}

		[Extension, Group("Layout"), DesignerName("Minimum width")]
		public static StyleProperty<Element, float> MinWidthProperty = new StyleProperty<Element, float>(0f, PropertyFlags.None, null);
		[Extension, Group("Layout"), DesignerName("Minimum height")]
		public static StyleProperty<Element, float> MinHeightProperty = new StyleProperty<Element, float>(0f, PropertyFlags.None, null);
		[Hide]
		public float MinWidth
		{
			[Hide] get { return GetValue(MinWidthProperty); }
		}
		[Hide]
		public float MinHeight
		{
			[Hide] get { return GetValue(MinHeightProperty); }
		}

		[Extension, Group("Layout"), DesignerName("Horizontal alignment")]
		public static StyleProperty<Element, HorizontalAlignment> HorizontalAlignmentProperty = new StyleProperty<Element, HorizontalAlignment>(HorizontalAlignment.Stretch, PropertyFlags.None, null);
		[Extension, Group("Layout"), DesignerName("Vertical alignment")]
		public static StyleProperty<Element, VerticalAlignment> VerticalAlignmentProperty = new StyleProperty<Element, VerticalAlignment>(VerticalAlignment.Stretch, PropertyFlags.None, null);
		[Hide]
		public HorizontalAlignment HorizontalAlignment
		{
			[Hide] get { return GetValue(HorizontalAlignmentProperty); }
			[Hide] set { SetValue(HorizontalAlignmentProperty, value); }
		}
		[Hide]
		public VerticalAlignment VerticalAlignment
		{
			[Hide] get { return GetValue(VerticalAlignmentProperty); }
			[Hide] set { SetValue(VerticalAlignmentProperty, value); }
		}

		[Extension, Group("Layout"), DesignerName("Margin")]
		public static StyleProperty<Element, Float4> MarginProperty = new StyleProperty<Element, Float4>(new Float4(0f), PropertyFlags.None, null);
		[Hide]
		public Float4 Margin
		{
			[Hide] get { return GetValue(MarginProperty); }
		}

		[Extension, Group("Layout"), DesignerName("Padding")]
		public static StyleProperty<Element, Float4> PaddingProperty = new StyleProperty<Element, Float4>(new Float4(0f), PropertyFlags.None, null);
		[Hide]
		public Float4 Padding
		{
			[Hide] get { return GetValue(PaddingProperty); }
		}

		#region Layout Update
		// caches, not to be used outside of Measure / Arrange
		private Float2 _measureSizeCache;
		/// <summary>
		/// This stores the flags as passed in, before the alignment-driven UseMinimum bits are
		/// added, so that repeated calls compare the same inputs.
		/// </summary>
		private MeasureFlags _measureFlagsCache;
		/// <summary>
		/// This is the position given to the last Arrange call. It is used with _arrangeSizeCache
		/// to skip an unchanged Arrange.
		/// </summary>
		private Float2 _positionCache;
		private Float2 _arrangeSizeCache;

		[Hide]
		public Float2 DesiredSize
		{
			[Hide]
			get { return _DesiredSize; }
			[Hide]
			private set { _DesiredSize = value; }
		}

		[Hide]
		protected internal Float2 DesiredSizeWithMargin
		{
			[Hide] get
			{
				var margin = Margin;
				// Margin X and Z add to the width and Y and W add to the height. For example,
				// desired 100x50 with margin (5,10,5,10) gives 110x70.
				if (Visibility == Visibility.Collapsed) return new Float2(0);
				return DesiredSize + new Float2(margin.X, margin.Y) + new Float2(margin.Z, margin.W);
			}
		}

		[Hide]
		private Float2 _DesiredSize;
		#endregion Layout Update


		#region Input
		[Hide]
		public bool IsFocused
		{
			[Hide] get { return Input.FocusedObject == this; }
		}

		/// <summary>
		/// When this is true, a pointer-down on the element clears global focus before the handlers
		/// run.
		/// </summary>
		public static StyleProperty<Element, bool> IsFocusReleaserProperty = new StyleProperty<Element, bool>(true, PropertyFlags.None, null);
		[Hide]
		public bool IsFocusReleaser
		{
			[Hide] get { return GetValue(IsFocusReleaserProperty); }
		}

		[Extension, Group("Behavior"), DesignerName("Is enabled")]
		public static StyleProperty<Element, bool> IsEnabledProperty = new StyleProperty<Element, bool>(true, PropertyFlags.Inherit, null);
		[Hide]
		public bool IsEnabled
		{
			[Hide] get { return GetValue(IsEnabledProperty); }
		}

		[Extension, Inline, Group("Behavior"), DesignerName("Behavior")]
		public static StyleProperty<Element, Behavior> BehaviorProperty = new StyleProperty<Element, Behavior>(null, PropertyFlags.Cache, new StylePropertyChangedCallback(BehaviorChangedInternal));
		[Hide]
		public Behavior Behavior
		{
			[Hide] get { return GetValue(BehaviorProperty); }
		}

		/// <summary>
		/// When this is false, events already marked handled skip this element's handling and
		/// bubble straight up.
		/// </summary>
		protected virtual bool RaiseHandledEvents { get { return false; } }

		#endregion Input

		#region Style
		[Extension, Group("Style"), DesignerName("Color"), Color]
		public static StyleProperty<Element, Float4> ColorProperty = new StyleProperty<Element, Float4>(new Float4(1f, 1f, 1f, 1f), PropertyFlags.None, null);
		[Hide]
		public Float4 Color
		{
			[Hide] get { return GetValue(ColorProperty); }
		}

		[Extension, Inline, Group("Style"), DesignerName("Brush")]
		public static StyleProperty<Element, Brush> BrushProperty = new StyleProperty<Element, Brush>(null, PropertyFlags.Inherit, null);
		[Hide]
		public Brush Brush
		{
			[Hide] get { return GetValue(BrushProperty); }
		}

		[Extension, Group("Style"), DesignerName("Font")]
		public static StyleProperty<Element, Font> FontProperty = new StyleProperty<Element, Font>(null, PropertyFlags.Inherit, null);

		[Extension, Group("Style"), DesignerName("Font size")]
		public static StyleProperty<Element, float> FontSizeProperty = new StyleProperty<Element, float>(12f, PropertyFlags.Inherit, null);

		[Extension, Group("Style"), DesignerName("Foreground color"), Color]
		public static StyleProperty<Element, Float4> ForegroundColorProperty = new StyleProperty<Element, Float4>(new Float4(1f, 1f, 1f, 1f), PropertyFlags.Inherit, null);
		[Hide]
		public Font Font
		{
			[Hide] get { return GetValue(FontProperty); }
		}
		[Hide]
		public float FontSize
		{
			[Hide] get { return GetValue(FontSizeProperty); }
		}
		[Hide]
		public Float4 ForegroundColor
		{
			[Hide] get { return GetValue(ForegroundColorProperty); }
			[Hide] set { SetValue(ForegroundColorProperty, value); }
		}

		/// <summary>
		/// All elements share this one instance. GetReadyBrush overwrites its TargetElement on
		/// every call, so it always points at the element that last requested it.
		/// </summary>
		protected static Brush DefaultBrush = new Brush();

		protected virtual IBackgroundProvider BackgroundProvider
		{
			// This walks up the parent chain and yields null at the root unless a subclass
			// overrides it.
			get { return ParentElement == null ? null : ParentElement.BackgroundProvider; }
		}

		static void BehaviorChangedInternal(Styleable obj, StylePropertyChangedArgs args)
		{
			var oldValue = args.OldValue as Behavior;
			var newValue = args.NewValue as Behavior;

			// The old behavior is detached before the new one is attached. If obj is not an
			// Element, the new behavior receives null.
			if (oldValue != null) oldValue.OnDetached();
			if (newValue != null) newValue.OnAttached(obj as Element);
		}

		public virtual void Initialize()
		{
			this.OnInitialize();
		}

		protected virtual void OnInitialize()
		{ }

		public virtual void Update()
		{
			// Repeated calls within one frame return here, so OnUpdate runs once per frame.
			if (frameIndex == Context.FrameIndex) return;
			frameIndex = Context.FrameIndex;
			this.OnUpdate();
		}

		protected internal virtual void OnUpdate()
		{ }

		public virtual void FixedUpdate()
		{ }

		protected override void OnStylePropertyChanged(object property)
		{
			// X and Y only move the element, so they trigger relayout only. PerformPlacement then
			// repaints the parent if the position actually changes. Every other property
			// invalidates both layout and visual.
			if (property == XProperty) InvalidateLayout();
			else if (property == YProperty) InvalidateLayout();
			else
			{
				InvalidateLayout();
				InvalidateVisual();
			}

			base.OnStylePropertyChanged(property);
		}

		protected internal virtual void OnAdded(INode parent)
		{
			// The parent must be stored before invalidating, because the invalidation walks
			// ParentElement and must reach the new ancestors.
			_parent = parent;
			this.InvalidateLayout();
			this.InvalidateVisual();
			InvalidateStyle();
		}
		protected internal virtual void OnRemoved(INode parent)
		{
			// The element invalidates while _parent still points at the old parent, so the old
			// ancestor chain is marked dirty before the link is cut. A non-matching parent only
			// refreshes style.
			if (_parent == parent)
			{
				this.InvalidateLayout();
				this.InvalidateVisual();
				_parent = null;
			}
			InvalidateStyle();
		}

		/// <summary>
		/// The explicit interface members forward to the overridable protected internal versions.
		/// </summary>
		void INode.OnAdded(INode parent) { OnAdded(parent); }
		void INode.OnRemoved(INode parent) { OnRemoved(parent); }

		#endregion Style

		public virtual Float2 FromAbsolute(Float2 absolutePoint)
		{
			// The point is first converted into the parent's space, then the element's own offset
			// is removed, both divided by LocalZoom. At the root with zoom 2 and position (10,0),
			// the absolute point (30,0) gives 15 - 5 = 10.
			return (ParentElement == null ? absolutePoint / LocalZoom : ParentElement.FromAbsolute(absolutePoint)) - _actualPosition / LocalZoom;
		}

		public virtual Float2 ToAbsolute(Float2 localPoint)
		{
			// This is the inverse of FromAbsolute. At the root with zoom 2 and position (10,0),
			// the local point (10,0) gives 10 + 20 = 30.
			return (_actualPosition) + (ParentElement == null ? localPoint * LocalZoom : ParentElement.ToAbsolute(localPoint * LocalZoom));
		}

		public virtual bool Traverse(Predicate<INode> visit)
		{
			// This visits only this node. A null visitor returns false.
			return visit != null && visit(this);
		}

		public void InvalidateVisual()
		{
			// Every ancestor is marked dirty and its valid-frame count reset. Any ancestor cache
			// that contains this element's pixels is then re-rendered, and automatic caching waits
			// two more draws.
			for (Element element = this; element != null; element = element.ParentElement)
			{
				element._visualDirty = true;
				element._visualValidFrames = 0;
			}
		}
		public void InvalidateLayout()
		{
			// Marking ancestors dirty lets the root's OnValidate trigger a new Measure and
			// Arrange.
			for (Element element = this; element != null; element = element.ParentElement)
				element._layoutDirty = true;
		}

		private void ValidateVisualCache()
		{
			// The size is in device pixels, truncated to whole numbers. For example, ActualSize
			// 100x40 at multiplier 1.5 gives 150x60.
			var size = new Int2((int) (ActualSize.X * Context.ResolutionMultiplier), (int) (ActualSize.Y * Context.ResolutionMultiplier));
			// has the cached rendertarget size changed?
			if (_visualCache != null)
			{
				// if the cached RenderTarget is valid, but the size is different, drop the texture
				if (_visualCache.HasObject &&
					(_visualCache.Object.Size.X != size.X ||
					 _visualCache.Object.Size.Y != size.Y))
				{
					// A cache of the wrong size is released rather than reused.
					_visualCache.Kill();
					_visualCache = null;
				}
			}

			// if there is no valid RT cache, check out a new one from the Pool
			if (_visualCache == null || !_visualCache.HasObject)
			{
				_visualCache = Uno.Scenes.FramebufferPool.GetTemporal(size.X, size.Y, Format.RGBA8888, false, 1);
				// A freshly pooled framebuffer has unknown contents, so it must be redrawn.
				_visualDirty = true;
			}

			// if the visual was invalidated, draw it to the RenderTarget
			if (_visualDirty)
			{
				_visualDirty = false;
				// The content is cleared to transparent and drawn at origin 0, because compositing
				// places it at the real position later. IsCaching is raised so nested draws skip
				// automatic caching of their own.
				Context.PushRenderTarget(_visualCache.Object, true);
				Context.Clear(new Float4(0, 0, 0, 0), 1);
				bool prevCaching = IsCaching;
				IsCaching = true;
				OnDraw(new Float2(0));
				IsCaching = prevCaching;
				Context.PopRenderTarget();
			}

			// The cache only survives while the element keeps drawing through the cache path.
			_visualCache.ExtendLife(1);
		}
		private void CompositeVisualCache(Float2 position)
		{
			// The element itself is handed to the shared compositor.
			Compositor.Instance.Composit(this, position);
		}
		/// <summary>
		/// Caching needs a whole-number size so the pixel-sized cache matches the element exactly.
		/// </summary>
		private bool IsInteger(Float2 v) { return v.X == Uno.Math.Floor(v.X) && v.Y == Uno.Math.Floor(v.Y); }

		public virtual void Draw()
		{
			// Only a root may start drawing, since only the root measures against the render
			// target.
			if (this.ParentElement != null)
				throw new Exception("Cannot call Draw() on non-root UI Elements, call Draw(float2) instead");

			Context.Flush();

			// Draw is not caching, force caching disabled
			bool prevCaching = IsCaching;
			// A root draw starts outside any cache, whatever state a previous draw left behind.
			IsCaching = false;
			this.Draw(new Float2(0));
			IsCaching = prevCaching;
		}
		public void Draw(Float2 origin)
		{
			this.DrawInternal(origin, false);
		}

		private void DrawInternal(Float2 origin, bool toCache)
		{
			if (this.Visibility != Visibility.Visible) return;
			// Layout runs before the resolution multiplier is pushed. It uses AbsoluteZoom
			// directly instead.
			this.OnValidate();

			Context.PushResolutionMultiplier(AbsoluteZoom);

			var effect = this.Effect;
			// The effect is re-pointed at this element on every draw.
			if (effect != null) effect.Element = this;

			// determine whether to use cached rendertarget mode or not
			bool useCache = (!IsCaching && _visualValidFrames > 1 && PrefersCaching && this.IsInteger(ActualSize));

			// the clipping mode can force caching on or off
			switch (ClippingMode)
			{
				case ClippingMode.Never:
					useCache = false; break;
				case ClippingMode.Always:
					useCache = true; break;
			}
			// always cache when drawing into a parent's cache or when the effect needs the cached result
			if (toCache || (effect != null && effect.ShouldBypass == false)) useCache = true;


			// do not use cache if the element is too big
			float width = ActualSize.X * AbsoluteZoom;
			float height = ActualSize.Y * AbsoluteZoom;
			// For example, 3000x1000 at AbsoluteZoom 2 gives 6000 wide, so the element draws
			// directly.
			if (width > 4096 || height > 4096) useCache = false;

			// This is the absolute drawing position used by the behavior, OnDraw and compositing.
			var actualPosition = origin + ActualPosition;

			var behavior = Behavior;
			if (behavior != null) behavior.OnDraw(actualPosition);

			if (useCache)
			{
				// if it should cache and there is no valid cached texture, draw the cache
				ValidateVisualCache();

				if (effect != null)
				{
					if (effect.ShouldBypass == false)
					{
						// A non-bypassing effect composites the cached color buffer in place of
						// the normal composite.
						effect.Composit(_visualCache.Object.ColorBuffer, actualPosition);
					}
					else
					{
						// When drawing into a parent's cache, the element renders into that target
						// directly. Otherwise it composites its own cache.
						if (toCache) OnDraw(actualPosition);
						else CompositeVisualCache(actualPosition);
					}
				}
				else
				{
					if (toCache) OnDraw(actualPosition);
					else CompositeVisualCache(actualPosition);
				}
			}
			else
			{
				OnDraw(actualPosition);
			}

			// This pop matches the push above. The counter then advances, and caching becomes
			// possible once it exceeds 1.
			Context.PopResolutionMultiplier();
			_visualValidFrames++;
		}

		private void OnValidate()
		{
			// if it is root, get available size from context
			if (ParentElement == null)
			{
				// A change in render target size, such as a window resize, forces the root to lay
				// out again.
				if (cachedRenderTargetSize.X != Context.RenderTarget.Size.X || cachedRenderTargetSize.Y != Context.RenderTarget.Size.Y)
				{
					cachedRenderTargetSize = Context.RenderTarget.Size;
					InvalidateLayout();
				}
			}

			if (_layoutDirty)
			{
				if (ParentElement == null)
				{
					// The root lays out in zoom-independent units. For example, an 800x600 target
					// at zoom 2 gives 400x300.
					Measure((Float2)Context.RenderTarget.Size / AbsoluteZoom, MeasureFlags.Fill);
					Arrange(new Float2(0), (Float2)Context.RenderTarget.Size / AbsoluteZoom);
				}
				else // defer to parent
				{
					// A dirty non-root element arranges itself at 0 within the parent's current
					// ActualSize.
					Measure(ParentElement.ActualSize, MeasureFlags.Fill);
					Arrange(new Float2(0), ParentElement.ActualSize);
				}
			}
		}

		public void Measure(Float2 availableSize, MeasureFlags flags)
		{
			// Collapsed invisible elements means desired size is always zero
			if (this.Visibility == Visibility.Collapsed)
			{
				// A collapsed element returns early without touching its caches or the dirty flag.
				this.DesiredSize = new Float2(0);
				return;
			}

			// Measure is skipped only when the layout is clean and both the size and the flags
			// match the last call.
			if (_layoutDirty == false &&
				availableSize.X == _measureSizeCache.X &&
				availableSize.Y == _measureSizeCache.Y &&
				_measureFlagsCache == flags)
			{
				return;
			}

			_measureSizeCache = availableSize;
			_measureFlagsCache = flags;

			// invalidate arrange cache
			_layoutDirty = true;

			// Stretch => consider UseMinimum in this dimension
			if (this.HorizontalAlignment != HorizontalAlignment.Stretch)
				flags |= MeasureFlags.UseMinimumHorizontal;
			if (this.VerticalAlignment != VerticalAlignment.Stretch)
				flags |= MeasureFlags.UseMinimumVertical;

			// Margin
			var margin = Margin;
			// Margins X and Z are removed from the width and Y and W from the height.
			availableSize -= new Float2(margin.X, margin.Y) + new Float2(margin.Z, margin.W);

			// apply explicit size preferences
			if (HasValue(WidthProperty))
			{
				availableSize.X = Width;
				// An explicit size replaces the available size and cancels UseMinimum, so
				// ApplyMinSize keeps that size.
				flags &= ~MeasureFlags.UseMinimumHorizontal;
			}
			if (HasValue(HeightProperty))
			{
				availableSize.Y = Height;
				flags &= ~MeasureFlags.UseMinimumVertical;
			}

			//  padding
			var padding = Padding;
			Float2 paddingSize = new Float2(padding.X, padding.Y) + new Float2(padding.Z, padding.W);

			// The override sees only the content area, and padding is added back afterwards. For
			// example, available 200x100 with padding (10,5,10,5) passes 180x90 to the override. A
			// 180x90 result then becomes 200x100.
			Float2 desired = MeasureOverride(availableSize - paddingSize, flags) + paddingSize;

			// An explicit Width or Height wins over what the override returned.
			if (HasValue(WidthProperty)) desired.X = Width;
			if (HasValue(HeightProperty)) desired.Y = Height;

			DesiredSize = desired;
		}

		protected Float2 ApplyMinSize(Float2 availableSize, Float2 contentSize, MeasureFlags flags)
		{
			// A UseMinimum axis drops the available size, so only the content and
			// MinWidth/MinHeight count. For example, available (180,90) with UseMinimumHorizontal,
			// zero content and MinWidth 30 gives (30,90).
			if ((flags & MeasureFlags.UseMinimumHorizontal) == MeasureFlags.UseMinimumHorizontal) availableSize.X = 0;
			if ((flags & MeasureFlags.UseMinimumVertical) == MeasureFlags.UseMinimumVertical) availableSize.Y = 0;
			return Math.Max(availableSize, Math.Max(contentSize, new Float2(MinWidth, MinHeight)));
		}

		// content size should not include margins
		// available size includes both Margins and Padding already subtracted
		protected virtual Float2 MeasureOverride(Float2 availableSize, MeasureFlags flags)
		{
			// The default treats the content as empty.
			return ApplyMinSize(availableSize, new Float2(0), flags);
		}

		public void Arrange(Float2 position, Float2 availableSize)
		{
			// Arrange returns early only when the layout is clean and both inputs are unchanged.
			if (!_layoutDirty)
			{
				if (position.X == _positionCache.X &&
					position.Y == _positionCache.Y &&
					availableSize.X == _arrangeSizeCache.X &&
					availableSize.Y == _arrangeSizeCache.Y)
				{
					return;
				}
			}

			_positionCache = position;
			_arrangeSizeCache = availableSize;


			// apply margin in the arrange phase
			var margin = Margin;
			// Unlike Measure, this subtraction is clamped at zero on each axis.
			Float2 availableSizeWithoutMargin = Math.Max(new Float2(0), availableSize - new Float2(margin.X, margin.Y) -
								 new Float2(margin.Z, margin.W));

			Float2 inSize = availableSizeWithoutMargin;

			if (HasValue(WidthProperty))
				inSize.X = Width;
			if (HasValue(HeightProperty))
				inSize.Y = Height;


			Float2 layoutOutSize = new Float2(0);
			// A collapsed element is placed with zero size.
			if (Visibility != Visibility.Collapsed)
				layoutOutSize = ArrangeOverride(inSize);

			// Calculate offset
			Float2 offset = position;

			// Only a root with an explicit X uses it as an absolute offset, ignoring margin and
			// alignment. The same holds for Y below.
			if (ParentElement == null && HasValue(XProperty))
			{
				offset.X = GetValue(XProperty);
			}
			else
			{
				// Apply margins after ArrangeOverride because imports expect the Width/Height properties to be returned
				// unchanged, without margins
				offset.X = offset.X + margin.X;

				switch (HorizontalAlignment)
				{
					// With 200 available and a 120 result, Stretch and Center add 40 and Right
					// adds 80. With a 250 result, Center adds -25, but Stretch adds 0 because it
					// never shifts content to the left. Any other value adds only the margin.
					case HorizontalAlignment.Stretch:
						offset.X = offset.X +
							Uno.Math.Max(0,
								(availableSizeWithoutMargin.X - layoutOutSize.X) * 0.5f);
						break;
					case HorizontalAlignment.Center:
						offset.X = offset.X + (availableSizeWithoutMargin.X - layoutOutSize.X) * 0.5f;
						break;
					case HorizontalAlignment.Right:
						offset.X = offset.X + (availableSizeWithoutMargin.X - layoutOutSize.X);
						break;
					default:
						break;
				}
			}
			if (ParentElement == null && HasValue(YProperty))
			{
				offset.Y = GetValue(YProperty);
			}
			else
			{
				offset.Y = offset.Y + margin.Y;

				switch (VerticalAlignment)
				{
					case VerticalAlignment.Stretch:
						// The vertical rule matches the horizontal one: Stretch centers but never
						// shifts up, and Bottom aligns to the far edge.
						offset.Y = offset.Y + Math.Max(0,
						(availableSizeWithoutMargin.Y - layoutOutSize.Y) * 0.5f);
						break;
					case VerticalAlignment.Center:
						offset.Y = offset.Y + (availableSizeWithoutMargin.Y - layoutOutSize.Y) * 0.5f;
						break;
					case VerticalAlignment.Bottom:
						offset.Y = offset.Y + (availableSizeWithoutMargin.Y - layoutOutSize.Y);
						break;
					default:
						break;
				}
			}

			// Perform placement
			PerformPlacement(offset, layoutOutSize);

			// arranging clears the dirty flag!
			_layoutDirty = false;
		}

		protected void PerformPlacement(Float2 position, Float2 size)
		{
			var renderSize = Math.Max(size, new Float2(0));
			var renderOffset = position;

			// A size change also stores the position and invalidates this element's visual and its
			// ancestors'. That makes the move check below a no-op in the same call.
			if (_actualSize.X != renderSize.X || _actualSize.Y != renderSize.Y)
			{
				_actualSize = renderSize;
				_actualPosition = position;
				this.InvalidateVisual();
			}

			// A move alone leaves this element's pixels unchanged, so only the parent, which
			// composites it, is repainted.
			if (_actualPosition.X != renderOffset.X || _actualPosition.Y != renderOffset.Y)
			{
				_actualPosition = renderOffset;
				if (ParentElement != null)
					ParentElement.InvalidateVisual();
			}
		}

		// helper
		protected virtual Float2 ArrangeOverride(Float2 avsize) { return DesiredSize; }

		#region Input
		public virtual void RaiseEvent(SceneEventArgs args)
		{
			// Disabled elements, and already handled events when RaiseHandledEvents is false, pass
			// straight to the parent.
			if (!IsEnabled || (args.IsHandled && !RaiseHandledEvents))
			{
				this.BubbleEvent(args);
				return;
			}

			var behavior = Behavior;

			var eMoved = args as PointerMoveArgs;
			if (eMoved != null)
			{
				// The behavior gets the first chance at each pointer, key and text event.
				// Returning true consumes the event entirely, so it is not bubbled.
				if (behavior != null && behavior.OnPointerMove(eMoved))
					return;

				OnPointerMove(eMoved);
				return;
			}

			var eButtonDowned = args as PointerDownArgs;
			if (eButtonDowned != null)
			{
				if (behavior != null && behavior.OnPointerDown(eButtonDowned))
					return;

				OnPointerDown(eButtonDowned);
				return;
			}
			var eButtonUpped = args as PointerUpArgs;
			if (eButtonUpped != null)
			{
				if (behavior != null && behavior.OnPointerUp(eButtonUpped))
					return;

				OnPointerUp(eButtonUpped);
				return;
			}

			var ekeyDowned = args as KeyDownArgs;
			if (ekeyDowned != null)
			{
				if (behavior != null && behavior.OnKeyDown(ekeyDowned))
					return;

				OnKeyDown(ekeyDowned);
				return;
			}
			var ekeyUpped = args as KeyUpArgs;
			if (ekeyUpped != null)
			{
				if (behavior != null && behavior.OnKeyUp(ekeyUpped))
					return;

				OnKeyUp(ekeyUpped);
				return;
			}

			var etextInput = args as TextInputArgs;
			if (etextInput != null)
			{
				if (behavior != null && behavior.OnTextInput(etextInput))
					return;

				OnTextInput(etextInput);
				return;
			}

			var egotFocus = args as GotFocusArgs;
			if (egotFocus != null)
			{
				// Focus events bypass the behavior.
				OnGotFocus(egotFocus);
				return;
			}

			var elostFocus = args as LostFocusArgs;
			if (elostFocus != null)
			{
				OnLostFocus(elostFocus);
				return;
			}

			// Unrecognised event types bubble by default.
			OnUnknownEvent(args);
		}

		protected void BubbleEvent(SceneEventArgs args)
		{
			// The parent is an INode and need not be an Element, so events can leave the UI tree.
			if (Parent == null) return;
			Parent.RaiseEvent(args);
		}

		protected virtual void OnUnknownEvent(SceneEventArgs args)
		{
			this.BubbleEvent(args);
		}

		#endregion

		#region Layout


		public virtual void HitTest(HitTestArgs args)
		{
			// Hidden and collapsed elements are never hit.
			if (this.Visibility != Visibility.Visible) return;
			OnHitTest(args);
		}
		protected virtual void OnHitTest(HitTestArgs args)
		{
			if (HitTest(args.PointCoord))
				args.Hit(this);
		}

		public virtual bool HitTest(Float2 point)
		{
			var local = FromAbsolute(point);
			// The edges are inclusive. For size 100x50, the local point (100,50) counts as a hit.
			return local.X >= 0 &&
			       local.Y >= 0 &&
			       local.X <= ActualSize.X &&
			       local.Y <= ActualSize.Y;
		}

		#endregion Layout


		#region Input
		// events
		// pointer events
		protected virtual void OnPointerDown(PointerDownArgs args)
		{
			// Focus is cleared before the handlers run, so a handler that calls Focus() keeps the
			// focus.
			if (IsFocusReleaser)
				Input.FocusedObject = null;

			if (PointerDown != null) this.PointerDown(this, args);
			this.BubbleEvent(args);
		}

		protected virtual void OnPointerMove(PointerMoveArgs args)
		{
			if (PointerMove != null) this.PointerMove(this, args);
			this.BubbleEvent(args);
		}

		protected virtual void OnPointerUp(PointerUpArgs args)
		{
			if (PointerUp != null) this.PointerUp(this, args);
			this.BubbleEvent(args);
		}

		// Key events
		protected virtual void OnKeyDown(KeyDownArgs args)
		{
			// Key and text handlers fire only on the focused element, but the event bubbles either
			// way.
			if (IsFocused)
			{
				if (KeyDown != null) this.KeyDown(this, args);
			}
			this.BubbleEvent(args);
		}

		protected virtual void OnKeyUp(KeyUpArgs args)
		{
			if (IsFocused)
			{
				if (KeyUp != null) this.KeyUp(this, args);
			}
			this.BubbleEvent(args);
		}

		protected virtual void OnTextInput(TextInputArgs args)
		{
			if (IsFocused)
			{
				if (TextInput != null) this.TextInput(this, args);
			}
			this.BubbleEvent(args);
		}

		protected virtual void OnGotFocus(GotFocusArgs args)
		{
			if (GotFocus != null) this.GotFocus(this, args);
			this.BubbleEvent(args);
		}

		protected virtual void OnLostFocus(LostFocusArgs args)
		{
			if (LostFocus != null) this.LostFocus(this, args);
			this.BubbleEvent(args);
		}

		public void Focus()
		{
			// This sets the single global focus target. The previous holder is not notified here.
			Uno.Scenes.Input.FocusedObject = this;
		}

		public event SceneEventHandler LostFocus, GotFocus;
		public event PointerDownHandler PointerDown;
		public event PointerUpHandler PointerUp;
		public event PointerMoveHandler PointerMove;
		public event KeyDownHandler KeyDown;
		public event KeyUpHandler KeyUp;
		public event TextInputHandler TextInput;
		#endregion Input

		// helpers
		protected internal virtual void OnBackgroundChanged() { }

		protected Brush GetReadyBrush()
		{
			Brush user, toUse;
			user = this.Brush;

			// With no brush, a fully transparent Color draws nothing. Otherwise the shared
			// DefaultBrush is used.
			if (user == null)
			{
				// exit if the color is not defined 
				// (in this case we want to draw nothing at all)
				if (this.Color.W == 0) return null;

				toUse = DefaultBrush;
			}
			else toUse = user;

			// The brush is re-targeted at this element, and any texture left from earlier use is
			// cleared.
			toUse.TargetElement = this;
			toUse.TargetTexture = null;

			return toUse;
		}

		protected virtual void DrawElementRectangle(Float2 origin)
		{
			var readyBrush = this.GetReadyBrush();
			if (readyBrush == null) return;

			RoundedRectangle.Draw(origin, ActualSize, readyBrush, 0);
		}

		protected virtual void OnDraw(Float2 origin) { DrawElementRectangle(origin); }

		protected Font GetFontOrThrow()
		{
			// This throws instead of returning null, so callers can rely on a font being present.
			if (this.Font == null)
				throw new Exception("Font property was not set. Did you provide a custom style with no font?");
			return this.Font;
		}
	}
}
