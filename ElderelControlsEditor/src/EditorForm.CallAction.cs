using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Elderel.Core.Command;
using Elderel.Controller;
using Elderel.ResourceLib;
using Elderel.Controls.Popup;
using Elderel.Controls;

namespace Elderel.Controls.Editor
{
    public partial class EditorForm
    {
        #region 点击上移一层时执行

        /// <summary>
        /// Finds the concourse item whose view id matches the selected element. When a builder and
        /// an item both exist, the DOM z-index moves forward and the change is broadcast only if
        /// item.Upper() returns true. With no builder or no matching item, forwardzIndex runs alone
        /// and nothing is notified. Exceptions inside the try are discarded, so a failure shows no
        /// message.
        /// </summary>
        private void auto_forwardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Called outside the try, so an exception thrown while reading the selection id
            // reaches the caller rather than being discarded.
            string sid = GetSelectionId();
            try
            {
                if(_ControllerBuilder != null)
                {
                    IControllerConcourseItem item = _ControllerBuilder.Concourse()
                                                   .GetItem(_ControllerBuilder.ViewIDPredicate(sid));
                    if(item != null)
                    {
                        // A false result from Upper() skips both the DOM change and the
                        // notification, which keeps the element and the concourse item in step.
                        if(item.Upper())
                        {
                            forwardzIndex();
                            _ControllerBuilder.Concourse()
                                              .NotifiedItemChanged(item, new ControllerItemZIndexChanged());
                        }
                    }
                    else
                    {
                        forwardzIndex();
                    }
                }
                else
                {
                    forwardzIndex();
                }
            }
            catch { }
        }

        #endregion

        #region 点击下移一层时执行

        /// <summary>
        /// Mirrors the forward handler, using Lower() and backwardzIndex. When there is no builder
        /// or no item, backwardzIndex runs without any notification.
        /// </summary>
        private void auto_backwardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string sid = GetSelectionId();
            try
            {
                if(_ControllerBuilder != null)
                {
                    IControllerConcourseItem item = _ControllerBuilder.Concourse().GetItem(_ControllerBuilder.ViewIDPredicate(sid));
                    if(item != null)
                    {
                        if(item.Lower())
                        {
                            backwardzIndex();
                            _ControllerBuilder.Concourse().NotifiedItemChanged(item, new ControllerItemZIndexChanged());
                        }
                    }
                    else
                    {
                        backwardzIndex(); 
                    }
                }
                else
                {
                    backwardzIndex(); 
                }
            }
            catch { }
        }

        #endregion

        #region 点击置顶时执行

        /// <summary>
        /// Unlike the forward and backward handlers, this has no fallback: with no builder, no item
        /// or no DOM element, nothing changes. Top() returns the target index. That index is
        /// written to the element's inline style, and NotifiedItemChanged is raised, only when it
        /// differs from the current numeric z-index.
        /// </summary>
        private void auto_topToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string sid = GetSelectionId();
            try
            {
                if(_ControllerBuilder != null)
                {
                    IControllerConcourseItem item = _ControllerBuilder.Concourse().GetItem(_ControllerBuilder.ViewIDPredicate(sid));
                    if(item != null) 
                    {
                        int idx = item.Top();
                        HtmlElement el = Document.GetElementById(sid);
                        if(el != null)
                        {
                            mshtml.IHTMLElement iel = el.DomElement as mshtml.IHTMLElement;
                            if(iel != null && iel.style != null)
                            {
                                bool change = true;
                                // A missing or non-numeric inline z-index leaves change true, so
                                // idx is written. For example, a style value of "5" with Top()
                                // returning 5 causes no write and no notification, while Top()
                                // returning 7 writes 7 and notifies.
                                if(iel.style.zIndex != null)
                                {
                                    int zindex = 0;
                                    if(int.TryParse(iel.style.zIndex.ToString().Trim(), out zindex))
                                    {
                                        if(zindex == idx)
                                        {
                                            change = false;
                                        }
                                    }
                                }

                                if(change)
                                {
                                    iel.style.zIndex = idx;
                                    _ControllerBuilder.Concourse().NotifiedItemChanged(item, new ControllerItemZIndexChanged());
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        #endregion

        #region 点击置底时执行

        /// <summary>
        /// Same flow as the bring-to-top handler, except the target index comes from item.Bottom().
        /// The style is rewritten and the change notified only when the parsed inline z-index
        /// differs from that index.
        /// </summary>
        private void auto_bottomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string sid = GetSelectionId();
            try
            {
                if(_ControllerBuilder != null)
                {
                    IControllerConcourseItem item = _ControllerBuilder.Concourse().GetItem(_ControllerBuilder.ViewIDPredicate(sid));
                    if(item != null) 
                    {
                        int idx = item.Bottom();
                        HtmlElement el = Document.GetElementById(sid);
                        if(el != null)
                        {
                            mshtml.IHTMLElement iel = el.DomElement as mshtml.IHTMLElement;
                            if(iel != null && iel.style != null)
                            {
                                bool change = true;
                                if(iel.style.zIndex != null)
                                {
                                    int zindex = 0;
                                    if(int.TryParse(iel.style.zIndex.ToString().Trim(), out zindex))
                                    {
                                        if(zindex == idx)
                                        {
                                            change = false;
                                        }
                                    }
                                }

                                if(change)
                                {
                                    iel.style.zIndex = idx;
                                    _ControllerBuilder.Concourse().NotifiedItemChanged(item, new ControllerItemZIndexChanged());
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        #endregion

        #region 视频窗口自动缩放

        /// <summary>
        /// Sets only the browser's X position; Y is kept. The margin x is PayerForm's width unless
        /// btn_layer.Tag holds true. If the browser plus a margin on each side fits in panel1, it
        /// is centred, otherwise it is placed at the margin. For example, a panel of 1000, a
        /// browser of 600 and a margin of 150 give 600 + 300 &lt; 1000, so X = (1000 - 600) / 2 =
        /// 200. A browser of 800 gives 1100, so X = 150.
        /// </summary>
        public void moveXY(bool isLoad)
        {
            int y = webBrowser.Location.Y;
            int x = 0;
            // The as-cast gives null when Tag is not a bool, and null is treated like false, so
            // the margin applies.
            bool? screenStretchEnable = this.btn_layer.Tag as bool?;
            
            if( !(screenStretchEnable.HasValue && screenStretchEnable.Value) )
            {
                x = this.PayerForm.Width;
            }
            if(isLoad)
            {
                if(webBrowser.Width + x * 2 < panel1.Width)
                {
                    int x1 = (panel1.Width - webBrowser.Width) / 2;
                    webBrowser.Location = new Point(x1, y);
                }
                else
                {
                    webBrowser.Location = new Point(x, y);
                }
            }
            else
            {
                // On calls other than load, the browser is moved only when its X is at least 10. A
                // browser sitting nearer the left edge keeps its position.
                if(webBrowser.Location.X >= 10)
                {
                    if(webBrowser.Width + x * 2 < panel1.Width)
                    {
                        int x1 = (panel1.Width - webBrowser.Width) / 2;
                        webBrowser.Location = new Point(x1, y);
                    }
                    else
                    {
                        webBrowser.Location = new Point(x, y);
                    }
                }
            }
        }

        #endregion

        #region 保存节目场景缩略图

        /// <summary>
        /// Reads the scene's IT_PLAYORDER into ScenceIdx and treats the scene as first when that
        /// value is "1" or when no row exists; in the no-row case ScenceIdx keeps the caller's
        /// value. Only a first scene writes FirstView.bmp, into the project's folder under
        /// Project\ContentFirstView. If anything in the try throws, Resource._default is saved to
        /// the same path instead. An exception from that fallback save reaches the caller.
        /// </summary>
        private void SaveFirstSceneImage(string projectID, string sceneID, MemoryStream imageMemoryStream, ref string ScenceIdx)
        {
            //检查是否为第一场景 
            bool isFirst = false;
            ProjectInfo pro = new ProjectInfo();
            // The row lookup runs outside the try, so errors raised by GetProjectItemById are not
            // handled here.
            DataRow dr = pro.GetProjectItemById(sceneID);

            if(dr != null)
            {
                ScenceIdx = dr["IT_PLAYORDER"].ToString();
                if(ScenceIdx == "1")
                {
                    isFirst = true;
                }
                else
                    isFirst = false;
            }
            else
            {
                isFirst = true;
            }
            Image projectImg = null;
            
            string dirPath = Application.StartupPath + @"\Project\ContentFirstView\" + projectID;//图片路径
            
            try
            {
                if(isFirst)
                {
                    projectImg = Image.FromStream(imageMemoryStream);//内存中捕获图片
                    // The per-project folder is created on first use, so saving works for a
                    // project that has no thumbnail yet.
                    if(!Directory.Exists(dirPath))
                    {
                        Directory.CreateDirectory(dirPath);
                    }
                    // Backslashes are swapped for the platform separator, so the same path string
                    // works where the separator is '/'.
                    projectImg.Save((dirPath + @"\FirstView.bmp").Replace('\\', Path.DirectorySeparatorChar));
                    projectImg.Dispose();
                }
            }
            catch
            {
                projectImg = Resource._default;
                projectImg.Save((dirPath + @"\FirstView.bmp").Replace('\\', Path.DirectorySeparatorChar));
                projectImg.Dispose();

            }
        }

        #endregion

        public void SelectResolutionEnable(bool able)
        {
            this.cbxResolution.Enabled = able;
        }
        /// <summary>
        /// Starts a fresh project under a newly generated GUID id.
        /// </summary>
        private void InitProjectData()
        {
            InitProjectData(Guid.NewGuid().ToString());
        }
        /// <summary>
        /// An empty id returns without touching _Project. ProgrammeID is assigned before the query,
        /// so if the project table has no rows the id is set while the name, resolution and scenes
        /// stay as they were. The code reads Tables[0], so the dataset must contain at least one
        /// table.
        /// </summary>
        private void InitProjectData(string projectID)
        {
            if(string.IsNullOrEmpty(projectID))
            {
                return;
            }

            _Project.ProgrammeID = projectID;
            DataTable projectTable = new DataTable();
            DataTable projectItemTable = new DataTable();
            ProjectInfo projectInfo = new ProjectInfo(projectID);
            projectTable = projectInfo.GetProjectInfo().Tables[0];
            if(projectTable.Rows.Count > 0)
            {
                _Project.ProgrammeName = projectTable.Rows[0]["PJ_NAME"].ToString();
                _Project.ProgrammeResolution = Tools.Instance().ConvertResolution(projectTable.Rows[0]["PJ_SCREEN_RATE"].ToString());
                UpdateScenes();
            }
        }

        /// <summary>
        /// Rebuilds _Project.Scenes from every item row of the current programme and marks each
        /// rebuilt scene as Update. IT_PLAYORDER, IT_STAYTIME and IT_ISSETBM go through
        /// Convert.ToInt32, so a non-numeric value in a row that is parsed throws out of this
        /// method.
        /// </summary>
        private void UpdateScenes()
        {
            _Project.Scenes.Clear();
            DataTable projectItemTable = new ProjectInfo(_Project.ProgrammeID).GetProjectItemInfo().Tables[0];
            Scene scene = null;
            bool backgroundMusic = false;
            bool isCurrentScene = false;
            foreach(DataRow dr in projectItemTable.Rows)
            {
                scene = new Scene();
                scene.SceneID = dr["IT_ID"].ToString();
                scene.SceneName = dr["IT_Name"].ToString();
                scene.URL = CommonToolsLibrary.RemovePath(dr["IT_URL"].ToString(), Application.StartupPath);
                scene.Number = Convert.ToInt32(dr["IT_PLAYORDER"]);
                scene.Timing = Convert.ToInt32(dr["IT_STAYTIME"].ToString().Trim());
                // The short-circuit stops parsing IT_ISSETBM once one row has the value 1. A later
                // row with a bad value therefore does not throw. InsertBackgroundMusic is only
                // ever raised to true here, never cleared.
                if(!backgroundMusic && Convert.ToInt32(dr["IT_ISSETBM"].ToString().Trim()) == 1)
                {
                    backgroundMusic = true;
                }
                scene.OperatePattern = OperateState.Update;
                // The row matching the current scene replaces _CurrentScene with the object built
                // from the row. Values held only on the old object are not copied across.
                if(scene.SceneID == _CurrentScene.SceneID)
                {
                    isCurrentScene = true;
                    _CurrentScene = scene;
                }
                _Project.Scenes.Add(scene);
            }
            // A current scene that has an id but no row yet, such as one created in
            // EditorForm_Load with Insert, is appended after the stored scenes so it still gets a
            // toolbar button.
            if(!isCurrentScene && !string.IsNullOrEmpty(_CurrentScene.SceneID))
            {
                _Project.Scenes.Add(_CurrentScene);
            }
            if(backgroundMusic)
            {
                _Project.InsertBackgroundMusic = true;
            }
        }

        /// <summary>
        /// Linear search that returns the first scene with an equal id, or null when none matches.
        /// </summary>
        private Scene GetProjectSceneBySceneID(string sceneID)
        {
            foreach(Scene s in _Project.Scenes)
            {
                if(s.SceneID == sceneID)
                {
                    return s;
                }
            }
            return null;
        }

        /// <summary>
        /// BindSceneButton must run first, because it reloads the scenes and sets ProgrammeTimiing,
        /// which BindHeadInfoToForm then shows as the total play time.
        /// </summary>
        private void UpdateEditorInfo(bool browser)
        {
            BindSceneButton();
            BindHeadInfoToForm();
            if(browser)
            {
                BindBrowser();
            }
        }

        /// <summary>
        /// Reloads the scenes, then reuses existing toolbar buttons by position, creates new ones
        /// only when there are more scenes than buttons, and removes the extras. For example, 3
        /// scenes and 5 buttons rebind buttons 0 to 2 and remove 3 and 4. Event handlers are
        /// attached only to newly created buttons, so reuse never subscribes twice.
        /// </summary>
        private void BindSceneButton()
        {
            UpdateScenes();
            int timing = 0;
            int btnIndex = 0;
            ToolStripButton btn;
            foreach(Scene scene in _Project.Scenes)
            {
                // Scenes still in Insert state are left out of the total play time, so an unsaved
                // new scene does not add its default duration.
                if(scene.OperatePattern != OperateState.Insert)
                {
                    timing = timing + scene.Timing;
                }
                btn = null;
                if(btnIndex >= toolStrip_Scenes.Items.Count)
                {
                    btn = new ToolStripButton();
                    btn.AutoSize = false;
                    btn.Width = 74;
                    btn.Height = 30;
                    btn.TextImageRelation = TextImageRelation.Overlay;
                    btn.Margin= new Padding(0, 0, 0, 0);
                    btn.Click += toolButton_Scene_Click;
                    btn.MouseEnter += MouseHand;
                    btn.MouseLeave += MouseDefault;
                    toolStrip_Scenes.Items.Add(btn);
                }
                else
                {
                    // Every existing item in toolStrip_Scenes must be a ToolStripButton; any other
                    // item gives null here and the property writes below would throw.
                    btn = toolStrip_Scenes.Items[btnIndex] as ToolStripButton;
                }
                // The current scene gets the highlighted image with white text, and every other
                // scene gets the plain image with black text.
                if(scene.SceneID == _CurrentScene.SceneID)
                {
                    btn.Image =Resource.editor_current_screen2;
                    btn.ForeColor = Color.White;
                }
                else
                {
                    btn.Image = Resource.editor_screens2;
                    btn.ForeColor = Color.Black;
                }
                btn.ImageTransparentColor = Color.Transparent;
                btn.ImageScaling = ToolStripItemImageScaling.None;
                btn.ImageAlign = ContentAlignment.MiddleLeft;
                btn.ToolTipText = scene.SceneName;

                // A null scene name is treated as empty. The trimmed name is shortened by
                // SCharSubstring with a length argument of 8 and prefixed with two spaces, while
                // the full name stays available in the tooltip.
                btn.Text = "  " + Tools.Instance().SCharSubstring((scene.SceneName ?? String.Empty).Trim(), 8);
                btn.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 8F);
                btn.Name = scene.SceneID;
                btn.Tag = scene.SceneID;
                btnIndex++;
            }
            _Project.ProgrammeTimiing = timing;
            // Each removal shrinks Items, so removing at the same index repeatedly clears
            // everything past the last bound button.
            while(btnIndex < toolStrip_Scenes.Items.Count)
            {
                btn = toolStrip_Scenes.Items[btnIndex] as ToolStripButton;
                toolStrip_Scenes.Items.Remove(btn);
            }
        }

        /// <summary>
        /// Validates the header controls and copies them into _CurrentScene, returning false after
        /// showing a numbered message and focusing the bad field. The background-music checkbox is
        /// copied before any check, so it is applied even when validation fails. Motherboard items
        /// use txtSceneName and keep their duration, while other programmes use txtBox_Name and
        /// also require a whole number of seconds of at least 1.
        /// </summary>
        private bool BindHeadInfoToScene()
        {
            _Project.InsertBackgroundMusic = toolStripCheckBox3.Checked;
            if(_Project.Nature == ProgrammeNature.MotherboardItem)
            {
                string sceneName=txtSceneName.Text.Trim();
                if(string.IsNullOrEmpty(sceneName))
                {
                    MessageBox.Show("1021: " + Resource.tipsPlsEntSeName);
                    txtSceneName.Focus();
                    return false;
                }
                // Besides the CheckString test, template names may not start with a dot.
                if(Tools.Instance().CheckString(sceneName) || sceneName.StartsWith("."))
                {
                    MessageBox.Show("1022: " + Resource.tipsModifySeName);
                    txtSceneName.Focus();
                    return false;
                }
                // Drops one trailing ".html", matched case-insensitively, while keeping the user's
                // casing. For example, "Intro.HTML" is lowered to "intro.html", LastIndexOf gives
                // 5, sceneTemp becomes "intro", and the stored name is "Intro". A name without the
                // suffix is kept whole.
                string sceneTemp = sceneName.ToLower();
                int lastIndex = sceneTemp.LastIndexOf(".html");
                sceneTemp = sceneTemp.EndsWith(".html") ? sceneTemp.Substring(0, lastIndex) : sceneTemp;
                _CurrentScene.SceneName= sceneName.Substring(0,sceneTemp.Length);
            }
            else
            {
                if(string.IsNullOrEmpty(txtBox_Name.Text.Trim()))
                {
                    MessageBox.Show("1021: " + Resource.tipsPlsEntSeName);
                    txtBox_Name.Focus();
                    return false;
                }
                if(Tools.Instance().CheckString(txtBox_Name.Text.Trim()))
                {
                    MessageBox.Show("1022: " + Resource.tipsModifySeName);
                    txtBox_Name.Focus();
                    return false;
                }
                _CurrentScene.SceneName = txtBox_Name.Text.Trim();
                int timing = 0;
                // The seconds text passes through ToDBC before int.TryParse. Text that does not
                // parse clears the box with message 1024, and "0" parses but is rejected with
                // message 1025.
                string temp = ToDBC(txtBox_Sec.Text.Trim());
                if(!int.TryParse(temp, out timing))
                {
                    MessageBox.Show("1024: " + Resource.tipsEnterFigures);
                    txtBox_Sec.Text = "";
                    txtBox_Sec.Focus();
                    return false;
                }
                if(timing < 1)
                {
                    MessageBox.Show("1025: " + Resource.tipsEnterNum);
                    txtBox_Sec.Text = "";
                    txtBox_Sec.Focus();
                    return false;
                }
                _CurrentScene.Timing = timing;
            }


            return true;
        }

        /// <summary>
        /// Fills the header controls from _Project and _CurrentScene. For non-motherboard
        /// programmes the label shows ProgrammeTimiing, so it is only current after BindSceneButton
        /// has run.
        /// </summary>
        private void BindHeadInfoToForm()
        {
            toolStripCheckBox3.Checked = _Project.InsertBackgroundMusic;
            if(_Project.Nature == ProgrammeNature.MotherboardItem)
            {
                txtSceneName.Text = _CurrentScene.SceneName;
                lblSceneName.Text = Resource.wdTemplateName;
            }
            else
            {
                txtBox_Name.Text = _CurrentScene.SceneName; 
                txtBox_Sec.Text = _CurrentScene.Timing.ToString(); 
                lblSceneName.Text = Resource.tipsPlaytimeOfWhole + " " + _Project.ProgrammeTimiing.ToString() + " " + Resource.wdSec; 
            }
        }

        /// <summary>
        /// A busy browser is stopped, and DoEvents lets the stop be processed before the next
        /// navigation starts. Every branch clears Loaded before navigating. The order is: a saved
        /// scene uses its URL, an unsaved scene with a URL uses that URL, an unsaved Motherboard or
        /// Weiboboard scene without one uses its TemplateURL, and anything else loads about:blank.
        /// </summary>
        private void BindBrowser()
        {
            if(webBrowser.IsBusy)
            {
                webBrowser.Stop();
                System.Windows.Forms.Application.DoEvents();
            }
            if(_CurrentScene.Saved)
            {
                _CurrentScene.Loaded = false;
                Navigate(CommonToolsLibrary.CombinePath(Application.StartupPath, _CurrentScene.URL));
            }
            else
            {
                if(!string.IsNullOrEmpty(_CurrentScene.URL))
                {
                    _CurrentScene.Loaded = false;
                    Navigate(CommonToolsLibrary.CombinePath(Application.StartupPath, _CurrentScene.URL));
                }
                else if(!string.IsNullOrEmpty(_CurrentScene.TemplateURL) && (_CurrentScene.MaterialType == MaterialType.Motherboard||_CurrentScene.MaterialType==MaterialType.Weiboboard))
                {
                    _CurrentScene.Loaded = false;
                    Navigate(CommonToolsLibrary.CombinePath(Application.StartupPath, _CurrentScene.TemplateURL));
                }
                else
                {
                    _CurrentScene.Loaded = false;
                    Navigate("about:blank");
                }
            }
        }

        /// <summary>
        /// Returns true only when the current scene has nothing to save. DocumentText is first
        /// copied into CurrentContent, which SaveDispose reads when the user discards changes.
        /// _MustSave forces false. A header value that differs from the scene returns false without
        /// touching Saved. Otherwise the result depends on whether CurrentContent equals
        /// PreviousContent, with extra rules for scenes that have no URL.
        /// </summary>
        private bool CheckSaved()
        {
            _CurrentScene.CurrentContent = DocumentText;
            if(_MustSave)
            {
                return _CurrentScene.Saved = false;
            }
            if(_Project.Nature == ProgrammeNature.MotherboardItem)
            {
                string newScene = txtSceneName.Text.Trim();
                string sceneTemp = newScene.ToLower();
                int lastIndex = sceneTemp.LastIndexOf(".html");
                sceneTemp = sceneTemp.EndsWith(".html") ? sceneTemp.Substring(0, lastIndex) : sceneTemp;
                // For a stored template scene this also rewrites SceneName itself without its
                // ".html" suffix before comparing. For example, a stored "Intro.html" against a
                // typed "Intro" makes both sides "Intro", so no change is reported.
                if (_CurrentScene.OperatePattern == OperateState.Update)
                {
                    string oldScene = _CurrentScene.SceneName.ToLower();
                    int oldIndex = oldScene.LastIndexOf(".html");
                    oldScene = oldScene.EndsWith(".html") ? oldScene.Substring(0, oldIndex) : oldScene;
                    
                    _CurrentScene.SceneName = _CurrentScene.SceneName.Substring(0, oldScene.Length);
                }
                if (_CurrentScene.SceneName != newScene.Substring(0,sceneTemp.Length))
                {
                    return false;
                }
            }
            else
            {
                if(_Project.InsertBackgroundMusic != toolStripCheckBox3.Checked)
                {
                    return false;
                }
                if(_CurrentScene.SceneName != txtBox_Name.Text.Trim())
                {
                    return false;
                }
                int timing = 0;
                // A seconds value that does not parse counts as a change, so SaveDispose will
                // prompt or save and BindHeadInfoToScene will then report the input error.
                string temp = ToDBC(txtBox_Sec.Text.Trim());
                bool parsed = int.TryParse(temp, out timing);
                if(!parsed || _CurrentScene.Timing != timing)
                {
                    return false;
                }
            }
            // Returns early for a saved scene whose content is unchanged, leaving Saved as it is.
            if(_CurrentScene.Saved && !string.IsNullOrEmpty(_CurrentScene.URL) && _CurrentScene.CurrentContent == _CurrentScene.PreviousContent)
            {
                return true;
            }
            if(!string.IsNullOrEmpty(_CurrentScene.URL))
            {
                if(_CurrentScene.CurrentContent == _CurrentScene.PreviousContent)
                {
                    return _CurrentScene.Saved = true;
                }
                else
                {
                    return _CurrentScene.Saved = false;
                }
            }
            else
            {
                // This condition amounts to: no template URL, or a template that is not HTML.
                // Either case has no stored file to match, so the scene always counts as needing a
                // save.
                if(string.IsNullOrEmpty(_CurrentScene.TemplateURL) || 
                    !string.IsNullOrEmpty(_CurrentScene.TemplateURL)&& _CurrentScene.TemplateType!= TemplateType.HTML)
                {
                    _CurrentScene.Saved = false;
                    return false;
                }
                // A Motherboard or Weiboboard scene with IsDown set and no URL of its own always
                // counts as needing a save.
                if((_CurrentScene.MaterialType == MaterialType.Motherboard || _CurrentScene.MaterialType == MaterialType.Weiboboard) && _CurrentScene.IsDown)
                {
                    _CurrentScene.Saved = false;
                    return false;
                }
                if(_CurrentScene.CurrentContent == _CurrentScene.PreviousContent)
                {
                    return _CurrentScene.Saved = true;
                }
                else
                {
                    return _CurrentScene.Saved = false;
                }
            }
        }

        /// <summary>
        /// Returns true when the scene needs no save or SaveScene succeeded. Returns false when
        /// there is no document while the browser has an engine, when the user declines, or when
        /// SaveScene fails. With _ShowSave off, it saves without asking.
        /// </summary>
        public bool SaveDispose()
        {
            // Returns before CheckSaved, so DocumentText is not read while there is no document
            // body. Without a browser engine the check continues anyway.
            if((Document == null || Document.Body == null) && !NoBrowserEngine)
            {
                return false;
            }
            if(!CheckSaved())
            {
                if(_ShowSave)
                {
                    if(MessageBox.Show(Resource.tipsSaveCurScene, Resource.wdMessage, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        return SaveScene();
                    }
                    else
                    {
                        // On "No", each string that GetMidStrEX pulls out of the unsaved content
                        // between `.FileName = "` and the next quote is treated as a path and
                        // deleted if the file exists. Errors while deleting are ignored.
                        try
                        {
                            string cur = _CurrentScene.CurrentContent;
                            if(!string.IsNullOrEmpty(cur))
                            {
                                ArrayList relist = Tools.Instance().GetMidStrEX(cur, ".FileName = \"", "\"");
                                if(relist != null && relist.Count > 0)
                                {
                                    foreach(string s in relist)
                                    {
                                        if(File.Exists(s))
                                        {
                                            File.Delete(s);
                                        }
                                    }
                                }
                            }
                        }
                        catch { }
                        // Discarding changes still returns false. OnClosing ignores the result
                        // either way.
                        return false;
                    }
                }
                else
                {
                    return SaveScene();
                }
            }
            else
            {
                return true;
            }
        }

        #region 描画控制时bouton的点击描画

        /// <summary>
        /// Draws the button's background stretched over its client area, falling back to
        /// Resource.send when none is set. The text is drawn at x = 42 and centred vertically. For
        /// example, a height of 40 and a measured text height of 18 give y = 11. If the auto font
        /// is unavailable, the form's window font family is used at 11 points.
        /// </summary>
        private void btnPublish_Paint(object sender, PaintEventArgs e)
        {
            ToolStripCustomButton btn = sender as ToolStripCustomButton;
            Rectangle r = btn.Control.ClientRectangle;
            e.Graphics.DrawImage(btn.BackgroundImage ?? Resource.send, r);
            Font font = FontTools.GetAutoFontFamilyFont(11F, FontStyle.Regular, false);
            if(font == null)
            {
                font = new System.Drawing.Font(System.Drawing.Font.FromHfont(this.Handle).FontFamily, 11F);
            }
            Brush brush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent10, Color.Black);
            Size size = TextRenderer.MeasureText(btn.Text, font);
            float positionY = (btnPublish.Control.ClientRectangle.Height - size.Height) / 2.0f;
            e.Graphics.DrawString(btn.Text, font, brush, new PointF(42, positionY));
        }

        #endregion

        #region 描画恢复

        /// <summary>
        /// Releasing the button shows the same image as hovering, send2, because the pointer is
        /// normally still over the button.
        /// </summary>
        private void btnPublish_MouseUp(object sender, MouseEventArgs e)
        {
            Image backgroundImgUp = Resource.send2;
            ToolStripCustomButton but = sender as ToolStripCustomButton;
            Graphics g = but.Control.CreateGraphics();
            but.BackgroundImage = backgroundImgUp;
        }

        #endregion

        #region 点击中的描画

        /// <summary>
        /// Shows the pressed image, send3, while the mouse button is down.
        /// </summary>
        private void btnPublish_MouseDown(object sender, MouseEventArgs e)
        {
            Image backgroundImgDown = Resource.send3;
            ToolStripCustomButton but = sender as ToolStripCustomButton;
            Graphics g = but.Control.CreateGraphics();
            but.BackgroundImage = backgroundImgDown;
        }

        #endregion

        #region 鼠标离开按钮的描画

        /// <summary>
        /// Returns to the resting image, send, once the pointer leaves.
        /// </summary>
        private void btnPublish_MouseLeave(object sender, EventArgs e)
        {
            Image backgroundImgLeave = Resource.send;
            ToolStripCustomButton but = sender as ToolStripCustomButton;
            Graphics g = but.Control.CreateGraphics();
            but.BackgroundImage = backgroundImgLeave;
        }

        #endregion

        #region 鼠标进入按钮的描画

        /// <summary>
        /// Shows the hover image, send2; MouseUp uses the same image.
        /// </summary>
        private void btnPublish_MouseEnter(object sender, EventArgs e)
        {
            Image backgroundImgEnter = Resource.send2;
            ToolStripCustomButton but = sender as ToolStripCustomButton;
            Graphics g = but.Control.CreateGraphics();
            but.BackgroundImage = backgroundImgEnter;
        }

        #endregion

        #region 失去焦点的描画

        /// <summary>
        /// Losing focus also resets to the resting image, so a press interrupted by a focus change
        /// does not leave the pressed look.
        /// </summary>
        private void btnPublish_LostFocus(object sender, EventArgs e)
        {
            Image backgroundImg = Resource.send;
            ToolStripCustomButton but = sender as ToolStripCustomButton;
            Graphics g = but.Control.CreateGraphics();
            but.BackgroundImage = backgroundImg;
        }

        #endregion

        #region 光标变成手形

        /// <summary>
        /// Attached to every scene button created in BindSceneButton, together with MouseDefault on
        /// leave.
        /// </summary>
        private void MouseHand(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        #endregion

        #region 鼠标光标变成默认样式

        private void MouseDefault(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        #endregion

        #region 鼠标移过删除按钮时执行

        /// <summary>
        /// MouseMove fires repeatedly, so the highlight image is assigned again on every move while
        /// the pointer is over the button; the matching MouseLeave handler restores the normal
        /// image.
        /// </summary>
        private void btn_Del_MouseMove(object sender, MouseEventArgs e)
        {
            btn_Del.BackgroundImage = Resource.delHight;
         }

        #endregion

        #region 鼠标移过前移按钮时执行

        private void btn_Forward_MouseMove(object sender, MouseEventArgs e)
        {
            btn_Forward.BackgroundImage = Resource.forwardhight;
        }

        #endregion

        #region 鼠标移过后退按钮时执行

        private void btn_Backward_MouseMove(object sender, MouseEventArgs e)
        {
            btn_Backward.BackgroundImage = Resource.backwardhight;
        }

        #endregion

        #region 鼠标移过增加场景按钮时执行

        private void btn_Add_MouseMove(object sender, MouseEventArgs e)
        {
            btn_Add.BackgroundImage = Resource.editor_adding_screen;
        }

        #endregion

        /// <summary>
        /// These four leave handlers undo the highlight images set by the MouseMove handlers above.
        /// </summary>
        private void btn_Del_MouseLeave(object sender, EventArgs e)
        {
            btn_Del.BackgroundImage =Resource.del;
        }

        private void btn_Forward_MouseLeave(object sender, EventArgs e)
        {
            btn_Forward.BackgroundImage = Resource.editor_left;
        }

        private void btn_Backward_MouseLeave(object sender, EventArgs e)
        {
            btn_Backward.BackgroundImage = Resource.editor_rigth;
        }

        private void btn_Add_MouseLeave(object sender, EventArgs e)
        {
            btn_Add.BackgroundImage =Resource.editor_add_screen;
        }

        #region 编辑器加载完成

        /// <summary>
        /// Installs the keyboard hook and then removes this handler from Load, so the setup runs
        /// only once. PerformLayout must come before SetScreen, as the existing comment explains.
        /// The four cases are a template not yet downloaded (prepare a new scene or mark the
        /// existing one Update), a downloaded non-template (show the scene list), a non-template
        /// not downloaded (show only the name box and btn_layer), and a downloaded template
        /// (AddNewScene). The editor is bound only at the end.
        /// </summary>
        private void EditorForm_Load(object sender, EventArgs e)
        {
            fKeyboardHook.InstallHook();
            fKeyboardHook.KeyPress += new KeyboardHook.KeyPressEventHandler(KeyboardHook_KeyPress);
            Load -= new EventHandler(EditorForm_Load);
            // Mono keeps the layout the plug-in buttons got before the form took the screen size.
            toolStrip2.PerformLayout();
            SetScreen();
            BindResolution();

            txtSceneName.Visible = false;
            lblPlayTime.Visible = false;
            lblmiao.Visible = false;

            btnSaveAll.Visible = false;
            btnNew.Visible = false;
            
            
            if(_CurrentScene.MaterialType == MaterialType.Template && !_CurrentScene.IsDown)
            {
                try
                {
                    if(string.IsNullOrEmpty(_CurrentScene.SceneID))
                    {
                        // A template scene without an id is given a generated id, which also
                        // becomes its name. Its number is the highest play order plus one (3
                        // becomes 4), its duration is 15, and it is marked Insert so UpdateScenes
                        // appends it and BindSceneButton leaves it out of the total time.
                        _CurrentScene.SceneID = Core.Command.Project.GetNewName("projectitem", _Project.ProgrammeID);
                        _CurrentScene.Number = new ProjectInfo(_Project.ProgrammeID).GetMaxItemOrder(_Project.ProgrammeID) + 1;
                        _CurrentScene.SceneName = _CurrentScene.SceneID;
                        _CurrentScene.Timing = 15;
                        _CurrentScene.OperatePattern = OperateState.Insert;
                    }
                    else
                    {
                        _CurrentScene.OperatePattern = OperateState.Update;
                    }
                }
                catch(Exception ex)
                {
                    MessageBox.Show("1020: " + Resource.tipsLoadFormErr + "\n" + ex.Message);
                    // Returning here skips UpdateEditorInfo, so the form stays open with no scenes
                    // bound while the keyboard hook remains installed.
                    return;
                } 
            }
            else if(_CurrentScene.MaterialType != MaterialType.Template && _CurrentScene.IsDown)
            {
                tl_scene.Visible = true;
            }
            else if(_CurrentScene.MaterialType != MaterialType.Template && !_CurrentScene.IsDown)
            {
                this.txtSceneName.Visible = true;
                tl_scene.Visible = true;
                this.flowLP_scene.Visible = false;
                // Every child of panel_scenepro except btn_layer is hidden, and btn_layer is then
                // forced visible.
                foreach(Control child in panel_scenepro.Controls)
                {
                    if(child != this.btn_layer)
                    {
                        child.Visible = false;
                    }
                }
                this.btn_layer.Visible = true;
            }
            else
            {
                AddNewScene();
            }
            UpdateEditorInfo(true);
        }

        #endregion

        #region 主窗体大小变化时执行

        private void EditorForm_SizeChanged(object sender, EventArgs e)
        {
        }

        #endregion

        #region 窗口加载显示完成后的代码
        
        /// <summary>
        /// Records the form's position. For motherboard items, when IsMakedProject returns false,
        /// it shows a popup hint anchored to the publish button.
        /// </summary>
        private void EditorForm_Shown(object sender, EventArgs e)
        {
            _MainFormLocation = Location;
            if(_Project.Nature == ProgrammeNature.MotherboardItem)
            {
                if(!Tools.Instance().IsMakedProject())
                {
                    _PublishRC = new Elderel.Controller.RegionControl(Resource.tipsClickPublishEx + Environment.NewLine + Resource.tipsEditContent);
                    _RegionHost = new PopupControlHost(_PublishRC);
                    _RegionHost.ChangeRegion = true;
                    _RegionHost.Opacity = 1.2d;
                    _RegionHost.Show(btnPublish.Control, true, _PublishRC.Direction);
                }
            }
        }
        
        #endregion

        #region 主窗体关闭时执行

        /// <summary>
        /// A minimized form returns before SaveDispose, the image refresh, the callback and
        /// base.OnClosing. Otherwise SaveDispose's result is ignored and e.Cancel is never set, so
        /// the close goes ahead even if the user declines or the save fails. When scenes changed,
        /// an image is regenerated for every stored scene from its file, and any error there is
        /// discarded so the callback still runs.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if(this.WindowState == FormWindowState.Minimized)
            {
                return;
            }
            SaveDispose();
            try
            {
                if(isChangedScene)
                {
                    ProjectInfo pInfo = new ProjectInfo(ProjectID);
                    DataTable pTable = pInfo.GetProjectItemInfo().Tables[0];
                    if(pTable != null)
                    {
                        int count = pTable.Rows.Count;
                        if(count > 0)
                        {
                            for(int i = 0; i < count; i++)
                            {
                                string tempURL = CommonToolsLibrary.CombinePath(Application.StartupPath, pTable.Rows[i]["IT_URL"].ToString());
                                SaveScenceImage(ProjectID, pTable.Rows[i]["IT_ID"].ToString(), GetSenceImage(tempURL), pTable.Rows[i]["IT_PLAYORDER"].ToString());
                            }
                        }
                    }
                }
            }
            catch { }
            
            if(SaveEditingFormCallBack != null)
            {
                SaveEditingFormCallBack(ProjectID, isChangedScene, false);
            }
            
            base.OnClosing(e);
        }

        #endregion

        #region 释放资源文件

        /// <summary>
        /// Removes the idle handler and the keyboard hook before disposing anything. The browser is
        /// stopped and disposed, every controller is disposed, and each menu and tool item is
        /// disposed. The fields are then set to null, which the null check in KeyboardHook_KeyPress
        /// relies on.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            Application.Idle -= Application_Idle;
            //钩子卸载
            fKeyboardHook.UnInstallHook();
            if(webBrowser != null)
            {
                if(webBrowser.IsBusy)
                {
                    webBrowser.Stop();
                }
                webBrowser.Dispose();
                webBrowser = null;
            }

            //释放用户控制
            if(_controllers != null)
            {
                foreach(BaseController c in _controllers)
                {
                    c.Dispose();
                }
                _controllers.Clear();
                _controllers = null;
            }
            //清除用户菜单
            if(_meunCollection != null)
            {
                foreach(ToolStripItem item in _meunCollection)
                {
                    if(item != null) item.Dispose();
                }
                _meunCollection.Clear();
                _meunCollection = null;
            }

            if(_toolCollection != null)
            {
                foreach(ToolStripItem item in _toolCollection)
                {
                    if(item != null) item.Dispose();
                }
                _toolCollection.Clear();
                _toolCollection = null;
            }

            base.OnClosed(e);
        }

        #endregion

        #region 钩子事件

        /// <summary>
        /// Acts only while the browser has focus. The focus check is wrapped in its own try because
        /// the control may be in the middle of being disposed. For Ctrl+X or Delete, the key is
        /// marked handled whenever the browser is focused, but the cut or delete runs only when
        /// nCode is positive and the masked lParam bits are clear. Any exception from the key
        /// checks or the actions is discarded.
        /// </summary>
        private void KeyboardHook_KeyPress(object sender, KeyboardHookEventArgs e)
        {
            bool isMe = false;
            try
            {
                isMe = webBrowser != null && !webBrowser.Disposing && webBrowser.Focused;
            }
            catch
            {
                isMe = false;
            }
            try
            {
                // KeyConfig.IsPressed checks a KeyEntry built from this string array against the
                // current modifier keys and the hook arguments.
                KeyEntry key1 = new KeyEntry(new string[] { "88", "control", "control|Ctrl+X" });
                if(KeyConfig.IsPressed(Control.ModifierKeys, key1, e))
                {
                    if(isMe)
                    {
                        e.Handled = true;
                        if(e.nCode > 0 && (e.lParam & 0xA0000000L) == 0)
                        {
                            auto_cutToolStripMenuItem1_Click(null, null);
                        }
                    }
                }
                // wParam carries the virtual key here, so it can be cast straight to Keys; only
                // Delete is acted on.
                Keys key = (Keys)e.wParam;
                switch(key)
                {
                    case Keys.Delete:
                        if(isMe)
                        {
                            e.Handled = true;
                            if(e.nCode > 0 && (e.lParam & 0xA0000000L) == 0)
                            {
                                auto_deleteToolStripMenuItem_Click(null, null);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch(Exception)
            {
            }
        }

        #endregion

        #region 点击 Lost 链接时

        private void lkll_Lost_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        #endregion

        #region 限制时间文本框仅能输入数字

        /// <summary>
        /// Lets through only the digits 0 to 9 and backspace (character 8). Any other key is
        /// suppressed and shows a message on every press. BindHeadInfoToScene still parses and
        /// range-checks the text.
        /// </summary>
        private void txtBox_Sec_KeyPress(object sender, KeyPressEventArgs e)
        {
            if((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != 8)
            {
                e.Handled = true;
                MessageBox.Show(string.Format(Resource.tipsEnterST, Resource.tipswdNum));
            }
        }

        #endregion

    }
}
