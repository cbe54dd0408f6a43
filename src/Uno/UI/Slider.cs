using Uno.Graphics;
using Uno.Scenes;
using Uno.Drawing;
using Uno.Platform;
using Uno;
using Uno.Styling;
using Uno.Designer;

namespace Uno.UI
{
	public class Slider : RangeControl
	{
		Float2 toCircle;
		
		void UpdateValue(Float2 pos)
		{
			Value = Math.Clamp(PositionToValue(pos), Minimum, Maximum);
		}
		
		float PositionToValue(Float2 pos)
		{
			var width = ActualSize.X;
			var circleRad = ActualSize.Y / 2f;
			return Remap(pos.X, circleRad, width - circleRad, Minimum, Maximum);
		}
		Float2 ValueToPosition(float val)
		{
			var width = ActualSize.X;
			var circleRad = ActualSize.Y / 2f;
			return new Float2(Remap(val, Minimum, Maximum, circleRad, width - circleRad), circleRad);
		}
		float Remap(float val, float min, float max, float newMin, float newMax)
		{
			return (val - min) / (max - min) * (newMax - newMin) + newMin;
		}

		protected override void OnPointerDown(PointerDownArgs c)
		{
			c.CapturePointer();
			var circleRad = ActualSize.Y / 2f;
			var thumbPos = FromAbsolute(c.PointCoord);
			toCircle = ValueToPosition(Value) - thumbPos;
			
			if(Vector.Length(toCircle) > circleRad) {
				toCircle = new Float2(0);
				UpdateValue(thumbPos);
			}
			
			base.OnPointerDown(c);
		}
		protected override void OnPointerMove(PointerMoveArgs c)
		{
			if (c.IsPointerCaptured)
			{
				UpdateValue(FromAbsolute(c.PointCoord) + toCircle);
				c.IsHandled = true;
			}
			
			base.OnPointerMove(c);
		}

		protected override void OnPointerUp(PointerUpArgs c)
		{
			if (c.IsPointerCaptured)
			{
				UpdateValue(FromAbsolute(c.PointCoord) + toCircle);
				c.ReleasePointer();
			}

			base.OnPointerUp(c);
		}

		protected override void OnDraw(Float2 origin)
		{
			if (Appearance != null)
			base.OnDraw(origin);
			else
			{
				base.OnDraw(origin);
				var borderThickness = ActualSize.Y / 8f;
				var circleRad = ActualSize.Y - (borderThickness * 2f);
				var ratio = (Value - Minimum) / (Maximum - Minimum);
				var circleOff = new Float2(ratio * (ActualSize.X - circleRad - (borderThickness * 2f)), 0);
				RoundedRectangle.Draw(origin + circleOff + new Float2(borderThickness), new Float2(circleRad), ForegroundColor);
			}
		}
	}
}
