/*
 * Plain data holder for a programme: identity, name, a timing value, resolution, its scenes, the
 * scene currently chosen, a background-music flag and its nature. Setters store values unchecked.
 * Scenes starts as an empty list owned by the object and can only be replaced from inside the
 * class, so callers change its contents instead. This code does not tie CurrentScene to any member
 * of Scenes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using mshtml;

namespace Elderel.Controls.Editor
{
    public class Programme
    {
        #region Construct/Destruct

        public Programme()
        {

        }



        #endregion

        #region Field Declare

        private string _ProgrammeID;
        private string _ProgrammeName;
        private int _ProgrammeTimiing;
        private Size _ProgrammeResolution;
        private List<Scene> _Scenes = new List<Scene>();
        private Scene _CurrentScene;
        private bool _InsertBackgroundMusic = false;
        /// <summary>
        /// Not initialised, so a new programme has Nature ProjectItem, the enum's 0 value; likewise
        /// the resolution starts at 0 by 0 and the timing at 0.
        /// </summary>
        private ProgrammeNature _Nature;

        #endregion

        #region Attribute

        public string ProgrammeID
        {
            get
            {
                return _ProgrammeID;
            }
            set
            {
                _ProgrammeID = value;
            }
        }

        public string ProgrammeName
        {
            get
            {
                return _ProgrammeName;
            }
            set
            {
                _ProgrammeName = value;
            }
        }

        public int ProgrammeTimiing
        {
            get
            {
                return _ProgrammeTimiing;
            }
            set
            {
                _ProgrammeTimiing = value;
            }
        }

        public Size ProgrammeResolution
        {
            get
            {
                return _ProgrammeResolution;
            }
            set
            {
                _ProgrammeResolution = value;
            }
        }

        public bool InsertBackgroundMusic
        {
            get { return _InsertBackgroundMusic; }
            set { _InsertBackgroundMusic = value; }
        }

        public List<Scene> Scenes
        {
            get
            {
                return _Scenes;
            }
            private set
            {
                _Scenes = value;
            }
        }

        public Scene CurrentScene
        {
            get { return _CurrentScene; }
            set { _CurrentScene = value; }
        }

        public ProgrammeNature Nature
        {
            get { return _Nature; }
            set { _Nature = value; }
        }
        #endregion
    }

    /// <summary>
    /// Origin of a programme; ProjectItem is the default.
    /// </summary>
    public enum ProgrammeNature
    {
        ProjectItem,
        MotherboardItem,
        Normal
    }

}
