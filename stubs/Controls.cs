// Stand-in for Windows Phone 8's Silverlight controls (System.Windows.Controls): plain CLR
// properties and events; nothing is drawn.
using System.Collections;
using System.Collections.Generic;

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        public bool IsEnabled { get; set; } = true;
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void OnClick() => Click?.Invoke(this, new RoutedEventArgs());
    }

    /// <summary>Raises Checked or Unchecked whenever IsChecked changes, in code as by hand.</summary>
    public class CheckBox : ContentControl
    {
        bool? isChecked = false;

        public event RoutedEventHandler Checked;
        public event RoutedEventHandler Unchecked;

        public bool? IsChecked
        {
            get => isChecked;
            set
            {
                // Setting null raises no event in this stub, unlike Silverlight's ToggleButton,
                // which raises Indeterminate.
                if (isChecked == value) return;
                isChecked = value;
                if (value == true) Checked?.Invoke(this, new RoutedEventArgs());
                else if (value == false) Unchecked?.Invoke(this, new RoutedEventArgs());
            }
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
    }

    public class TextBox : Control
    {
        public string Text { get; set; } = "";
    }

    public class Image : FrameworkElement
    {
        public Media.ImageSource Source { get; set; }
    }

    public class ProgressBar : Control
    {
        public double Value { get; set; }
        public double Maximum { get; set; } = 100;
    }

    public class ListBox : Control
    {
        public IEnumerable ItemsSource { get; set; }
        public DataTemplate ItemTemplate { get; set; }
    }

    public class Panel : FrameworkElement
    {
        /// <summary>
        /// Adding here sets no parent, unlike Silverlight's UIElementCollection, which parents the
        /// element and throws if it already has one.
        /// </summary>
        public List<UIElement> Children { get; } = new List<UIElement>();
    }

    public class Grid : Panel { }

    public class StackPanel : Panel { }

    public class ScrollViewer : ContentControl { }
}
