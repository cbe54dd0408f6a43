/*
 * Makes a clickable content control that centers its content in both directions by default and
 * uses its text as its string form.
 */
using Uno.Graphics;
using Uno.Scenes;
using Uno.Drawing;
using Uno.Platform;
using Uno;
using Uno.Styling;
using Uno.Designer;

namespace Uno.UI
{
	public class Button : ClickControl
	{
		protected override object GetClassDefaultValue(IStyleProperty property)
		{
			if (property == ContentControl.HorizontalContentAlignmentProperty)
			return HorizontalAlignment.Center;
			if (property == ContentControl.VerticalContentAlignmentProperty)
			return VerticalAlignment.Center;
			// Every other property gets Style.NoValue from this class, so only the two content
			// alignments get a class default here.
			return Style.NoValue;
		}
		
		public override string ToString()
		{
			return Text ?? base.ToString();
		}
	}
}
