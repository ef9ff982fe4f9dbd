// Stand-in for Windows Phone 8's Silverlight runtime (System.Windows): only what the app uses,
// plain CLR properties and events; nothing is drawn.
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace System.Windows
{
    public class Application
    {
        /// <summary>
        /// A new Application is a new launch of the app: the timers of the one before are gone and
        /// the settings are read again from the isolated store.
        /// </summary>
        public Application()
        {
            Current = this;
            DispatcherTimer.StopAll();
            IsolatedStorageSettings.Reload();
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load((FrameworkElement)component, resourceLocator);
        }
    }

    public enum Visibility { Visible, Collapsed }

    public struct Thickness
    {
        public Thickness(double uniformLength) : this(uniformLength, uniformLength, uniformLength, uniformLength) { }

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left; Top = top; Right = right; Bottom = bottom;
        }

        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }

        public override string ToString() => Left + "," + Top + "," + Right + "," + Bottom;
    }

    public class RoutedEventArgs : EventArgs { }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class UIElement
    {
        public Visibility Visibility { get; set; }
        public Transform RenderTransform { get; set; }

        public event MouseButtonEventHandler MouseLeftButtonDown;

        internal void OnMouseLeftButtonDown() => MouseLeftButtonDown?.Invoke(this, new MouseButtonEventArgs());
    }

    public class FrameworkElement : UIElement
    {
        /// <summary>The x:Names of the XAML that this element was loaded from.</summary>
        internal readonly Dictionary<string, object> names = new Dictionary<string, object>();

        public string Name { get; set; }
        public Thickness Margin { get; set; }
        public double Height { get; set; } = double.NaN;
        public double Width { get; set; } = double.NaN;

        public object FindName(string name) => names.TryGetValue(name, out object found) ? found : null;
    }

    /// <summary>Keeps only the path of the {Binding} in its XAML, which the screen shows.</summary>
    public class DataTemplate
    {
        public string BindingPath { get; internal set; }
    }
}
