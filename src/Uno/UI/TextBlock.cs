using Uno;
using Uno.Collections;
using Uno.UI;
using Uno.Graphics;
using Uno.Scenes;
using Uno.Styling;
using Uno.Designer;

namespace Uno.UI
{
	/** Displays text. The text properties, such as size, font and color are specified by the element styling. */
	public class TextBlock : Element
	{
		/** Defines the text string to be displayed by TextBlock. */
		[Designer.Extension]
		[Designer.DesignerName("Text")]
		[Designer.Group("Style")]
		public static StyleProperty<TextBlock, string> TextProperty;

		/** Defines the text alignment of a block of text. */
		[Designer.Extension]
		[Designer.DesignerName("Text alignment")]
		[Designer.Group("Style")]
		public static StyleProperty<TextBlock, HorizontalAlignment> TextAlignmentProperty;

		/** Allows the text the be automatically wrapped within a TextBlock. This is typically desirable if you want to to display multiple lines of text. Simply apppend "\n" to break the line wherever you want it to.*/
		[Designer.Extension]
		[Designer.DesignerName("Wrap text")]
		public static StyleProperty<TextBlock, bool> IsTextWrapEnabledProperty;

		[Designer.Hide] public static StyleProperty<TextBlock, List<string>> WrappedLines;

		[Designer.Hide] public string Text { [Designer.Hide] get { return GetValue(TextProperty); } [Designer.Hide] set { SetValue(TextProperty, value); } }
		[Designer.Hide] public HorizontalAlignment TextAlignment { [Designer.Hide] get { return GetValue(TextAlignmentProperty); } }
		[Designer.Hide] public bool IsTextWrapEnabled { [Designer.Hide] get { return GetValue(IsTextWrapEnabledProperty); } [Designer.Hide] set { SetValue(IsTextWrapEnabledProperty, value); } }
		
		protected override Float2 MeasureOverride(Float2 availableSize, MeasureFlags flags)
		{
			var t = Text;
			// Null text or no font gives a zero size and leaves WrappedLines as it was.
			if (t == null || Font == null) return new Float2(0);

			var ft = GetFontOrThrow().GetUsableRenderer();

			float width = 0;
			float height = 0;

			// The list is created once per block and refilled on every measure; DrawTextBlock
			// reads the same list.
			if (!HasValue(WrappedLines)) SetValue(WrappedLines, new List<string>());
			var lines = GetValue(WrappedLines);
			lines.Clear();

			float zoom = AbsoluteZoom;

			if (IsTextWrapEnabled)
			{
				Float2 usableSize = availableSize;				
				// When measuring to the minimum size on an axis, that limit is effectively
				// removed, so wrapping breaks only at '\n'.
				if ((flags & MeasureFlags.UseMinimumHorizontal) == MeasureFlags.UseMinimumHorizontal) usableSize.X = 1000000;
				if ((flags & MeasureFlags.UseMinimumVertical) == MeasureFlags.UseMinimumVertical) usableSize.Y = 1000000;
				// Wrapping is in device pixels and the result is divided back by zoom: width 100
				// at zoom 2 wraps at 200, and a 150 px line measures 75.
				ft.WordWrap(this, Math.Ceil(usableSize * zoom), lines);

				foreach (var line in lines)
				{
					var dim = Math.Ceil(ft.MeasureString(this, line));
					width = Math.Max(width, dim.X);
					height += dim.Y;
				}
			}
			else
			{
				var t2d = Math.Ceil(ft.MeasureString(this, t));
				width = t2d.X;
				height = t2d.Y;
			}

			var min = Math.Ceil(new Float2(width, height) / zoom);

			return ApplyMinSize(availableSize, min, flags);
		}		

		protected override void OnDraw(Float2 origin)
		{
			// Nothing is drawn without a font.
			if (Font == null) return;
			var renderer = GetFontOrThrow().GetUsableRenderer();
			renderer.DrawTextBlock(this, origin);
		}

		static TextBlock()
		{
			TextProperty = new StyleProperty<TextBlock, string>(null);
			// Alignment is inherited from parent elements.
			TextAlignmentProperty = new StyleProperty<TextBlock, HorizontalAlignment>(HorizontalAlignment.Left, PropertyFlags.Inherit);
			// Wrapping is on by default.
			IsTextWrapEnabledProperty = new StyleProperty<TextBlock, bool>(true);
			WrappedLines = new StyleProperty<TextBlock, List<string>>(null);
		}
	}
}
