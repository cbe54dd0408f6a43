/*
 * Adds a boolean checked state, stored as a style property, to clickable controls. Each click
 * flips the state, and each actual change raises Checked or Unchecked.
 */
using System;
using Uno.Graphics;
using Uno.Drawing;
using Uno.Scenes;
using Uno.Platform;
using Uno;
using Uno.Styling;
using Uno.Designer;

namespace Uno.UI
{
	public abstract class CheckControl : ClickControl
	{
		[DesignerName("Checked"), Extension]
		public static StyleProperty<CheckControl, bool> IsCheckedProperty = new StyleProperty<CheckControl, bool>(false);
		
		[Hide]
		public bool IsChecked
		{
			get
			{
				return GetValue(IsCheckedProperty);
			}
			[Hide]
			set
			{
				// Assigning the current value raises nothing; the value is read back after
				// SetValue, so the event chosen matches what was actually stored.
				if (value != GetValue(IsCheckedProperty))
				{
					SetValue(IsCheckedProperty, value);
					if (GetValue(IsCheckedProperty))
					OnChecked();
					else
					OnUnchecked();
				}
			}
		}
		
		protected override void OnClick()
		{
			// The state flips before base.OnClick raises Click, so Click handlers already see the
			// new state.
			IsChecked = !IsChecked;
			base.OnClick();
		}
		
		public event EventHandler Unchecked;
		public event EventHandler Checked;

		protected virtual void OnChecked()
		{
			if (Checked != null)
			Checked(this, new EventArgs());
		}
		protected virtual void OnUnchecked()
		{
			if (Unchecked != null)
			Unchecked(this, new EventArgs());
		}
	}
}
