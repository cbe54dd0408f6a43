/*
 * Scene event arguments for a text change, carrying only the node.
 */
using Uno.Graphics;
using Uno.Scenes;
using Uno.Content;
using Uno.Drawing;

namespace Uno.UI
{
	public class TextChangedArgs : SceneEventArgs
	{
		public TextChangedArgs(INode node) : base(node)
		{
		}
	}
}
