/*
 * Constructs the editor. The parameterless constructor builds the controller panel, the designer
 * controls, the layer window and the browser, fills the font lists, and wires cursor and idle
 * handlers. Each overload chains to the previous one and adds one step: disposing the mouse hook
 * on close, loading the project, its scene and resolution, overriding the resolution, and finally
 * setting an image background on the scene. Because of the chaining, later overloads see the state
 * the earlier ones built, and their assignments take effect last.
 */
using System;
using System.Collections.Generic;
using Elderel.Controller;
using System.IO;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Elderel.ResourceLib;
using mshtml;
using System.Drawing;
using Elderel.Core.Facade;
using Elderel.Core;
using Elderel.Core.Command;

namespace Elderel.Controls.Editor
{
    /// <summary>
    /// 场景编辑器
    /// </summary>
    public partial class EditorForm : Form
    {
        /// <summary>
        /// Set to true by the publish button before publishing.
        /// </summary>
        public bool _Published = false;

        /// <summary>
        /// 编辑器构造函数
        /// </summary>
        public EditorForm() 
        {
            // Created first so the item lists exist before any controller initialisation touches
            // them.
            _meunCollection = new List<ToolStripItem>();
            _toolCollection = new List<ToolStripItem>();

            // InitialController runs before InitializeComponent, and InitialPayerControls runs
            // after it, because InitialPayerControls moves the controller host built by
            // InitialController into the new layer window.
            InitialController();

            InitializeComponent();
            InitTemplateControl();
            InitialPayerControls();

            InitTargetComboBox();

            webBrowser.ScriptErrorsSuppressed = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);

            // The soft keyboard button is enabled only when a fixed system executable path exists;
            // its cursor handlers are attached only in that case.
            btn_softkeyboard.Enabled = File.Exists(@"C:\Windows\System32\osk.exe");

            SetupBrowser();
            SetupFontComboBox();
            SetupFontSizeComboBox();
            //刷新Controller
            LoadController();

            StartPosition = FormStartPosition.CenterScreen; 

            // The form is sized to the primary screen's working area.
            this.Size = new System.Drawing.Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
            // Keeps the browser's AutoScrollOffset equal to its location whenever it moves.
            webBrowser.LocationChanged += (e,i)=>{ webBrowser.AutoScrollOffset=webBrowser.Location;};

            ttp_Tip.SetToolTip(btn_Add, Elderel.ResourceLib.Resource.tipsAddNewScene);
            ttp_Tip.SetToolTip(btn_Del, Elderel.ResourceLib.Resource.tipsDelCurScene);
            ttp_Tip.SetToolTip(btn_Forward, Elderel.ResourceLib.Resource.tipsMoveForwards);
            ttp_Tip.SetToolTip(btn_Backward, Elderel.ResourceLib.Resource.tipsMoveBackwards);
            btn_Add.MouseEnter += new EventHandler(MouseHand);
            btn_Add.MouseLeave += new EventHandler(MouseDefault);

            btn_Del.MouseEnter += new EventHandler(MouseHand);
            btn_Del.MouseLeave += new EventHandler(MouseDefault);

            btn_Forward.MouseEnter += new EventHandler(MouseHand);
            btn_Forward.MouseLeave += new EventHandler(MouseDefault);

            btn_Backward.MouseEnter += new EventHandler(MouseHand);
            btn_Backward.MouseLeave += new EventHandler(MouseDefault);

            btnSave.MouseEnter += new EventHandler(MouseHand);
            btnSave.MouseLeave += new EventHandler(MouseDefault);

            btnPublish.MouseEnter += new EventHandler(MouseHand);
            btnPublish.MouseLeave += new EventHandler(MouseDefault);

            btnPreview.MouseEnter += new EventHandler(MouseHand);
            btnPreview.MouseLeave += new EventHandler(MouseDefault);

            if (btn_softkeyboard.Enabled)
            {
                btn_softkeyboard.MouseEnter += new EventHandler(MouseHand);
                btn_softkeyboard.MouseLeave += new EventHandler(MouseDefault);
            }

            // Application.Idle is a static event, so this subscription holds a reference to the
            // form until it is removed.
            Application.Idle += new EventHandler(Application_Idle);

            _Project.Nature = ProgrammeNature.ProjectItem;

            fKeyboardHook = new KeyboardHook();
        }

        /// <summary>
        /// 编辑器构造函数 
        /// </summary>
        public EditorForm(IWindowsStateInteractive interactive)
            : this()
        {
            // Disposes the mouse hook installed by InitialPayerControls when the form closes.
            FormClosed += (s, e) =>
            {
                if (this.ActionHook != null)
                {
                    this.ActionHook.Dispose();
                }
            };
            // Lets the window-state interactive object attach its handlers to this form.
            interactive.InitEvent(this, null);
            this.SizeChanged += (object s, EventArgs e) =>
            {
            };
        }

        /// <summary>
        /// 编辑器构造函数 
        /// </summary>
        /// <param name="projectId">项目Id</param>
        /// <param name="itemId">场景Id</param>
        public EditorForm(IWindowsStateInteractive interactive, string projectId, string itemId)
            : this(interactive)
        {
            InitProjectData(projectId);
            // An unknown scene ID yields a new, empty Scene.
            _CurrentScene = GetProjectSceneBySceneID(itemId) ?? new Scene();
            //设置分辩率
            Size size = GetContentResolution(_Project.ProgrammeID);
            // Size.Empty means no stored resolution. In that case the project keeps its default,
            // and the shared EditorUtil instance is not updated.
            if (size != Size.Empty)
            {
                _Project.ProgrammeResolution = size;
                // The shared EditorUtil instance gets the project ID, the editor dimensions and a
                // reference to this form.
                EditorUtil.Instance.ProjectId = _Project.ProgrammeID;
                EditorUtil.Instance.EditorWidth = size.Width;
                EditorUtil.Instance.EditorHeight = size.Height;
                EditorUtil.Instance.EditorForm = this;
            }
        }

        /// <summary>
        /// 编辑器构造函数
        /// </summary>
        /// <param name="projectId">项目Id</param>
        /// <param name="itemId">场景Id</param>
        /// <param name="resolution">透视大小</param>
        public EditorForm(IWindowsStateInteractive interactive, string projectId, string itemId, Size resolution)
            : this(interactive, projectId, itemId)
        {
            // Overrides the resolution loaded by the chained constructor; EditorUtil keeps the
            // dimensions that constructor set.
            _Project.ProgrammeResolution = resolution;
        }

        /// <summary>
        /// 编辑器构造函数
        /// </summary>
        /// <param name="projectId">项目Id</param>
        /// <param name="itemId">场景Id</param>
        /// <param name="resolution">透视大小</param>
        /// <param name="bgImage">背景（仅适用于ONLY_SCENE）</param>
        public EditorForm(IWindowsStateInteractive interactive, string projectId, string itemId, Size resolution, string bgImage)
            : this(interactive, projectId, itemId, resolution)
        {
            // Makes the scene use the given image as its template.
            _CurrentScene.TemplateType = TemplateType.IMAGE;
            _CurrentScene.TemplateURL = bgImage;
        }
    }
}
