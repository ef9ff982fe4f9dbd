// Stand-in for Windows Phone 8's IsolatedStorageSettings, kept in the app's isolated store
// (.NET's own IsolatedStorageFile) so that values outlive the process.
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        const string FileName = "__ApplicationSettings";
        static readonly DataContractSerializer serializer = new DataContractSerializer(typeof(Dictionary<string, object>));
        static IsolatedStorageSettings applicationSettings;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        IsolatedStorageSettings()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                if (store.FileExists(FileName))
                    using (Stream stream = store.OpenFile(FileName, FileMode.Open))
                        values = (Dictionary<string, object>)serializer.ReadObject(stream);
        }

        public static IsolatedStorageSettings ApplicationSettings => applicationSettings ??= new IsolatedStorageSettings();

        /// <summary>A missing key throws KeyNotFoundException; a value set is saved at once.</summary>
        public object this[string key]
        {
            get => values[key];
            set
            {
                values[key] = value;
                Save();
            }
        }

        public void Save()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (Stream stream = store.OpenFile(FileName, FileMode.Create))
                serializer.WriteObject(stream, values);
        }

        internal static void Reload() => applicationSettings = null;
    }
}
