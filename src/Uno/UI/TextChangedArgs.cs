using Uno.Graphics;
using Uno.Scenes;
using Uno.Scenes.Gestures;
using Uno.Text;
using Uno.Scenes.Visuals;
using Uno.ContentPipeline;
using Uno.Geometry;
using Uno.Animation;
using Uno.Input;
using Uno.Content;
using Uno.Drawing;
using Uno.Graphics.Sprites;
using Uno.UI.TextEdit;

namespace Uno.UI
{
	public class TextChangedArgs : SceneEventArgs
	{
		public TextChangedArgs(INode node) : base(node)
		{
		}
	}
}
