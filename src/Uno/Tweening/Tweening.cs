/*
 * Declares the easing signature, which maps a float parameter to a float.
 */
using Uno;


namespace Uno.Tweening
{
	public delegate float EasingFunction (float t);

}
