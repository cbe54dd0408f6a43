/*
 * Maps a horizontal pointer position to a clamped value between Minimum and Maximum, leaving a
 * margin of half the height at each end. Pressing on the thumb keeps the grab offset so the thumb
 * does not jump, and pressing elsewhere moves the value to that point. Without an appearance, it
 * draws a rounded square thumb inset by an eighth of the height.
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
			// The track runs from half the height to the width minus that. For example, width 200
			// and height 20 map x from 10 to 190 onto the range, so x 100 gives 50 on 0 to 100.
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

		protected override void OnPointerDown(PointerDownArgs args)
		{
			args.CapturePointer();
			var circleRad = ActualSize.Y / 2f;
			var thumbPos = FromAbsolute(args.PointCoord);
			// This is the offset from the pointer to the thumb centre. Within the radius it is
			// kept and added on each move, so the thumb holds its grab point; otherwise it is
			// zeroed and the value jumps.
			toCircle = ValueToPosition(Value) - thumbPos;
			
			if(Vector.Length(toCircle) > circleRad) {
				toCircle = new Float2(0);
				UpdateValue(thumbPos);
			}
			
			base.OnPointerDown(args);
		}
		protected override void OnPointerMove(PointerMoveArgs args)
		{
			if (args.IsPointerCaptured)
			{
				UpdateValue(FromAbsolute(args.PointCoord) + toCircle);
				args.IsHandled = true;
			}
			
			base.OnPointerMove(args);
		}

		protected override void OnPointerUp(PointerUpArgs args)
		{
			if (args.IsPointerCaptured)
			{
				UpdateValue(FromAbsolute(args.PointCoord) + toCircle);
				args.ReleasePointer();
			}

			base.OnPointerUp(args);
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
				// The thumb slides from the left inset to the right inset as the ratio goes from 0
				// to 1.
				var circleOff = new Float2(ratio * (ActualSize.X - circleRad - (borderThickness * 2f)), 0);
				RoundedRectangle.Draw(origin + circleOff + new Float2(borderThickness), new Float2(circleRad), ForegroundColor);
			}
		}
	}
}
