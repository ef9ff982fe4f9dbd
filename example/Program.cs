// The start: does the phone's part. It creates the App, navigates its frame to /MainPage.xaml as the
// phone does at launch and prints the screen; then it follows one command a line from standard
// input and prints the screen after each:
//   tap NAME-or-TEXT, set NAME VALUE, wait SECONDS, pinch NAME RATIO, drag NAME DY, back, open URI
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using PhoneHost;
using Telerik.Windows.Controls;

namespace NoteTime.Example
{
    static class Program
    {
        static void Main()
        {
            // The App is created only for its constructor's effects: it sets App.RootFrame and the
            // shared context object, and its base constructor stops any old timers and reloads
            // settings.
            new App();
            App.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            PrintScreen();
            for (string line; (line = Console.ReadLine()) != null;)
            {
                if (line.Trim().Length == 0) continue;
                Console.WriteLine("> " + line.Trim());
                try
                {
                    Follow(line.Trim());
                }
                catch (Exception e)
                {
                    // A failing command, such as an unknown name or an unparsable number, prints
                    // its message and skips the screen print. Pages are built through
                    // Activator.CreateInstance, which wraps a constructor's exception, so the
                    // inner one is shown when there is one.
                    Console.WriteLine("can't follow this line: " + (e.InnerException ?? e).Message);
                    continue;
                }
                PrintScreen();
            }
        }

        static void Follow(string line)
        {
            // Example: "pinch StaffImage 1.5" splits into words "pinch" and "StaffImage 1.5", then
            // nameAndValue "StaffImage" and "1.5", so value is "1.5". Tap and wait use the whole
            // rest, so a tap can name text that contains spaces.
            string[] words = line.Split(new[] { ' ' }, 2);
            string rest = words.Length > 1 ? words[1].Trim() : "";
            string[] nameAndValue = rest.Split(new[] { ' ' }, 2);
            string value = nameAndValue.Length > 1 ? nameAndValue[1].Trim() : "";
            switch (words[0])
            {
                case "tap": Host.Tap(Host.Find(rest)); break;
                case "set": Host.Type(Host.Find(nameAndValue[0]), value); break;
                case "wait": Host.Wait(Number(rest)); break;
                case "pinch": Host.Pinch(Host.Find(nameAndValue[0]), Number(value)); break;
                case "drag": Host.Drag(Host.Find(nameAndValue[0]), Number(value)); break;
                case "back": Host.Back(); break;
                case "open": App.RootFrame.Navigate(new Uri(rest, UriKind.Relative)); break;
                default: throw new ArgumentException("no command " + words[0]);
            }
        }

        /// <summary>
        /// Parsing with the invariant culture makes "1.5" read the same under any locale; bad text
        /// throws FormatException, which Main reports.
        /// </summary>
        static double Number(string text) => double.Parse(text, CultureInfo.InvariantCulture);

        /// <summary>The page's URI, then each element on screen that has a name or text, with its state.</summary>
        static void PrintScreen()
        {
            Console.WriteLine("[" + App.RootFrame.CurrentSource + "]");
            // Visible walks only the current page's tree, leaving out collapsed parts and closed
            // picker popups. Every TextBlock passes the filter below, because its Text defaults to
            // "" rather than null.
            foreach (FrameworkElement element in Host.Visible(Host.Page))
                if (element.Name != null || Host.TextOf(element) != null)
                    Console.WriteLine("  " + (element.Name ?? "-") + ": " + Describe(element));
        }

        static string Describe(FrameworkElement element)
        {
            string enabled = element is Control control && !control.IsEnabled ? " disabled" : "";
            switch (element)
            {
                case TextBlock block: return "\"" + block.Text + "\"";
                case CheckBox box: return "checkbox \"" + box.Content + "\" " + (box.IsChecked == true ? "checked" : "unchecked") + enabled;
                case RadPickerBox picker: return "picker \"" + picker.Content + "\" " + (picker.IsPopupOpen ? "open" : "closed");
                case Button button: return "button \"" + button.Content + "\"" + enabled;
                case TextBox box: return "text box \"" + box.Text + "\"";
                case RadNumericUpDown number:
                    // Bounds left at the double.MinValue and double.MaxValue defaults print as
                    // empty, so an unbounded box shows "number 5 (..)" and one bounded 1 to 52
                    // shows "number 5 (1..52)".
                    return "number " + number.Value + " (" + (number.MinValue == double.MinValue ? "" : number.MinValue.ToString())
                        + ".." + (number.MaxValue == double.MaxValue ? "" : number.MaxValue.ToString()) + ")";
                case RadDatePicker date: return "date " + date.Value?.ToString("yyyy-MM-dd");
                case ProgressBar bar: return "progress " + bar.Value + " of " + bar.Maximum;
                case Image image:
                    return "image " + (image.Source as BitmapImage)?.UriSource + ", margin " + image.Margin
                        + (image.RenderTransform is CompositeTransform scale ? ", scale " + scale.ScaleX + " x " + scale.ScaleY : "");
                case ListBox list:
                    // With a template binding path, each item shows that property's value, read by
                    // reflection. A property the item lacks prints empty. Without a template, the
                    // item prints through its ToString.
                    string path = list.ItemTemplate?.BindingPath;
                    return "list [" + string.Join("; ", (list.ItemsSource ?? new object[0]).Cast<object>()
                        .Select(item => path == null ? item : item.GetType().GetProperty(path)?.GetValue(item))) + "]";
                // Height stays NaN unless the XAML set it, so only explicit heights are shown.
                default: return element.GetType().Name + (double.IsNaN(element.Height) ? "" : ", height " + element.Height);
            }
        }
    }
}
