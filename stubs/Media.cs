// Stand-in for Windows Phone 8's Silverlight runtime: transforms, images, input, navigation and
// the dispatcher timer. Nothing is drawn; the timer runs on a clock that the host moves on.
using System.Collections.Generic;
using System.Linq;
using Microsoft.Phone.Controls;

namespace System.Windows.Media
{
    public class Transform { }

    public class CompositeTransform : Transform
    {
        public double ScaleX { get; set; } = 1;
        public double ScaleY { get; set; } = 1;
    }

    public class TranslateTransform : Transform { }

    public class ImageSource { }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; set; }
    }
}

namespace System.Windows.Input
{
    public class MouseButtonEventArgs : RoutedEventArgs { }

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public class ManipulationCompletedEventArgs : RoutedEventArgs { }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs { }

    /// <summary>A page's navigation: its frame's.</summary>
    public sealed class NavigationService
    {
        readonly PhoneApplicationFrame frame;

        internal NavigationService(PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool Navigate(Uri source) => frame.Navigate(source);

        public void GoBack() => frame.GoBack();
    }
}

namespace System.Windows.Threading
{
    /// <summary>
    /// Ticks when the host moves its clock on (no wall time). A tick that stops its timer ends its
    /// ticking.
    /// </summary>
    public class DispatcherTimer
    {
        static readonly List<DispatcherTimer> running = new List<DispatcherTimer>();
        static TimeSpan now;
        TimeSpan due;

        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        public void Start()
        {
            due = now + Interval;
            if (!running.Contains(this)) running.Add(this);
        }

        public void Stop() => running.Remove(this);

        internal static void Advance(TimeSpan time)
        {
            TimeSpan end = now + time;
            for (DispatcherTimer next; (next = running.Where(t => t.due <= end).OrderBy(t => t.due).FirstOrDefault()) != null;)
            {
                now = next.due;
                next.due += next.Interval;
                next.Tick?.Invoke(next, EventArgs.Empty);
            }
            now = end;
        }

        internal static void StopAll() => running.Clear();
    }
}
