// Stand-in for Xamarin.Forms.PancakeView (not served here): a content view that keeps the
// rounded corners, shadow and gradient that a renderer would draw.
using System.Collections.ObjectModel;

namespace Xamarin.Forms.PancakeView
{
    public class PancakeView : ContentView
    {
        public bool HasShadow { get; set; }

        public double CornerRadius { get; set; }

        public int BackgroundGradientAngle { get; set; }

        public GradientStopCollection BackgroundGradientStops { get; set; } = new GradientStopCollection();
    }

    public class GradientStopCollection : ObservableCollection<GradientStop>
    {
    }

    public class GradientStop
    {
        public Color Color { get; set; }

        public float Offset { get; set; }
    }
}
