namespace NoteTime
{
    /// <summary>
    /// What the pages hand each other: the settings of the next round and the score of the last.
    /// The defaults are MainPage's own; a new player starts with the hint on.
    /// </summary>
    public class ContextObject
    {
        public int timeSetting = 120;
        public int MinValue = 1;
        public int MaxValue = 52;
        public int GameType = 0;
        public bool hint = true;
        public bool sound;
        public string userName;
        public int numberCorrect;
        public int numberGenerated;
    }
}
