/*
 * Holds one record of a game's settings and results in private fields, each exposed through a
 * public get/set property that stores and returns the value unchanged. Together with the implicit
 * parameterless constructor, this is a shape that XmlSerializer from System.Xml.Serialization can
 * write and read back.
 */
using System;
using System.Xml.Serialization;

namespace NoteTime
{
    public class playerStats
    {
        /// <summary>
        /// Fields keep their defaults (null strings, DateTime.MinValue, zero, false) until a setter
        /// runs.
        /// </summary>
        string username;
        DateTime date;
        int timeSetting;
        int minimum;
        int maximum;
        string gametype;
        int generatedcount;
        int correctlyansweredcount;
        bool hinton;
        bool soundon;
       

       public string userName
       {
           get
           {
               return username;
           }
           set
           {
               username = value;
           }
       }

       public DateTime dateTime
       {
           get
           {
               return date;
           }
           set
           {
               date = value;
           }
       }

        /// <summary>
        /// The property name differs from its backing field timeSetting, and XmlSerializer names
        /// elements after the property by default.
        /// </summary>
        public int seconds
        {
            get
            {
                return timeSetting;
            }
            set
            {
                timeSetting = value;
            }
        }

        /// <summary>
        /// Neither min nor max checks its value, so min may exceed max and negatives are accepted.
        /// </summary>
        public int min
        {
            get
            {
                return minimum;
            }
            set
            {
                minimum = value;
            }
        }

        public int max
        {
            get
            {
                return maximum;
            }
            set
            {
                maximum = value;
            }
        }

        public string gameType
        {
            get { return gametype; }
            set { gametype = value; }
        }

        public int generatedCount
        {
            get { return generatedcount; }
            set { generatedcount = value; }
        }

        /// <summary>
        /// Not tied to generatedCount, and nothing keeps it at or below that count.
        /// </summary>
        public int correctlyAnsweredCount
        {
            get { return correctlyansweredcount; }
            set { correctlyansweredcount = value; }
        }

        public bool hintOn
        {
            get { return hinton; }
            set { hinton = value; }

        }

        public bool soundOn {
            get { return soundon; }
            set { soundon = value; }
        }

          
    }
}
