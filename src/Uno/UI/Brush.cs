/*
 * Extends the drawing brush with two settable references, a target element and a target texture.
 * They are stored as given, with no checks or side effects.
 */
using Uno;
using Uno.Drawing;
using Uno.Scenes;
using Uno.Graphics;

namespace Uno.UI
{
	public class Brush : Uno.Drawing.Brush
	{
		Element _TargetElement;
		public Element TargetElement
		{
			get
			{
				return _TargetElement;
			}
			set
			{
				_TargetElement = value;
			}
		}
		
		Texture2D _TargetTexture;
		public Texture2D TargetTexture
		{
			get
			{
				return _TargetTexture;
			}
			set
			{
				_TargetTexture = value;
			}
		}
	}
}
