using System;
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
	public class CheckBox : CheckControl
	{
		protected override void OnDraw(Float2 origin)
		{
			if(Appearance != null)
				base.OnDraw(origin);
			else {
				base.OnDraw(origin);
				
				var thickness = ActualSize / 8f;
				if(IsChecked)
					RoundedRectangle.Draw(Math.Round(origin + thickness), ActualSize - (thickness * 2f), ForegroundColor);
			}
		}
	}
}
