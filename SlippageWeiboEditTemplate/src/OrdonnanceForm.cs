/*
 * Edits a display configuration in a borderless dialog. The fields are a required title, an
 * optional note, a width and height, and an optional background image picked through a file dialog
 * with a preview. A caller may pass an existing ConfigInformation with SetConfig before the form
 * loads, and the Load handler copies it into the fields. Confirm runs the field checks in turn.
 * Only if all pass does it build a new ConfigInformation, set DialogResult to OK and close. Cancel
 * and the close icon set Config to null and return Cancel. Dragging the custom title panel moves
 * the window through Win32 calls.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices; //调用dll必须引入InteropServices命名空间

namespace SlippageWeiboEditTemplate
{
    public partial class OrdonnanceForm : Form
    {
        /// <summary>
        /// Win32 imports for the title-bar drag: releasing the mouse capture and then sending a
        /// system command lets Windows run its own window-move loop.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        /// <summary>
        /// WM_SYSCOMMAND carrying SC_MOVE plus HTCAPTION (0xF010 + 2 = 0xF012) asks Windows to move
        /// the window as if its caption were dragged, which this borderless form does not have.
        /// </summary>
        public const int WM_SYSCOMMAND = 0X0112;
        public const int SC_MOVE = 0XF010;
        public const int HTCAPTION = 0X0002;

        /// <summary>
        /// Null until Confirm succeeds or SetConfig is called; Cancel and the close icon set it
        /// back to null, so callers should read it only after an OK result.
        /// </summary>
        public ConfigInformation Config { get; private set; }

        public OrdonnanceForm()
        {
            InitializeComponent();
        }

        private void btn_SelectBackgroundImg_Click(object sender, EventArgs e)
        {
            // Preselects the current preview file so the dialog opens on it; only a path that
            // still exists is used.
            if (!string.IsNullOrEmpty(pbx_pview.ImageLocation) && File.Exists(pbx_pview.ImageLocation))
            {
                this.ofdg_SelectBackgroundImg.FileName = pbx_pview.ImageLocation;
            }
            this.ofdg_SelectBackgroundImg.Filter = "图片|*.jpg;*.jpeg;*.bmp;*.png";
            // On OK the picked file becomes the preview; on any other result the picker name,
            // preview location and image are all cleared, which CheckBackgroundImg then reads as
            // no background.
            if (DialogResult.OK.Equals(this.ofdg_SelectBackgroundImg.ShowDialog()))
            {
                if (File.Exists(this.ofdg_SelectBackgroundImg.FileName))
                {
                    pbx_pview.ImageLocation = this.ofdg_SelectBackgroundImg.FileName;
                    pbx_pview.Refresh();
                }
            }
            else
            {
                ofdg_SelectBackgroundImg.FileName = string.Empty;
                pbx_pview.ImageLocation = null;
                pbx_pview.Image = null;
            }
        }

        private void btn_Confirm_Click(object sender, EventArgs e)
        {
            string title = null, note = null, path = null;
            Size size = new Size();
            // && short-circuits, so the checks run as title, resolution, image, note, and the
            // first failure stops the rest, leaving the dialog open.
            if (CheckTitle(out title) &&
                CheckResolution(out size) &&
                CheckBackgroundImg(out path) &&
                CheckNote(out note))
            {
                // A fresh object is built each time, so one supplied through SetConfig is replaced
                // rather than changed.
                Config = new ConfigInformation();

                Config.Title = title;
                Config.Note = note;
                Config.Resolution = size;
                Config.BackgroundImg = path;

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private bool CheckTitle(out string title)
        {
            // Whitespace-only text counts as empty; the stored title is trimmed, e.g. "  news "
            // becomes "news".
            if (!string.IsNullOrEmpty(this.tbx_ContentTitle.Text.Trim()))
            {
                title = this.tbx_ContentTitle.Text.Trim();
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
        /// Never fails: a blank note becomes string.Empty.
        /// </summary>
        private bool CheckNote(out string note)
        {
            if (!string.IsNullOrEmpty(this.tbx_Note.Text.Trim()))
            {
                note = this.tbx_Note.Text.Trim();
            }
            else
            {
                note = string.Empty;
            }
            return true;
        }

        /// <summary>
        /// Accepts integers from 0 up, after ToDBC turns fullwidth digits into ASCII, so "１０２４"
        /// parses as 1024. If either box is blank it returns false without a message.
        /// </summary>
        private bool CheckResolution(out Size resolution)
        {
            if (!string.IsNullOrEmpty(this.tbx_resolution_width.Text.Trim()) &&
                !string.IsNullOrEmpty(this.tbx_resolution_height.Text.Trim()))
            {
                int width, height;
                string width_str = tbx_resolution_width.Text.Trim(), height_str = tbx_resolution_height.Text.Trim();
                width_str = ToDBC(width_str).Trim();
                height_str = ToDBC(height_str).Trim();
                if (int.TryParse(width_str, out width))
                {
                    // Zero passes; only negative values are rejected.
                    if (width < 0)
                    {
                        MessageBox.Show("分辨率的宽不能小于0");
                        this.tbx_resolution_width.Focus();
                        resolution = new Size();
                        return false;
                    }
                }
                else
                {
                    MessageBox.Show("分辨率的宽必须是整数");
                    this.tbx_resolution_width.Focus();
                    resolution = new Size();
                    return false;
                }
                if (int.TryParse(height_str, out height))
                {
                    if (height < 0)
                    {
                        MessageBox.Show("分辨率的高不能小于0");
                        this.tbx_resolution_height.Focus();
                        resolution = new Size();
                        return false;
                    }
                }
                else
                {
                    MessageBox.Show("分辨率的高必须是整数");
                    this.tbx_resolution_height.Focus();
                    resolution = new Size();
                    return false;
                }
                resolution = new Size(width, height);
                return true;
            }
            else
            {
                resolution = new Size();
                return false;
            }
        }

        /// <summary>
        /// An empty picker name means no background and passes with string.Empty. If the named file
        /// is gone, it shows a message, reopens the picker and fails, so the user must press
        /// Confirm again.
        /// </summary>
        private bool CheckBackgroundImg(out string path)
        {
            if (!string.IsNullOrEmpty(this.ofdg_SelectBackgroundImg.FileName.Trim()))
            {
                string temp = this.ofdg_SelectBackgroundImg.FileName.Trim();
                if (!File.Exists(temp))
                {
                    MessageBox.Show("文件不存在,请重新选择");
                    this.btn_SelectBackgroundImg_Click(this.ofdg_SelectBackgroundImg, new EventArgs());
                    path = string.Empty;
                    return false;
                }
                else
                {
                    path = temp;
                    return true;
                }
            }
            else
            {
                path = string.Empty;
                return true;
            }
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Config = null;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Can be called from any thread: off the UI thread it re-invokes itself through Invoke,
        /// which blocks until the UI thread has set the text.
        /// </summary>
        public void SetTitle(string title)
        {
            if (this.tbx_ContentTitle.InvokeRequired)//不同的线程访问会出现这个问题
            {
                this.Invoke(new Action<string>(SetTitle), title);
            }
            else
            {
                this.tbx_ContentTitle.Text = title;
            }
        }

        /// <summary>
        /// Runs when the form is first shown, so SetConfig must be called before Show or ShowDialog
        /// to prefill the fields; a background path whose file no longer exists is left out.
        /// </summary>
        private void OrdonnanceForm_Load(object sender, EventArgs e)
        {
            if (Config != null)
            {
                this.tbx_ContentTitle.Text = Config.Title;
                this.tbx_Note.Text = Config.Note;
                this.tbx_resolution_width.Text = Config.Resolution.Width.ToString();
                this.tbx_resolution_height.Text = Config.Resolution.Height.ToString();
                if (File.Exists(Config.BackgroundImg))
                {
                    this.pbx_pview.ImageLocation = Config.BackgroundImg;
                    this.ofdg_SelectBackgroundImg.FileName = Config.BackgroundImg;
                }
            }
        }

        public void SetConfig(ConfigInformation config)
        {
            this.Config = config;
        }

        /// <summary>
        /// Maps the ideographic space U+3000 (12288) to an ASCII space. It shifts the fullwidth
        /// forms U+FF01–U+FF5E (65281–65374) down by 65248 to their ASCII counterparts, e.g. '５' is
        /// 65301, giving 53, which is '5'. All other characters are unchanged.
        /// </summary>
        private string ToDBC(string input)
        {
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == 12288)
                {
                    c[i] = (char)32;
                    continue;
                }
                if (c[i] > 65280 && c[i] < 65375)
                    c[i] = (char)(c[i] - 65248);
            }
            return new string(c);
        }

        private void btnclose_Click(object sender, EventArgs e)
        {
            this.Config = null;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void pantitle_MouseDown(object sender, MouseEventArgs e)
        {
            Title_MouseDown(sender, e);
        }
        private void Title_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts a drag; e.Y is measured from the top of the control that
            // raised the event.
            if (e.Button == MouseButtons.Left && e.Y < 30)
            {
                try { ReleaseCapture(); } catch (EntryPointNotFoundException) { } // Mono's user32 map lacks it; its SendMessage does nothing
                // Windows then tracks the mouse until the button is released, so no MouseMove
                // handling is needed.
                SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
        }
    }
}
