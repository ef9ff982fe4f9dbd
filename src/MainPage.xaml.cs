/*
 * Runs a timed note-naming drill. GoButton_Click starts a one-second DispatcherTimer that counts a
 * progress bar down and draws a random note index between minNote and maxNote. The index is turned
 * into a letter, an octave and a vertical margin for NoteImage over a staff picture chosen by
 * App.myContextObject.GameType. Each letter button compares its letter with NoteGenerated, counts
 * a hit or plays a sound, then draws the next note. When the bar reaches zero, Each_Tick writes
 * the score to App.myContextObject and navigates to YourScore.xaml; settings come in through
 * OnNavigatedTo, after LoadFromIso has filled the context at construction.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Controls;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows.Navigation;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;
using System.Windows.Threading;

namespace NoteTime
{
    public partial class MainPage : PhoneApplicationPage
    {
        #region Variables
        /// <summary>
        /// Count of notes drawn this round, including the first note drawn by GoButton_Click.
        /// Because every answer draws a new note, this runs one ahead of the number of answered
        /// notes, which is why Each_Tick can report numberGenerated - 1.
        /// </summary>
        private int numberGenerated;
        /// <summary>
        /// Letter of the button last pressed; it is set by each letter handler and cleared by
        /// GoButton_Click.
        /// </summary>
        private string yourAnswer;
        /// <summary>
        /// Path of the staff picture now shown. StaffImage_MouseLeftButtonDown compares it with a
        /// fixed path to decide which picture to swap to, and OnNavigatedTo overwrites it with the
        /// picture for the game type.
        /// </summary>
        string ImageSource = "Images/FullStaff.png";
        /// <summary>
        /// l, t, r and b are the four parts of NoteImage's margin. Only t changes, written by the
        /// Position*Note methods, so the note moves vertically and always keeps a left margin of 9.
        /// </summary>
        private int l = 9;
        private int t = 288;
        private int r = 0;
        private int b = 0;
        /// <summary>
        /// Vertical adjustment added to most offsets in the Position*Note tables.
        /// GenerateRandomNumber sets it to -2 for grand, alto and bass and to 0 for treble before
        /// positioning, so it must be set before a Position*Note call.
        /// </summary>
        private int fineTune = 0;
        /// <summary>
        /// Letter of the note on screen, written by the Position*Note methods and read by the
        /// letter click handlers. It is empty until the first note of the page's life is drawn.
        /// </summary>
        private string NoteGenerated = string.Empty;
        /// <summary>
        /// Index drawn last time, kept so GenerateRandomNumber can avoid showing the same index
        /// twice in a row.
        /// </summary>
        private int lastGenNum = 0;
        private int numberCorrect = 0;
        /// <summary>
        /// Round length in seconds, used as the progress bar's maximum and starting value. The
        /// default of 120 is replaced by LoadFromIso and again by OnNavigatedTo.
        /// </summary>
        private int timeSetting = 120;
        /// <summary>
        /// Progress bar value at the moment the latest note was drawn; Each_Tick compares it with 5
        /// to decide whether the unanswered last note counts.
        /// </summary>
        private double timeLeft = 0;
        /// <summary>
        /// minNote and maxNote form the inclusive range of note indices drawn; 1 to 52 spans every
        /// case in GeneratePianoNote, from A0 at 1 to C8 at 52.
        /// </summary>
        private int minNote = 1;
        private int maxNote = 52;

        /// <summary>
        /// Created afresh by StartTimer on every Go, and stopped either by the STOP button or by
        /// Each_Tick when time runs out.
        /// </summary>
        private DispatcherTimer myDispatcherTimer;

        /// <summary>
        /// The sound played on a wrong answer, loaded once in the constructor.
        /// </summary>
        private Stream stream;
        private SoundEffect effect;

        /// <summary>
        /// Stats records read by LoadFromIso; only the newest one is used.
        /// </summary>
        private ObservableCollection<playerStats> myCollection;
        #endregion

        #region Constructor
        // Constructor
        public MainPage()
        {
            InitializeComponent();

            // Runs before any navigation reaches this page, so OnNavigatedTo reads the restored
            // settings from App.myContextObject.
            LoadFromIso();

            // SoundEffect.FromStream reads the wave data into the effect, so the stream can be
            // closed straight after.
            stream = TitleContainer.OpenStream("WoodFinal.wav");
            effect = SoundEffect.FromStream(stream);
            stream.Close();

            // XNA audio driven from a Silverlight page needs FrameworkDispatcher.Update to be
            // called; here it runs once, after the effect is loaded.
            FrameworkDispatcher.Update();
            numberCorrect = 0;
        }
        #endregion

        #region buttons one off
        /// <summary>
        /// Turns all seven letter buttons on or off together. They stay off outside a round so no
        /// answer can be counted while no note is showing.
        /// </summary>
        public void setbuttons(bool enabled)
        {
            A.IsEnabled = enabled;
            B.IsEnabled = enabled;
            C.IsEnabled = enabled;
            D.IsEnabled = enabled;
            E.IsEnabled = enabled;
            F.IsEnabled = enabled;
            G.IsEnabled = enabled;
        }
        #endregion

        #region loadtime
        
        /// <summary>
        /// Restores the last used settings from the newest record in this month's stats file for
        /// the saved user. The file name has the form
        /// &lt;month&gt;_&lt;year&gt;_&lt;UserName&gt;_Stats.xml, so a new month starts with no
        /// file. Every failure is swallowed and leaves the current values in place: a missing
        /// UserName setting, a missing file, bad XML or an empty collection.
        /// </summary>
        public void LoadFromIso()
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ObservableCollection<playerStats>));

                using IsolatedStorageFile appStorage = IsolatedStorageFile.GetUserStoreForApplication();

                // The ApplicationSettings indexer throws when the "UserName" key is absent, and
                // the outer catch then ends the load quietly.
                string fileName = DateTime.Now.Month.ToString() + "_" + DateTime.Now.Year.ToString() + "_" + IsolatedStorageSettings.ApplicationSettings["UserName"].ToString() + "_";
                // FileMode.Open throws when the file does not exist, which is the usual case the
                // first time in a month.
                IsolatedStorageFileStream rStream = appStorage.OpenFile(fileName + "Stats.xml", FileMode.Open);

                try
                {

                    myCollection = (ObservableCollection<playerStats>)serializer.Deserialize(rStream);
                    // Records are copied newest first by dateTime, so index 0 is always the most
                    // recent game.
                    ObservableCollection<playerStats> sortedCollection = new ObservableCollection<playerStats>();
                    foreach (playerStats stat in myCollection.OrderByDescending(X => X.dateTime))
                    {
                        sortedCollection.Add(stat);
                    }

                    
                    // On an empty collection, sortedCollection[0] throws; this catch keeps
                    // whatever settings were already in the context and fields.
                    try
                    {
                        App.myContextObject.MinValue = sortedCollection[0].min;
                        App.myContextObject.MaxValue = sortedCollection[0].max;
                        App.myContextObject.hint = sortedCollection[0].hintOn;
                        App.myContextObject.sound = sortedCollection[0].soundOn;
                        App.myContextObject.timeSetting = sortedCollection[0].seconds;
                        App.myContextObject.userName = IsolatedStorageSettings.ApplicationSettings["UserName"].ToString();

                        // Maps the stored game name back to its index. A name that matches none of
                        // the three leaves GameType unchanged, and Alto (3) is never restored
                        // here.
                        if (sortedCollection[0].gameType == "Grand Staff") App.myContextObject.GameType = 0;
                        if (sortedCollection[0].gameType == "Treble Clef") App.myContextObject.GameType = 1;
                        if (sortedCollection[0].gameType == "Bass Clef") App.myContextObject.GameType = 2;
                         
                        // The page fields are set too, though OnNavigatedTo overwrites them from
                        // the context when the page is shown.
                        timeSetting = sortedCollection[0].seconds;
                        minNote = sortedCollection[0].min;
                        maxNote = sortedCollection[0].max;
                    }
                    catch
                    {

                    }
                }

                catch (Exception)
                {
                    // If deserialization fails, the method returns early; the finally block still
                    // closes the stream.
                    return;
                }
                finally
                {
                    rStream.Close();
                    appStorage.Dispose();
                }
            }
            catch
            {
            }
        }
        #endregion
        
        #region image swap
        /// <summary>
        /// A tap swaps the staff picture between FullStaff.png and InvertedFullStaff.png. After
        /// OnNavigatedTo has set one of the New*Staff pictures, ImageSource matches neither path,
        /// so the first tap takes the else branch and shows FullStaff.png.
        /// </summary>
        private void StaffImage_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (ImageSource == "Images/FullStaff.png")
            {
                StaffImage.Source = new BitmapImage(new Uri("Images/InvertedFullStaff.png", UriKind.Relative));
                ImageSource = "Images/InvertedFullStaff.png";
            }
            else
            {
                StaffImage.Source = new BitmapImage(new Uri("Images/FullStaff.png", UriKind.Relative));
                ImageSource = "Images/FullStaff.png";
            }
        }
        #endregion

        #region Navigated To
        /// <summary>
        /// Runs on every arrival, including returns from Setup and YourScore. It puts the page into
        /// its idle state: answers are disabled, the note is hidden, the hint is cleared, and the
        /// time, note range and staff layout are taken from App.myContextObject.
        /// </summary>
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            setbuttons(false);
            ApplicationTitle.Text = "NOTE TIME - " + App.myContextObject.userName;
            NoteDisplay.Text = "";
            // The hint text is filled by the Position*Note methods with letter and octave, for
            // example "C4"; it is shown only when the hint setting is on.
            if (App.myContextObject.hint) NoteDisplay.Visibility = Visibility.Visible; else NoteDisplay.Visibility = Visibility.Collapsed;
            timeSetting = App.myContextObject.timeSetting;
            timeLeft = App.myContextObject.timeSetting;
            // The note stays hidden until GoButton_Click shows it together with the first drawn
            // note.
            NoteImage.Visibility = Visibility.Collapsed;

            // GameType picks the layout and staff picture. top, middle, bottom and guitarmiddle
            // get the same starting heights that the Generate*Note methods reset to before each
            // note. Values other than 0 to 3 match no case and keep the previous picture and
            // range.
            switch (App.myContextObject.GameType)
            {
                case 0:
                    //grand staff
                    top.Height = 203; bottom.Height = 139; middle.Height = 76; 
                    middle.Visibility = Visibility.Visible;
                    guitarmiddle.Visibility = Visibility.Collapsed;
                    minNote = App.myContextObject.MinValue;
                    maxNote = App.myContextObject.MaxValue;
                    StaffImage.Source = new BitmapImage(new Uri("Images/NewFullStaff.png", UriKind.Relative)); ImageSource = "Images/NewFullStaff.png"; 
                    break;
                case 1:
                    //treble clef
                              top.Height = 203; bottom.Height = 139; 
                    middle.Visibility = Visibility.Collapsed;
                    guitarmiddle.Visibility = Visibility.Visible;
                    guitarmiddle.Height = 76; 
                    minNote = App.myContextObject.MinValue;
                    maxNote = App.myContextObject.MaxValue;
                    StaffImage.Source = new BitmapImage(new Uri("Images/NewTrebbleStaff.png", UriKind.Relative)); ImageSource = "Images/NewTrebbleStaff.png"; 
                    break;
                case 2:
                    //bass clef
                    top.Height = 203; bottom.Height = 139; middle.Height = 76;
                    middle.Visibility = Visibility.Visible;
                    guitarmiddle.Visibility = Visibility.Collapsed;
                    minNote = App.myContextObject.MinValue;
                    maxNote = App.myContextObject.MaxValue;
                    StaffImage.Source = new BitmapImage(new Uri("Images/NewBassStaff.png", UriKind.Relative)); ImageSource = "Images/NewBassStaff.png";
                    break;
                // Alto ignores the saved range and always uses the full 1 to 52. It also leaves
                // the four layout heights as the previous game type set them.
                case 3:
                    //alto
                    minNote = 1;
                    maxNote = 52;
                    StaffImage.Source = new BitmapImage(new Uri("Images/NewAltoStaff.png", UriKind.Relative)); ImageSource = "Images/NewAltoStaff.png"; 
                    break;
                
            }

           
            
            
            base.OnNavigatedTo(e);
        }
        #endregion

        #region random
        /// <summary>
        /// Holds a single Random for the whole process. New Random objects created in quick
        /// succession can share a clock-based seed and repeat the same numbers.
        /// </summary>
        public class Utils
        {

            static Random _random;

            static Utils()
            {
                _random = new Random();
            }

            /// <summary>
            /// Random.Next includes min and excludes max.
            /// </summary>
            public static int  RndGen( int min, int max)
            {
                return _random.Next(min, max);
            }
        }
        /// <summary>
        /// Draws the next note index and hands it to the positioning method for the current game
        /// type; both GoButton_Click and every letter click call it.
        /// </summary>
        private void GenerateRandomNumber()
        {
            // Records the bar value at the moment of drawing, so at timeout timeLeft says how much
            // time was left when the final unanswered note appeared.
            timeLeft = progressBar1.Value;

            numberGenerated++;
           
            // RndGen excludes its upper bound, so maxNote + 1 lets maxNote itself be drawn.
            int num = Utils.RndGen(minNote, maxNote + 1);
            // A repeat of the last index is moved by one, down from the top of the range and up
            // otherwise. With a range of 1 to 52, a repeated 52 becomes 51 and a repeated 30
            // becomes 31.
            if (lastGenNum == num)
            {
                if (lastGenNum == maxNote)
                    num--;
                else
                    num++;
            }
            lastGenNum = num;

            // Alto (3) draws from the full 1..52, as the grand staff does, so it places its note
            // the same way.
            if (App.myContextObject.GameType == 0 || App.myContextObject.GameType == 3)
            {
                // A top margin 2 smaller raises every note except B by 2 pixels on these staves.
                fineTune = -2;
                GeneratePianoNote(num);
            }

            if (App.myContextObject.GameType == 1)
            {
                // The treble table in PositionGuitarNote is used with no shift.
                fineTune = 0;
                GenerateGuitarNote(num);
            }

            if (App.myContextObject.GameType == 2)
            {
                fineTune = -2;
                // The bass table places only indices 12 to 26; anything else drawn leaves the
                // previous note and NoteGenerated in place.
                GenerateBassNote(num);
            }
        }
        #endregion

        #region number choice
        /// <summary>
        /// Every letter handler follows this pattern. A match with NoteGenerated adds a hit, a miss
        /// plays the effect if sound is on, and a new note is drawn either way, which also advances
        /// numberGenerated.
        /// </summary>
        private void A_Click(object sender, RoutedEventArgs e)
        {
            yourAnswer = "A";
            if (NoteGenerated == "A")
                numberCorrect++;
            else
            {
                if (App.myContextObject.sound)
                    effect.Play();
            }
            GenerateRandomNumber();
        }

        /// <summary>
        /// Same pattern as A_Click, for B.
        /// </summary>
        private void B_Click(object sender, RoutedEventArgs e)
        {
            yourAnswer = "B";
            if (NoteGenerated == "B")
                numberCorrect++;
            else
            {
                if (App.myContextObject.sound)
                    effect.Play();
            }
            GenerateRandomNumber();
        }

        /// <summary>
        /// Same pattern as A_Click, for C.
        /// </summary>
        private void C_Click(object sender, RoutedEventArgs e)
        {
            yourAnswer = "C";
            if (NoteGenerated == "C")
                numberCorrect++;
            else
            {
                if (App.myContextObject.sound)
                    effect.Play();
            }
            GenerateRandomNumber();
        }

        /// <summary>
        /// Same pattern as A_Click, for D.
        /// </summary>
        private void D_Click(object sender, RoutedEventArgs e)
        {
            yourAnswer = "D";
            if (NoteGenerated == "D")
                numberCorrect++;
            else
            {
                if (App.myContextObject.sound)
                    effect.Play();
            }
            GenerateRandomNumber();
        }

        /// <summary>
        /// Same pattern as A_Click, for E.
        /// </summary>
        private void E_Click(object sender, RoutedEventArgs e)
        {
            yourAnswer = "E";
            if (NoteGenerated == "E")
                numberCorrect++;
            else
            {
                if (App.myContextObject.sound)
                    effect.Play();
            }
            GenerateRandomNumber();
        }

        /// <summary>
        /// Same pattern as A_Click, for F.
        /// </summary>
        private void F_Click(object sender, RoutedEventArgs e)
        {
            yourAnswer = "F";
            if (NoteGenerated == "F")
                numberCorrect++;
            else
            {
                if (App.myContextObject.sound)
                    effect.Play();
            }
            GenerateRandomNumber();
        }

        /// <summary>
        /// Same pattern as A_Click, for G.
        /// </summary>
        private void G_Click(object sender, RoutedEventArgs e)
        {
            yourAnswer = "G";
            if (NoteGenerated == "G")
                numberCorrect++;
            else
            {
                if (App.myContextObject.sound)
                    effect.Play();
            }
            GenerateRandomNumber();
        }
        #endregion

        #region button gostop method
        /// <summary>
        /// Starts a round. Answers are enabled, setupButton becomes STOP, Go is locked, the bar is
        /// filled to timeSetting and the timer is started. Counters are reset before the first
        /// draw, so that draw leaves numberGenerated at 1.
        /// </summary>
        private void GoButton_Click(object sender, RoutedEventArgs e)
        {
            setbuttons(true);
            setupButton.Content = "STOP";
            setupButton.IsEnabled = true;
            GoButton.IsEnabled = false;
            progressBar1.Value = timeSetting;
            progressBar1.Maximum = timeSetting;
            StartTimer();
            yourAnswer = "";
            numberCorrect = 0;
            numberGenerated = 0;
            NoteImage.Visibility = Visibility.Visible;
            // Draws the first note, so a note is on screen from the first second of the round.
            GenerateRandomNumber();
        }

        /// <summary>
        /// setupButton has two roles, chosen by its Content text. During a round it reads STOP and
        /// aborts the round without showing a score; otherwise it opens the Setup page.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (setupButton.Content.ToString() == "STOP")
            {
                timeLeft = 0;
                progressBar1.Value = 0;
                // Content is "STOP" only after GoButton_Click, which also calls StartTimer, so the
                // timer exists when this line runs.
                myDispatcherTimer.Stop();
                setbuttons(false);
                setupButton.IsEnabled = true;
                GoButton.IsEnabled = true;
                // The bar is refilled to the full round length so the idle page shows a full bar,
                // as it does after navigation.
                progressBar1.Value = App.myContextObject.timeSetting;
                progressBar1.Maximum = App.myContextObject.timeSetting;
                setupButton.Content = "Setup";
            }
            else
            {
                NavigationService.Navigate(new Uri("/Setup.xaml", UriKind.Relative));
            }
        }
        #endregion

        #region timer stuff
        /// <summary>
        /// Each call creates a new timer with its own Tick handler. Each round therefore has
        /// exactly one running timer, as long as the previous one was stopped by STOP or by
        /// timeout.
        /// </summary>
        public void StartTimer()
        {
            myDispatcherTimer = new DispatcherTimer();
            // Set the interval for the tick event to 1000 milliseconds or 1 second.
            myDispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 1000);

            // Bind the handler to the Tick event.
            myDispatcherTimer.Tick += new EventHandler(Each_Tick);

            // Starts the timer. After Start is called, the DispatcherTimer ticks every 1000 milliseconds
            // and the event handler for the Tick event is called.
            myDispatcherTimer.Start();
        }

        /// <summary>
        /// Takes one second off the bar per tick and ends the round when it reaches zero. The bar
        /// starts at the whole number timeSetting and drops by 1 each tick, so it reaches exactly
        /// 0.
        /// </summary>
        public void Each_Tick(object sender, EventArgs e)
        {
            progressBar1.Value = progressBar1.Value - 1;
            if (progressBar1.Value == 0)
            {
             
                // Content is set back to "Setup" so the next press of this button opens Setup
                // instead of stopping.
                setupButton.Content = "Setup";

                myDispatcherTimer.Stop();

                // The note on screen at timeout has not been answered. If it appeared with under 5
                // seconds left, it is dropped from the total (numberGenerated - 1); otherwise it
                // counts as a missed note. For example, with 10 drawn and 9 correct, a last draw
                // at bar value 3 reports 9 of 9, and one at bar value 40 reports 9 of 10.
                if (timeLeft < 5)
                {
                    // If the hits exceed the reduced total, the total is reported as the number of
                    // hits, so the score never shows more correct than generated.
                    if (numberCorrect > (numberGenerated - 1))
                    {
                        App.myContextObject.numberCorrect = numberCorrect;
                        App.myContextObject.numberGenerated = numberCorrect;
                        NavigationService.Navigate(new Uri("/YourScore.xaml", UriKind.Relative));
                    }
                    else
                    {
                        App.myContextObject.numberCorrect = numberCorrect;
                        App.myContextObject.numberGenerated = (numberGenerated - 1);
                        NavigationService.Navigate(new Uri("/YourScore.xaml", UriKind.Relative));
                    }

                }
                else
                {
                    // Same cap as above, this time against the full total.
                    if (numberCorrect > (numberGenerated - 1))
                    {
                        App.myContextObject.numberCorrect = numberCorrect;
                        App.myContextObject.numberGenerated = numberCorrect;
                        NavigationService.Navigate(new Uri("/YourScore.xaml", UriKind.Relative));
                    }
                    else
                    {
                        App.myContextObject.numberCorrect = numberCorrect;
                        App.myContextObject.numberGenerated = numberGenerated;
                        NavigationService.Navigate(new Uri("/YourScore.xaml", UriKind.Relative));
                    }
                }
                // Returns the page to its idle state: the bar is empty, and both Go and Setup can
                // be pressed.
                timeLeft = 0;
                progressBar1.Value = 0;
                setupButton.IsEnabled = true;
                GoButton.IsEnabled = true;
            }
        }
#endregion

        #region note positioning stuffs
        /// <summary>
        /// Maps indices 1 to 52 on the grand staff to a letter and octave from A0 up to C8. Heights
        /// are reset first, then changed for indices below 13, for 24 (C4) and for indices above
        /// 35. Neighbouring pairs share a height: 3 and 4 both set bottom to 29, and 50 and 51 both
        /// set top to 25.
        /// </summary>
        private void GeneratePianoNote(int n)
        {
            top.Height = 203; bottom.Height = 139; middle.Height = 76; 
            middle.Visibility = Visibility.Visible;
            guitarmiddle.Visibility = Visibility.Collapsed;
            
            // Example: n = 24 with fineTune -2 calls PositionNote("C", 4), giving t = 400 - 2 =
            // 398, and middle's height becomes 55.
            switch (n)
            {
                case 1:
                    PositionNote("A", 0);
                    bottom.Height = 0;
                    break;
                case 2:
                    PositionNote("B", 0);
                    bottom.Height = 0;
                    break;
                case 3:
                    PositionNote("C", 1);
                    bottom.Height = 29;
                    break;
                case 4:
                    PositionNote("D", 1);
                    bottom.Height = 29;
                    break;
                case 5:
                    PositionNote("E", 1);
                    bottom.Height = 52;
                    break;
                case 6:
                    PositionNote("F", 1);
                    bottom.Height = 52;
                    break;
                case 7:
                    PositionNote("G", 1);
                    bottom.Height = 70;
                    break;
                case 8:
                    PositionNote("A", 1);
                    bottom.Height = 70;
                    break;
                case 9:
                    PositionNote("B", 1);
                    bottom.Height = 94;
                    break;
                case 10:
                    PositionNote("C", 2);
                    bottom.Height = 94; 
                    break;
                case 11:
                    PositionNote("D", 2);
                    bottom.Height = 118;
                    break;
                case 12:
                    PositionNote("E", 2);
                    bottom.Height = 118;
                    break;
                case 13:
                    PositionNote("F", 2);
                    break;
                case 14:
                    PositionNote("G", 2);
                    break;
                case 15:
                    PositionNote("A", 2);
                    break;
                case 16:
                    PositionNote("B", 2);
                    break;
                case 17:
                    PositionNote("C", 3);
                    break;
                case 18:
                    PositionNote("D", 3);
                    break;
                case 19:
                    PositionNote("E", 3);
                    break;
                case 20:
                    PositionNote("F", 3);
                    break;
                case 21:
                    PositionNote("G", 3);
                    break;
                case 22:
                    PositionNote("A", 3);
                    break;
                case 23:
                    PositionNote("B", 3);
                    break;
                case 24:
                    PositionNote("C", 4);
                    middle.Height = 55;
                    break;
                case 25:
                    PositionNote("D", 4);
                    break;
                case 26:
                    PositionNote("E", 4); 
                    break;
                case 27:
                    PositionNote("F", 4);
                    break;
                case 28:
                    PositionNote("G", 4);
                    break;
                case 29:
                    PositionNote("A", 4);
                    break;
                case 30:
                    PositionNote("B", 4);
                    break;
                case 31:
                    PositionNote("C", 5);
                    break;
                case 32:
                    PositionNote("D", 5);
                    break;
                case 33:
                    PositionNote("E", 5);
                    break;
                case 34:
                    PositionNote("F", 5);
                    break;
                case 35:
                    PositionNote("G", 5);
                    break;
                case 36:
                    PositionNote("A", 5);
                    top.Height = 181;
                    break;
                case 37:
                    PositionNote("B", 5);
                    top.Height = 181;
                    break;
                case 38:
                    PositionNote("C", 6);
                    top.Height = 159; 
                    break;
                case 39:
                    PositionNote("D", 6);
                    top.Height = 159;
                    break;
                case 40:
                    PositionNote("E", 6);
                    top.Height = 137;
                    break;
                case 41:
                    PositionNote("F", 6);
                    top.Height = 137;
                    break;
                case 42:
                    PositionNote("G", 6);
                    top.Height = 113;
                    break;
                case 43:
                    PositionNote("A", 6);
                    top.Height = 113;
                    break;
                case 44:
                    PositionNote("B", 6);
                    top.Height = 91;
                    break;
                case 45:
                    PositionNote("C", 7);
                    top.Height = 91;
                    break;
                case 46:
                    PositionNote("D", 7);
                    top.Height = 69;
                    break;
                case 47:
                    PositionNote("E", 7);
                    top.Height = 69;
                    break;
                case 48:
                    PositionNote("F", 7);
                    top.Height = 47;
                    break;
                case 49:
                    PositionNote("G", 7);
                    top.Height = 47;
                    break;
                case 50:
                    PositionNote("A", 7);
                    top.Height = 25;
                    break;
                case 51:
                    PositionNote("B", 7);
                    top.Height = 25;
                    break;
                case 52:
                    PositionNote("C", 8);
                    top.Height = 0;
                    break;
            }
        }

        /// <summary>
        /// Writes the hint text, looks up the top margin for the letter and octave, records the
        /// letter in NoteGenerated and moves NoteImage. A letter and octave pair with no case, such
        /// as D8, leaves t at its previous value.
        /// </summary>
        private void PositionNote(string note, int position)
        {
            NoteDisplay.Text = note + position.ToString();
            switch (note)
            {
                
                // Within one octave, neighbouring letters are about 11 pixels apart and each
                // octave is about 78 to 80 higher. C4 at 400 sits in the space between the staves,
                // 78 below D4 at 322, while C3 is 477 and C5 is 255.
                case "C":
                    switch (position)
                    {
                        case 1:
                            t = 635 + fineTune;
                            break;
                        case 2:
                            t = 555 + fineTune;
                            break;
                        case 3: 
                            t = 477 + fineTune;
                            break;
                        case 4: 
                            t = 400 + fineTune;
                            break;
                        case 5: 
                            t = 255 + fineTune;
                            break;
                        case 6: 
                            t = 176 + fineTune;
                            break;
                        case 7: 
                            t = 97 + fineTune;
                            break;
                        case 8: 
                            t = 19 + fineTune; 
                            break;
                    }
                    NoteGenerated = "C";
                    break;
                case "D":
                    switch (position)
                    {
                        
                        case 1: 
                            t = 623 + fineTune;
                            break;
                        case 2: 
                            t = 544 + fineTune;
                            break;
                        case 3: 
                            t = 466 + fineTune;
                            break;
                        case 4: 
                            t = 322 + fineTune;
                            break;
                        case 5: 
                            t = 243 + fineTune;
                            break;
                        case 6: 
                            t = 166 + fineTune;
                            break;
                        case 7: 
                            t = 86 + fineTune;
                            break;
                    }
                    NoteGenerated = "D";
                    break;
                case "E":
                    switch (position)
                    {
                        
                        case 1: 
                            t = 612 + fineTune; 
                            break;
                        case 2: 
                            t = 533 + fineTune; 
                            break;
                        case 3: 
                            t = 455 + fineTune; 
                            break;
                        case 4: 
                            t = 310 + fineTune; 
                            break;
                        case 5: 
                            t = 232 + fineTune; 
                            break;
                        case 6:
                            t = 154 + fineTune; 
                            break;
                        case 7:
                            t = 75 + fineTune; 
                            break; 
                    }
                    NoteGenerated = "E";
                    break;
                case "F":
                    switch (position)
                    {
                        
                        case 1:
                            t = 601 + fineTune; 
                            break;
                        case 2: 
                            t = 522 + fineTune; 
                            break;
                        case 3:
                            t = 444 + fineTune; 
                            break;
                        case 4: 
                            t = 299 + fineTune; 
                            break;
                        case 5:
                            t = 221 + fineTune; 
                            break;
                        case 6: 
                            t = 143 + fineTune; 
                            break;
                        case 7: 
                            t = 64 + fineTune; 
                            break; 
                    }
                    NoteGenerated = "F";
                    break;
                case "G":
                    switch (position)
                    {
                        
                        case 1: 
                            t = 590 + fineTune; 
                            break;
                        case 2: 
                            t = 511 + fineTune; 
                            break;
                        case 3: 
                            t = 433 + fineTune; 
                            break;
                        case 4: 
                            t = 288 + fineTune; 
                            break;
                        case 5: 
                            t = 210 + fineTune; 
                            break;
                        case 6:
                            t = 131 + fineTune; 
                            break;
                        case 7: 
                            t = 53 + fineTune; 
                            break; 
                    }
                    NoteGenerated = "G";
                    break;
                case "A":
                    switch (position)
                    {
                        case 0: 
                            t = 657 + fineTune; 
                            break;
                        case 1: 
                            t = 579 + fineTune; 
                            break;
                        case 2: 
                            t = 499 + fineTune; 
                            break;
                        case 3: 
                            t = 422 + fineTune; 
                            break;
                        case 4: 
                            t = 277 + fineTune; 
                            break;
                        case 5: 
                            t = 199 + fineTune; 
                            break;
                        case 6: 
                            t = 120 + fineTune; 
                            break;
                        case 7: 
                            t = 41 + fineTune; 
                            break;
                    }
                    NoteGenerated = "A";
                    break;
                case "B":
                    switch (position)
                    {
                        case 0: 
                            // B entries are absolute and do not add fineTune, unlike the other
                            // letters.
                            t = 646;
                            break;
                        case 1: 
                            t = 567;
                            break;
                        case 2: 
                            t = 488;
                            break;
                        case 3: 
                            t = 411;
                            break;
                        case 4: 
                            t = 265;
                            break;
                        case 5: 
                            t = 188;
                            break;
                        case 6: 
                            t = 108;
                            break;
                        case 7: 
                            t = 30;
                            break;
                    }
                    NoteGenerated = "B";
                    break;
            }
            // Only t varies, so this moves the note vertically and keeps its left edge at 9.
            NoteImage.Margin = new Thickness(l,t,r,b);
        }

        /// <summary>
        /// Places indices 12 to 26 (E2 to E4) on the bass staff. Any other index matches no case,
        /// so only the starting heights are reset and the previous note stays where it was.
        /// </summary>
        private void GenerateBassNote(int n)
        {
            top.Height = 203; bottom.Height = 139; middle.Height = 76; 
            middle.Visibility = Visibility.Visible;
            guitarmiddle.Visibility = Visibility.Collapsed;

            switch (n)
            {
                case 12:
                    PositionBassNote("E", 2);
                    bottom.Height = 118;
                    break;
                case 13:
                    PositionBassNote("F", 2);
                    break;
                case 14:
                    PositionBassNote("G", 2);
                    break;
                case 15:
                    PositionBassNote("A", 2);
                    break;
                case 16:
                    PositionBassNote("B", 2);
                    break;
                case 17:
                    PositionBassNote("C", 3);
                    break;
                case 18:
                    PositionBassNote("D", 3);
                    break;
                case 19:
                    PositionBassNote("E", 3);
                    break;
                case 20:
                    PositionBassNote("F", 3);
                    break;
                case 21:
                    PositionBassNote("G", 3);
                    break;
                case 22:
                    PositionBassNote("A", 3);
                    break;
                case 23:
                    PositionBassNote("B", 3);
                    break;
                case 24:
                    PositionBassNote("C", 4);
                    // C4, D4 and E4 sit above the bass staff, so middle is cut to 55 or 30 for
                    // them.
                    middle.Height = 55;
                    break;
                case 25:
                    PositionBassNote("D", 4);
                    middle.Height = 55;
                    break;
                case 26:
                    PositionBassNote("E", 4);
                    middle.Height = 30;
                    break;
            }
        }

        /// <summary>
        /// Uses the same table as PositionNote except for D4 at 390 and E4 at 380, which place them
        /// just above C4 at 400. PositionNote instead uses 322 and 310.
        /// </summary>
        private void PositionBassNote(string note, int position)
        {
            NoteDisplay.Text = note + position.ToString();
            switch (note)
            {
                
                case "C":
                    switch (position)
                    {
                        case 1:
                            t = 635 + fineTune;
                            break;
                        case 2:
                            t = 555 + fineTune;
                            break;
                        case 3: 
                            t = 477 + fineTune;
                            break;
                        case 4: 
                            t = 400 + fineTune;
                            break;
                        case 5: 
                            t = 255 + fineTune;
                            break;
                        case 6: 
                            t = 176 + fineTune;
                            break;
                        case 7: 
                            t = 97 + fineTune;
                            break;
                        case 8: 
                            t = 19 + fineTune; 
                            break;
                    }
                    NoteGenerated = "C";
                    break;
                case "D":
                    switch (position)
                    {
                        
                        case 1: 
                            t = 623 + fineTune;
                            break;
                        case 2: 
                            t = 544 + fineTune;
                            break;
                        case 3: 
                            t = 466 + fineTune;
                            break;
                        case 4: 
                            t = 390 + fineTune;
                            break;
                        case 5: 
                            t = 243 + fineTune;
                            break;
                        case 6: 
                            t = 166 + fineTune;
                            break;
                        case 7: 
                            t = 86 + fineTune;
                            break;
                    }
                    NoteGenerated = "D";
                    break;
                case "E":
                    switch (position)
                    {
                        
                        case 1: 
                            t = 612 + fineTune; 
                            break;
                        case 2: 
                            t = 533 + fineTune; 
                            break;
                        case 3: 
                            t = 455 + fineTune; 
                            break;
                        case 4: 
                            t = 380 + fineTune; 
                            break;
                        case 5: 
                            t = 232 + fineTune; 
                            break;
                        case 6:
                            t = 154 + fineTune;
                            break;
                        case 7:
                            t = 75 + fineTune;
                            break; 
                    }
                    NoteGenerated = "E";
                    break;
                case "F":
                    switch (position)
                    {
                        case 1:
                            t = 601 + fineTune;
                            break;
                        case 2: 
                            t = 522 + fineTune; 
                            break;
                        case 3:
                            t = 444 + fineTune; 
                            break;
                        case 4: 
                            t = 299 + fineTune; 
                            break;
                        case 5:
                            t = 221 + fineTune; 
                            break;
                        case 6: 
                            t = 143 + fineTune; 
                            break;
                        case 7: 
                            t = 64 + fineTune; 
                            break; 
                    }
                    NoteGenerated = "F";
                    break;
                case "G":
                    switch (position)
                    {
                        
                        case 1: 
                            t = 590 + fineTune; 
                            break;
                        case 2: 
                            t = 511 + fineTune; 
                            break;
                        case 3: 
                            t = 433 + fineTune; 
                            break;
                        case 4: 
                            t = 288 + fineTune; 
                            break;
                        case 5: 
                            t = 210 + fineTune; 
                            break;
                        case 6:
                            t = 131 + fineTune; 
                            break;
                        case 7: 
                            t = 53 + fineTune; 
                            break; 
                    }
                    NoteGenerated = "G";
                    break;
                case "A":
                    switch (position)
                    {
                        case 0: 
                            t = 657 + fineTune; 
                            break;
                        case 1: 
                            t = 579 + fineTune; 
                            break;
                        case 2: 
                            t = 499 + fineTune; 
                            break;
                        case 3: 
                            t = 422 + fineTune; 
                            break;
                        case 4: 
                            t = 277 + fineTune; 
                            break;
                        case 5: 
                            t = 199 + fineTune; 
                            break;
                        case 6: 
                            t = 120 + fineTune; 
                            break;
                        case 7: 
                            t = 41 + fineTune; 
                            break;
                    }
                    NoteGenerated = "A";
                    break;
                case "B":
                    switch (position)
                    {
                        case 0: 
                            t = 646;
                            break;
                        case 1: 
                            t = 567;
                            break;
                        case 2: 
                            t = 488;
                            break;
                        case 3: 
                            t = 411;
                            break;
                        case 4: 
                            t = 265;
                            break;
                        case 5: 
                            t = 188;
                            break;
                        case 6: 
                            t = 108;
                            break;
                        case 7: 
                            t = 30;
                            break;
                    }
                    NoteGenerated = "B";
                    break;
            }
            // As in PositionNote, only the top margin changes.
            NoteImage.Margin = new Thickness(l, t, r, b);
        }
        
        
        /// <summary>
        /// Places indices 19 to 44 (E3 to B6) on the treble staff. guitarmiddle replaces middle: it
        /// is cut for the lowest six notes and top is cut from 36 upward. Any other index matches
        /// no case and leaves the previous note in place.
        /// </summary>
        private void GenerateGuitarNote(int n)
        {
            top.Height = 203; 
            bottom.Height = 139; 
            middle.Visibility = Visibility.Collapsed;
            guitarmiddle.Visibility = Visibility.Visible;
            guitarmiddle.Height = 76; 
            switch (n)
            {
                case 19:
                    PositionGuitarNote("E", 3);
                    // E3 and F3 lie lowest, so guitarmiddle is cut to 0; the following pairs get
                    // 29 and then 52.
                    guitarmiddle.Height = 0;
                    break;
                case 20:
                    PositionGuitarNote("F", 3);
                    guitarmiddle.Height = 0;
                    break;
                case 21:
                    PositionGuitarNote("G", 3);
                    guitarmiddle.Height = 29;
                    break;
                case 22:
                    PositionGuitarNote("A", 3);
                    guitarmiddle.Height = 29;
                    break;
                case 23:
                    PositionGuitarNote("B", 3);
                    guitarmiddle.Height = 52;
                    break;
                case 24:
                    PositionGuitarNote("C", 4);
                    guitarmiddle.Height = 52;
                    break;
                case 25:
                    PositionGuitarNote("D", 4);
                    break;
                case 26:
                    PositionGuitarNote("E", 4);
                    break;
                case 27:
                    PositionGuitarNote("F", 4);
                    break;
                case 28:
                    PositionGuitarNote("G", 4);
                    break;
                case 29:
                    PositionGuitarNote("A", 4);
                    break;
                case 30:
                    PositionGuitarNote("B", 4);
                    break;
                case 31:
                    PositionGuitarNote("C", 5);
                    break;
                case 32:
                    PositionGuitarNote("D", 5);
                    break;
                case 33:
                    PositionGuitarNote("E", 5);
                    break;
                case 34:
                    PositionGuitarNote("F", 5);
                    break;
                case 35:
                    PositionGuitarNote("G", 5);
                    break;
                case 36:
                    PositionGuitarNote("A", 5);
                    top.Height = 181;
                    break;
                case 37:
                    PositionGuitarNote("B", 5);
                    top.Height = 181;
                    break;
                case 38:
                    PositionGuitarNote("C", 6);
                    top.Height = 159;
                    break;
                case 39:
                    PositionGuitarNote("D", 6);
                    top.Height = 159;
                    break;
                case 40:
                    PositionGuitarNote("E", 6);
                    top.Height = 137;
                    break;
                case 41:
                    PositionGuitarNote("F", 6);
                    top.Height = 137;
                    break;
                case 42:
                    PositionGuitarNote("G", 6);
                    top.Height = 114;
                    break;
                case 43:
                    PositionGuitarNote("A", 6);
                    top.Height = 114;
                    break;
                case 44:
                    PositionGuitarNote("B", 6);
                    top.Height = 91;
                    break;
            }
        }

        /// <summary>
        /// A separate offset table for the treble staff, covering octaves 3 to 6, with C and D only
        /// from octave 4. Steps are about 11 pixels per letter; C4 is at 332, with no jump between
        /// letters. Unlike the other two tables, B here adds fineTune, which is 0 for this game
        /// type.
        /// </summary>
        private void PositionGuitarNote(string note, int position)
        {
            NoteDisplay.Text = note + position.ToString();
            switch (note)
            {
                case "C":
                    switch (position)
                    {
                        case 4:
                            t = 332 + fineTune;
                            break;
                        case 5:
                            t = 252 + fineTune;
                            break;
                        case 6:
                            t = 174 + fineTune;
                            break;
                    }
                    NoteGenerated = "C";
                    break;
                case "D":
                    switch (position)
                    {
                        case 4:
                            t = 320 + fineTune;
                            break;
                        case 5:
                            t = 241 + fineTune;
                            break;
                        case 6:
                            t = 163 + fineTune;
                            break;
                    }
                    NoteGenerated = "D";
                    break;
                case "E":
                    switch (position)
                    {
                        case 3:
                            t = 388 + fineTune;
                            break;
                        case 4:
                            t = 308 + fineTune;
                            break;
                        case 5:
                            t = 230 + fineTune;
                            break;
                        case 6:
                            t = 152 + fineTune;
                            break;
                    }
                    NoteGenerated = "E";
                    break;
                case "F":
                    switch (position)
                    {
                        case 3:
                            t = 376 + fineTune;
                            break;
                        case 4:
                            t = 296 + fineTune;
                            break;
                        case 5:
                            t = 219 + fineTune;
                            break;
                        case 6:
                            t = 141 + fineTune;
                            break;
                    }
                    NoteGenerated = "F";
                    break;
                case "G":
                    switch (position)
                    {
                        case 3:
                            t = 365 + fineTune;
                            break;
                        case 4:
                            t = 286 + fineTune;
                            break;
                        case 5:
                            t = 207 + fineTune;
                            break;
                        case 6:
                            t = 130 + fineTune;
                            break;
                    }
                    NoteGenerated = "G";
                    break;
                case "A":
                    switch (position)
                    {
                        case 3:
                            t = 354 + fineTune;
                            break;
                        case 4:
                            t = 275 + fineTune;
                            break;
                        case 5:
                            t = 197 + fineTune;
                            break;
                        case 6:
                            t = 118 + fineTune;
                            break;
                    }
                    NoteGenerated = "A";
                    break;
                case "B":
                    switch (position)
                    {
                        case 3:
                            t = 342 + fineTune;
                            break;
                        case 4:
                            t = 263 + fineTune;
                            break;
                        case 5:
                            t = 185 + fineTune;
                            break;
                        case 6:
                            t = 107 + fineTune;
                            break;
                    }
                    NoteGenerated = "B";
                    break;
            }
            // Only t changes, so the note moves vertically and keeps its left edge at 9.
            NoteImage.Margin = new Thickness(l, t, r, b);
        }

        #endregion
        
    }
}
