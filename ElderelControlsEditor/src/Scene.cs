/*
 * Holds the state of one scene in the editor: identity, name, timing, order number, page URL,
 * current and previous content, template details, document and operation states, material type and
 * flags. Most members store and return values unchanged. SceneID is trimmed when set and again
 * when read, and URL drops the application startup directory through
 * CommonToolsLibrary.RemovePath. SetMaterialType maps text or integers onto MaterialType and uses
 * None for anything it cannot map.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using mshtml;
namespace Elderel.Controls.Editor
{
    public class Scene
    {
        #region Construct/Destruct

        public Scene()
        {

        }

        #endregion

        #region Field Declare
        private string _SceneID;
        private string _SceneName;
        /// <summary>
        /// A new scene starts with a timing of 15.
        /// </summary>
        private int _Timing=15;
        private int _Number;
        private string _URL;
        private string _CurrentContent;
        private string _PreviousContent;
        private bool _Saved = false;
        /// <summary>
        /// Unset fields start at their enums' 0 values: TemplateType is HTML, State is Uninit and
        /// OperatePattern is Insert.
        /// </summary>
        private TemplateType _TemplateType;
        private string _TemplateID;
        private string _TemplateURL;
        private DocumentState _State;
        private bool _IsDown = false;
        private OperateState _OperatePattern;
        private MaterialType _MaterialType = MaterialType.None;
        private bool _Loaded = false;
        #endregion

        #region Attribute
        public string SceneID
        {
            get
            {
                // Null stays null in both directions, and " s1 " is stored and returned as "s1".
                return _SceneID == null ? null : _SceneID.Trim();
            }
            set
            {
                _SceneID = value == null ? value : value.Trim();
            }
        }

         public string SceneName
        {
            get
            {
                return _SceneName;
            }
            set
            {
                _SceneName = value;
            }
        }

        public  int Timing
        {
            get
            {
                return _Timing;
            }
            set
            {
                _Timing=value;
            }
        }

        public int Number
        {
            get
            {
                return _Number;
            }
            set
            {
                _Number = value;
            }
        }

        /// <summary>
        /// 设置时去除应用程序启动目录部分
        /// </summary>
        public string URL
        {
            get
            {
                return _URL;
            }
            set
            {
                // With a startup path of C:\App, C:\App\scenes\a.html is stored as \scenes\a.html.
                // A path that does not contain the startup directory, or a null or empty one, is
                // stored as given.
                _URL = CommonToolsLibrary.RemovePath(value, Application.StartupPath);
            }
        }

        public string CurrentContent
        {
            get
            {
                return _CurrentContent;
            }
            set
            {
                _CurrentContent = value;
            }
        }

        public string PreviousContent
        {
            get
            {
                return _PreviousContent;
            }
            set
            {
                _PreviousContent = value;
            }
        }

        public bool Saved
        {
            get { return _Saved; }
            set { _Saved = value; }
        }

        public TemplateType TemplateType
        {
            get
            {
                return _TemplateType;
            }
            set
            {
                _TemplateType = value;
            }
        }

        public string TemplateID
        {
            get
            {
                return _TemplateID;
            }
            set
            {
                _TemplateID = value;
            }
        }

        public string TemplateURL
        {
            get
            {
                return _TemplateURL;
            }
            set
            {
                _TemplateURL = value;
            }
        }

        public bool IsDown
        {
            get
            {
                return _IsDown;
            }
            set
            {
                _IsDown = value;
            }
        }

        public MaterialType MaterialType
        {
            get
            {
                return _MaterialType;
            }
            set
            {
                _MaterialType = value;
            }
        }

        #endregion

        #region State

        public DocumentState State
        {
            get { return _State; }
            set { _State = value; }
        }

        internal OperateState OperatePattern
        {
            get { return _OperatePattern; }
            set { _OperatePattern = value; }
        }

        public bool Loaded
        {
            get { return _Loaded; }
            set
            {
                _Loaded = value;
            }
        }

        #endregion

        #region Other Define
        /// <summary>
        /// The text is lower-cased and its first letter upper-cased to match the member spelling,
        /// so "IMAGE" and "image" both become Image. Surrounding spaces are not removed, so "
        /// image" maps to None. A digit string such as "2" also maps to None, because IsDefined
        /// checks names only.
        /// </summary>
        public void SetMaterialType(string type)
        {
            if (string.IsNullOrEmpty(type))
            {
                this.MaterialType = MaterialType.None;
            }
            else
            {
                type = type.ToLower();
                // The empty case is handled above, so there is always a first character; a
                // one-letter value such as t becomes T and maps to None.
                type = type.Substring(0, 1).ToUpper() + type.Substring(1);

                if (Enum.IsDefined(typeof(MaterialType), type))
                {
                    this.MaterialType = (MaterialType)Enum.Parse(typeof(MaterialType), type);
                }
                else
                {
                    this.MaterialType = MaterialType.None;
                }
            }
        }


        /// <summary>
        /// Integers 0 to 9 map in declaration order, with 9 giving Programme; anything else, such
        /// as 10 or -1, gives None.
        /// </summary>
        public void SetMaterialType(int type)
        {
            if (Enum.IsDefined(typeof(MaterialType), type))
            {
                this.MaterialType = (MaterialType)type;
            }
            else
            {
                this.MaterialType = MaterialType.None;
            }
        }
        #endregion
    }

    #region Other
    /// <summary>
    /// 文档对象状态
    /// </summary>
    public enum DocumentState
    {
        Uninit = 0,
        Init = 1,
        Loading = 2,
        Loaded = 3,
        Idle = 4,
        Write = 5,
        Save = 6
    }

    /// <summary>
    /// 操作状态
    /// </summary>
    enum OperateState
    {
        Insert = 0,
        Update = 1
    }

    #endregion
}
