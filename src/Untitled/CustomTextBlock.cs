/*
 * Text block with write-only setters that forward to its Text and ForegroundColor.
 */
using Uno;
using Uno.Scenes;
using Uno.UI;
using Uno.Designer;


namespace Untitled
{
    public class CustomTextBlock : TextBlock
    {
        public string Value{set{this.Text = value;}}
        [Color]
        public Float4 FuckbarColorFaen { set { this.ForegroundColor = value; } }
    }
}
