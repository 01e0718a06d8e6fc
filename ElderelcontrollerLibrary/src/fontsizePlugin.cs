/*
 * Font size command. CreateForm fills a drop-down list with nine named sizes and preselects the
 * third one. ClickInsert sends the selected item's Display value to the document as the FontSize
 * command. ExecNewTextController returns true when BaseTextController.NTextControllerSelected is
 * set, which marks the newer rich text control as selected.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using mshtml;
using Elderel.Controller;
using Elderel.ResourceLib;
namespace Elderel.controllerLibrary
{
    /// <summary>
    /// am130 字号
    /// </summary>
    [ControllerAttribute("e01fontSize", Description = "", Author = "", CreateDate = "")]
    public class fontSize : BaseController
    {
        public fontSize()
        {
            this.Description = Resource.wdFontSize;
            this.BgImg = Resource.fontSize;
        }
        /// <summary>
        /// 这里基于Fz2012后的扩展 用于修改新文本框的控件 去掉原有的功能
        /// </summary>
        /// <returns></returns>
        protected override bool ExecNewTextController()
        {
            //特殊处理 原来为执行关闭设计  但出于扩展功能还是执行 判断新富文本是否存在 
            if (BaseTextController.NTextControllerSelected)
                return true;
            return false;
        }
        /// <summary>
        /// Reads cbNameXY, which is created only in CreateForm, so CreateForm must run first; when
        /// no item is selected the method returns without sending a command.
        /// </summary>
        protected override void ClickInsert()
        {
            if (cbNameXY.SelectItem == null)
                return;
            // The command receives the item's Display member, the same member that FormatString
            // names for the visible list text.
            string wd = ((ListItem<string, string>)cbNameXY.SelectItem).Display;
            Document.ExecCommand("FontSize", false, wd);
        }

        public override Elderel.Controller.CirculatesTarget.ETarget GetAegisTargets()
        {
            return CirculatesTarget.ETarget.操作_非文本 | CirculatesTarget.ETarget.无样式 | CirculatesTarget.ETarget.图片 | CirculatesTarget.ETarget.表格样式;
        }

        private Controller.ComboBox cbNameXY;
        /// <summary>
        /// Builds the size picker on the TabInfo tab. Each entry pairs a resource name with a pixel
        /// string, and the list is bound as a read-only drop-down.
        /// </summary>
        protected override void CreateForm()
        {
            List<ListItem<string, string>> items = new List<ListItem<string, string>>();
            items.Add(new ListItem<string, string>(Resource.YS4Size1, "7px"));
            items.Add(new ListItem<string, string>(Resource.YS4Size2, "8px"));
            items.Add(new ListItem<string, string>(Resource.YS4Size3, "10px"));
            items.Add(new ListItem<string, string>(Resource.YS4Size4, "12px"));
            items.Add(new ListItem<string, string>(Resource.YS4Size5, "14px"));
            items.Add(new ListItem<string, string>(Resource.YS4Size6, "18px"));
            items.Add(new ListItem<string, string>(Resource.YS4Size7, "24px"));
            items.Add(new ListItem<string, string>(Resource.YS4Size8, "36px"));
            items.Add(new ListItem<string, string>(Resource.YS4Size9, "72px"));

            cbNameXY = new Controller.ComboBox();
            cbNameXY.Size = new Size(225, 23);
            cbNameXY.Location = new Point(15, 50);
            cbNameXY.FormatString = "Display";
            cbNameXY.DropDownStyle = ComboBoxStyle.DropDownList;
            cbNameXY.DataSource = items;
            // Starts on the third entry, the one paired with "10px".
            cbNameXY.SelectItem = items[2];
            TabInfo.Controls.Add(cbNameXY);
        }
    }
}
