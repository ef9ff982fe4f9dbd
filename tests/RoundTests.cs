/*
 * Drives the main page through timed rounds with the Phone and Host helpers, then checks the score
 * text, the saved round record, the staff image toggle, the time-out rule for the last note, what
 * STOP leaves behind, where a single note is placed, and whether a tap makes sound. Each test
 * calls Phone.Clean first and sets App.myContextObject before Phone.Open, so the opened page
 * starts from those settings. Shown and Wrong read the note on screen at the moment they are
 * called, so each tap answers whatever note the previous tap left.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using PhoneHost;
using Xunit;

namespace NoteTime.Tests
{
    public class RoundTests
    {
        /// <summary>
        /// Letters holds the answer button captions; Wrong picks from it a letter other than the
        /// shown one.
        /// </summary>
        static readonly string[] Letters = { "A", "B", "C", "D", "E", "F", "G" };

        /// <summary>
        /// Takes only the letter of the note text, so "C4" gives "C", which is the caption of the
        /// right button.
        /// </summary>
        static string Shown(MainPage page) => page.NoteDisplay.Text.Substring(0, 1);

        /// <summary>
        /// Returns "A" unless the note is an A, in which case it returns "B", so the tap is always
        /// a wrong answer.
        /// </summary>
        static string Wrong(MainPage page) => Letters.First(l => l != Shown(page));

        [Theory]
        [InlineData(0, "Grand Staff")]
        [InlineData(3, "Other")]
        public void ARoundIsScoredAndKept(int gameType, string gameTypeText)
        {
            // The game type is set before Open so the page builds its staff and range from it.
            Phone.Clean();
            App.myContextObject.GameType = gameType;
            MainPage page = Phone.Open();

            Phone.Tap<MainPage>("GO");
            Assert.Equal("STOP", page.setupButton.Content);
            Assert.Equal(Visibility.Visible, page.NoteDisplay.Visibility);
            // One right and one wrong answer, then the full 120 seconds run out; the note still on
            // screen at time-out came with more than 5 seconds left, so it counts and the score
            // reads "1 out of 3".
            Phone.Tap<MainPage>(Shown(page));
            Phone.Tap<MainPage>(Wrong(page));
            Host.Wait(120);

            YourScore score = (YourScore)Host.Page;
            Assert.Equal("1 out of 3", score.ScoreText.Text);
            // An empty user name reads the rounds saved with no user set.
            playerStats round = Phone.ReadRounds(DateTime.Now, "").Single();
            // Order is game type text, seconds, lowest and highest note, right answers, notes
            // shown, hint, sound; hint defaults to on and sound to off.
            Assert.Equal((gameTypeText, 120, 1, 52, 1, 3, true, false),
                (round.gameType, round.seconds, round.min, round.max, round.correctlyAnsweredCount, round.generatedCount, round.hintOn, round.soundOn));

            // Going back from the score returns to the same page instance, reset to its idle
            // state.
            Host.Back();
            Assert.Same(page, Host.Page);
            Assert.False(page.A.IsEnabled);
            Assert.True(page.GoButton.IsEnabled);
            Assert.Equal("Setup", page.setupButton.Content);
        }

        [Fact]
        public void TappingTheStaffSwapsTheFullAndTheInvertedStaff()
        {
            Phone.Clean();
            MainPage page = Phone.Open();

            // Taps the staff three times and records the image after each tap.
            string[] shown = Enumerable.Range(0, 3).Select(_ =>
            {
                Host.Tap(page.StaffImage);
                return Phone.Staff(page);
            }).ToArray();

            Assert.Equal(shown[0], shown[2]);
            // The first two images are compared sorted, so the test holds whichever image the page
            // starts on.
            Assert.Equal(new[] { "Images/FullStaff.png", "Images/InvertedFullStaff.png" }, shown.Take(2).OrderBy(s => s));
        }

        /// <summary>The note still on screen at time-out counts only if it came with 5 seconds or more left.</summary>
        [Theory]
        [InlineData(4, "1 out of 2")]
        [InlineData(6, "1 out of 1")]
        public void TheLastNoteCountsWhenShownWithFiveSecondsLeft(int secondsBeforeAnswer, string expected)
        {
            Phone.Clean();
            // With a 10 second round, answering at 4 seconds brings the next note with 6 left, so
            // it counts ("1 out of 2"); answering at 6 leaves 4, so it does not ("1 out of 1").
            App.myContextObject.timeSetting = 10;
            MainPage page = Phone.Open();

            Phone.Tap<MainPage>("GO");
            Host.Wait(secondsBeforeAnswer);
            Phone.Tap<MainPage>(Shown(page));
            Host.Wait(10 - secondsBeforeAnswer);

            Assert.Equal(expected, ((YourScore)Host.Page).ScoreText.Text);
        }

        [Fact]
        public void StopEndsTheRoundWithNoScore()
        {
            Phone.Clean();
            MainPage page = Phone.Open();
            Phone.Tap<MainPage>("GO");
            Host.Wait(3);

            // After STOP, a tap on an answer button and a wait far past the round time must change
            // nothing.
            Phone.Tap<MainPage>("STOP");
            Host.Tap(page.A);
            Host.Wait(200);

            Assert.Same(page, Host.Page);
            Assert.All(Phone.AnswerButtons(page), b => Assert.False(b.IsEnabled));
            // The progress bar is refilled to its 120 second maximum rather than left where it
            // stopped.
            Assert.Equal((120.0, 120.0), (page.progressBar1.Value, page.progressBar1.Maximum));
            Assert.True(page.GoButton.IsEnabled);
            Assert.Equal("Setup", page.setupButton.Content);
            // A stopped round writes no stats file.
            Assert.Empty(IsolatedStorageFiles());
        }

        /// <summary>
        /// Lists the files in the application's isolated store whose names end in "Stats.xml".
        /// </summary>
        static string[] IsolatedStorageFiles()
        {
            using (var store = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForApplication())
                return store.GetFileNames("*Stats.xml");
        }

        /// <summary>Each staff places a number of its range on its own letter, octave and line.</summary>
        [Theory]
        [InlineData(1, 24, "C4", 332)]
        [InlineData(2, 25, "D4", 388)]
        public void TrebleAndBassPlaceTheirNotes(int gameType, int note, string name, int top)
        {
            // Setting the lowest and highest note to the same number makes GO show exactly that
            // note.
            Phone.Clean();
            App.myContextObject.GameType = gameType;
            App.myContextObject.MinValue = note;
            App.myContextObject.MaxValue = note;
            MainPage page = Phone.Open();

            Phone.Tap<MainPage>("GO");

            Assert.Equal(name, page.NoteDisplay.Text);
            Assert.Equal(new Thickness(9, top, 0, 0), page.NoteImage.Margin);
            Assert.Equal(Visibility.Visible, page.NoteImage.Visibility);
        }

        /// <summary>Reads what OpenAL Soft writes to the wave file (tests/openal.conf) after the tap.</summary>
        static bool Sounds(Action tap)
        {
            // Only the bytes appended after this length are examined, so earlier sound in the file
            // does not count.
            long before = new FileInfo("sound.wav").Length;
            tap();
            // Gives the audio time to reach the file before it is read.
            Thread.Sleep(400);
            // FileShare.ReadWrite lets the file be opened while the writer still holds it open.
            using (var file = new FileStream("sound.wav", FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                file.Position = before;
                byte[] written = new byte[file.Length - before];
                file.ReadExactly(written);
                // Any non-zero byte counts as sound; silence, or nothing written, returns false.
                return written.Any(b => b != 0);
            }
        }

        [Fact]
        public void OnlyAWrongTapWithSoundOnPlaysTheKnock()
        {
            Phone.Clean();
            MainPage page = Phone.Open();
            Phone.Tap<MainPage>("GO");

            // Sound starts off, so even a wrong tap is silent; once it is on, a right tap stays
            // silent and only a wrong tap plays.
            Assert.False(Sounds(() => Phone.Tap<MainPage>(Wrong(page))));
            App.myContextObject.sound = true;
            Assert.False(Sounds(() => Phone.Tap<MainPage>(Shown(page))));
            Assert.True(Sounds(() => Phone.Tap<MainPage>(Wrong(page))));
        }
    }
}
