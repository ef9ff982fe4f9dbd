/*
 * Checks the Stats page, which lists the current user's rounds for the month picked and reloads on
 * Load, and both help pages, where a pinch scales only the chart touched and a drag moves its top
 * margin. PinchTwiceAndDrag holds the gesture checks shared by the panorama help and the
 * single-page help.
 */
using System;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using PhoneHost;
using Xunit;

namespace NoteTime.Tests
{
    public class StatsAndHelpTests
    {
        [Fact]
        public void StatsListsTheUsersRoundsOfTheMonthPicked()
        {
            Phone.Clean();
            DateTime now = DateTime.Now, lastMonth = now.AddMonths(-1);
            IsolatedStorageSettings.ApplicationSettings["UserName"] = "Ann";
            // Ann has two rounds this month and one last month; Bob has one this month that must
            // not appear in Ann's list.
            Phone.WriteRounds(now, "Ann", Phone.Round(now.AddMinutes(-9), "Grand Staff", 60, 1, 52), Phone.Round(now.AddMinutes(-2), "Bass Clef", 60, 12, 26));
            Phone.WriteRounds(lastMonth, "Ann", Phone.Round(lastMonth, "Treble Clef", 60, 19, 44));
            Phone.WriteRounds(now, "Bob", Phone.Round(now, "Grand Staff", 30, 1, 52));
            new App();
            Phone.Open();
            Phone.Tap<Setup>("Setup");

            Stats stats = Phone.Tap<Stats>("Stats");
            Assert.Equal("NOTE TIME - Ann", stats.ApplicationTitle.Text);
            Assert.Equal("dateTime", stats.StatsListDate.ItemTemplate.BindingPath);
            // Newest first: the Bass Clef round from 2 minutes ago comes before the Grand Staff
            // round from 9 minutes ago.
            Assert.Equal(new[] { "Bass Clef", "Grand Staff" }, stats.StatsListDate.ItemsSource.Cast<playerStats>().Select(r => r.gameType));

            Host.Type(stats.datePicker, lastMonth.ToString("yyyy-MM-dd"));
            Phone.Tap<Stats>("Load");
            Assert.Equal("Treble Clef", stats.StatsListDate.ItemsSource.Cast<playerStats>().Single().gameType);

            Host.Type(stats.datePicker, now.AddMonths(-2).ToString("yyyy-MM-dd"));
            Phone.Tap<Stats>("Load");
            // A month with no saved rounds leaves the list with no source at all, not an empty
            // one.
            Assert.Null(stats.StatsListDate.ItemsSource);
            Host.Back();
            Assert.IsType<Setup>(Host.Page);
        }

        /// <summary>A pinch scales from the scale it had when it started, X and Y alike; a drag moves the top margin.</summary>
        static void PinchTwiceAndDrag(Image chart, CompositeTransform transform)
        {
            Host.Pinch(chart, 2);
            Host.Pinch(chart, 1.5);
            // Pinches of 2 and then 1.5 multiply to a scale of 3 on both axes.
            Assert.Equal((3.0, 3.0), (transform.ScaleX, transform.ScaleY));
            Host.Drag(chart, 40);
            Host.Drag(chart, -10);
            // Drags of 40 and -10 add up to a top margin of 30.
            Assert.Equal(new Thickness(0, 30, 0, 0), chart.Margin);
        }

        [Fact]
        public void PanoramaHelpZoomsAndMovesOnlyTheChartTouched()
        {
            Phone.Clean();
            Phone.Open();
            Phone.Tap<Setup>("Setup");
            PanoramaHelp help = Phone.Tap<PanoramaHelp>("Help");

            PinchTwiceAndDrag(help.trebleStaff, help.transform2);
            Host.Pinch(help.bassStaff, 2);

            // The treble chart's pinches and drags leave the grand staff at scale 1 and margin 0,
            // and the bass chart is scaled only by its own pinch.
            Assert.Equal((1.0, 3.0, 2.0), (help.transform.ScaleX, help.transform2.ScaleX, help.transform3.ScaleY));
            Assert.Equal(new Thickness(0), help.grandStaff.Margin);
            Host.Back();
            Assert.IsType<Setup>(Host.Page);
        }

        [Fact]
        public void HelpZoomsAndMovesItsChart()
        {
            Phone.Clean();
            // The single-page help is opened by navigating straight to its page, not through a
            // button.
            App.RootFrame.Navigate(new Uri("/Help.xaml", UriKind.Relative));
            Help help = (Help)Host.Page;

            PinchTwiceAndDrag(help.grandStaff, help.transform);
        }
    }
}
