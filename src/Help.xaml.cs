/*
 * Lets the user zoom a help image by pinching and slide an image up and down by dragging. Each
 * pinch scales from the transform's scale saved when the pinch starts, so the start handler must
 * run before the delta handler.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace NoteTime
{
    public partial class Help : PhoneApplicationPage
    {
        public Help()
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
            transform.ScaleX = initialScale * e.DistanceRatio;
            transform.ScaleY = initialScale * e.DistanceRatio;
        
        }

       

        private void GestureListener_Flick(object sender, FlickGestureEventArgs e)
        {
      
        }

        private void GestureListener_DragDelta(object sender, DragDeltaGestureEventArgs e)
        {
            Image source = sender as Image;
            try
            {
                // Adds each drag step to the top margin and sets the other three sides to zero.
                source.Margin = new Thickness(0, source.Margin.Top+ e.VerticalChange,0,0);
            }
            catch
            { }
           
        }
    }







}
