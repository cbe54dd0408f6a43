/*
 * Declares bitwise-combinable property flags (Inherit | Cache is 3) and a style-change callback.
 */
using System;
using Uno;

namespace Uno.Styling
{
	[Flags]
	public enum PropertyFlags
	{
		None = 0,
		Inherit = 1 << 0,
		Cache = 1 << 1
	}

	public delegate void StylePropertyChangedCallback (Styleable obj, StylePropertyChangedArgs args);

}
