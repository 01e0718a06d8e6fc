/*
 * Holds an item's id, URL, name and play time in plain settable properties with no validation, and
 * formats the id and name for display.
 */
using Elderel.ResourceLib;

namespace Elderel.Core.Command
{
    public class ProjectItem
    {
        private string _Id;
        public string Id 
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private string _Url;
        public string Url
        {
            get { return _Url; }
            set { _Url = value; }
        }
        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        /// <summary>
        /// Any int is accepted, including zero and negative values.
        /// </summary>
        private int _PlayTime;
        public int PlayTime
        {
            get { return _PlayTime; }
            set { _PlayTime = value; }
        }
        public override string ToString()
        {
            // Null fields concatenate as empty text, so Id "3" and Name "Intro" give the resource
            // prefix followed by "3 : Intro".
            return Resource.wdScene + _Id + " : " + _Name;
        }

    }
}
