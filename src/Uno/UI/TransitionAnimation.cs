/*
 * An abstract transition that ContentControl updates each frame, and that draws in place of the
 * content when OverridesDraw is true.
 */
using Uno;
using Uno.Collections;
using Uno.Scenes;
using Uno.Graphics;

namespace Uno.UI
{
	public abstract class TransitionAnimation
	{
		public abstract bool OverridesDraw { get; }
		
		public abstract void Abort();
		public abstract void Update();
		public abstract void Draw(Float2 origin);
	}
}
