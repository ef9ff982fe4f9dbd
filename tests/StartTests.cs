/*
 * Checks how the app starts when a user name is already stored: it opens on the main page titled
 * with that name, with the answer buttons off, and takes its time, range and clef from the newest
 * round of that user's month file, not from another user's file.
 */
using System;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows.Controls;
using Xunit;

namespace NoteTime.Tests
{
    public class StartTests
    {
        [Fact]
        public void OpensOnTheMainPageWithTheNewestRoundOfTheUser()
        {
            Phone.Clean();
            IsolatedStorageSettings.ApplicationSettings["UserName"] = "Ann";
            Phone.WriteRounds(DateTime.Now, "Ann",
                Phone.Round(DateTime.Now.AddMinutes(-1), "Treble Clef", 30, 20, 40),
                Phone.Round(DateTime.Now.AddMinutes(-5), "Grand Staff", 60, 1, 52));
            // Bob's round is the newest of all but belongs to another user, so it must not be the
            // one restored.
            Phone.WriteRounds(DateTime.Now, "Bob", Phone.Round(DateTime.Now, "Bass Clef", 90, 12, 26));
            // The rounds are written before the App is created so that start-up can read them.
            new App();

            MainPage page = Phone.Open();

            Assert.Equal("NOTE TIME - Ann", page.ApplicationTitle.Text);
            Assert.All(Phone.AnswerButtons(page), b => Assert.False(b.IsEnabled));
            Assert.Equal((30, 20, 40, 1), (App.myContextObject.timeSetting, App.myContextObject.MinValue, App.myContextObject.MaxValue, App.myContextObject.GameType));
            Assert.Equal("Images/NewTrebbleStaff.png", Phone.Staff(page));
            Phone.Tap<MainPage>("GO");
            Assert.Equal(30, page.progressBar1.Maximum);
        }
    }
}
