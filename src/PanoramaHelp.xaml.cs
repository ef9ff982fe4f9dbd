/*
 * Gives three help images their own pinch zoom, each through its own transform and handler pair,
 * and lets a dragged image move vertically by its top margin. All three pairs share one
 * initialScale field. Each pinch's start handler must run before its delta handler, and the saved
 * value belongs to whichever transform started a pinch last.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace NoteTime
{
    public partial class PanoramaHelp : PhoneApplicationPage
    {
        public PanoramaHelp()
        {
            InitializeComponent();
        }

        double initialScale;

        private void OnPinchStarted(object sender, PinchStartedGestureEventArgs e)
        {
            initialScale = transform.ScaleX;
        }

        private void OnPinchDelta(object sender, PinchGestureEventArgs e)
        {
            // Scale is always the start value times the distance ratio, not compounded. Starting
            // at 1.5 with a ratio of 2 gives 3 on both axes, which keeps the image's proportions.
            transform.ScaleX = initialScale * e.DistanceRatio;
            transform.ScaleY = initialScale * e.DistanceRatio;

        }

        private void OnPinchStarted2(object sender, PinchStartedGestureEventArgs e)
        {
            initialScale = transform2.ScaleX;
        }

        private void OnPinchDelta2(object sender, PinchGestureEventArgs e)
        {
            transform2.ScaleX = initialScale * e.DistanceRatio;
            transform2.ScaleY = initialScale * e.DistanceRatio;

        }

        private void OnPinchStarted3(object sender, PinchStartedGestureEventArgs e)
        {
            initialScale = transform3.ScaleX;
        }

        private void OnPinchDelta3(object sender, PinchGestureEventArgs e)
        {
            transform3.ScaleX = initialScale * e.DistanceRatio;
            transform3.ScaleY = initialScale * e.DistanceRatio;

        }

        private void GestureListener_Flick(object sender, FlickGestureEventArgs e)
        {
        }

        private void GestureListener_DragDelta(object sender, DragDeltaGestureEventArgs e)
        {
            Image source = sender as Image;

            try
            {
                source.Margin = new Thickness(0, source.Margin.Top + e.VerticalChange, 0, 0);
            }
            catch
            { }

        }
    }
}
