/*
 * Holds a float value with a minimum and a maximum as style properties, defaulting to 0, 100 and
 * 50. It raises a separate event when each of the three changes. Only Value has a setter here. The
 * value is not clamped in this class; Slider clamps it before assigning.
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
	public abstract class RangeControl : Control
	{
		public static StyleProperty<RangeControl, float> MinimumProperty = new StyleProperty<RangeControl, float>(0);
		public static StyleProperty<RangeControl, float> MaximumProperty = new StyleProperty<RangeControl, float>(100);
		public static StyleProperty<RangeControl, float> ValueProperty = new StyleProperty<RangeControl, float>(50);

		[Hide]
		public float Minimum
		{
			get
			{
				return GetValue(MinimumProperty);
			}
		}
		
		[Hide]
		public float Maximum
		{
			get
			{
				return GetValue(MaximumProperty);
			}
		}
		
		[Hide]
		public float Value
		{
			get
			{
				return GetValue(ValueProperty);
			}
			[Hide]
			set
			{
				SetValue(ValueProperty, value);
			}
		}
		
		public event EventHandler ValueChanged;
		public event EventHandler MaximumChanged;
		public event EventHandler MinimumChanged;
		/// <summary>
		/// The base handler runs first. The changed property is then matched by reference against
		/// the three static properties, and at most one event fires per change.
		/// </summary>
		protected override void OnStylePropertyChanged(object property)
		{
			base.OnStylePropertyChanged(property);
			
			if (Object.ReferenceEquals(property, MinimumProperty))
			{
				if (MinimumChanged != null)
				MinimumChanged(this, EventArgs.Empty);
				return;
			}
			if (Object.ReferenceEquals(property, MaximumProperty))
			{
				if (MaximumChanged != null)
				MaximumChanged(this, EventArgs.Empty);
				return;
			}
			if (Object.ReferenceEquals(property, ValueProperty))
			{
				if (ValueChanged != null)
				ValueChanged(this, EventArgs.Empty);
				return;
			}
		}
		
	}
}
