/*
 * Collects the settings for a prize-draw screen in a borderless dialog: a title, the screen
 * resolution, an optional background image, and a participant list typed one entry per line as
 * name:number. Confirm runs CheckTitle, CheckResolution and CheckBackgroundImg, then
 * Standardization. Standardization splits the text with NeatenSingleData and TryNeatenData,
 * rewrites the box without duplicates and reports problems. Only when every line is valid does
 * GetResult build the participant list, and the form then closes with OK. The result is read
 * through Config; SetConfig can fill it before the form is shown so the Load handler pre-fills the
 * fields, and cancel or close reset it to null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DrawEditTemplate
{
    public partial class OrdonnanceForm : Form
    {
        /// <summary>
        /// Result of the dialog. It holds whatever SetConfig passed in until Confirm succeeds and
        /// replaces it; cancel or close set it back to null.
        /// </summary>
        private ConfigInformation _Config;

        public OrdonnanceForm()
        {
            InitializeComponent();
            // Starts with no configuration, so Load leaves the designer defaults (title, 1024 by
            // 768) unless SetConfig is called before the form is shown.
            _Config = null;
        }

        private void btn_Confirm_Click(object sender, EventArgs e)
        {
            string title = null;
            string imgPah = null;
            Size resolution;
            //格式(名字:号码) 以回车区分下条数据
            string data = rtbx_Participators.Text.Trim();
            // The && chain stops at the first failing check, so the user sees only one message at
            // a time, in the order title, resolution, image. The participant text is validated
            // only after all three checks pass.
            if (CheckTitle(out title) && CheckResolution(out resolution) && CheckBackgroundImg(out imgPah))
            {
                // Standardization rewrites the text box, dropping duplicates and normalising
                // separators. For that reason the text is read again before GetResult parses it.
                if (Standardization(data))
                {
                    //标准化成功
                    data = rtbx_Participators.Text.Trim();
                    // A new object is built here rather than the one passed to SetConfig being
                    // changed, so a caller's object is left untouched until this point.
                    _Config = new ConfigInformation();
                    _Config.Title = title;
                    _Config.Resolution = resolution;
                    _Config.BackgroundImg = imgPah;
                    _Config.Participators = GetResult(data);

                    // Setting DialogResult lets a ShowDialog caller see OK and then read Config.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Clearing the result tells the caller that nothing was chosen, even if SetConfig had
            // supplied a configuration.
            _Config = null;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Validates the participant text, rebuilds the text box from it, and returns true only if
        /// every line is well formed and unique. It shows one message listing duplicates and bad
        /// lines, and selects the first bad line in the box.
        /// </summary>
        private bool Standardization(string data)
        {
            string[] singleData = NeatenSingleData(data);
            // Character offset and length of the first bad line in the rebuilt text. The value -1
            // means no bad line was found.
            int index = -1;
            int length = 0;

            bool success = true;
            //数据格式不正格(1.名字不能为空;2.名字与号码中用:分开)
            List<string> unFormatData = new List<string>();
            //重复的数据
            Dictionary<string, int> repetitionData = new Dictionary<string, int>();
            //素具
            List<string> sds = new List<string>();
            string newData = string.Empty;
            if (singleData != null && singleData.Length > 0)
            {
                for (int i = 0; i < singleData.Length; i++)
                {
                    string sd = singleData[i];
                    // Lines are compared exactly, without trimming, so "Tom:1" and "Tom:1 " count
                    // as different entries. Only exact repeats land in the duplicate branch.
                    if (!sds.Contains(sd))
                    {
                        sds.Add(sd);

                        string[] adata = null;
                        if (TryNeatenData(sd, out adata))
                        {
                            // Accepts exactly one colon with a non-empty name; the number may be
                            // empty. For example, "Tom:123" and "Tom:" pass, while "Tom", ":123"
                            // and "a:b:c" fail.
                            if (adata.Length == 2 && !string.IsNullOrEmpty(adata[0]))
                            {
                                newData += adata[0] + ':' + adata[1] + ADATA_SEPARATOR;
                            }
                            else
                            {
                                if (index == -1)
                                {
                                    //记录第一错误格式
                                    string cdata = newData.Replace("\n", "");
                                    index = cdata.Length;
                                    length = sd.Length;
                                }
                                // Bad lines are kept in the box so they can be selected and
                                // corrected. Duplicates are not written back, which is why the
                                // message says they were removed.
                                newData += sd + ADATA_SEPARATOR;
                                unFormatData.Add(sd);
                                success = false;
                            }
                        }
                        else
                        {
                            if (index == -1)
                            {
                                //记录第一错误格式
                                string cdata = newData.Replace("\n", "");
                                index = cdata.Length;
                                length = sd.Length;
                            }
                            newData += sd + ADATA_SEPARATOR;
                            unFormatData.Add(sd);
                            success = false;
                        }
                    }
                    else
                    {
                        //重复的数据
                        if (!repetitionData.ContainsKey(sd))
                        {
                            repetitionData.Add(sd, 1);
                        }
                        else
                        {
                            // The counter starts at 1 on the second occurrence, so it reports the
                            // number of extra copies. Three identical lines give "重复 2 次".
                            repetitionData[sd]++;
                        }
                        success = false;
                    }
                }
            }
            else
            {
                MessageBox.Show("请填写抽奖人名单");
                success = false;
            }

            // The text is replaced on every call, valid or not, so what the user sees afterwards
            // is the normalised text with separators "\r\n" and ASCII colons.
            rtbx_Participators.Text = string.Empty;
            rtbx_Participators.AppendText(newData);

            string result = string.Empty;
            if (repetitionData != null && repetitionData.Count > 0)
            {
                //重复数据
                string tempMessage = "以下是重复数据(已移除):" + Environment.NewLine;
                foreach (KeyValuePair<string, int> kvp in repetitionData)
                {
                    tempMessage += kvp.Key + " 重复 " + kvp.Value + " 次" + Environment.NewLine;
                }
                result += tempMessage + Environment.NewLine;
            }

            if (unFormatData != null && unFormatData.Count > 0)
            {
                string tempMessage = "以下是数据格式不正格(1.名字不能为空;2.名字与号码中用" + ':' + "分隔):" + Environment.NewLine;
                foreach (string sd in unFormatData)
                {
                    tempMessage += sd + "\t";
                }
                result += tempMessage + Environment.NewLine;
            }
            if (!string.IsNullOrEmpty(result))
            {
                result = "以下数据异常:" + Environment.NewLine + result;
                MessageBox.Show(result);
            }

            // Selection happens after the message box closes, so the focus ends in the text box on
            // the first bad line.
            if (index != -1)
            {
                try
                {
                    //选中异常数据
                    rtbx_Participators.Select(index, length);
                    rtbx_Participators.Focus();
                }
                catch
                { }
            }

            return success;
        }

        /// <summary>
        /// 选择背景图片
        /// </summary>
        private void btn_SelectBackgroundImg_Click(object sender, EventArgs e)
        {
            // Starting the dialog at the current preview path lets the user see the previous
            // choice.
            if (!string.IsNullOrEmpty(pbx_pview.ImageLocation) && File.Exists(pbx_pview.ImageLocation))
            {
                ofdg_SelectBackgroundImg.FileName = pbx_pview.ImageLocation;
            }
            ofdg_SelectBackgroundImg.Filter = "图片|*.jpg;*.jpeg;*.bmp;*.png";
            if (DialogResult.OK.Equals(ofdg_SelectBackgroundImg.ShowDialog()))
            {
                if (File.Exists(ofdg_SelectBackgroundImg.FileName))
                {
                    pbx_pview.ImageLocation = ofdg_SelectBackgroundImg.FileName;
                    pbx_pview.Refresh();
                }
            }
            else
            {
                // Cancelling the dialog clears both the file name and the preview.
                // CheckBackgroundImg then treats this as "no image" and succeeds with an empty
                // path.
                ofdg_SelectBackgroundImg.FileName = string.Empty;
                pbx_pview.ImageLocation = null;
                pbx_pview.Image = null;
            }
        }
        /// <summary>
        /// 获取标准结果
        /// </summary>
        private List<Participator> GetResult(string data)
        {
            // Splits and deduplicates in the same way Standardization does, but silently skips bad
            // lines. Since Confirm only calls this after Standardization returned true, every line
            // here is already valid.
            List<Participator> result = new List<Participator>();
            string[] singleData = NeatenSingleData(data);
            //素具
            List<string> sds = new List<string>();
            if (singleData != null && singleData.Length > 0)
            {
                for (int i = 0; i < singleData.Length; i++)
                {
                    string sd = singleData[i];
                    if (!sds.Contains(sd))
                    {
                        sds.Add(sd);

                        string[] adata = null;
                        if (TryNeatenData(sd, out adata))
                        {
                            if (adata.Length == 2 && !string.IsNullOrEmpty(adata[0]))
                            {
                                Participator avalue = new Participator();
                                avalue.Name = adata[0];
                                avalue.Phone = adata[1];
                                result.Add(avalue);
                            }
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// 规范化数据
        /// </summary>
        /// <param name="data">源文本数据</param>
        private string[] NeatenSingleData(string data)
        {
            //保证数据的可拆分
            string[] singleData = null;
            //去首尾空白
            if (!string.IsNullOrEmpty(data) && !string.IsNullOrEmpty(data.Trim()))
            {
                // Line endings are unified in three steps: "\r\n" becomes "\n", a lone "\r"
                // becomes "\n", then every "\n" becomes "\r\n". Example: "A:1\rB:2\n\nC:3" becomes
                // "A:1\r\nB:2\r\n\r\nC:3". The empty entry is then removed by the split, giving
                // three lines.
                data = data.Trim();
                data = data.Replace(ADATA_SEPARATOR, ADATA_SEPARATOR_CARRY);
                data = data.Replace(ADATA_SEPARATOR_TEMP, ADATA_SEPARATOR_CARRY);
                data = data.Replace(ADATA_SEPARATOR_CARRY, ADATA_SEPARATOR);
                // Full-width colons typed with a Chinese input method are converted to ':' so that
                // either form separates name and number.
                char maohaoChinese = '：';
                data = data.Replace(maohaoChinese, DATA_SEPARATOR);
                // Returns null for empty or whitespace-only input. Callers treat null the same as
                // an empty array.
                singleData = data.Split(new string[] { ADATA_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
            }
            return singleData;
        }
        /// <summary>
        /// 尝试规范化数据
        /// </summary>
        /// <param name="data">源文本数据</param>
        private bool TryNeatenData(string data, out string[] adata)
        {
            bool success = false;
            adata = null;
            // Splitting without removing empty entries keeps the empty name in ":123", so the
            // caller can reject it by position.
            if (!string.IsNullOrEmpty(data) && !string.IsNullOrEmpty(data.Trim()))
            {
                char maohaoChinese = '：';
                data = data.Replace(maohaoChinese, DATA_SEPARATOR);
                string[] value = data.Split(new char[] { DATA_SEPARATOR }, StringSplitOptions.None);
                // For non-blank input Split returns at least one element, so this method succeeds
                // whenever the line has visible text. The caller decides validity from the element
                // count.
                if (value != null && value.Length > 0)
                {
                    adata = value;
                    success = true;
                }
            }
            return success;
        }
        /// <summary>
        /// 验证背景图片
        /// </summary>
        /// <param name="path">地址</param>
        private bool CheckBackgroundImg(out string path)
        {
            // An empty file name means no image was chosen. That is allowed and yields an empty
            // path with success.
            if (!string.IsNullOrEmpty(ofdg_SelectBackgroundImg.FileName.Trim()))
            {
                string filePath = ofdg_SelectBackgroundImg.FileName.Trim();
                if (!File.Exists(filePath))
                {
                    MessageBox.Show("文件不存在,请重新选择");
                    // When the stored file has vanished, the chooser is reopened right away.
                    // Confirm still fails this time and must be pressed again.
                    btn_SelectBackgroundImg_Click(ofdg_SelectBackgroundImg, new System.EventArgs());
                    path = string.Empty;
                    return false;
                }
                else
                {
                    path = filePath;
                    return true;
                }
            }
            else
            {
                //文件路径还未选择
                path = string.Empty;
                return true;
            }

        }
        /// <summary>
        /// 验证抽奖屏分辨率
        /// </summary>
        private bool CheckResolution(out Size resolution)
        {
            // If either field is blank, this returns false with no message, so Confirm does
            // nothing visible.
            if (!string.IsNullOrEmpty(tbx_resolution_width.Text.Trim()) && !string.IsNullOrEmpty(tbx_resolution_height.Text.Trim()))
            {
                string width = tbx_resolution_width.Text.Trim();
                string height = tbx_resolution_height.Text.Trim();
                // Full-width digits are converted first, so "１０２４" parses as 1024. Zero passes the
                // check; only negative values are refused.
                width = ToDBC(width).Trim();
                height = ToDBC(height).Trim();

                int iWidth;
                if (int.TryParse(width, out iWidth))
                {
                    if (!(iWidth >= 0))
                    {
                        MessageBox.Show("分辨率的宽不能小于0");
                        tbx_resolution_width.Focus();
                        resolution = new Size();
                        return false;
                    }
                }
                else
                {
                    MessageBox.Show("分辨率的宽必须是整数");
                    tbx_resolution_width.Focus();
                    resolution = new Size();
                    return false;
                }

                int iHeight;
                if (int.TryParse(height, out iHeight))
                {
                    if (!(iHeight >= 0))
                    {
                        MessageBox.Show("分辨率的高不能小于0");
                        tbx_resolution_height.Focus();
                        resolution = new Size();
                        return false;
                    }
                }
                else
                {
                    MessageBox.Show("分辨率的高必须是整数");
                    tbx_resolution_height.Focus();
                    resolution = new Size();
                    return false;
                }

                resolution = new Size(iWidth, iHeight);
                return true;
            }
            else
            {
                resolution = new Size();
                return false;
            }
        }
        /// <summary>
        /// 验证标题
        /// </summary>
        private bool CheckTitle(out string title)
        {
            if (!string.IsNullOrEmpty(tbx_ContentTitle.Text.Trim()))
            {
                title = tbx_ContentTitle.Text.Trim();
                return true;
            }
            else
            {
                MessageBox.Show("标题不能为空");
                tbx_ContentTitle.Focus();
                title = null;
                return false;
            }
        }
        /// <summary>
        /// 获取处理数据的结果
        /// </summary>
        public ConfigInformation Config { get { return _Config; } }

        /// <summary>
        /// 全角字符转半角字符
        /// </summary>
        private string ToDBC(string input)
        {
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                // 12288 is the full-width (ideographic) space, which maps to the ASCII space 32.
                if (c[i] == 12288)//空格
                {
                    c[i] = (char)32;
                    continue;
                }
                // Full-width ASCII forms U+FF01 to U+FF5E sit exactly 0xFEE0 above their ASCII
                // counterparts. For example, '１' (U+FF11) minus 0xFEE0 gives '1' (U+0031).
                if (c[i] > '\xFF00' && c[i] < '\xFF5F')
                    c[i] = (char)(c[i] - '\xFEE0');
            }
            return new string(c);
        }
        /// <summary>
        /// 显示示例
        /// </summary>
        private void lll_help_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Shown modelessly, so the example window can stay open while the list is edited.
            StandardzationHelpForm form = new StandardzationHelpForm();
            form.Show();
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        private void OrdonnanceForm_Load(object sender, EventArgs e)
        {
            //初始化配置
            if (Config != null)
            {
                // Pre-fills from the configuration given through SetConfig. It runs on Load, so
                // SetConfig must be called before Show or ShowDialog.
                tbx_ContentTitle.Text = Config.Title;
                tbx_resolution_width.Text = Config.Resolution.Width.ToString();
                tbx_resolution_height.Text = Config.Resolution.Height.ToString();
                // A stored path whose file no longer exists is ignored, leaving the chooser empty
                // so CheckBackgroundImg will not complain about it.
                if (File.Exists(Config.BackgroundImg))
                {
                    //显示背景图片
                    pbx_pview.ImageLocation = Config.BackgroundImg;
                    ofdg_SelectBackgroundImg.FileName = Config.BackgroundImg;
                }

                if (Config.Participators != null && Config.Participators.Count > 0)
                {
                    string data = string.Empty;
                    for (int i = 0; i < Config.Participators.Count; i++)
                    {
                        // Rebuilds the text in the same name:number per line form that
                        // NeatenSingleData and TryNeatenData parse, so saved data passes
                        // Standardization unchanged.
                        data += Config.Participators[i].Name + DATA_SEPARATOR + Config.Participators[i].Phone + ADATA_SEPARATOR;
                    }
                    if (!string.IsNullOrEmpty(data))
                    {
                        rtbx_Participators.Text = data;
                    }
                }
            }
        }

        #region 常量
        //键值对中分隔符
        private const char DATA_SEPARATOR = ':';
        //数组中分隔符
        private const string ADATA_SEPARATOR = "\r\n";
        /// <summary>
        /// Intermediate form used by NeatenSingleData so that "\r\n", "\n" and "\r" all end as a
        /// single "\r\n".
        /// </summary>
        private const string ADATA_SEPARATOR_CARRY = "\n";
        private const string ADATA_SEPARATOR_TEMP = "\r";
        #endregion

        /// <summary>
        /// Must be called before the form loads for the fields to be pre-filled. The same object is
        /// also returned by Config if the user cancels nothing and Confirm is never pressed.
        /// </summary>
        public void SetConfig(ConfigInformation config)
        {
            _Config = config;
        }

        #region 操作标题栏
        //拖动窗体自带函数
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        /// <summary>
        /// SC_MOVE plus HTCAPTION is sent as the wParam of WM_SYSCOMMAND. It asks the window to
        /// start a move as if its caption were dragged.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        //关闭
        private void btnclose_Click(object sender, EventArgs e)
        {
            // Acts like the Cancel button, because the borderless form has no system close box.
            _Config = null;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        private void pantitle_MouseDown(object sender, MouseEventArgs e)
        {
            Title_MouseDown(sender, e);
        }
        //拖动标题栏移动窗体
        private void Title_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The title panel is 29 pixels high, so only presses within its height start a
                // drag.
                if (e.Y < 30)
                {
                    try { OrdonnanceForm.ReleaseCapture(); } catch (EntryPointNotFoundException) { } // Mono's user32 map lacks it; its SendMessage does nothing
                    // Releasing mouse capture first lets the system take over the drag once this
                    // message starts the move.
                    OrdonnanceForm.SendMessage(this.Handle, OrdonnanceForm.WM_SYSCOMMAND, OrdonnanceForm.SC_MOVE + OrdonnanceForm.HTCAPTION, 0);
                }
            }
        }
        #endregion
    }
}
