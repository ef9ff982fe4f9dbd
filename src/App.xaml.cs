using System.Windows;
using Microsoft.Phone.Controls;

namespace NoteTime
{
    public partial class App : Application
    {
        /// <summary>
        /// The settings and the last round's score, shared by the pages.
        /// </summary>
        public static ContextObject myContextObject;

        /// <summary>
        /// The frame that the pages navigate in.
        /// </summary>
        public static PhoneApplicationFrame RootFrame { get; private set; }

        public App()
        {
            myContextObject = new ContextObject();
            RootFrame = new PhoneApplicationFrame();
            RootVisual = RootFrame;
        }
    }
}
