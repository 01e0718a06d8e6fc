/*
 * Exposes the project model held in _Project: its ID, name and resolution, and the current scene's
 * name and URL. The current scene is created on first read when the project has none, so the scene
 * properties never see a null scene. The form also records whether the project must be saved, and
 * can set its window title from any thread.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Elderel.Controller;

namespace Elderel.Controls.Editor
{
    public partial class EditorForm : Form
    {
        #region Programme info
        #region scene
        /// <summary>
        /// A null stored scene is replaced with a new Scene on the next read, so assigning null
        /// only defers the creation.
        /// </summary>
        private Scene _CurrentScene
        {
            get
            {
                if (_Project.CurrentScene == null)
                {
                    _Project.CurrentScene = new Scene();
                }
                return _Project.CurrentScene;
            }
            set
            {
                _Project.CurrentScene = value;
            }
        }
        #endregion scene
        #region project

        public string ProjectID
        {
            get
            {
                return _Project.ProgrammeID;
            }
            set
            {
                _Project.ProgrammeID = value;
            }
        }

        /// <summary>
        /// Name and resolution can be set only from within the form.
        /// </summary>
        public string ProjectName
        {
            get
            {
                return _Project.ProgrammeName;
            }
            private set
            {
                _Project.ProgrammeName = value;
            }
        }

        public Size Resolution
        {
            get
            {
                return _Project.ProgrammeResolution;
            }
            private set
            {
                _Project.ProgrammeResolution = value;
            }
        }

        #endregion project

        #region Properties

        public string SceneName
        {
            get
            {
                return _CurrentScene.SceneName;
            }
            private set
            {
                _CurrentScene.SceneName = value;
            }
        }

        public string SceneUrl
        {
            get
            {
                return _CurrentScene.URL;
            }
            set
            {
                _CurrentScene.URL = value;
            }
        }

        #endregion Properties
        #endregion Programme info

        #region Programme changed event

        #region rename programme

        /// <summary>
        /// Only records the flag; nothing in this method acts on it.
        /// </summary>
        public void SetMustSave(Boolean must)
        {
            _MustSave = must;
        }

        /// <summary>
        /// When called from another thread, it marshals the call to the UI thread with Invoke,
        /// which blocks until the title is set. On the UI thread InvokeRequired is false, and the
        /// title is assigned directly.
        /// </summary>
        public void SetWindowsTitle(string title)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string>(SetWindowsTitle), new object[] { title });
            }
            else
            {
                this.Text = title;
            }
        }

        #endregion rename programme

        #endregion Programme changed event
    }
}
