/*
 * Lists four ways to blend drawn colors; Normal, declared first, is the zero default.
 */
using Uno;


namespace Uno.Drawing
{
	public enum BlendMode
	{
		Normal,
		Add,
		Screen,
		Multiply
	}

}
