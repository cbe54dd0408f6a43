/*
 * Turns a press and release into a click. Pressing captures the pointer and marks the event
 * handled, and releasing raises Click only if the pointer is still over the control.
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
	public abstract class ClickControl : ContentControl
	{
		protected override void OnPointerDown(PointerDownArgs args)
		{
			args.CapturePointer();
			args.IsHandled = true;
			base.OnPointerDown(args);
		}

		protected override void OnPointerUp(PointerUpArgs args)
		{
			if (args.IsPointerCaptured)
			{
				// Releasing outside the control still frees the capture but raises no click, so
				// dragging away cancels the press.
				if (HitTest(args.PointCoord))
				{
					OnClick();
					args.IsHandled = true;
				}
				args.ReleasePointer();
			}
			
			base.OnPointerUp(args);
		}

		public event SceneEventHandler Click;
		protected virtual void OnClick()
		{
			if (Click != null)
			Click(this, new SceneEventArgs(this));
		}
	}
}
