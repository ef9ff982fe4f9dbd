/*
 * Checks that choices made on the Setup page reach the next round on the main page and come back
 * after a new App is created, that a typed user name becomes the title and the owner of saved
 * rounds, that each clef resets the note range and its bounds, that the lowest and highest note
 * boxes limit each other, and that Setup restores the newest round of the month. Game type is
 * picked through the picker that PickGameType opens, and changes are read back from the controls,
 * from App.myContextObject and from IsolatedStorageSettings.
 */
using System;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using PhoneHost;
using Telerik.Windows.Controls;
using Xunit;

namespace NoteTime.Tests
{
    public class SetupTests
    {
        /// <summary>
        /// Gives a box's value together with its allowed bounds, so one assertion checks all three.
        /// </summary>
        static (double, double, double) Range(RadNumericUpDown box) => (box.Value, box.MinValue, box.MaxValue);

        /// <summary>
        /// Opens the game type picker before choosing the entry by its text.
        /// </summary>
        static void PickGameType(string text)
        {
            Phone.Tap<Setup>("Game type");
            Phone.Tap<Setup>(text);
        }

        [Fact]
        public void AChangeReachesTheNextRoundAndOutlivesTheApp()
        {
            Phone.Clean();
            MainPage page = Phone.Open();
            Setup setup = Phone.Tap<Setup>("Setup");
            Host.Type(setup.TimeSetting, "30");
            PickGameType("Bass Clef");
            // The hint starts on and sound off, so these taps turn the hint off and sound on.
            Phone.Tap<Setup>("Show hint");
            Phone.Tap<Setup>("Sound");
            Phone.Tap<MainPage>("Back");

            Assert.Equal("Images/NewBassStaff.png", Phone.Staff(page));
            Phone.Tap<MainPage>("GO");
            Assert.Equal(30, page.progressBar1.Maximum);
            // With the hint off the note text is hidden but still set, so it can be checked
            // against the bass range.
            Assert.Equal(Visibility.Collapsed, page.NoteDisplay.Visibility);
            // The list holds 15 names, as many as the numbers 12 through 26 that Bass Clef allows.
            Assert.Contains(page.NoteDisplay.Text, "E2 F2 G2 A2 B2 C3 D3 E3 F3 G3 A3 B3 C4 D4 E4".Split(' '));
            Phone.Tap<MainPage>("STOP");

            // A new App reloads its settings from storage, so the values below must have been
            // saved.
            new App();
            Phone.Open();
            setup = Phone.Tap<Setup>("Setup");
            Assert.Equal((30.0, 12.0, 26.0), (setup.TimeSetting.Value, setup.MinValue.Value, setup.MaxValue.Value));
            Assert.Equal((false, true), (setup.ShowHint.IsChecked, setup.SoundOn.IsChecked));
            Host.Back();
            Assert.Equal("Images/NewBassStaff.png", Phone.Staff((MainPage)Host.Page));
            Assert.Equal((30, 12, 26, false, true), (App.myContextObject.timeSetting, App.myContextObject.MinValue,
                App.myContextObject.MaxValue, App.myContextObject.hint, App.myContextObject.sound));
        }

        [Fact]
        public void TheNameTypedIsTheUserWithItsOwnFile()
        {
            Phone.Clean();
            MainPage page = Phone.Open();
            Phone.Tap<Setup>("Setup");
            User user = Phone.Tap<User>("User");
            // Typing the name and pressing OK returns to Setup with the name shown in the title
            // and stored under "UserName".
            Host.Type(user.UserName, "Ann");
            Setup setup = Phone.Tap<Setup>("OK");

            Assert.Equal("NOTE TIME - Ann", setup.ApplicationTitle.Text);
            Assert.Equal("Ann", IsolatedStorageSettings.ApplicationSettings["UserName"]);
            Host.Back();
            Assert.Equal("NOTE TIME - Ann", page.ApplicationTitle.Text);
            Phone.Tap<MainPage>("GO");
            Host.Wait(120);
            // The round that runs out is saved under the typed name and is read back by it.
            Assert.Equal("Ann", Phone.ReadRounds(DateTime.Now, "Ann").Single().userName);
        }

        [Fact]
        public void EachClefSetsItsRangeWhateverCameBefore()
        {
            Phone.Clean();
            Phone.Open();
            Setup setup = Phone.Tap<Setup>("Setup");

            // Each clef sets the value and both bounds of the two boxes to its own full range;
            // "Other" is checked through the context, where it gives 12 to 26 even right after
            // Treble Clef.
            PickGameType("Bass Clef");
            Assert.Equal((12.0, 12.0, 26.0), Range(setup.MinValue));
            Assert.Equal((26.0, 12.0, 26.0), Range(setup.MaxValue));
            PickGameType("Treble Clef");
            Assert.Equal((19.0, 19.0, 44.0), Range(setup.MinValue));
            Assert.Equal((44.0, 19.0, 44.0), Range(setup.MaxValue));
            Assert.Equal(1, App.myContextObject.GameType);
            PickGameType("Other");
            Assert.Equal((3, 12, 26), (App.myContextObject.GameType, App.myContextObject.MinValue, App.myContextObject.MaxValue));
            Assert.Equal(3, IsolatedStorageSettings.ApplicationSettings["GameType"]);
            PickGameType("Grand Staff");
            Assert.Equal((1.0, 1.0, 52.0), Range(setup.MinValue));
            Assert.Equal((52.0, 1.0, 52.0), Range(setup.MaxValue));
        }

        [Fact]
        public void TheLowestNoteCannotPassTheHighest()
        {
            Phone.Clean();
            Phone.Open();
            Setup setup = Phone.Tap<Setup>("Setup");

            // Typing a lowest note above the highest clamps it to the highest (40 becomes 30), and
            // typing a highest note below the lowest clamps it to the lowest (10 becomes 20).
            Host.Type(setup.MaxValue, "30");
            Host.Type(setup.MinValue, "40");
            Assert.Equal(30, setup.MinValue.Value);
            Host.Type(setup.MinValue, "20");
            Host.Type(setup.MaxValue, "10");
            Assert.Equal(20, setup.MaxValue.Value);
            Assert.Equal((20, 20), (App.myContextObject.MinValue, App.myContextObject.MaxValue));
        }

        [Fact]
        public void SetupRestoresTheNewestRoundOfTheMonth()
        {
            Phone.Clean();
            // The user name is stored before the new App so the app starts as Ann and reads her
            // month's rounds.
            IsolatedStorageSettings.ApplicationSettings["UserName"] = "Ann";
            new App();
            Phone.Open();
            // The rounds are written out of time order; the Bass Clef round from one hour ago is
            // the newest, so it is the one restored even though it is not first or last.
            Phone.WriteRounds(DateTime.Now, "Ann",
                Phone.Round(DateTime.Now.AddHours(-2), "Grand Staff", 60, 1, 52),
                Phone.Round(DateTime.Now.AddHours(-1), "Bass Clef", 45, 14, 20, hint: false, sound: true),
                Phone.Round(DateTime.Now.AddHours(-3), "Treble Clef", 90, 19, 44));

            Setup setup = Phone.Tap<Setup>("Setup");

            Assert.Equal(45, setup.TimeSetting.Value);
            // Each box is bounded by the other's value: the lowest note by 12 and the highest note
            // 20, the highest note by the lowest note 14 and 26.
            Assert.Equal((14.0, 12.0, 20.0), Range(setup.MinValue));
            Assert.Equal((20.0, 14.0, 26.0), Range(setup.MaxValue));
            Assert.Equal((false, true), (setup.ShowHint.IsChecked, setup.SoundOn.IsChecked));
            // Bass Clef is restored as game type 2.
            Assert.Equal((2, "Ann"), (App.myContextObject.GameType, App.myContextObject.userName));
        }
    }
}
