/*
 * Exposes a background texture and a flag reporting whether it has changed.
 */
using Uno;
using Uno.Graphics;

namespace Uno.UI
{
	public interface IBackgroundProvider
	{
		bool BackgroundChanged { get; }
		Texture2D BackgroundTexture { get; }
	}
}
