// Stand-in for the phone's XAML runtime behind Application.LoadComponent: builds the stand-in
// objects from a page's XAML, which the app's assembly embeds.
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using Microsoft.Phone.Controls;

namespace System.Windows
{
    internal static class XamlLoader
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        static readonly XNamespace Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        static readonly string[] PresentationNamespaces = { "System.Windows.Controls", "System.Windows.Media", "System.Windows" };

        /// <summary>"/MainPage.xaml" or "/NoteTime;component/MainPage.xaml", with or without a query.</summary>
        static XElement Read(Assembly assembly, Uri uri)
        {
            string path = uri.OriginalString.Split('?')[0];
            int component = path.IndexOf(";component/", StringComparison.Ordinal);
            path = component >= 0 ? path.Substring(component + ";component/".Length) : path.TrimStart('/');
            using (Stream stream = assembly.GetManifestResourceStream(path) ?? throw new ArgumentException("No page at " + uri))
                return XElement.Load(stream);
        }

        internal static PhoneApplicationPage CreatePage(Uri uri)
        {
            Assembly assembly = Application.Current.GetType().Assembly;
            string className = (string)Read(assembly, uri).Attribute(X + "Class");
            return (PhoneApplicationPage)Activator.CreateInstance(assembly.GetType(className, true));
        }

        internal static void Load(FrameworkElement root, Uri uri) => Apply(root, Read(root.GetType().Assembly, uri), root);

        static Type Resolve(XName name)
        {
            string ns = name.NamespaceName;
            string[] spaces = name.Namespace == Presentation ? PresentationNamespaces
                : ns.StartsWith("clr-namespace:") ? new[] { ns.Substring("clr-namespace:".Length).Split(';')[0] }
                : new string[0];
            return spaces.Select(s => typeof(XamlLoader).Assembly.GetType(s + "." + name.LocalName)).FirstOrDefault(t => t != null);
        }

        /// <summary>An element of a type that the stand-in doesn't have is passed over, with all it holds.</summary>
        static object Create(XElement element, FrameworkElement root)
        {
            Type type = Resolve(element.Name);
            // Silverlight's parser throws a XamlParseException for an unknown type; this stub
            // returns null and drops the element with all its content.
            if (type == null) return null;
            object created = Activator.CreateInstance(type);
            if (created is DataTemplate template)
                template.BindingPath = element.Descendants().Attributes().Select(a => a.Value)
                    .Where(v => v.StartsWith("{Binding ")).Select(v => v.Substring("{Binding ".Length).TrimEnd('}').Trim()).FirstOrDefault();
            Apply(created, element, root);
            return created;
        }

        /// <summary>
        /// Attributes in document order: x:Name, events (to the root's handler), properties.
        /// Markup extensions, attached properties and members the stand-in doesn't have are passed over.
        /// </summary>
        static void Apply(object target, XElement element, FrameworkElement root)
        {
            Type type = target.GetType();
            // Values starting with "{" are skipped, so no Binding or StaticResource is ever
            // resolved, unlike Silverlight.
            foreach (XAttribute attribute in element.Attributes())
            {
                string name = attribute.Name.LocalName, value = attribute.Value;
                if (attribute.Name == X + "Name")
                {
                    root.names[value] = target;
                    if (target is FrameworkElement named) named.Name = value;
                }
                else if (attribute.IsNamespaceDeclaration || attribute.Name.Namespace != XNamespace.None || value.StartsWith("{")) { }
                else if (type.GetEvent(name) is EventInfo handled)
                    handled.AddEventHandler(target, Delegate.CreateDelegate(handled.EventHandlerType, root, value));
                else if (type.GetProperty(name) is PropertyInfo property && property.CanWrite)
                    property.SetValue(target, Convert(value, property.PropertyType));
            }
            foreach (XElement child in element.Elements())
            {
                string[] parts = child.Name.LocalName.Split('.');
                if (parts.Length == 2)
                {
                    object value = child.Elements().Select(e => Create(e, root)).FirstOrDefault();
                    MethodInfo attached = Resolve(child.Name.Namespace + parts[0])?.GetMethod("Set" + parts[1]);
                    if (attached != null) attached.Invoke(null, new[] { target, value });
                    else if (type.GetProperty(parts[1]) is PropertyInfo property && property.CanWrite) property.SetValue(target, value);
                }
                else if (Create(child, root) is object created)
                {
                    // Child elements of any other target, such as items written inside a ListBox,
                    // are dropped here; Silverlight adds them.
                    if (target is Panel panel) panel.Children.Add((UIElement)created);
                    else if (target is ContentControl control) control.Content = created;
                }
            }
        }

        static object Convert(string value, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum) return Enum.Parse(type, value);
            if (type == typeof(ImageSource)) return new BitmapImage(new Uri(value, UriKind.Relative));
            if (type == typeof(object)) return value;
            if (type == typeof(Thickness))
            {
                // Silverlight also accepts two numbers, read as left-and-right and top-and-bottom;
                // here only one or four are handled, and two index past the array.
                double[] n = value.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                return n.Length == 1 ? new Thickness(n[0]) : new Thickness(n[0], n[1], n[2], n[3]);
            }
            // Other text goes through Convert.ChangeType rather than Silverlight's type
            // converters, so a value such as Height="Auto" throws FormatException here.
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
