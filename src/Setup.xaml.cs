/*
 * Shows and stores the note-game settings: time, lowest and highest note, hint, sound and clef
 * type. These values are kept in step across the shared App.myContextObject state,
 * IsolatedStorageSettings and the page's controls. The constructor copies stored settings into the
 * shared state and controls. Each visit then loads the newest record of this month's stats file,
 * which overrides them and sets the clef's note limits. Control events update the shared state as
 * they happen, clef buttons also save the game type, and leaving the page writes the other values
 * back to settings.
 */
using System;
using System.Collections.ObjectModel;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Telerik.Windows.Controls;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;


namespace NoteTime
{
    public partial class Setup : PhoneApplicationPage
    {
        /// <summary>
        /// Holds the deserialized stats records; only LoadFromMainIso fills it, replacing it on
        /// each load.
        /// </summary>
        private ObservableCollection<playerStats> myCollection;

        public Setup()
        {
            InitializeComponent();

            try
            {
                // Keys are read one after another, so a missing key stops the rest. The catch
                // leaves those context values as they were, and the controls below are still
                // filled.
                try
                {
                    App.myContextObject.timeSetting = Convert.ToInt16(IsolatedStorageSettings.ApplicationSettings["TimeSetting"]);
                    App.myContextObject.MinValue = Convert.ToInt16(IsolatedStorageSettings.ApplicationSettings["MinValue"]);
                    App.myContextObject.MaxValue = Convert.ToInt16(IsolatedStorageSettings.ApplicationSettings["MaxValue"]);
                    App.myContextObject.GameType = Convert.ToInt16(IsolatedStorageSettings.ApplicationSettings["GameType"]);
                    App.myContextObject.hint = Convert.ToBoolean(IsolatedStorageSettings.ApplicationSettings["Hint"]);
                    App.myContextObject.sound = Convert.ToBoolean(IsolatedStorageSettings.ApplicationSettings["Sound"]);
                    
                }
                catch
                { }

                TimeSetting.Value = App.myContextObject.timeSetting;
                MaxValue.Value = App.myContextObject.MaxValue;
                MinValue.Value = App.myContextObject.MinValue;
                ShowHint.IsChecked = App.myContextObject.hint;
                SoundOn.IsChecked = App.myContextObject.sound;
            }
            catch
            { }

        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            // Runs first because it may replace the user name, hint, sound and time in the shared
            // state, which the lines below then show.
            LoadFromMainIso();
            
            ApplicationTitle.Text = "NOTE TIME - "+ App.myContextObject.userName;
            
            if (App.myContextObject.hint)
                ShowHint.IsChecked = true;
            else ShowHint.IsChecked = false;
            SoundOn.IsChecked = App.myContextObject.sound;
            TimeSetting.Value = App.myContextObject.timeSetting;


            // Couples the sliders so the lowest note cannot go above the current highest, and the
            // highest cannot go below the current lowest. With 19 and 44, MinValue's upper limit
            // becomes 44 and MaxValue's lower limit becomes 19. The other two bounds keep the clef
            // values set in LoadFromMainIso.
            MinValue.MaxValue = MaxValue.Value;
            MaxValue.MinValue = MinValue.Value;
            

        }

        /// <summary>
        /// Copies the newest stats record's settings into the shared state and controls. A missing
        /// UserName setting or an unreadable file throws, and the outer catch turns that into no
        /// change.
        /// </summary>
        public void LoadFromMainIso()
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ObservableCollection<playerStats>));
                using IsolatedStorageFile isolatedStore = IsolatedStorageFile.GetUserStoreForApplication();

                // Joins month, year and user name with underscores. For month 7 and user U the
                // file is 7_Y_U_Stats.xml, with Y the four-digit year and the month not padded, so
                // each month uses a new file.
                string fileName= DateTime.Now.Month.ToString() + "_" + DateTime.Now.Year.ToString() + "_" + IsolatedStorageSettings.ApplicationSettings["UserName"].ToString()+"_";
                // OpenOrCreate makes an empty file when none exists. Deserializing an empty stream
                // throws, and the catch below then leaves all settings unchanged.
                IsolatedStorageFileStream stream = isolatedStore.OpenFile(fileName + "Stats.xml", FileMode.OpenOrCreate);
                try
                {
                    myCollection = (ObservableCollection<playerStats>)serializer.Deserialize(stream);

                    

                    ObservableCollection<playerStats> sortedCollection = new ObservableCollection<playerStats>();

                    // Newest first, so index 0 below is the latest record by dateTime.
                    foreach (playerStats p in myCollection.OrderByDescending(x => x.dateTime ))
                        sortedCollection.Add(p);

                    try
                    {
                        if (sortedCollection.Count > 0)
                        {
                            
                            App.myContextObject.MinValue = sortedCollection[0].min;
                            App.myContextObject.MaxValue = sortedCollection[0].max;
                            App.myContextObject.hint = sortedCollection[0].hintOn;
                            App.myContextObject.sound = sortedCollection[0].soundOn;
                            App.myContextObject.timeSetting = sortedCollection[0].seconds;


                            // The stored clef name picks the game type and both sliders' limits:
                            // Grand Staff is 0 with 1–52, Treble Clef is 1 with 19–44, and Bass
                            // Clef is 2 with 12–26. Any other name leaves the game type and limits
                            // unchanged.
                            if (sortedCollection[0].gameType == "Grand Staff")
                            {
                                App.myContextObject.GameType = 0;
                                MinValue.MaxValue = 52;
                                MinValue.MinValue = 1;
                                MaxValue.MaxValue = 52;
                                MaxValue.MinValue = 1;
                            }

                            if (sortedCollection[0].gameType == "Treble Clef")
                            {
                                App.myContextObject.GameType = 1;
                                MinValue.MaxValue = 44;
                                MinValue.MinValue = 19;
                                MaxValue.MaxValue = 44;
                                MaxValue.MinValue = 19;
                            }

                            if (sortedCollection[0].gameType == "Bass Clef")
                            {
                                App.myContextObject.GameType = 2;
                                MinValue.MaxValue = 26;
                                MinValue.MinValue = 12;
                                MaxValue.MaxValue = 26;
                                MaxValue.MinValue = 12;
                            }

                            // The record's values go in only after the clef limits above have been
                            // set.
                            TimeSetting.Value = sortedCollection[0].seconds;
                            MinValue.Value = sortedCollection[0].min;
                            MaxValue.Value = sortedCollection[0].max;
                            ShowHint.IsChecked = sortedCollection[0].hintOn;
                            SoundOn.IsChecked = sortedCollection[0].soundOn;
                            App.myContextObject.userName = sortedCollection[0].userName;


                        }


                    }
                    catch
                    { }


                    
                }
                catch (Exception)
                { }

                finally
                {
                    // Closing in finally releases the file even when deserialization throws.
                    stream.Close();
                    isolatedStore.Dispose();
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Saves the controls' values for the constructor to read on a later visit and copies them
        /// to the shared state. Game type is not saved here; the clef buttons save it.
        /// </summary>
        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            try
            {

                // Slider values are stored as doubles. The constructor reads them back with
                // Convert.ToInt16, which rounds, while the casts below truncate, so 12.6 becomes
                // 13 there and 12 here.
                IsolatedStorageSettings.ApplicationSettings["TimeSetting"] = TimeSetting.Value;
                IsolatedStorageSettings.ApplicationSettings["MinValue"] = MinValue.Value;
                IsolatedStorageSettings.ApplicationSettings["MaxValue"] = MaxValue.Value;
                // IsChecked is a nullable bool; a null stored here is read back as false by
                // Convert.ToBoolean.
                IsolatedStorageSettings.ApplicationSettings["Hint"] = ShowHint.IsChecked;
                IsolatedStorageSettings.ApplicationSettings["Sound"] = SoundOn.IsChecked;
                // LoadFromMainIso builds the stats file name from this setting on the next visit.
                IsolatedStorageSettings.ApplicationSettings["UserName"] = App.myContextObject.userName;

                App.myContextObject.timeSetting = (int) TimeSetting.Value;
                App.myContextObject.MinValue =  (int) MinValue.Value;
                App.myContextObject.MaxValue = (int) MaxValue.Value;
                // Only true turns the option on; false and null both turn it off.
                if (ShowHint.IsChecked == true)
                    App.myContextObject.hint = true;
                else App.myContextObject.hint = false;

                if (SoundOn.IsChecked == true)
                    App.myContextObject.sound = true;
                else App.myContextObject.sound = false;


            }
            catch
            { }
            base.OnNavigatedFrom(e);
        }

        private void TimeSetting_ValueChanged(object sender, ValueChangedEventArgs<double> e)
        {
            
            App.myContextObject.timeSetting = (int)e.NewValue;
        }

        /// <summary>
        /// Stores the new lowest note, then reapplies the slider coupling from OnNavigatedTo so the
        /// highest note cannot drop below it. Raising the minimum to 30 makes 30 MaxValue's lower
        /// limit. Exceptions from the limit updates are swallowed.
        /// </summary>
        private void MinValue_ValueChanged(object sender, ValueChangedEventArgs<double> e)
        {
            
            App.myContextObject.MinValue = (int)e.NewValue;
            try
            {
                MinValue.MaxValue = MaxValue.Value;
                MaxValue.MinValue = MinValue.Value;
            }
            catch
            { }
        }

        /// <summary>
        /// Mirror of MinValue_ValueChanged: lowering the maximum to 40 makes 40 MinValue's upper
        /// limit.
        /// </summary>
        private void MaxValue_ValueChanged(object sender, ValueChangedEventArgs<double> e)
        {
            
            App.myContextObject.MaxValue = (int)e.NewValue;

            try
            {
                MinValue.MaxValue = MaxValue.Value;
                MaxValue.MinValue = MinValue.Value;

            }
            catch
            { }
        }

        private void radListPicker_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Grand Staff saves game type 0 at once, closes the picker and opens the full range of 1
        /// to 52. The limits are set before the values.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            IsolatedStorageSettings.ApplicationSettings["GameType"] = 0;
            App.myContextObject.GameType = 0;
            radListPicker.IsPopupOpen = false;
            MinValue.MaxValue = 52;
            MinValue.MinValue = 1;
            MaxValue.MaxValue = 52;
            MaxValue.MinValue = 1;
            MinValue.Value = 1;
            MaxValue.Value = 52;
        }

        /// <summary>
        /// Treble Clef allows notes 19 to 44; the limits come first so the values fit.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            IsolatedStorageSettings.ApplicationSettings["GameType"] = 1;
            App.myContextObject.GameType = 1;
            radListPicker.IsPopupOpen = false;
            MinValue.MaxValue = 44;
            MinValue.MinValue = 19;
            MaxValue.MaxValue = 44;
            MaxValue.MinValue = 19;
            MinValue.Value = 19;
            MaxValue.Value = 44;
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            IsolatedStorageSettings.ApplicationSettings["GameType"] = 2;
            App.myContextObject.GameType = 2;
            radListPicker.IsPopupOpen = false;
            MinValue.MaxValue = 26;
            MinValue.MinValue = 12;
            MaxValue.MaxValue = 26;
            MaxValue.MinValue = 12;
            MinValue.Value = 12;
            MaxValue.Value = 26;
        }

        /// <summary>
        /// The limits go back to the page's own 1 to 52 first, so the previous clef's limits do
        /// not clamp 12 to 26.
        /// </summary>
        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            IsolatedStorageSettings.ApplicationSettings["GameType"] = 3;
            App.myContextObject.GameType = 3;
            radListPicker.IsPopupOpen = false;
            MinValue.MaxValue = 52;
            MinValue.MinValue = 1;
            MaxValue.MaxValue = 52;
            MaxValue.MinValue = 1;
            MinValue.Value = 12;
            MaxValue.Value = 26;
        }

        /// <summary>
        /// Going back leaves the page, so OnNavigatedFrom runs and saves the settings.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }

        /// <summary>
        /// The hint and sound checkboxes update the shared state at once, and OnNavigatedFrom later
        /// writes them to settings.
        /// </summary>
        private void ShowHint_Checked(object sender, RoutedEventArgs e)
        {
            App.myContextObject.hint = true;
        }

        private void ShowHint_Unchecked(object sender, RoutedEventArgs e)
        {
            App.myContextObject.hint = false;
        }

        /// <summary>
        /// Opening the stats or user page also runs OnNavigatedFrom first. Coming back runs
        /// OnNavigatedTo, which reloads the newest record.
        /// </summary>
        private void button2_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/Stats.xaml", UriKind.Relative));
        }

        private void UserSetup_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/User.xaml", UriKind.Relative));
        }

       

        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/PanoramaHelp.xaml", UriKind.Relative));
        }

        private void SoundOn_Checked(object sender, RoutedEventArgs e)
        {
            App.myContextObject.sound = true;
        }

        private void SoundOn_Unchecked(object sender, RoutedEventArgs e)
        {
            App.myContextObject.sound = false;
        }
    }
}
