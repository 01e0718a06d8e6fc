/*
 * Holds a lazily created single instance whose only task is to have ControllerGlobal run its
 * attribute search.
 */
using Elderel.Controller;

namespace Elderel.Controls.Editor
{
    public class ProgramGlobal
    {
        /// <summary>
        /// The private constructor leaves Instance() as the only way to obtain an object.
        /// </summary>
        private ProgramGlobal()
        { }

        public static ProgramGlobal Instance()
        {
            if (_programGlobal == null)
            {
                _programGlobal = new ProgramGlobal();
            }
            return _programGlobal;
        }

        public void LoadEditorControls()
        {
            ControllerGlobal.Instance.SearchAttributes(); 
        }

        private static ProgramGlobal _programGlobal = null;
    }
}
