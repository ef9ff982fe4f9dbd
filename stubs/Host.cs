// Stand-in for the phone's input: the taps, typed values, gestures, Back key and clock that the
// user and the phone deliver to the app. The example and the tests use these same calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Phone.Controls;
using Telerik.Windows.Controls;

namespace PhoneHost
{
    public static class Host
    {
        public static PhoneApplicationFrame Frame => (PhoneApplicationFrame)Application.Current.RootVisual;

        public static PhoneApplicationPage Page => (PhoneApplicationPage)Frame.Content;

        /// <summary>The elements on screen under root, in order; a collapsed element hides all it holds.</summary>
        public static IEnumerable<FrameworkElement> Visible(object root)
        {
            if (!(root is FrameworkElement element) || element.Visibility == Visibility.Collapsed) yield break;
            yield return element;
            IEnumerable<object> children = element is Panel panel ? panel.Children
                : element is RadPickerBox picker ? (picker.IsPopupOpen ? new[] { picker.PopupContent } : new object[0])
                : element is ContentControl control ? new[] { control.Content }
                : new object[0];
            foreach (FrameworkElement shown in children.SelectMany(Visible))
                yield return shown;
        }

        /// <summary>The text a user reads on the element: a text block's text or a control's content.</summary>
        public static string TextOf(FrameworkElement element) =>
            element is TextBlock block ? block.Text : element is ContentControl control ? control.Content as string : null;

        /// <summary>The first element on screen of the current page with this name or text.</summary>
        public static FrameworkElement Find(string nameOrText) =>
            Visible(Page).FirstOrDefault(e => e.Name == nameOrText || TextOf(e) == nameOrText)
            ?? throw new ArgumentException("Nothing on screen is named or reads " + nameOrText);

        /// <summary>A tap, which a disabled or collapsed control ignores.</summary>
        public static void Tap(FrameworkElement element)
        {
            if (element.Visibility == Visibility.Collapsed || element is Control control && !control.IsEnabled) return;
            if (element is Button button) button.OnClick();
            else if (element is CheckBox box) box.IsChecked = box.IsChecked != true;
            else if (element is RadPickerBox picker) picker.IsPopupOpen = !picker.IsPopupOpen;
            else element.OnMouseLeftButtonDown();
        }

        /// <summary>A value typed into a number box, a text box or a date picker.</summary>
        public static void Type(FrameworkElement element, string value)
        {
            if (element is RadNumericUpDown number) number.Value = double.Parse(value, CultureInfo.InvariantCulture);
            else if (element is TextBox box) box.Text = value;
            else if (element is RadDatePicker date) date.Value = DateTime.Parse(value, CultureInfo.InvariantCulture);
            else throw new ArgumentException(element.Name + " takes no typing");
        }

        /// <summary>A pinch on the element: its start, then one delta of this distance ratio.</summary>
        public static void Pinch(UIElement element, double distanceRatio) => GestureService.GetGestureListener(element)?.Pinch(element, distanceRatio);

        public static void Drag(UIElement element, double verticalChange) => GestureService.GetGestureListener(element)?.Drag(element, verticalChange);

        public static void Back() => Frame.GoBack();

        /// <summary>Moves the clock on, and every running timer ticks as many times as it falls due.</summary>
        public static void Wait(double seconds) => DispatcherTimer.Advance(TimeSpan.FromSeconds(seconds));
    }
}
