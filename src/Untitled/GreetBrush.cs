/*
 * Brush that stores a start colour and an end colour as RGB Float3 values, each with a colour
 * picker, plus an Alpha limited to 0 to 1. The code here only holds the values and has no drawing
 * logic.
 */
using Uno;
using Uno.Collections;
using Uno.Platform;
using Uno.Scenes;
using Uno.UI;
using Uno.Designer;

namespace Untitled
{
    public class GreetBrush : Brush
    {

        [Color]
        private Float3 _StartColor;

        [Color]
        public Float3 StartColor {
            get { return _StartColor; }
            set { _StartColor = value; }
        }

        [Color]
        private Float3 _EndColor;

        [Color]
        public Float3 EndColor
        {
            get { return _EndColor; }
            set { _EndColor = value; }
        }

        [Range(0,1)]
        private float _Alpha;

        [Range(0,1)]
        public float Alpha
        {
            get { return _Alpha; }
            set { _Alpha = value; }
        }
    }
}
