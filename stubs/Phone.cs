// Stand-in for Windows Phone 8's pages and frame (Microsoft.Phone.Controls) and the phone
// toolkit's gesture listener. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : ContentControl
    {
        public NavigationService NavigationService { get; internal set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e) { }

        protected internal virtual void OnNavigatedFrom(NavigationEventArgs e) { }
    }

    /// <summary>
    /// Navigate makes a new page of the x:Class of the XAML at that URI and keeps the page left on
    /// the back stack; GoBack returns to that same page.
    /// </summary>
    public class PhoneApplicationFrame : ContentControl
    {
        readonly Stack<(PhoneApplicationPage page, Uri uri)> backStack = new Stack<(PhoneApplicationPage, Uri)>();
        readonly NavigationService navigationService;

        public PhoneApplicationFrame()
        {
            navigationService = new NavigationService(this);
        }

        public Uri CurrentSource { get; private set; }

        /// <summary>
        /// The new page is shown and its OnNavigatedTo has run before this returns, and the result
        /// is always true; on the phone, navigation completes asynchronously, after Navigate
        /// returns.
        /// </summary>
        public bool Navigate(Uri source)
        {
            PhoneApplicationPage page = XamlLoader.CreatePage(source);
            page.NavigationService = navigationService;
            if (Content is PhoneApplicationPage left)
            {
                left.OnNavigatedFrom(new NavigationEventArgs());
                backStack.Push((left, CurrentSource));
            }
            Show(page, source);
            return true;
        }

        /// <summary>The phone's Back key; with nothing to go back to it throws.</summary>
        public void GoBack()
        {
            if (backStack.Count == 0) throw new InvalidOperationException("Nothing to go back to: on the phone, Back here closes the app");
            (PhoneApplicationPage page, Uri uri) = backStack.Pop();
            ((PhoneApplicationPage)Content).OnNavigatedFrom(new NavigationEventArgs());
            Show(page, uri);
        }

        void Show(PhoneApplicationPage page, Uri uri)
        {
            Content = page;
            CurrentSource = uri;
            page.OnNavigatedTo(new NavigationEventArgs());
        }
    }

    public static class GestureService
    {
        static readonly ConditionalWeakTable<UIElement, GestureListener> listeners = new ConditionalWeakTable<UIElement, GestureListener>();

        /// <summary>
        /// Gives null for an element that has no listener set, so Host's Pinch and Drag then do
        /// nothing; the phone toolkit's GetGestureListener instead creates and attaches a new
        /// listener.
        /// </summary>
        public static GestureListener GetGestureListener(UIElement obj) => listeners.TryGetValue(obj, out GestureListener listener) ? listener : null;

        public static void SetGestureListener(UIElement obj, GestureListener value) => listeners.AddOrUpdate(obj, value);
    }

    /// <summary>Its events come with the element that the listener is attached to as sender.</summary>
    public class GestureListener
    {
        public event EventHandler<PinchStartedGestureEventArgs> PinchStarted;
        public event EventHandler<PinchGestureEventArgs> PinchDelta;
#pragma warning disable CS0067 // the pages listen for flicks; the host sends none
        public event EventHandler<FlickGestureEventArgs> Flick;
#pragma warning restore CS0067
        public event EventHandler<DragDeltaGestureEventArgs> DragDelta;

        internal void Pinch(UIElement sender, double distanceRatio)
        {
            PinchStarted?.Invoke(sender, new PinchStartedGestureEventArgs());
            PinchDelta?.Invoke(sender, new PinchGestureEventArgs { DistanceRatio = distanceRatio });
        }

        internal void Drag(UIElement sender, double verticalChange) =>
            DragDelta?.Invoke(sender, new DragDeltaGestureEventArgs { VerticalChange = verticalChange });
    }

    public class PinchStartedGestureEventArgs : EventArgs { }

    public class PinchGestureEventArgs : EventArgs
    {
        public double DistanceRatio { get; internal set; }
    }

    public class FlickGestureEventArgs : EventArgs { }

    public class DragDeltaGestureEventArgs : EventArgs
    {
        public double VerticalChange { get; internal set; }
    }
}
