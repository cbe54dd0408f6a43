/*
 * Brush is an empty base; SolidColorBrush only adds a settable Float4 color.
 */
using Uno;

namespace Uno.Drawing
{
	public class Brush
	{
	}

	public class SolidColorBrush : Brush
	{
		Float4 _Color;
		public Float4 Color
		{
			get { return _Color; }
			set { _Color = value; }
		}
	}
}
