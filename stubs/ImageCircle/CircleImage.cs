// Stand-in for the Xam.Plugins.Forms.ImageCircle package, which is not served.
using Xamarin.Forms;

namespace ImageCircle.Forms.Plugin.Abstractions
{
    public class CircleImage : Image
    {
        public Color BorderColor { get; set; }
        public float BorderThickness { get; set; }
    }
}
