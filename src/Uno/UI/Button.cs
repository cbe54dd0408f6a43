using Uno.Graphics;
using Uno.Scenes;
using Uno.Drawing;
using Uno.Scripting;
using Uno.Platform;
using Uno.Text;
using Uno;
using Uno.Wire;
using Uno.Scripting.Batch;
using Uno.Styling;
using Uno.Text.Styling;
using Uno.UI.Data;
using Uno.UI.Styling;
using Uno.Input;
using Uno.Designer;
using Uno.UI.Controls.Primitives;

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
			return Style.NoValue;
		}
		
		public override string ToString()
		{
			return Text ?? base.ToString();
		}
	}
}
