/*
 * Base for styleable effects that either composite a cached texture at a position or report
 * through ShouldBypass that they should be skipped. The element reference can only be set, and
 * only from inside the assembly.
 */
using Uno.Graphics;
using Uno.Scenes;
using Uno.Styling;

namespace Uno.UI
{
	public abstract class Effect : Styleable
	{
		Element _Element;
		
		public abstract bool ShouldBypass { get; }
		
		public abstract void Composit(Texture2D visualCache, Float2 position);
		
		internal Element Element
		{
			set
			{
				_Element = value;
			}
		}
	}
}
