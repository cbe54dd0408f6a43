/*
 * Supplies fallback style values by element type, returning Style.NoValue for anything it does not
 * cover. Evaluate takes at most one branch of the Button, Slider, Thumb, CheckBox, TextBox and
 * ScrollViewer chain, returning fixed padding, margin, color, width, height or font values. A
 * property that branch does not cover falls through to shared font rules for any Control and for
 * elements without a parent. The static constructor builds the two fonts and the shared Style
 * instance.
 */
using Uno;
using Uno.Styling;
using Uno.Content.Fonts;
using Uno.Runtime.Implementation;
using Uno.Runtime.Implementation.Internal;
using Uno.UI;

namespace Uno.UI
{
	public class DefaultStyle: Style
	{	
		static public Font LightText;
		static public Font SemiBoldText;
		static public Style Style;
		
		override public object Evaluate(Styleable obj, object property)
		{
			Element elem = obj as Element;
			// Styleables that are not Elements get no defaults at all, not even the font rules
			// below.
			if (elem == null) return Style.NoValue;
			
			
			if (obj is Button)
			{
				if (property == Element.PaddingProperty) return new Float4(6);
				if (property == Element.ColorProperty) return new Float4(0.2f, 0.2f, 0.25f, 0.7f);
				if (property == Element.MarginProperty) return new Float4(6);
			}

			else if (obj is Slider)
			{
				if (property == Element.FontProperty) return SemiBoldText;
				if (property == Element.FontSizeProperty) return 16f;
				if (property == Element.ColorProperty) return new Float4(0.2f, 0.2f, 0.25f, 0.7f);
				if (property == Element.MarginProperty) return new Float4(6);
				if (property == Element.HeightProperty) return 30f;
			}

			else if (obj is Thumb) 
			{
				if (property == Element.ColorProperty) return new Float4(1, 1, 1, 0.7f);
			}

			else if (obj is CheckBox) 
			{
				if (property == Element.WidthProperty) return 30f;
				if (property == Element.HeightProperty) return 30f;
				if (property == Element.ColorProperty) return new Float4(0.2f, 0.2f, 0.25f, 0.7f);
				if (property == Element.MarginProperty) return new Float4(6f);
			}

			else if (obj is TextBox)
			{
				if (property == Element.HeightProperty) return 30f;
				if (property == Element.ColorProperty) return new Float4(0.2f, 0.2f, 0.25f, 0.7f);
				if (property == Element.MarginProperty) return new Float4(6);
				if (property == Element.PaddingProperty) return new Float4(6);
			}
			
			else if (obj is ScrollViewer)
			{
				// ScrollViewer only overrides margin, forcing it to zero.
				if (property == Element.MarginProperty) return new Float4(0);
			}

			// Reached whenever the type branch above returned nothing. For example, a TextBox
			// asking for FontProperty gets no value from its branch and gets LightText here if it
			// is a Control.
			if (obj is Control)
			{
				if (property == Element.FontProperty) return LightText;
				if (property == Element.FontSizeProperty) return 16f;
			}
			// Elements with no parent get a font and size even when they are not Controls.
			if (elem.ParentElement == null)
			{
				if (property == Element.FontProperty) return LightText;
				if (property == Element.FontSizeProperty) return 16f;
			}

			return Style.NoValue;
		}

		/// <summary>
		/// Each Font wraps a single DefaultTextRenderer over a face taken from the bundle registry.
		/// </summary>
		static DefaultStyle() {
			LightText = new Font(new ITextRenderer[] { new DefaultTextRenderer((FontFace)BundleRegistry.Get(1)) });
			SemiBoldText = new Font(new ITextRenderer[] { new DefaultTextRenderer((FontFace)BundleRegistry.Get(0)) });
			Style = new DefaultStyle();
		}
	}
}
