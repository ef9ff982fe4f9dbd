/*
 * Test helpers that drive the app through the same PhoneHost calls the example uses. Clean empties
 * the isolated store and builds a new App, which stops the previous launch's timers and reloads
 * settings. Open needs Clean (or another new App) first, because it navigates the RootFrame that
 * the App constructor sets. WriteRounds and ReadRounds use the same XmlSerializer type and file
 * name pattern as YourScore.SaveToIso, so tests can seed month files and check what a round
 * appended; Round builds one such entry for a fixed user.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using PhoneHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NoteTime.Tests
{
    /// <summary>The phone's part in the tests: a clean start, the launch, and saved rounds.</summary>
    static class Phone
    {
        /// <summary>An empty isolated store and a new App, not yet on any page.</summary>
        public static void Clean()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                foreach (string file in store.GetFileNames())
                    store.DeleteFile(file);
            // The App is created after the files are deleted, so the settings it reloads find no
            // stored file and start empty.
            new App();
        }

        /// <summary>Opens the main page, as the phone does at launch.</summary>
        public static MainPage Open()
        {
            App.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            return (MainPage)Host.Page;
        }

        public static string Staff(MainPage page) => ((BitmapImage)page.StaffImage.Source).UriSource.OriginalString;

        public static Button[] AnswerButtons(MainPage page) => new[] { page.A, page.B, page.C, page.D, page.E, page.F, page.G };

        public static T Tap<T>(string nameOrText)
        {
            Host.Tap(Host.Find(nameOrText));
            // The cast through object lets a test name the page it expects after the tap, such as
            // the page a button navigated to; naming the wrong page type throws
            // InvalidCastException.
            return (T)(object)Host.Page;
        }

        /// <summary>
        /// Month and year are written without zero padding, exactly as SaveToIso builds them, so
        /// the names match the files the app reads and writes.
        /// </summary>
        static string FileName(DateTime month, string user) => month.Month + "_" + month.Year + "_" + user + "_Stats.xml";

        public static void WriteRounds(DateTime month, string user, params playerStats[] rounds)
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (Stream stream = store.OpenFile(FileName(month, user), FileMode.Create))
                new XmlSerializer(typeof(ObservableCollection<playerStats>)).Serialize(stream, new ObservableCollection<playerStats>(rounds));
        }

        public static ObservableCollection<playerStats> ReadRounds(DateTime month, string user)
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (Stream stream = store.OpenFile(FileName(month, user), FileMode.Open))
                return (ObservableCollection<playerStats>)new XmlSerializer(typeof(ObservableCollection<playerStats>)).Deserialize(stream);
        }

        public static playerStats Round(DateTime when, string gameType, int seconds, int min, int max, bool hint = true, bool sound = false) =>
            new playerStats { userName = "Ann", dateTime = when, gameType = gameType, seconds = seconds, min = min, max = max, hintOn = hint, soundOn = sound };
    }
}
