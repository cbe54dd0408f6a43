using Uno;

namespace Uno.UI
{
	/** The draggable part of a range control; DefaultStyle gives it its color. */
	public class Thumb : Control
	{
	}
}
