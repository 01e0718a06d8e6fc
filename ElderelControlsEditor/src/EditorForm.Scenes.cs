/*
 * Manages the scene list of the editor form and saves the scene being edited. Scene buttons, add,
 * delete and move handlers change `_CurrentScene`, calling `SaveDispose` before leaving a scene
 * and `UpdateEditorInfo(true)` after picking a new one. `SaveScene` writes the browser document to
 * an HTML file, giving referenced `.wpl` files fresh copies where its rules apply. It then renders
 * preview images and records the scene through `motherboard` or `ProjectInfo`, depending on the
 * project nature. Later handlers toggle the layer window, change the resolution, and run clipboard
 * commands that also remove the hidden video elements.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ImageProcessing;
using Elderel.Controller;
using Elderel.Core.Command;
using Elderel.Core.Facade;
using Elderel.ResourceLib;
using System.Drawing.Imaging;
using System.Diagnostics;
using mshtml;

namespace Elderel.Controls.Editor
{
    public partial class EditorForm : Form
    {
        #region 显示章节
        /// <summary>
        /// 添加章节
        /// </summary>
        private void AddNewScene()
        {
            // The ID comes from `Project.GetNewName` for the current programme. `Number` is one
            // past the highest stored item order, so the new scene is placed after every existing
            // one.
            Scene scene = new Scene();
            scene.SceneID = Project.GetNewName("projectitem", _Project.ProgrammeID);
            scene.Number = new ProjectInfo(_Project.ProgrammeID).GetMaxItemOrder(_Project.ProgrammeID) + 1;
            scene.SceneName = scene.SceneID;

            // A new scene gets 15 as its default timing. The Insert pattern makes `SaveScene`
            // insert a database row for it rather than update one.
            scene.Timing = 15;
            scene.OperatePattern = OperateState.Insert;

            // The scene becomes current before the refresh, so `UpdateEditorInfo` shows the new,
            // not yet saved scene.
            _CurrentScene = scene;
            UpdateEditorInfo(true);
        }

        /// <summary>
        /// 添加章节
        /// </summary>
        /// <param name="guid"></param>
        private void AddNewScene(string guid, string url, string materialType)
        {
            // This overload uses the same guid as both `SceneID` and `TemplateID`, and takes its
            // name from a resource string. It leaves `Number` unset, unlike the parameterless
            // overload.
            Scene scene = new Scene();
            scene.SceneID = guid;
            scene.SceneName = Resource.wdNewScene;
            scene.Timing = 15;

            scene.OperatePattern = OperateState.Insert;
            scene.SetMaterialType(materialType);
            scene.TemplateID = guid;
            scene.TemplateURL = url;

            _CurrentScene = scene;
            UpdateEditorInfo(true);
        }

        /// <summary>
        /// 片段的单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolButton_Scene_Click(object sender, EventArgs e)
        {
            ToolStripButton button = sender as ToolStripButton; 
            if (button != null)
            {
                object objbtnTag = button.Tag;

                // The tag holds '|'-separated values, and only the first one, the scene ID, is
                // used here.
                string[] infoArray = objbtnTag.ToString().Split('|');

                string sceneID = infoArray[0];
                Scene scene = GetProjectSceneBySceneID(sceneID);
                // An ID that matches no project scene leaves the editor unchanged.
                if (scene == null)
                {
                    return;
                }
                // Clicking the button of the scene already open does nothing. Otherwise the open
                // scene goes through `SaveDispose` before `_CurrentScene` is replaced.
                if (scene.SceneID != _CurrentScene.SceneID)
                {
                    this.SaveDispose();
                    _CurrentScene = scene;
                    UpdateEditorInfo(true);
                }
            }
        }

        /// <summary>
        /// 添加片段按钮的单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Add_Click(object sender, EventArgs e)
        {
            this.SaveDispose();
            AddNewScene();
        }

        /// <summary>
        /// 删除片段按钮的单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Del_Click(object sender, EventArgs e)
        {
            // The flag is set before the confirmation dialog, so it stays true even when the user
            // cancels.
            isChangedScene = true;
            // The dialog's default button is Cancel (`Button2`), so pressing Enter does not delete
            // the scene.
            if (DialogResult.OK == MessageBox.Show(string.Format("{0}<{1}>", Resource.tipsConDelCurScene, _CurrentScene.SceneName), Resource.wdTips, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
            {
                // The database row is deleted first, keyed by programme ID, scene ID and scene
                // number. The in-memory list is updated afterwards.
                bool remove = (bool)EbFacade.ExecuteDelete("ProjectInfo", new object[] { "DeleteProjectItem", "", _Project.ProgrammeID, _CurrentScene.SceneID, _CurrentScene.Number });
                int index = -1;
                // The loop finds the scene by ID, records its position and removes it, then
                // deletes its preview JPEG. Errors from the file delete are ignored, so a missing
                // preview does not stop the deletion.
                for (int i = 0; i < _Project.Scenes.Count; i++)
                {
                    if (_Project.Scenes[i].SceneID == _CurrentScene.SceneID)
                    {
                        index = i;
                        _Project.Scenes.Remove(_Project.Scenes[i]);
                        try
                        {
                            System.IO.File.Delete(Application.StartupPath + "\\ScencePreview\\" + _Project.ProgrammeID + "\\" + _CurrentScene.SceneID + ".jpeg");
                        }
                        catch
                        {
                        }
                        break;
                    }
                }
                // This picks the scene to show next. If the deleted scene was not in the list, the
                // first scene is shown. Otherwise the scene that moved into the freed slot is
                // shown, or the new last scene if the last one was deleted. For example, with
                // three scenes and index 2 deleted, the count becomes 2, the test 2 < 2 fails, and
                // Scenes[1] is shown.
                if (_Project.Scenes.Count > 0)
                {
                    if (index < 0)
                    {
                        _CurrentScene = _Project.Scenes[0];
                    }
                    else if (index < _Project.Scenes.Count)
                    {
                        _CurrentScene = _Project.Scenes[index];
                    }
                    else
                    {
                        _CurrentScene = _Project.Scenes[_Project.Scenes.Count - 1];
                    }
                    UpdateEditorInfo(true);
                }
                else
                {
                    // Deleting the only scene leaves an empty list, so a fresh unsaved scene is
                    // created at once.
                    AddNewScene();
                }
            }
        }

        /// <summary>
        /// 片段前移按钮的单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Forward_Click(object sender, EventArgs e)
        {
            // The move runs only when `SaveDispose` returns true. The command gets the current
            // scene's number and ID, and the refresh reloads the reordered list.
            if (this.SaveDispose())
            {
                isChangedScene = true;

                EbFacade.ExecuteEasy("ProjectInfo", new object[] { "ProjectItemUp", "", _CurrentScene.Number, _CurrentScene.SceneID });
                UpdateEditorInfo(true);
            }
        }
        /// <summary>
        /// 片段后移按钮的单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Backward_Click(object sender, EventArgs e)
        {
            // This mirrors the move forward, but sends the `ProjectItemDown` command.
            if (this.SaveDispose())
            {
                isChangedScene = true;

                EbFacade.ExecuteEasy("ProjectInfo", new object[] { "ProjectItemDown", "", _CurrentScene.Number, _CurrentScene.SceneID });
                UpdateEditorInfo(true);
            }
        }

        private void SetupBGMuisc(string sBGMusic)
        {
            // Only the exact string "1" checks the box. Any other value, null included, unchecks
            // it.
            if (sBGMusic == "1")
                toolStripCheckBox3.Checked = true;
            else
                toolStripCheckBox3.Checked = false;

        }
        #endregion

        #region 保存信息
        /// <summary>
        /// 状态条保存按钮的事件、片段编辑框头的保存按钮的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (SaveScene())
            {
                statusTitle.Text = Resource.tipsSaveSuccess;
                // `Invoke` runs the timer setup on the UI thread, and the integer argument is not
                // used. The timer fires once after 2000 ms, and `timer_Elapsed` then clears the
                // status text set above.
                this.Invoke(new Action<int>(delegate(int i)
                {
                    timer.AutoReset = false;
                    timer.Interval = 2000;
                    timer.Start();
                }),
                0);

                #region 判断模板是否存在，更新页面显示
                // After a successful save the editor is refreshed, so its display reflects the
                // saved state.
                UpdateEditorInfo(true);
                #endregion
            }
        }

        /// <summary>
        /// 保存一个片段站（正式接口）
        /// </summary>
        /// <returns></returns>
        public bool SaveScene()
        {
            // Without a loaded document body, nothing is written and the method returns false,
            // unless the browser has no engine at all.
            if ((this.Document == null || this.Document.Body == null) && !NoBrowserEngine)
                return false;

            #region 绑定头部信息
            // If the header fields cannot be bound to the scene, the save stops before any file or
            // database work.
            if (!BindHeadInfoToScene())
                return false;
            #endregion

            // A scene that `CheckSaved` reports as unsaved marks the scene set as changed.
            if (!CheckSaved())
            {
                isChangedScene = true;
            }

            #region

            // `flag` becomes true only when this call creates a new project row. Further down, it
            // decides whether `.wpl` references in a Normal project are rewritten.
            bool flag = false;

            #region
            // For motherboard items, a name already in use blocks only inserts, so existing items
            // can be saved again under their own name. The HTML path is built from `SceneName`, so
            // renaming a scene writes to a different file.
            if (_Project.Nature == ProgrammeNature.MotherboardItem)
            {
                motherboard motherboard = new motherboard();
                if (motherboard.IsExistMBName(_CurrentScene.SceneName)
                    && _CurrentScene.OperatePattern == OperateState.Insert)
                {
                    MessageBox.Show(Resource.tipsEnterTemplateName, Resource.wdTips, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtBox_Name.Focus();
                    return false;
                }

                if (string.IsNullOrEmpty(_CurrentScene.TemplateID))
                {
                    _CurrentScene.TemplateID = Guid.NewGuid().ToString();
                }

                if (!System.IO.Directory.Exists((Application.StartupPath + "\\Project\\Motherboard")))
                {
                    System.IO.Directory.CreateDirectory((Application.StartupPath + "\\Project\\Motherboard"));
                }

                _CurrentScene.URL = "\\Project\\Motherboard\\" + _CurrentScene.SceneName + ".html";

            }
            else
            {
                // When no project row exists for the current `ProgrammeID`, a new project is
                // registered with a generated name and a resolution string such as "1920*1080".
                // Its directories are created, and the form adopts the returned ID and name.
                DataTable dtproject = new DataTable();
                ProjectInfo prej = new ProjectInfo(_Project.ProgrammeID);
                dtproject = prej.GetProjectInfo().Tables[0];
                if (dtproject.Rows.Count < 1)
                {
                    flag = true;
                    string projectName = Project.GetNewName("project", string.Empty);
                    EbFacade.RegisterCommand<Project>("Project");
                    object newProID = EbFacade.ExecuteEasy("Project", new object[] { 
                        "ReturnInsertNewProjectName",
                        "",
                        projectName, 
                        _Project.ProgrammeResolution.Width.ToString()+"*"+ _Project.ProgrammeResolution.Height.ToString(),
                        ""
                    });
                    string PJ_ID = newProID.ToString();
                    string MyDirPath = Application.StartupPath + "\\Project";
                    string MyDirPathNext = System.IO.Path.Combine(MyDirPath, "ProjectPage");

                    if (!System.IO.Directory.Exists(MyDirPath))
                        System.IO.Directory.CreateDirectory(MyDirPath);
                    if (!System.IO.Directory.Exists(MyDirPathNext))
                        System.IO.Directory.CreateDirectory(MyDirPathNext);
                    if (!System.IO.Directory.Exists(MyDirPathNext + "\\" + PJ_ID))
                        System.IO.Directory.CreateDirectory(MyDirPathNext + "\\" + PJ_ID);

                    _Project.ProgrammeID = PJ_ID;
                    _Project.ProgrammeName = projectName;

                    // The page file name is a fresh GUID inside the folder of the new project.
                    _CurrentScene.URL = "\\Project\\ProjectPage\\" + _Project.ProgrammeID + "\\" + Guid.NewGuid().ToString() + ".html";
                    this.Text = _Project.ProgrammeName;

                }

                // A scene that already has a URL keeps it, so later saves overwrite the same file.
                if (string.IsNullOrEmpty(_CurrentScene.URL))
                {
                    _CurrentScene.URL = "\\Project\\ProjectPage\\" + _Project.ProgrammeID + "\\" + Guid.NewGuid().ToString() + ".html";
                }
            }

            #endregion
            // `realpath` is the absolute path the HTML is written to, and the page that is
            // rendered for the previews.
            string realpath = CommonToolsLibrary.CombinePath(Application.StartupPath, _CurrentScene.URL);
            #region 准备参数
            // The background music setting is stored as 1 or 0. It is passed both to the item row
            // and to the project row.
            int backmusic = 1;
            if (!this._Project.InsertBackgroundMusic)
            {
                backmusic = 0;
            }
            #endregion

            #region 保存html文件

            try
            {
                // Errors from creating the directory are ignored here. If the folder is still
                // missing, opening the writer throws, and the outer catch reports that the save
                // failed.
                try
                {
                    string savePath = Path.GetDirectoryName(realpath);
                    if (!Directory.Exists(savePath))
                    {
                        Directory.CreateDirectory(savePath);
                    }
                }
                catch
                {
                }
                // Without a browser engine there is no page text, so the page file is left as it is.
                var sw = NoBrowserEngine ? new StreamWriter(Stream.Null) : new StreamWriter(realpath, false, Encoding.UTF8);
                using (sw)
                {
                    #region 清除水印

                    // The watermark elements are stripped from the live document before its text
                    // is read, so the saved HTML does not contain them. Errors from this step are
                    // ignored.
                    try
                    {
                        Controller.DocUtil.ClearElement(this.Document, "waterMarkIDScript1");
                        Controller.DocUtil.ClearElement(this.Document, "waterMarkID");
                        Controller.DocUtil.ClearElement(this.Document, "RDWaterImageOnly");
                        Controller.DocUtil.ClearElement(this.Document, "sbcripte");
                    }
                    catch
                    {
                    }

                    #endregion

                    if (this.Document != null)
                    {
                        // The page title follows the scene name. The charset is set to utf-8,
                        // matching the encoding of the writer.
                        this.Document.Title = _CurrentScene.SceneName;

                        DomDocument.charset = "utf-8";
                    }
                    string s = "";

                    // `fileNames` gathers old `.wpl` files, which are deleted only after a rewrite
                    // succeeds. `isReplaced` marks that `s` holds the rewritten HTML.
                    ArrayList fileNames = new ArrayList();
                    bool isReplaced = false;
                    try
                    {
                        // The pattern accepts a standard 8-4-4-4-12 hexadecimal GUID, in either
                        // letter case.
                        Regex regGUID = new Regex(@"^[A-F0-9]{8}(-[A-F0-9]{4}){3}-[A-F0-9]{12}$", RegexOptions.IgnoreCase);
                        if (this._Project.Nature == ProgrammeNature.MotherboardItem)
                        {
                            // Every value between `.FileName = "` and the next quote is read as a
                            // file path, and only paths ending in `.wpl` are processed.
                            s = this.DocumentText;
                            ArrayList goFiles = Tools.Instance().GetMidStrEX(s, ".FileName = \"", "\"");
                            if (goFiles != null && goFiles.Count > 0)
                            {
                                foreach (object o in goFiles)
                                {
                                    string reo = (string)o;
                                    if (reo.EndsWith(".wpl"))
                                    {
                                        string reFileName = Path.GetFileName(reo);
                                        string reExName = Path.GetExtension(reo);

                                        {
                                            // Earlier copies named `MB_<SceneName>_*.wpl` are
                                            // found before the new copy is made. The fresh copy
                                            // therefore never lands on the delete list.
                                            string[] files = Directory.GetFiles(Path.GetDirectoryName(reo), "MB_" + _CurrentScene.SceneName + "_*.wpl");
                                            if (files != null && files.Length > 0)
                                            {
                                                foreach (string ss in files)
                                                {
                                                    // The name part that is left after removing the
                                                    // extension and the `MB_<SceneName>_` prefix must be
                                                    // a GUID. Only copies made by this naming are
                                                    // deleted.
                                                    if (regGUID.IsMatch(
                                                           Path.GetFileName(ss).Replace(reExName, "").Replace("MB_" + _CurrentScene.SceneName + "_", ""))
                                                        )
                                                    {
                                                        fileNames.Add(ss);
                                                    }
                                                }
                                            }
                                        }

                                        string nePath = "";
                                        // For example, in scene "Lobby", `C:\x\list.wpl` becomes
                                        // `C:\x\MB_Lobby_<new guid>.wpl`. The HTML is changed to
                                        // point at that path, and the original is copied there and
                                        // then put on the delete list.
                                        nePath = reo.Replace(reFileName, "MB_" + _CurrentScene.SceneName + "_" + Guid.NewGuid().ToString() + ".wpl");

                                        s = s.Replace(reo, nePath);

                                        if (File.Exists(reo))
                                        {
                                            File.Copy(reo, nePath, true);
                                            fileNames.Add(reo);
                                        }

                                    }
                                }
                                // This is set whenever any `FileName` value was found, even when
                                // none is a `.wpl`. In that case `s` still equals the document
                                // text.
                                isReplaced = true;
                            }
                        }
                        else if (this._Project.Nature == ProgrammeNature.Normal && flag)
                        {
                            // In Normal projects the rewrite happens only on the save that created
                            // the project. Each `.wpl` is copied to `<ProgrammeID>_<guid>.wpl`.
                            s = this.DocumentText;
                            ArrayList goFiles = Tools.Instance().GetMidStrEX(s, ".FileName = \"", "\"");
                            if (goFiles != null && goFiles.Count > 0)
                            {
                                foreach (object o in goFiles)
                                {
                                    string reo = (string)o;
                                    if (reo.EndsWith(".wpl"))
                                    {
                                        string nePath = "";
                                        nePath = reo.Replace(Path.GetFileName(reo), this._Project.ProgrammeID + "_" + Guid.NewGuid().ToString() + ".wpl");
                                        s = s.Replace(reo, nePath);
                                        if (File.Exists(reo))
                                        {
                                            File.Copy(reo, nePath, true);
                                            string reExNamep = Path.GetFileName(reo).Replace(Path.GetExtension(reo), "");
                                            // The original is deleted only when its own base name
                                            // is a GUID, so files the user named are kept.
                                            if (regGUID.IsMatch(reExNamep)) fileNames.Add(reo);
                                        }
                                    }
                                }
                                isReplaced = true;

                            }
                        }
                    }
                    catch
                    {
                        // Any error in the rewrite falls back to writing the untouched document
                        // text, and deletes no files.
                        isReplaced = false;
                        fileNames.Clear();
                    }

                    if (isReplaced)
                    {
                        try
                        {
                            if (fileNames.Count > 0)
                            {
                                // Old files are deleted only after their copies exist, and errors
                                // from the delete are ignored.
                                foreach (string goFile in fileNames)
                                {
                                    File.Delete(goFile);
                                }
                            }
                        }
                        catch
                        {
                        }

                        sw.Write(s);
                        sw.Flush();
                        sw.Close();
                        sw.Dispose();
                        // Both content snapshots are set to the saved text, so the scene compares
                        // as unchanged until it is edited again.
                        _CurrentScene.CurrentContent = s;
                        _CurrentScene.PreviousContent = _CurrentScene.CurrentContent;
                    }
                    else
                    {
                        sw.Write(this.DocumentText);
                        sw.Flush();
                        sw.Close();
                        sw.Dispose();
                        _CurrentScene.CurrentContent = this.DocumentText;
                        _CurrentScene.PreviousContent = _CurrentScene.CurrentContent;
                    }
                    // The writer is already closed at this point. There is a one-second pause
                    // before the preview render reads the file.
                    System.Threading.Thread.Sleep(1000);
                }
                #region 创建项目预览图



                // The preview size is the project resolution, raised to at least 200 on each side.
                // For example, 160x120 becomes 200x200, while 1920x1080 stays as it is. Without a
                // project, 200x200 is used.
                int sceneWidth = 0;
                int sceneHeight = 0;

                if (this._Project != null)
                {
                    sceneWidth = _Project.ProgrammeResolution.Width;
                    sceneHeight = _Project.ProgrammeResolution.Height;
                }
                else
                {
                    sceneWidth = 200;
                    sceneHeight = 200;
                }
                if (sceneWidth < 200)
                {
                    sceneWidth = 200;
                }
                if (sceneHeight < 200)
                {
                    sceneHeight = 200;
                }
                Bitmap myWebBitmap = null;
                Bitmap webBitmap = null;
                try
                {
                    // If rendering the saved page fails, the default resource image is scaled to
                    // the same size instead.
                    webBitmap = WebPreview.GetWebPreview(new Uri(realpath), 10000, sceneWidth, sceneHeight, true);
                }
                catch
                {
                    webBitmap = (Bitmap)ImageUtility.ResizeImageToAFixedSize(Resource._default, sceneWidth, sceneHeight, ImageUtility.ScaleMode.Proportional);
                }
                if (webBitmap != null)
                {
                    // From the render, a proportional 120x74 thumbnail is made, and it is the one
                    // that gets the watermark.
                    myWebBitmap = (Bitmap)ToolControl.ImageControl.Instance().CopyScalingImage(webBitmap, new Size(120, 74), ToolControl.EImageScalingPattern.Proportional);
                }

                // 增加水印

                Bitmap watBitmap = ImageUtility.waterImage(myWebBitmap, Resource.waterPlay, 35, 15);

                MemoryStream memStream = new MemoryStream();

                // The watermarked thumbnail is held as BMP bytes. `buf` is stored on the item row
                // further down, and the stream itself is passed on later.
                watBitmap.Save(memStream, ImageFormat.Bmp);
                // The contact values come from app settings, and each becomes "" if it cannot be
                // read.
                string email = CheckCookie();
                string company = CheckCookieCompany();
                string tel = CheckCookieTel();

                byte[] buf = memStream.ToArray();
                memStream.Read(buf, 0, buf.Length);
                string viewpath = "";
                string filesLength = "";
                #endregion

                // Motherboard items save a 303x258 JPEG under `MotherboardView`, named after the
                // scene. The file size text is derived from the written HTML. On any error the
                // size falls back to "0.1 MB" and the view path to `default.jpeg`.
                if (this._Project.Nature == ProgrammeNature.MotherboardItem)
                {
                    try
                    {
                        if (!System.IO.Directory.Exists((Application.StartupPath + "\\Project\\MotherboardView")))
                        {
                            System.IO.Directory.CreateDirectory((Application.StartupPath + "\\Project\\MotherboardView"));
                        }

                        Image tempimage = ToolControl.ImageControl.Instance().CopyScalingImage(webBitmap, new Size(303, 258), ToolControl.EImageScalingPattern.Proportional);

                        tempimage.Save((Application.StartupPath + "\\Project\\MotherboardView\\" + _CurrentScene.SceneName + ".jpeg").Replace('\\', Path.DirectorySeparatorChar), ImageFormat.Jpeg);
                        tempimage.Dispose();
                        viewpath = "\\Project\\MotherboardView\\" + _CurrentScene.SceneName + ".jpeg";

                        FileInfo myFile = new FileInfo(realpath);
                        filesLength = GuideData.GetInstance().ChangeFilesLength(myFile.Length);

                    }
                    catch
                    {
                        filesLength = "0.1 MB";
                        viewpath = "\\Project\\MotherboardView\\default.jpeg";
                    }
                    motherboard bord = new motherboard();
                    switch (_CurrentScene.OperatePattern)
                    {
                        case OperateState.Insert:

                            // An insert returns the scene's new ID and switches the scene to
                            // Update, so the next save updates the same row, which is keyed by
                            // `TemplateID`.
                            _CurrentScene.SceneID = bord.InsertItemReturnId(_CurrentScene.TemplateID, _CurrentScene.SceneName, _CurrentScene.URL, viewpath, filesLength, _Project.ProgrammeResolution.Width.ToString() + "*" + _Project.ProgrammeResolution.Height.ToString());
                            _CurrentScene.OperatePattern = OperateState.Update;
                            break;
                        case OperateState.Update:
                            bord.UpdateItemInfo(_CurrentScene.URL, _Project.ProgrammeResolution.Width.ToString() + "*" + _Project.ProgrammeResolution.Height.ToString(), _CurrentScene.TemplateID, filesLength);

                            break;
                    }

                    _MustSave = false;
                    _CurrentScene.Saved = true;

                    // Motherboard saves return here, so the flash copy and the `IsDown` reset
                    // below run only for other project natures.
                    return true;
                }

                ProjectInfo projectinfo = new ProjectInfo(_Project.ProgrammeID);
                switch (_CurrentScene.OperatePattern)
                {
                    case OperateState.Insert:
                        // An insert stores the new item and takes its returned ID. The project ID
                        // is published to `EditorUtil`, and the web record and
                        // `AutoGatherData.Start` run only on this insert path.
                        _CurrentScene.SceneID = projectinfo.InsertItemReturnId(_Project.ProgrammeID, _CurrentScene.URL, _CurrentScene.Number, _CurrentScene.Timing.ToString().Trim(), _CurrentScene.SceneName, backmusic);
                        _CurrentScene.OperatePattern = OperateState.Update;
                        EditorUtil.Instance.ProjectId = _Project.ProgrammeID;

                        //保存记录到网站
                        RecordForWeb recordforweb = new RecordForWeb();
                        recordforweb.InsertRecord(AppSetUtility.Instance().GetValue("ProductID"), "2", email, company, tel);
                        AutoGatherData.Start();
                        break;
                    case OperateState.Update:
                        projectinfo.UpdateItemInfo(_CurrentScene.Number, _CurrentScene.Timing.ToString().Trim(), _CurrentScene.SceneName, backmusic, _CurrentScene.SceneID);

                        break;
                }

                // The thumbnail bytes are stored on the item, whether it was just inserted or
                // updated.
                projectinfo.UpdateItemImage(_CurrentScene.SceneID, buf);

                string url1 = "1";
                // The stream position is reset because `Save` left it at the end, and
                // `SaveFirstSceneImage` reads from it. `url1` starts as "1", may be changed by
                // reference, and then names the full-size preview file that is written next.
                memStream.Position = 0;
                SaveFirstSceneImage(_Project.ProgrammeID, _CurrentScene.SceneID, memStream, ref url1);
                // `GetSenceImage` renders the saved page a second time, at full preview size and
                // in JPEG format.
                SaveScenceImage(_Project.ProgrammeID, _CurrentScene.SceneID, GetSenceImage(realpath), url1);
                projectinfo.UpdateProjectOwner(UserInfo.UserID);

                #region 更新项目的背景音乐为此片段----

                // The project's background music setting follows the scene that was saved last.
                projectinfo.UpdateProjectBackgroundMuisc(backmusic, _Project.ProgrammeID);

                #endregion

                #region 将html读到内存进行替换，再覆盖本地html文件
                // When a flash source folder is pending, the saved HTML is rewritten to point at
                // `Components\flash\<ProjectId>\<SceneID>`, and the folder is copied there. The
                // field is then cleared, so this runs once per flash insertion.
                if (!string.IsNullOrEmpty(f3DImgInFlashFilePath))
                {
                    string flaTodesdir = Application.StartupPath + "\\Components\\flash\\" + EditorUtil.Instance.ProjectId + "\\" + _CurrentScene.SceneID;
                    if (!Directory.Exists(flaTodesdir))
                    {
                        Directory.CreateDirectory(flaTodesdir);
                    }

                    sw = new StreamWriter(realpath, false, Encoding.UTF8);
                    using (sw)
                    {
                        // The replacement works on `CurrentContent`, which holds the text that was
                        // just written.
                        string indexpath = _CurrentScene.CurrentContent.Replace(f3DImgInFlashFilePath, flaTodesdir);
                        sw.Write(indexpath);
                        sw.Flush();
                        sw.Close();
                        sw.Dispose();
                        System.Threading.Thread.Sleep(100);
                    }

                    Tools.Instance().CopySourceDir(f3DImgInFlashFilePath, flaTodesdir);
                    f3DImgInFlashFilePath = "";
                }
                #endregion

                myWebBitmap.Dispose();
                watBitmap.Dispose();
                webBitmap.Dispose();
            }
            catch (Exception)
            {
                MessageBox.Show("1026: " + Resource.tipsSaveFailed);
                return false;
            }
            #endregion
            #endregion
            // Scenes flagged `IsDown` have their material type cleared after their first
            // successful save.
            if (_CurrentScene.IsDown)
            {
                _CurrentScene.MaterialType = MaterialType.None;
                _CurrentScene.IsDown = false;
            }


            // Clearing `_MustSave` and setting `Saved` mark the scene as up to date for later
            // checks before navigation.
            _MustSave = false;

            _CurrentScene.Saved = true;
            return true;
        }
        /// <summary>
        /// 保存每一个章节的预览图
        /// </summary>
        /// <param name="projectID"></param>
        /// <param name="scenceIdx"></param>
        private void SaveScenceImage(string projectID, string sceneID, MemoryStream imageMemoryStream, string scenceIdx)
        {
            Image watImage = null;
            // Previews go to `ScencePreview\<projectID>\<scenceIdx>.jpg`, and the directory is
            // created when it is missing.
            string pageImageFile = System.Windows.Forms.Application.StartupPath + "\\ScencePreview\\" + projectID;
            if (!Directory.Exists(pageImageFile))
            {
                Directory.CreateDirectory(pageImageFile);
            }
            try
            {
                // The image is read from the current position of the stream, so callers must
                // rewind it first, as `GetSenceImage` does. If loading or saving fails, the
                // default resource image is written to the same path instead.
                watImage = System.Drawing.Image.FromStream(imageMemoryStream);
                if (!Directory.Exists(pageImageFile))
                {
                    Directory.CreateDirectory(pageImageFile);
                }
                watImage.Save((pageImageFile + "\\" + scenceIdx + ".jpg").Replace('\\', Path.DirectorySeparatorChar));
                watImage.Dispose();
            }
            catch
            {
                watImage = Resource._default;
                watImage.Save((pageImageFile + "\\" + scenceIdx + ".jpg").Replace('\\', Path.DirectorySeparatorChar));
                watImage.Dispose();
            }
        }

        /// <summary>
        /// 获取网页预览图
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private MemoryStream GetSenceImage(string path)
        {
            // The size follows the same rule as in `SaveScene`: the project resolution, raised to
            // at least 200x200.
            int sceneWidth = 0;
            int sceneHeight = 0;

            if (this._Project != null)
            {
                sceneWidth = _Project.ProgrammeResolution.Width;
                sceneHeight = _Project.ProgrammeResolution.Height;
            }
            else
            {
                sceneWidth = 200;
                sceneHeight = 200;
            }
            if (sceneWidth < 200)
            {
                sceneWidth = 200;
            }
            if (sceneHeight < 200)
            {
                sceneHeight = 200;
            }

            Bitmap myWebBitmap = null;
            Bitmap webBitmap = null;
            try
            {
                webBitmap = WebPreview.GetWebPreview(new Uri(path), 10000, sceneWidth, sceneHeight, true);
            }
            catch
            {
                webBitmap = (Bitmap)ImageUtility.ResizeImageToAFixedSize(Resource._default, sceneWidth, sceneHeight, ImageUtility.ScaleMode.Proportional);
            }
            if (webBitmap != null)
            {
                // The render is scaled proportionally to that same size before it is encoded as
                // JPEG.
                myWebBitmap = (Bitmap)ToolControl.ImageControl.Instance().CopyScalingImage(webBitmap, new Size(sceneWidth, sceneHeight), ToolControl.EImageScalingPattern.Proportional);
            }

            MemoryStream memStream = new MemoryStream();

            myWebBitmap.Save(memStream, ImageFormat.Jpeg);

            byte[] buf = memStream.ToArray();
            memStream.Read(buf, 0, buf.Length);

            // The stream is rewound, so the caller can read the image from the start. The caller
            // owns the returned stream.
            memStream.Position = 0;
            return memStream;

        }
        /// <summary>
        /// 获得email
        /// </summary>
        /// <returns></returns>
        private string CheckCookie()
        {
            // This reads the "Email" app setting and returns "" if the read throws.
            try
            {
                string email = "";
                return email = AppSetUtility.Instance().GetValue("Email");
            }
            catch
            {
                return "";
            }

        }
        /// <summary>
        /// 获得company
        /// </summary>
        /// <returns></returns>
        private string CheckCookieCompany()
        {
            // This reads the "Company" app setting and returns "" if the read throws.
            try
            {
                string company = "";
                return company = AppSetUtility.Instance().GetValue("Company");
            }
            catch
            {
                return "";
            }

        }
        /// <summary>
        /// 获得tel
        /// </summary>
        /// <returns></returns>
        private string CheckCookieTel()
        {
            // This reads the "Tel" app setting and returns "" if the read throws.
            try
            {
                string tel = "";
                return tel = AppSetUtility.Instance().GetValue("Tel");
            }
            catch
            {
                return "";
            }

        }

        /// <summary>
        /// 保存按钮的单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSaveAll_Click(object sender, EventArgs e)
        {
            // When no document is loaded, the click does nothing, and no save is attempted.
            if (this.Document == null || this.Document.Body == null)
            {

            }
            else if (this.SaveScene())
            {

                DataTable dt = new DataTable();
                ProjectInfo projectinfo = new ProjectInfo(_Project.ProgrammeID);
                dt = projectinfo.GetProjectItemInfo().Tables[0];
                if (dt != null && dt.Rows.Count > 0)
                {
                    StringBuilder strBld = new StringBuilder();
                    int index = 1;
                    // This builds one line per stored item: a number counted from 1, the name
                    // padded to 15 characters, the stay time padded to 2, and whether music is
                    // set. Longer values are not cut off.
                    foreach (DataRow dr in dt.Rows)
                    {
                        strBld.Append(Resource.wdScene + index + " ");
                        strBld.Append(dr["IT_NAME"].ToString().PadRight(15, ' '));
                        strBld.Append("    " + Resource.wdPlayDuration + " ");
                        strBld.Append(dr["IT_STAYTIME"].ToString().PadRight(2, ' '));
                        strBld.Append(" " + Resource.wdSec.ToString() + " ");
                        strBld.Append("    " + Resource.wdBGMusic + " ");
                        if (dr["IT_ISSETBM"].ToString() == "1")
                            strBld.Append(Resource.wdHave);
                        else
                            strBld.Append(Resource.wdNo);
                        strBld.Append("\n");
                        index++;
                    }
                    // Confirming the list closes the form with `_ShowSave` cleared and
                    // `isShowProjectDetailForm` set. Cancelling keeps the editor open.
                    if (MessageBox.Show(strBld.ToString(), Resource.tipsContInfoList, MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        _ShowSave = false;
                        isShowProjectDetailForm = true;
                        this.Close();
                    }
                }
                else
                {
                    // A project with no stored items shows the numbered "content empty" message
                    // instead of the list.
                    isShowProjectDetailForm = false;
                    MessageBox.Show("1040: " + Resource.tipsContentEmpty, Resource.wdMessage, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }

        }
        #endregion

        #region timer定时更改状态栏信息内容
        /// <summary>
        /// `System.Timers` raises this event off the UI thread, so the label is cleared through
        /// `Invoke`. Errors from `Invoke`, such as when the form's handle is gone, are ignored.
        /// </summary>
        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                this.Invoke(new Action<int>(delegate(int i)
                {
                    statusTitle.Text = "";
                })
                , 0);
            }
            catch
            {
            }
        }
        #endregion

        #region 工具栏
        #region Private Method
        private Size GetContentResolution(string projectId)
        {
            // This reads the resolution string of the project's first row and converts it to a
            // `Size`. At least one project row must exist, or the row access throws.
            ProjectInfo projectInfo = new ProjectInfo(projectId);
            DataTable dtProject = projectInfo.GetProjectInfo().Tables[0];
            string myResolution = dtProject.Rows[0]["PJ_SCREEN_RATE"].ToString();
            Size size = Tools.Instance().ConvertResolution(myResolution);
            return size;
        }
        #region 弹窗
        /// <summary>
        /// 打开软件键盘按钮的单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_softkeyboard_Click(object sender, EventArgs e)
        {
            // The on-screen keyboard is started only when the executable exists at that fixed
            // path. Otherwise the click does nothing.
            if (System.IO.File.Exists("C:\\Windows\\System32\\osk.exe"))
            {
                System.Diagnostics.Process p = System.Diagnostics.Process.Start("C:\\Windows\\System32\\osk.exe");
            }
        }
        /// <summary>
        /// 弹出图层编辑器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StartLayer(object sender, EventArgs e)
        {
            // `btn_layer.Tag` holds the toggle state. True shows the layer window, while false or
            // null hides it.
            if (btn_layer.Tag as bool? == true)
            {
                LayerShow();
            }
            else
            {
                LayerHide();
            }
        }
        private void LayerShow()
        {
            // The layer window is created on first use, both here and in `LayerHide`. Showing it
            // flips the tag to false, so the next click hides it.
            if (PayerForm == null)
            {
                InitialPayerControls();
            }
            PayerForm.Show(this);
            btn_layer.Tag = false;
            this.btn_layer.BackgroundImage = Resource.editor_open_layer;
            moveXY(true);
        }
        private void LayerHide()
        {
            if (PayerForm == null)
            {
                InitialPayerControls();
            }
            PayerForm.Hide();
            // Hiding sets the tag back to true and swaps the icon. `moveXY(true)` then runs, the
            // same as after showing.
            btn_layer.Tag = true;
            this.btn_layer.BackgroundImage = Resource.editor_closed_layer;
            moveXY(true);
        }
        #endregion
        #region 图层编辑器 控制按钮
        /// <summary>
        /// 分辨率修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbxResolution_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected item is parsed as "W*H", with spaces trimmed. For example, "1024 * 768"
            // gives a 1024x768 size, and extra parts after the second are ignored. Any text that
            // does not parse shows an invalid-property message.
            string item = this.cbxResolution.MyControl.SelectedItem.ToString();
            //当前分辨率实例
            int intfirst, intsecond;
            string[] strArray = item.Split('*');
            if (strArray.Length > 1 && int.TryParse(strArray[0].Trim(), out intfirst) && int.TryParse(strArray[1].Trim(), out intsecond))
            {
                _Project.ProgrammeResolution = new Size(intfirst, intsecond);
                SetScreen();
            }
            else
            {
                MessageBox.Show(Resource.tipsInvalidProperty + item);
            }
        }

        #endregion
        #region
        private void btn_layer_Enter(object sender, EventArgs e)
        {
            // The tooltip stays on the layer button for 2000 ms.
            ttp_Tip.Show(Resource.wdControllerLayer, this.btn_layer, 2000);
        }
        #endregion
        #endregion

        #endregion

        #region 额外方法
        private void btn_back_Click(object sender, EventArgs e)
        {
            // The form closes only after the user confirms with OK.
            if (System.Windows.Forms.MessageBox.Show(Resource.tipsSurExitMotherboard, Resource.wdMessage, MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                this.Close();
            }
        }

        private void auto_cutToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The selection's ID is read before the cut, because the cut removes the selected
            // element. Cutting the video placeholder image also removes its container and script
            // elements.
            string id = this.GetSelectionId();
            this.Cut();
            if (!string.IsNullOrEmpty(id))
            {
                if (id == "videoWplImg")
                {
                    Controller.DocUtil.ClearElement(this.Document, "videoContainer");
                    Controller.DocUtil.ClearElement(this.Document, "videoScript");
                }
            }
        }
        private void auto_copyToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            this.Copy();
        }
        private void auto_pasteToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            this.Paste();
        }
        private void auto_deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The ID is captured before deleting. Deleting the video placeholder also clears the
            // hidden container and the script.
            string id = this.GetSelectionId();
            this.Delete();
            //如果是视频 删除隐藏div
            if (!string.IsNullOrEmpty(id))
            {
                if (id == "videoWplImg")
                {
                    Controller.DocUtil.ClearElement(this.Document, "videoContainer");
                    Controller.DocUtil.ClearElement(this.Document, "videoScript");
                }
            }

            #region 删除页面内的对应元素：
            // The controller item bound to the deleted element is removed both from the collection
            // and from the HTML. Each step ignores its own errors, so a failure in one does not
            // stop the other.
            try
            {
                if (this._ControllerBuilder != null)
                {
                    IControllerConcourseItem item = _ControllerBuilder.Concourse().GetItem(_ControllerBuilder.ViewIDPredicate(id));
                    if (item != null)
                    {
                        try
                        {
                            _ControllerBuilder.Concourse().RemoveItem(item);
                        }
                        catch { }
                        try
                        {
                            item.Controller().RemoveContent(this.webBrowser.Document, id);//remove from html
                        }
                        catch { }
                    }
                }
            }
            catch { }
            #endregion
        }

        private void auto_cleanBackgroundToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The context menu entry only forwards to `cleanBackground`.
            this.cleanBackground();
        }

        #endregion

    }
}
