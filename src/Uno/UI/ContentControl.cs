/*
 * Hosts one child element and forwards measure, arrange, hit testing, update, style invalidation
 * and drawing to it. Setting Text puts that string into a TextBlock child, and a null Text removes
 * the child. Content alignment style values are pushed to the child unless the child has its own
 * alignment. A second element in _newContent and a transition animation are updated and passed
 * through alongside the content when set, and the animation can take over drawing.
 */
using System;
using Uno.Graphics;
using Uno.Scenes;
using Uno.Drawing;
using Uno.Platform;
using Uno;
using Uno.Styling;
using Uno.Designer;

namespace Uno.UI
{
	public partial class ContentControl : Control
	{
		/// <summary>
		/// Changed only through the Content setter, so OnRemoved and OnAdded calls stay paired.
		/// </summary>
		Element _content = null;
		/// <summary>
		/// Both content alignments default to Stretch, and ContentAlignmentChanged reapplies them
		/// to the current child whenever they change.
		/// </summary>
		[DesignerName("Horizontal content alignment"), Group("Content"), Extension]
		public static StyleProperty<ContentControl, HorizontalAlignment> HorizontalContentAlignmentProperty = new StyleProperty<ContentControl, HorizontalAlignment>(
			HorizontalAlignment.Stretch, PropertyFlags.None, ContentAlignmentChanged);
			
		[DesignerName("Vertical content alignment"), Group("Content"), Extension]
		public static StyleProperty<ContentControl, VerticalAlignment> VerticalContentAlignmentProperty = new StyleProperty<ContentControl, VerticalAlignment>(
			VerticalAlignment.Stretch, PropertyFlags.None, ContentAlignmentChanged);
			
		/// <summary>
		/// Defaults to null; TextChangedInternal turns each change into a change of the child
		/// content.
		/// </summary>
		[DesignerName("Text"), Group("Content"), Extension]
		public static StyleProperty<ContentControl, string> TextProperty = new StyleProperty<ContentControl, string>(
			null, PropertyFlags.None, TextChangedInternal);

		[Primary, Group("Content")]
		public Element Content
		{
			get
			{
				return _content;
			}
			[Primary, Group("Content")]
			set
			{
				// Assigning the same element returns early, so it is not removed and added again.
				if (value == _content)
				return;
				
				// The old child is detached before the field is replaced, so it receives OnRemoved
				// with this control as the argument.
				if (_content != null)
				_content.OnRemoved(this);
				
				_content = value;
				
				if (_content != null)
				{
					_content.OnAdded(this);
					// Alignment is applied on attach, so a new child takes the current content
					// alignment immediately.
					ApplyContentAlignment(_content);
				}
			}
		}
		
		[Hide]
		public HorizontalAlignment HorizontalContentAlignment
		{
			get
			{
				return GetValue(HorizontalContentAlignmentProperty);
			}
		}
		
		[Hide]
		public VerticalAlignment VerticalContentAlignment
		{
			get
			{
				return GetValue(VerticalContentAlignmentProperty);
			}
			[Hide]
			set
			{
				SetValue(VerticalContentAlignmentProperty, value);
			}
		}
		
		[Hide]
		public string Text
		{
			get
			{
				return GetValue(TextProperty);
			}
			[Hide]
			set
			{
				SetValue(TextProperty, value);
			}
		}
		
		protected void ApplyContentAlignment(Element elm)
		{
			// Only alignments the child has no value for are written, so an alignment set on the
			// child itself wins.
			if (!elm.HasValue(HorizontalAlignmentProperty))
			elm.HorizontalAlignment = HorizontalContentAlignment;
			if (!elm.HasValue(VerticalAlignmentProperty))
			elm.VerticalAlignment = VerticalContentAlignment;
		}
		
		static void ContentAlignmentChanged(Styleable obj, StylePropertyChangedArgs args)
		{
			var ctrl = obj as ContentControl;
			// With no content nothing happens; the next Content assignment applies the alignment
			// instead.
			if (ctrl.Content != null)
			ctrl.ApplyContentAlignment(ctrl.Content);
		}
		
		static void TextChangedInternal(Styleable obj, StylePropertyChangedArgs args)
		{
			var ctrl = obj as ContentControl;
			var newText = args.NewValue as string;
			var oldText = args.OldValue as string;
					
			// Non-null text reuses an existing TextBlock child, or replaces any other content with
			// a new one, e.g. setting "OK" on a control that holds an image swaps the image out.
			if(newText != null) {
				if(newText != oldText) {
					if((ctrl.Content as TextBlock) == null)
						ctrl.Content = new TextBlock();
					
					(ctrl.Content as TextBlock).Text = newText;
				}
			}
			
			// Null text removes the content entirely, including content that was not created from
			// text.
			if(newText == null)
				ctrl.Content = null;
			
			// OnTextChanged runs after the content has been updated, so TextChanged handlers see
			// the new child.
			ctrl.OnTextChanged();
		}
		
		public event TextChangedHandler TextChanged;
		protected virtual void OnTextChanged()
		{
			if (TextChanged != null)
			TextChanged(this, new TextChangedArgs(this));
		}
		
		Element _newContent;
		protected override Float2 MeasureOverride(Float2 availableSize, MeasureFlags flags)
		{
			if (_newContent != null)
			_newContent.Measure(availableSize, flags);
			// The desired size is the child's size plus its margin, raised to the minimum size by
			// ApplyMinSize; with no content, the base measure is used.
			if (Content != null)
			{
				Content.Measure(availableSize, flags);
				return ApplyMinSize(availableSize, Content.DesiredSizeWithMargin, flags);
			}
			return base.MeasureOverride(availableSize, flags);
		}
		
		protected override void OnHitTest(HitTestArgs args)
		{
			// The child is hit tested only when the point lies inside this control.
			if (HitTest(args.PointCoord))
			{
				if (Content != null)
				Content.HitTest(args);
			}
			base.OnHitTest(args);
		}

		protected override Float2 ArrangeOverride(Float2 size)
		{
			if (_newContent != null)
			_newContent.Arrange(_newContent.Position + new Float2(Padding.X, Padding.Y), Math.Min(size, DesiredSize) - new Float2(Padding.X, Padding.Y) - new Float2(Padding.Z, Padding.W));
			// Each child is offset by the left and top padding and gets the smaller of the
			// arranged and desired size, minus all four padding sides. For example, 100x40 with
			// padding 4 on every side gives 92x32.
			if (Content != null)
			Content.Arrange(Content.Position + new Float2(Padding.X, Padding.Y), Math.Min(size, DesiredSize) - new Float2(Padding.X, Padding.Y) - new Float2(Padding.Z, Padding.W));
			base.ArrangeOverride(size);
			// Reports DesiredSize rather than the size it was offered.
			return DesiredSize;
		}
		
		TransitionAnimation _activeContentAnimation;
		
		protected internal override void OnUpdate()
		{
			base.OnUpdate();
			if (_activeContentAnimation != null)
			_activeContentAnimation.Update();
			if (_newContent != null)
			_newContent.Update();
			if (Content != null)
			Content.Update();
		}
		
		protected internal override void OnBackgroundChanged()
		{
			if (_newContent != null)
			_newContent.OnBackgroundChanged();
			if (Content != null)
			Content.OnBackgroundChanged();
		}
		
		public override void InvalidateStyle()
		{
			base.InvalidateStyle();
			if (_newContent != null)
			_newContent.InvalidateStyle();
			if (Content != null)
			Content.InvalidateStyle();
		}
		
		protected override void OnDraw(Float2 origin)
		{
			base.OnDraw(origin);
			// The base drawing always runs first; an active animation with OverridesDraw set then
			// draws in place of the content.
			if (_activeContentAnimation != null)
			{
				if (_activeContentAnimation.OverridesDraw)
				{
					_activeContentAnimation.Draw(origin);
					return;
				}
			}
			if (Content != null)
			Content.Draw(origin);
		}

	}
}
