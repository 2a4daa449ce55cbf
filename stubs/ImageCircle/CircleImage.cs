// Stands in for the Xam.Plugins.Forms.ImageCircle package (not served); its renderer clips it round.
using Xamarin.Forms;

namespace ImageCircle.Forms.Plugin.Abstractions
{
    public class CircleImage : Image
    {
        public Color BorderColor { get; set; }
        public float BorderThickness { get; set; }
    }
}
