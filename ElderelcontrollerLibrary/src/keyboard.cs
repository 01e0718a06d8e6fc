/*
 * Soft keyboard command. Each click starts a new process for SKB.exe with the KB folder under the
 * startup path as its working directory. ExecNewTextController returns true when the newer rich
 * text control is selected, and GetAegisTargets returns 文字操作 while design mode is open and 建筑块
 * otherwise.
 */
using System.ComponentModel;
using System.Windows.Forms;
using mshtml;
using Elderel.Controller;
using Elderel.ResourceLib;
using System.Diagnostics;

namespace Elderel.controllerLibrary
{
    /// <summary>
    /// am6 软键盘
    /// </summary>
    [ControllerAttribute("e18keyboard", Description = "", Author = "", CreateDate = "")]
    public class keyboard : BaseController
    {
        public keyboard()
        {
            this.Description = Resource.wdSoftKeyboard;
            this.BgImg = Resource.keyboard;
        }
        protected override void ClickInsert()
        {
            // The top form is looked up and cast, which throws if the object returned is not a
            // TopForm, but it is not used afterwards.
            TopForm topForm = (TopForm)myBase.GetTopForm(AppControll);
            Process myProc = new Process();
            ProcessStartInfo psi = new ProcessStartInfo("SKB.exe");
            psi.WorkingDirectory = Application.StartupPath + @"\KB";
            myProc.StartInfo = psi;
            myProc.Start();
        }

        protected override bool ExecNewTextController()
        {
            //特殊处理 原来为执行关闭设计  但出于扩展功能还是执行 判断新富文本是否存在 
            if (BaseTextController.NTextControllerSelected)
                return true;
            return false;
        }

        public override Elderel.Controller.CirculatesTarget.ETarget GetAegisTargets()
        {
            // The result depends on IsOpenDesign at the moment of the call, so it can change
            // between calls.
            if (IsOpenDesign)
                return CirculatesTarget.ETarget.文字操作;
            return CirculatesTarget.ETarget.建筑块;
        }
    }
}
