/*
 * Stack panel that asks for a redraw after every draw, so it repaints continuously.
 */
using Uno;
using Uno.Platform;
using Uno.Scenes;
using Uno.UI;

namespace Untitled
{
    public class GreetPanel : StackPanel
    {
      protected override void OnDraw(Float2 origin)
      {
         base.OnDraw(origin);

         InvalidateVisual();
      }
    }
}
