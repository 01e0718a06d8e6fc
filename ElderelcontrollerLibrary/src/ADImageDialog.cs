/*
 * Edits an ImageComponent's image list, display mode, size and switching interval. The
 * txtImagesSrc box holds file paths joined by '*', and each change to it rebuilds lstbxOrder
 * through BindOrderList. Moving an entry up or down rewrites that text through BindtxtImage, which
 * keeps the box and the list in step. On submit, the text is read back into the list, each file
 * name is checked, and FilePath, DisplayMode, DisplayZoom and Interval are written to Component
 * before the dialog closes with OK. The two radio buttons enable or disable the width and height
 * boxes through SetDisplayMode.
 */
using System;
using System.Windows.Forms;
using Elderel.Controller;
using Elderel.ResourceLib;
using Elderel.Core.Command;
using System.IO;
using System.Drawing;

namespace Elderel.controllerLibrary
{
    public partial class ADImageDialog : Form
    {
        public ADImageDialog()
        {

            InitializeComponent();
            // Multiselect lets several BMP, JPG or GIF files be picked at once; btnImagesSrc_Click
            // joins them into one string.
            openFileDialog1.Filter = "Image Files(*.BMP;*.JPG;*.GIF)|*.BMP;*.JPG;*.GIF";
            openFileDialog1.Multiselect = true;
            resourcePanel1.Type = "Image";
            resourcePanel1.MutiSelect = true;
        }

        private Elderel.Controller.ImageComponent _component = null;
        /// <summary>
        /// Creates an ImageComponent on first read when the parameterless constructor was used, so
        /// btnSubmit_Click always has an object to write into.
        /// </summary>
        public Elderel.Controller.ImageComponent Component
        {
            get
            {
                if (_component == null) _component = new ImageComponent();
                return _component;
            }
        }

        /// <summary>
        /// Chains to this() so the controls exist before their text is set. Width and height are
        /// copied only when DisplayZoom is non-empty, and the time only when Interval is above
        /// zero; otherwise the designer defaults 600, 400 and 9 stay.
        /// </summary>
        public ADImageDialog(ImageComponent imageComponent)
            : this()
        {
            _component = imageComponent;
            resourcePanel1.OldResourceSrcs = _component.FilePath;
            if (_component.DisplayZoom != Size.Empty)
            {
                txtWidth.Text = _component.DisplayZoom.Width.ToString();
                txtHeight.Text = _component.DisplayZoom.Height.ToString();
            }
            if (_component.Interval > 0)
            {
                txtTime.Text = _component.Interval.ToString();
            }
            // Checking a radio button raises CheckedChanged, which updates the size boxes.
            switch (_component.DisplayMode)
            {
                case DisplayMode.FullScreen:
                    rbFullScreen.Checked = true;
                    break;
                case DisplayMode.Customize:
                    rbCustomize.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Joins the picked paths with '*' and drops the trailing star, e.g. "a.jpg" and "b.gif"
        /// become "a.jpg*b.gif*", then "a.jpg*b.gif". If the file dialog is cancelled, the text is
        /// left as it was.
        /// </summary>
        private void btnImagesSrc_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string tempFileNames = string.Empty;
                string[] fileNameArray = openFileDialog1.FileNames;
                foreach (string fileName in fileNameArray)
                {
                    tempFileNames += fileName + "*";
                }
                if (tempFileNames != string.Empty)
                {
                    tempFileNames = tempFileNames.Substring(0, tempFileNames.Length - 1);
                    txtImagesSrc.Text = tempFileNames;
                }
            }
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            // Rebuilds the list from the current text, so hand-typed paths are included.
            BindOrderList();

            string tempFileNames = string.Empty;
            string tempFileName;

            foreach (ListItem<string, string> item in this.lstbxOrder.Items)
            {
                tempFileName = item.Value;
                // If CheckString flags a file name, the method returns before writing anything or
                // closing the dialog, because FilePath is only set after the loop finishes.
                if (Elderel.Core.Command.Tools.Instance().CheckString(Path.GetFileNameWithoutExtension(tempFileName)))
                {
                    MessageBox.Show("1028: "+Resource.tipsFileNameContainSC);
                    return;
                }
                tempFileNames += tempFileName + "*";
            }
            // With an empty list, FilePath keeps its previous value.
            if (tempFileNames != string.Empty)
            {
                tempFileNames = tempFileNames.Substring(0, tempFileNames.Length - 1);
                Component.FilePath = tempFileNames;
            }

            Component.DisplayMode = rbFullScreen.Checked ? DisplayMode.FullScreen : DisplayMode.Customize;

            //图片大小
            if (Component.DisplayMode == DisplayMode.Customize)
            {
                string strWidth = txtWidth.Text.Trim();
                string strHeight = txtHeight.Text.Trim();
                // The size is written only in Customize mode, so FullScreen leaves the old
                // DisplayZoom in place. If either box fails CheckNumber, the size falls back to
                // 800×600, not the designer's 600×400.
                if (Tools.Instance().CheckNumber(strWidth) && Tools.Instance().CheckNumber(strHeight))
                {
                    Component.DisplayZoom = new Size(int.Parse(strWidth), int.Parse(strHeight));
                }
                else
                {
                    Component.DisplayZoom = new Size(800, 600);
                }
            }

            //切换时间
            string interval = txtTime.Text.Trim();
            // The fallback of 9 matches txtTime's starting text.
            if (Tools.Instance().CheckNumber(interval))
            {
                Component.Interval = int.Parse(interval);
            }
            else
            {
                Component.Interval = 9; //默认9秒
            }

            // The caller reads Component after seeing OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void resourcePanel1_ResourceSelect(object sender, ResourcePanel.ResourceSelectEventArgs e)
        {
            txtImagesSrc.Text = e.FilePath;
        }

        /// <summary>
        /// BindtxtImage sets the text, which fires TextChanged, clears the list and refills it, so
        /// the selection is restored afterwards. An index of 0, or -1 when nothing is selected,
        /// does nothing.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            int index = lstbxOrder.SelectedIndex;
            if (index > 0)
            {
                object item = lstbxOrder.SelectedItem;
                lstbxOrder.Items.RemoveAt(index);
                lstbxOrder.Items.Insert(index - 1, item);
                BindtxtImage();
                lstbxOrder.SelectedIndex = index - 1;
            }
        }

        /// <summary>
        /// Skips both the case with no selection (-1) and the last item. The selection is restored
        /// after the rebuild, as in btnUp_Click.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            int length = lstbxOrder.Items.Count;
            int index = lstbxOrder.SelectedIndex;
            if (index >= 0 && index < length - 1)
            {
                object item = lstbxOrder.SelectedItem;
                lstbxOrder.Items.RemoveAt(index);
                lstbxOrder.Items.Insert(index + 1, item);
                BindtxtImage();
                lstbxOrder.SelectedIndex = index + 1;
            }
        }

        /// <summary>
        /// The inverse of BindOrderList: it joins each item's Value, the full path, with '*' in
        /// list order.
        /// </summary>
        private void BindtxtImage()
        {
            System.Windows.Forms.ListBox.ObjectCollection objs = lstbxOrder.Items;
            string tempFileNames = "";
            foreach (ListItem<string, string> item in objs)
            {
                tempFileNames += item.Value + "*";
            }
            if (tempFileNames != "")
                tempFileNames = tempFileNames.Substring(0, tempFileNames.Length - 1);
            txtImagesSrc.Text = tempFileNames;
        }
        /// <summary>
        /// Splits on '*'. Each item keeps the full path as its value and the name without extension
        /// as its display text. Two stars in a row produce an empty entry.
        /// </summary>
        private void BindOrderList()
        {
            lstbxOrder.Items.Clear();
            string strPath = txtImagesSrc.Text;
            if (string.IsNullOrEmpty(strPath)) return;
            string[] pathArray = strPath.Split('*');
            foreach (string path in pathArray)
            {
                lstbxOrder.Items.Add(new ListItem<string, string>(path, Path.GetFileNameWithoutExtension(path)));
            }
            lstbxOrder.DisplayMember = "Display";
            lstbxOrder.ValueMember = "Value";
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void rbCustomize_CheckedChanged(object sender, EventArgs e)
        {
            SetDisplayMode();
        }
        /// <summary>
        /// Reads the radio buttons rather than the sender, so running it twice on one switch gives
        /// the same result. DisplayMode is written to the component on submit.
        /// </summary>
        private void SetDisplayMode()
        {
            if (rbFullScreen.Checked)
            {
                txtWidth.Enabled = false;
                txtHeight.Enabled = false;
            }
            else
            {
                txtWidth.Enabled = true;
                txtHeight.Enabled = true;
            }
        }

        private void rbFullScreen_CheckedChanged(object sender, EventArgs e)
        {
            SetDisplayMode();
        }

        /// <summary>
        /// Runs once the form loads so the size boxes match whichever radio button is checked,
        /// whether by the designer or by the constructor.
        /// </summary>
        private void ADImageDialog_Load(object sender, EventArgs e)
        {
            SetDisplayMode();
        }

        private void txtImagesSrc_TextChanged(object sender, EventArgs e)
        {
            BindOrderList();
        }
    }
}
