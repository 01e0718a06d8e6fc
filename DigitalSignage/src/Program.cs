/*
 * Opens the WinForms editor for one session. Before any form is created, it calls
 * SqliteAccessBlock.CreateDatabase for the data folder under the startup path, registers
 * ProjectInfo with the facade and loads the editor controls. With -template as the first argument,
 * it runs an EditorForm for a new master and returns. Otherwise the first argument is the project
 * ID and the optional second one is the scene ID.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Elderel.Controls.Editor;
using Elderel.Core.Command;
using Elderel.Core.Facade;
using Elderel.SqliteData;

namespace Elderel
{
    /// <summary>
    /// 主程序：打开编辑器。命令行给出项目ID（和场景ID）时编辑该项目，否则新建一个项目；
    /// 参数 -template 新建一个母版
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // 没有数据库时按发布的表结构创建
            SqliteAccessBlock.CreateDatabase(Path.Combine(Application.StartupPath, "data"));
            // 编辑器经门面调用、却没有人注册的命令
            EbFacade.RegisterCommand<ProjectInfo>("ProjectInfo");
            ProgramGlobal.Instance().LoadEditorControls();

            if (args.Length > 0 && args[0] == "-template")
            {
                // 新建一个母版（模板），可选分辨率
                Application.Run(new EditorForm(new WindowsState(), null, "", "", false, "", "Motherboard", Size.Empty));
                return;
            }
            string projectId = args.Length > 0 ? args[0] : null;
            string sceneId = args.Length > 1 ? args[1] : null;
            if (string.IsNullOrEmpty(projectId))
            {
                // With no project ID, a project is inserted first, named from the "project" prefix
                // and given the size string 1024*768, and the returned value is the project that
                // gets opened.
                projectId = new Project().ReturnInsertNewProjectName(Project.GetNewName("project", string.Empty), "1024*768", "");
            }
            EditorForm editor = new EditorForm(new WindowsState(), projectId, sceneId);
            // 编辑项目的场景：显示场景栏
            editor.CurrentMaterialType = MaterialType.Template;
            Application.Run(editor);
        }

        /// <summary>
        /// 编辑器的父窗口接口；这里没有父窗口
        /// </summary>
        private class WindowsState : IWindowsStateInteractive
        {
            public void EditorChanged(FormWindowState state)
            {
            }

            public void InitEvent(object sender, EventArgs e)
            {
            }
        }
    }
}
