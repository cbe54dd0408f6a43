/*
 * Material that adds three designer-editable distortion settings under the "Distort" group:
 * Amplitude and Frequence in the range 0 to 10, and a Float3 Coords. The code here only stores
 * these values. The designer attributes are repeated on each field and on its property.
 */
using Uno;
using Uno.Collections;
using Uno.Platform;
using Uno.Scenes;
using Uno.Designer;


namespace Untitled
{
    public class DistortMaterial : DefaultMaterial
    {

        [Group("Distort")]
        [Range(0, 10)]
        private float _Amplitude;

        [Group("Distort")]
        [Range(0, 10)]
        public float Amplitude
        {
            get { return _Amplitude; }
            set { _Amplitude = value; }
        }

        [Group("Distort")]
        [Range(0, 10)]
        private float _Frequence;

        [Group("Distort")]
        [Range(0,10)]
        public float Frequence
        {
            get { return _Frequence; }
            set { _Frequence = value; }
        }

        [Group("Distort")]
        private Float3 _Coords;

        [Group("Distort")]
        public Float3 Coords {
            get { return _Coords; }
            set { _Coords = value; }
        }
    }
}
