using Uno;
using Uno.Drawing;

namespace Uno.UI
{
	/** The text insertion point of a TextBox: a character index, placed and drawn by measuring the text before it. */
	public class Caret
	{
		int _position;
		double _blinkStart;

		public int Position
		{
			get { return _position; }
			set { _position = value; }
		}

		/** Puts the caret before the character nearest to a point local to the text block. */
		public void SetPosition(ITextRenderer renderer, TextBlock textBlock, Float2 point)
		{
			string text = textBlock.Text ?? "";
			int best = 0;
			float bestDistance = Math.Abs(point.X);
			for (int i = 1; i <= text.Length; i++)
			{
				float distance = Math.Abs(renderer.MeasureStringInVirtualPixels(textBlock, text.Substring(0, i)).X - point.X);
				if (distance < bestDistance)
				{
					bestDistance = distance;
					best = i;
				}
			}
			Position = best;
		}

		public void ResetBlink()
		{
			_blinkStart = Application.Current.FrameTime;
		}

		/** Draws a one pixel wide line at the caret, in the first half of every second since the last reset. */
		public void Draw(TextBlock textBlock, ITextRenderer renderer, Float2 origin, Float3 color)
		{
			if ((Application.Current.FrameTime - _blinkStart) % 1.0 >= 0.5) return;
			string text = textBlock.Text ?? "";
			float x = renderer.MeasureStringInVirtualPixels(textBlock, text.Substring(0, Math.Clamp(Position, 0, text.Length))).X;
			RoundedRectangle.Draw(origin + new Float2(x, 0), new Float2(1, renderer.GetLineHeightVirtual(textBlock)), new Float4(color, 1));
		}
	}
}
