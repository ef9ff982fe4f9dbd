/*
 * Shows a user's statistics for one month, read from an XML file in isolated storage whose name
 * joins month, year and the current user name. The constructor loads the current month. The button
 * loads the month chosen in the date picker. Both deserialize the file, keep the unsorted result
 * in myCollection, and bind a new copy sorted newest first to the list.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Phone.Controls;
using System.Collections.ObjectModel;
using System.IO.IsolatedStorage;
using System.IO;
using System.Xml.Serialization;

namespace NoteTime
{
    public partial class Stats : PhoneApplicationPage
    {
        /// <summary>
        /// Holds the last deserialized, unsorted collection; it stays null until a file has loaded.
        /// </summary>
        ObservableCollection<playerStats> myCollection;

        public Stats()
        {
            InitializeComponent();
            // Starts the picker at today, which matches the month LoadFromIso shows.
            datePicker.Value = DateTime.Now;
            LoadFromIso();
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            ApplicationTitle.Text = "NOTE TIME" + " - " + App.myContextObject.userName;
        }

        public bool LoadFromIso()
        {
            XmlSerializer deserializer = new XmlSerializer(typeof(ObservableCollection<playerStats>));
            IsolatedStorageFile appStorage = IsolatedStorageFile.GetUserStoreForApplication();
            // For month 3 and user "ann", the file name is "3_" + year + "_ann_Stats.xml"; the
            // month is not zero-padded.
            string fileName = DateTime.Now.Month.ToString() + "_" + DateTime.Now.Year.ToString() + "_" + App.myContextObject.userName + "_";
            if (!appStorage.FileExists(fileName + "Stats.xml"))
            {
                appStorage.Dispose();
                // When no file exists, returns false and leaves the list as it is.
                return false;
            }
            IsolatedStorageFileStream rStream = appStorage.OpenFile(fileName + "Stats.xml", FileMode.Open);
            try
            {
                myCollection = (ObservableCollection<playerStats>)deserializer.Deserialize(rStream);
                var sortedList = new ObservableCollection<playerStats>();
                // Copies the items in descending dateTime order into a new collection, so the list
                // shows the newest first.
                foreach (var item in myCollection.OrderByDescending(x => x.dateTime))
                    sortedList.Add(item);
                this.StatsListDate.ItemsSource = sortedList;
                return true;
            }
            catch (Exception)
            {
                // If deserializing fails, returns false and does not rebind the list.
                return false;
            }
            finally
            {
                // Runs on success and on failure, so the stream and the store are always released.
                rStream.Close();
                appStorage.Dispose();
            }
        }

        private void datePicker_ManipulationCompleted(object sender, System.Windows.Input.ManipulationCompletedEventArgs e)
        {
            
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            XmlSerializer deserializer = new XmlSerializer(typeof(ObservableCollection<playerStats>));
            IsolatedStorageFile appStorage = IsolatedStorageFile.GetUserStoreForApplication();
            // Needs the picker to hold a date, since reading .Value of an empty nullable throws.
            var pickDate = datePicker.Value.Value;
            string fileName = pickDate.Month.ToString() + "_" + pickDate.Year.ToString() + "_" + App.myContextObject.userName + "_";
            if (!appStorage.FileExists(fileName + "Stats.xml"))
            {
                // With no file for the chosen month, the list is emptied.
                this.StatsListDate.ItemsSource = null;
                appStorage.Dispose();
                return;
            }
            IsolatedStorageFileStream rStream = appStorage.OpenFile(fileName + "Stats.xml", FileMode.Open);

            try
            {
                // Empties the list before reading the file, so if deserializing throws, the list
                // stays empty.
                if (myCollection != null)
                    myCollection.Clear();
                this.StatsListDate.ItemsSource = myCollection;
                myCollection = (ObservableCollection<playerStats>)deserializer.Deserialize(rStream);
                var sortedList = new ObservableCollection<playerStats>();
                foreach (var item in myCollection.OrderByDescending(x => x.dateTime))
                    sortedList.Add(item);
                this.StatsListDate.ItemsSource = sortedList;
            }
            catch (Exception)
            {

            }
            finally
            {
                rStream.Close();
                appStorage.Dispose();
            }
        }
    }
}
