using Uno;
using Uno.Collections;
using Uno.Runtime.Implementation.Internal;

namespace Uno.UI
{
	/** Holds different text renderers. The renderer that is usable is returned by the GetUsableRenderer method. 
	 * This mechanism makes it possible for controls to have several alternatives that can be adapted to different platforms.
	 */
	public class Font
	{		
		List<ITextRenderer> _textRenderers;
		/// <summary>
		/// Returns the first renderer, in the order given, whose CanUse is true, or null if there
		/// is none. Callers in TextBlock use the result directly.
		/// </summary>
		public ITextRenderer GetUsableRenderer()
		{
			for (int i = 0; i < _textRenderers.Count; i++) if (_textRenderers[i].CanUse) return _textRenderers[i];
			return null;
		}

		public Font(ITextRenderer[] renderers)
		{
			_textRenderers = new List<ITextRenderer>();
			_textRenderers.AddRange(new ArrayEnumerable<ITextRenderer>(renderers));
		}

		public Font()
		{
			_textRenderers = new List<ITextRenderer>();
		}		
	}
}
