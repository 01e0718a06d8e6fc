/*
 * Sets up the editor's controller infrastructure and its floating layer window. A hidden target
 * combo box and the current target decide which toolbar items bound to a BaseController are
 * enabled, by testing each controller's target mask against the current target. InitialController
 * builds a docked browser panel, a controller builder and a ControllerEvents hub that forwards
 * add, remove, item-changed and concourse-changed notifications to the ViewControllers listener.
 * InitialControllerBuilder then starts a fresh concourse on the editor browser and wires it to
 * that hub, so it must run after InitialController. InitialPayerControls moves the controller
 * panel into a separate tool window that follows the editor when it moves, and a close by the user
 * only hides that window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using mshtml;
using Elderel.Controller;
namespace Elderel.Controls.Editor
{
    public partial class EditorForm : Form
    {
        #region field
        /// <summary>
        /// Editable document used by the formatting and font methods. While it is null,
        /// IsFontAvaliable returns false and SetupFontComboBox leaves the font list empty.
        /// </summary>
        private IHTMLDocument2 doc = null;
        private volatile bool updatingFontName = false;
        private volatile bool updatingFontSize = false;
        private bool setup = false;

        private volatile object _LockNavigated = new object();
        private Boolean _Navigated = false;
        private volatile object _MarkDoc = null;

        /// <summary>
        /// 无效资源文件集合
        /// </summary>
        private List<InvalidFile> _InvalidFiles = new List<InvalidFile>();
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Current editing target; it starts as MaterialProject and is compared with each
        /// controller's target mask to decide whether that controller's tool is enabled. The
        /// CurrentTarget setter only stores the value, so tools change state only when
        /// TargetChanged runs.
        /// </summary>
        private CirculatesTarget.ETarget _CurrentTarget = CirculatesTarget.ETarget.MaterialProject;
        /// <summary>
        /// Set while InitTargetComboBox runs so that targetComboBox_SelectedIndexChanged ignores
        /// selection changes made during setup.
        /// </summary>
        private volatile bool _InitTargetComboBoxing = false;
        /// <summary>
        /// Replaced each time InitialController runs. InitialControllerBuilder uses it, so
        /// InitialController has to run first, or the concourse set-up fails inside its catch.
        /// </summary>
        private IControllerConcourseBuilder _ControllerBuilder = null;
        /// <summary>
        /// Hub between the concourse and _ViewControllers: the concourse reports to it, and it
        /// forwards each report to the view listener.
        /// </summary>
        private ControllerEvents _ControllerEvents = null;
        /// <summary>
        /// Mouse hook installed by InitialPayerControls. An existing hook is disposed before a new
        /// one is created, and the interactive constructor disposes it when the form closes.
        /// </summary>
        private Elderel.Controls.Editor.Hook.HookHandler ActionHook = null;
        private System.Text.StringBuilder _SBContent = null;
        /// <summary>
        /// Single project model behind ProjectID, ProjectName, Resolution and the current scene;
        /// being readonly, those properties always refer to this same instance.
        /// </summary>
        private readonly Programme _Project = new Programme();
        private bool _MustSave = false;
        private List<BaseController> _controllers = null;
        private List<ToolStripItem> _meunCollection = null;
        /// <summary>
        /// Toolbar items whose Tag may carry a BaseController; TargetChanged walks this list to
        /// enable or disable them.
        /// </summary>
        private List<ToolStripItem> _toolCollection = null;
        /// <summary>
        /// Its Elapsed handler is attached in the constructor; System.Timers.Timer raises Elapsed
        /// on a thread-pool thread, not on the UI thread.
        /// </summary>
        private System.Timers.Timer timer = new System.Timers.Timer();
        private bool isAddEvent = false;
        public CirculatesTarget.ETarget CurrentTarget
        {
            get { return _CurrentTarget; }
            set { _CurrentTarget = value; }
        }
        /// <summary>
        /// Returns the first entry of DIC_TARGETS, which is used as the combo selection when the
        /// current target is Unknow.
        /// </summary>
        private KeyValuePair<CirculatesTarget.ETarget, string> GetDefualtSelected()
        {
            return DIC_TARGETS[0];
        }
        /// <summary>
        /// Linear search of DIC_TARGETS for the entry whose key equals _CurrentTarget; when none
        /// matches, it returns an Unknow key with an empty label.
        /// </summary>
        private KeyValuePair<CirculatesTarget.ETarget, string> GetCurrentSelected()
        {
            foreach (KeyValuePair<CirculatesTarget.ETarget, string> kvp in DIC_TARGETS)
            {
                if (kvp.Key == _CurrentTarget)
                {
                    return kvp;
                }
            }
            return new KeyValuePair<CirculatesTarget.ETarget, string>(CirculatesTarget.ETarget.Unknow, string.Empty);
        }
        /// <summary>
        /// Hides the target combo box and its separator. The flag set around the change keeps the
        /// SelectedIndexChanged handler from reacting.
        /// </summary>
        private void InitTargetComboBox()
        {
            _InitTargetComboBoxing = true;
            targetComboBox.Visible = false; 
            toolStripSeparator8.Visible = false;
            _InitTargetComboBoxing = false;
        }

        #region Controllers下拉框初始化-CirculatesTarget.ETarget

        /// <summary>
        /// Applies the current target to the tools. When the target is Unknow, it selects the
        /// default combo entry but applies ProgrammeItems rather than that entry's key. Setting
        /// SelectedItem may raise SelectedIndexChanged, which calls back into this method with the
        /// newly selected target.
        /// </summary>
        private void InitBaseControllerControls()
        {
            if (_CurrentTarget == CirculatesTarget.ETarget.Unknow)
            {
                targetComboBox.SelectedItem = GetDefualtSelected();
                this.TargetChanged(CirculatesTarget.ETarget.ProgrammeItems);
            }
            else
            {
                this.TargetChanged(_CurrentTarget);
            }
        }

        /// <summary>
        /// Enables a tool only when every bit of the target is in its controller's mask. For a mask
        /// of A|B, target A gives (A|B)&amp;A = A, so the tool is enabled; target A|C gives A, not
        /// A|C, so it is disabled. Each controller is told the new target before the test. Items
        /// whose Tag is not a BaseController keep their state, and an exception for one item
        /// disables only that item.
        /// </summary>
        private void TargetChanged(CirculatesTarget.ETarget target)
        {
            // The tool-collection lock is held for the whole pass, so the list is not walked while
            // another holder of the lock changes it.
            lock (_LockToolCollection)
            {
                if (_toolCollection != null && _toolCollection.Count > 0)
                {
                    try
                    {
                        foreach (ToolStripItem tool in _toolCollection)
                        {
                            try
                            {
                                if (tool.Tag is BaseController)
                                {
                                    BaseController bc = tool.Tag as BaseController;
                                    bc.SetCurrentTarget(target);
                                    if ((bc != null) && ((bc.GetAegisTargets() & target) == target))
                                    {                                        
                                        tool.Enabled = true;
                                    }
                                    else
                                    {
                                        tool.Enabled = false;
                                    }
                                }
                            }
                            catch
                            {
                                tool.Enabled = false;
                            }
                        }
                    }
                    catch
                    { }
                }
            }
        }

        /// <summary>
        /// Reads the combo's selected item as a target/label pair. A null selection, or an item of
        /// any other type, yields Unknow.
        /// </summary>
        private CirculatesTarget.ETarget GetSelectedTarget()
        {
            KeyValuePair<CirculatesTarget.ETarget, string>? kvp = targetComboBox.SelectedItem as KeyValuePair<CirculatesTarget.ETarget, string>?;
            if (kvp.HasValue)
            {
                KeyValuePair<CirculatesTarget.ETarget, string> _kvp;
                try
                {
                    _kvp = kvp.Value;
                }
                catch
                {
                    _kvp = new KeyValuePair<CirculatesTarget.ETarget, string>(CirculatesTarget.ETarget.Unknow, string.Empty);
                }
                return _kvp.Key;
            }
            else
            {
                return CirculatesTarget.ETarget.Unknow;
            }
        }

        #endregion 下拉框初始化-CirculatesTarget.ETarget

        #region combo events

        /// <summary>
        /// 目标改变事件
        /// </summary>
        /// <param name="sender">触发者</param>
        /// <param name="e">参数</param>
        private void targetComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skipped while the combo is being initialised. Otherwise the selected key becomes the
            // current target and the tools are refreshed; an Unknow selection falls back to the
            // default entry.
            if (!_InitTargetComboBoxing)
            {
                _CurrentTarget = GetSelectedTarget();
                this.InitBaseControllerControls();
            }
        }

        #endregion combo events
        #endregion filed

        #region method

        /// <summary>
        /// Rebuilds the controller set for the editor browser. Each stage has its own try, so a
        /// failure while clearing the view list does not stop the new concourse from being created,
        /// and a failure there does not stop the layer window from being shown.
        /// </summary>
        private void InitialControllerBuilder()
        {
            try
            {
                if (_ViewControllers != null)
                { 
                    _ViewControllers.Clear(); 
                }
            }
            catch
            { }

            try
            {
                _ControllerBuilder.NewConcourse(); 
                // The hub is registered for all four notification kinds before InitialConcourse
                // runs, so any notifications raised during that initialisation reach it.
                _ControllerBuilder.Concourse().AddItemAddEvent(_ControllerEvents as IAddConcourse);
                _ControllerBuilder.Concourse().AddItemRemoveEvent(_ControllerEvents as IRemoveConcourse);
                _ControllerBuilder.Concourse().AddItemChangedEvent(_ControllerEvents as IConcourseItemChanged);
                _ControllerBuilder.Concourse().AddConcourseChangedEvent(_ControllerEvents as IConcourseChanged);
                _ControllerBuilder.Concourse().InitialConcourse(this.webBrowser, _ControllerBuilder.SelectOperate());
            }
            catch
            { }

            try
            {
                // Shows the layer window at panel1's screen position when the window is hidden and
                // the layer button's Tag is not true (null or false).
                if (PayerForm != null && !PayerForm.Visible)
                {
                    PayerForm.Location = this.PointToScreen(this.panel1.Location);
                    if ((this.btn_layer != null)
                        && !((this.btn_layer.Tag as Boolean?) == true))
                    {
                        PayerForm.Show(this);                    
                    }                
                }
            }
            catch
            { }
        }

        #region Controllers manager
        /// <summary>
        /// 初始化CONTROLLER配置
        /// </summary>
        private void InitialController()
        {
            #region Controllers manager host
            // Each call creates a new title, host panel, inner panel and browser, together with a
            // new builder, hub and view list further down.
            ControllersManagerHostTitle = new Label();
            ControllersManagerHost = new Panel();
            ControllersManagerInnerHost = new Panel();

            ControllersManager = new WebBrowser();

            //ControllerManager 显示部分
            ControllersManagerHost.SuspendLayout();
            this.ControllersManagerInnerHost.SuspendLayout();

            //
            // ControllersManagerHostTitle
            //
            ControllersManagerHostTitle.Name = "ControllersManagerHostTitle";
            ControllersManagerHostTitle.Dock = DockStyle.Top;
            ControllersManagerHostTitle.Location = new System.Drawing.Point(0, 0);
            ControllersManagerHostTitle.Size = new System.Drawing.Size(150, 22);
            ControllersManagerHostTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ControllersManagerHostTitle.Text = Elderel.ResourceLib.Resource.wdControllerLayer;
            ControllersManagerHostTitle.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);

            //
            // ControllersManagerHost
            //
            ControllersManagerHost.Name = "ControllersManagerHost";
            ControllersManagerHost.Location = new System.Drawing.Point(0, 0);
            ControllersManagerHost.Size = new System.Drawing.Size(180, 600);
            ControllersManagerHost.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            ControllersManagerHost.BackColor = System.Drawing.SystemColors.ControlDark;
            //滚动条自动
            ControllersManagerHost.AutoScroll = true;
            ControllersManagerHost.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            ControllersManagerHost.TabIndex = 19;

            ControllersManagerHost.Controls.Add(this.ControllersManagerHostTitle);
            ControllersManagerHost.Controls.Add(this.ControllersManagerInnerHost);

            // 
            // ControllersManagerInnerHost
            // 
            ControllersManagerInnerHost.Name = "ControllersManagerInnerHost";
            // The inner host sits just below the 22-pixel title, at y = 22, inside the
            // 600-pixel-high host.
            ControllersManagerInnerHost.Location = new System.Drawing.Point(0, 22);
            ControllersManagerInnerHost.Size = new System.Drawing.Size(180, 515);
            ControllersManagerInnerHost.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            ControllersManagerInnerHost.BackColor = System.Drawing.SystemColors.ControlDark;
            ControllersManagerInnerHost.AutoScroll = false;
            ControllersManagerInnerHost.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            ControllersManagerInnerHost.TabIndex = 19;

            ControllersManagerInnerHost.Controls.Add(this.ControllersManager);
            // 
            // ControllersManager
            // 
            ControllersManager.Name = "ControllersManager";
            ControllersManager.Location = new System.Drawing.Point(0, 0);
            ControllersManager.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            ControllersManager.Dock = DockStyle.Fill;
            ControllersManager.TabIndex = 1;
            ControllersManager.MinimumSize = new System.Drawing.Size(20, 20);
            // Scroll bars, browser shortcuts, the context menu, drag-drop and navigation are all
            // turned off, so the user cannot move this panel to another page or drop files onto
            // it.
            ControllersManager.ScrollBarsEnabled = false;
            ControllersManager.ScriptErrorsSuppressed = true;
            ControllersManager.WebBrowserShortcutsEnabled = false;
            ControllersManager.IsWebBrowserContextMenuEnabled = false;
            ControllersManager.AllowWebBrowserDrop = false;
            ControllersManager.AllowNavigation = false;

            ControllersManagerInnerHost.ResumeLayout(false);
            ControllersManagerInnerHost.PerformLayout();


            ControllersManagerHost.ResumeLayout(false);
            ControllersManagerHost.PerformLayout();

            #endregion Controllers manager host

            // ViewControllers receives the panel browser and the new builder, and is then
            // registered with the hub as the listener for each of the four notification kinds.
            _ControllerBuilder = new Elderel.Controller.Concourse.Editor.EditorControllerConcourseBuilder();
            _ControllerEvents = new ControllerEvents();
            _ViewControllers = new ViewControllers(ControllersManager, _ControllerBuilder);
            _ControllerEvents.AddItemAddEvent(_ViewControllers as IAddConcourse);
            _ControllerEvents.AddItemRemoveEvent(_ViewControllers as IRemoveConcourse);
            _ControllerEvents.AddItemChangedEvent(_ViewControllers as IConcourseItemChanged);
            _ControllerEvents.AddConcourseChangedEvent(_ViewControllers as IConcourseChanged);
        }

        #endregion Controllers manager

        //Pattern2 WINDOW PAYER
        private void InitialPayerControls()
        {
            // Turns the controller panel into a separate tool window. The title label is hidden
            // and the host is shifted up by the title's height, so the inner host's content starts
            // at the top; the window caption takes over the title text.
            ControllersManagerHost.SuspendLayout();
            this.ControllersManagerHostTitle.Hide();
            ControllersManagerHost.Top -= this.ControllersManagerHostTitle.Height;

            // The tool window is 200 x 550, kept out of the taskbar and placed manually. The host
            // is re-parented into it and stretched to 550 pixels.
            PayerForm = new Form();
            PayerForm.SuspendLayout();
            // 
            // PayerForm
            // 
            PayerForm.Name = "PayerForm";
            PayerForm.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            PayerForm.Text = this.ControllersManagerHostTitle.Text;
            PayerForm.MaximizeBox = false;
            PayerForm.ShowIcon = false;
            PayerForm.ShowInTaskbar = false;
            PayerForm.Size = new System.Drawing.Size(200, 550);
            PayerForm.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            PayerForm.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            PayerForm.ResumeLayout(false);
            // A close by the user is turned into a hide by PayerForm_FormClosing. Load initialises
            // the controller browser document.
            PayerForm.FormClosing += new FormClosingEventHandler(PayerForm_FormClosing);
            PayerForm.Load += new System.EventHandler(PayerForm_Load);
            PayerForm.Controls.Add(ControllersManagerHost);
            ControllersManagerHost.Height = 550;
            ControllersManagerHost.ResumeLayout(false);
            ControllersManagerHost.PerformLayout();

            // Keeps the tool window moving together with the editor.
            this.Move += new System.EventHandler(EditorForm_Move);

            // The previous hook is disposed, both forms are registered with the shared hook
            // process, and a new hook is installed.
            if (ActionHook != null)
            {
                ActionHook.Dispose();
            }

            ActivateMouseHookProcess.Instance.AddForm(this);
            ActivateMouseHookProcess.Instance.AddForm(PayerForm);

            ActionHook = ActivateMouseHookProcess.Instance.HookHandler();
            ActionHook.Install();
        }

        /// <summary>
        /// Moves the layer window by the editor's displacement since the last move. If the editor
        /// goes from (100, 100) to (130, 90), a layer window at (500, 200) ends at (530, 190). The
        /// stored location is updated even when the layer window is gone, so the next delta is
        /// measured from here.
        /// </summary>
        private void EditorForm_Move(object sender, EventArgs e)
        {
            if (PayerForm != null && !PayerForm.IsDisposed)
            {
                PayerForm.Location = new System.Drawing.Point(PayerForm.Location.X + (this.Location.X - _MainFormLocation.X),
                    PayerForm.Location.Y + (this.Location.Y - _MainFormLocation.Y));
            }
            _MainFormLocation = this.Location;
        }

        /// <summary>
        /// Runs when the layer window is first shown; errors while initialising the controller
        /// browser document are ignored.
        /// </summary>
        private void PayerForm_Load(object sender, EventArgs e)
        {
            try
            {
                if (_ViewControllers != null)
                {
                    _ViewControllers.InitialBrowserDocument();
                }
            }
            catch
            { }
        }

        private void PayerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close by the user is cancelled and the window only hidden, so the same PayerForm
            // and its controls can be shown again.
            if (e.CloseReason != CloseReason.UserClosing)
            {
                // Closes for any other reason, such as the owning editor closing or a shutdown, go
                // ahead normally.
                return;
            }
            e.Cancel = true;
            this.LayerHide();
        }
        #endregion method

    }
}
