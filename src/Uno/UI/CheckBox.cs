/*
 * Draws a check box. With an appearance set, it draws only the base visuals; without one, it also
 * fills an inset rounded square while checked.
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
	public class CheckBox : CheckControl
	{
		protected override void OnDraw(Float2 origin)
		{
			if(Appearance != null)
				base.OnDraw(origin);
			else {
				base.OnDraw(origin);
				
				// The inset is an eighth of the size on each side, e.g. a 16x16 box gets a 2-unit
				// inset and a 12x12 filled square.
				var thickness = ActualSize / 8f;
				if(IsChecked)
					RoundedRectangle.Draw(Math.Round(origin + thickness), ActualSize - (thickness * 2f), ForegroundColor);
			}
		}
	}
}
