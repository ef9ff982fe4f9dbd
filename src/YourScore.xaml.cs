using System;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Microsoft.Phone.Controls;

namespace NoteTime
{
    public partial class YourScore : PhoneApplicationPage
    {
        /// <summary>
        /// GameType by the text of Setup's game-type buttons, which the saved results hold.
        /// </summary>
        private static readonly string[] gameTypes = { "Grand Staff", "Treble Clef", "Bass Clef", "Other" };

        /// <summary>
        /// Shows the round that MainPage left in App.myContextObject and keeps it.
        /// </summary>
        public YourScore()
        {
            InitializeComponent();
            ApplicationTitle.Text = "NOTE TIME - " + App.myContextObject.userName;
            ScoreText.Text = App.myContextObject.numberCorrect.ToString() + " out of " + App.myContextObject.numberGenerated.ToString();
            SaveToIso();
        }

        /// <summary>
        /// Appends the round to this month's file of the user, the file that MainPage, Setup and
        /// Stats read, and creates it when there is none.
        /// </summary>
        public void SaveToIso()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ObservableCollection<playerStats>));
            IsolatedStorageFile appStorage = IsolatedStorageFile.GetUserStoreForApplication();
            string fileName = DateTime.Now.Month.ToString() + "_" + DateTime.Now.Year.ToString() + "_" + App.myContextObject.userName + "_";
            ObservableCollection<playerStats> myCollection = new ObservableCollection<playerStats>();
            try
            {
                using (IsolatedStorageFileStream rStream = appStorage.OpenFile(fileName + "Stats.xml", FileMode.Open))
                    myCollection = (ObservableCollection<playerStats>)serializer.Deserialize(rStream);
            }
            catch
            {
                // No file yet, or the empty one that Setup's OpenOrCreate leaves: start a new one.
            }

            myCollection.Add(new playerStats
            {
                userName = App.myContextObject.userName,
                dateTime = DateTime.Now,
                seconds = App.myContextObject.timeSetting,
                min = App.myContextObject.MinValue,
                max = App.myContextObject.MaxValue,
                gameType = gameTypes[App.myContextObject.GameType],
                generatedCount = App.myContextObject.numberGenerated,
                correctlyAnsweredCount = App.myContextObject.numberCorrect,
                hintOn = App.myContextObject.hint,
                soundOn = App.myContextObject.sound
            });

            using (IsolatedStorageFileStream wStream = appStorage.OpenFile(fileName + "Stats.xml", FileMode.Create))
                serializer.Serialize(wStream, myCollection);
            appStorage.Dispose();
        }
    }
}
