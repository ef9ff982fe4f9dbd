using System.IO.IsolatedStorage;
using System.Windows;
using Microsoft.Phone.Controls;

namespace NoteTime
{
    public partial class User : PhoneApplicationPage
    {
        public User()
        {
            InitializeComponent();
            UserName.Text = App.myContextObject.userName;
        }

        /// <summary>
        /// The typed name is the user from now on: the titles name it, and the month files of the
        /// rounds are its own.
        /// </summary>
        private void SaveUser_Click(object sender, RoutedEventArgs e)
        {
            App.myContextObject.userName = UserName.Text;
            IsolatedStorageSettings.ApplicationSettings["UserName"] = UserName.Text;
            NavigationService.GoBack();
        }
    }
}
