/*
 * Lets the user choose a hyperlink target, either a web address or a scene from the current
 * project, and exposes the result through URL, URI and Accepted. The constructor fills the address
 * history from settings and wires the handlers. On load, the scene list is read from the project
 * and the scene mode is switched on. The two radio handlers show one input set and hide the other.
 * OK saves the typed address to the history before closing, and callers should read Accepted and
 * URL only after the dialog has closed.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using Elderel.Controller;
using Elderel.Core.Command;


namespace Elderel.controllerLibrary
{
    /// <summary>
    /// 插入超级链接
    /// </summary>
    public partial class LinkDialog : Form
    {
        /// <summary>
        /// Stays false unless OK is clicked, so closing the window any other way reads as a cancel.
        /// </summary>
        bool _accepted = false;
      
        public LinkDialog()
        {
            InitializeComponent();
            LoadUrls();

            // These handlers are attached after InitializeComponent, so they fire for the check
            // made in LinkDialog_Load.
            externalLinkEdit.TextChanged += new EventHandler(linkEdit_TextChanged);

            innerSceneRadioButton.CheckedChanged += new EventHandler(innerSceneRadioButton_CheckedChanged);
            externalLinkRadioButton.CheckedChanged += new EventHandler(externalLinkRadioButton_CheckedChanged);
        }

        void externalLinkRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            if (rb.Checked)
            {
                comboBox1.Visible = true;
                externalLinkEdit.Visible = true;
                label1.Visible = true;
                SceneLabel.Visible = false;
                innerSceneEdit.Visible = false;

            }
        }

        void innerSceneRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            if (rb.Checked)
            {
                comboBox1.Visible = false;
                externalLinkEdit.Visible = false;
                label1.Visible = false;
                SceneLabel.Visible = true;
                innerSceneEdit.Visible = true;



            }

        }


        /// <summary>
        /// Keeps label1 showing the full address preview as the user types.
        /// </summary>
        void linkEdit_TextChanged(object sender, EventArgs e)
        {
            label1.Text = URL;
        }

        /// <summary>
        /// Returns the prefix plus the typed text in web mode, the selected scene path with each
        /// backslash doubled in scene mode (a\b becomes a\\b), and an empty string when neither
        /// mode is checked or no scene is selected.
        /// </summary>
        public string URL
        {
            get
            {
                string res = string.Empty;
                if (externalLinkRadioButton.Checked)
                {
                    res = Convert.ToString(comboBox1.SelectedItem ?? comboBox1.Text) + externalLinkEdit.Text;
                }
                else if (innerSceneRadioButton.Checked)
                {
                    ListItem<string, string> i = (ListItem<string, string>)innerSceneEdit.SelectedItem;
                    if (i != null)
                    {
                        res = i.Value.Replace("\\", "\\\\");
                    }
                }
                return res;
            }
        }

        /// <summary>
        /// Works like URL but returns the typed text without the protocol prefix.
        /// </summary>
        public string URI
        {
            get
            {
                string res = string.Empty;
                if (externalLinkRadioButton.Checked)
                {
                    res = externalLinkEdit.Text;
                }
                else if (innerSceneRadioButton.Checked)
                {
                    ListItem<string, string> i = (ListItem<string, string>)innerSceneEdit.SelectedItem;
                    if (i != null)
                    {
                        res = i.Value.Replace("\\", "\\\\");
                    }
                }
                return res;
            }
        }

        public bool Accepted
        {
            get { return _accepted; }
        }

        private void LinkDialog_Load(object sender, EventArgs e)
        {
            // Neither radio button is checked yet, so this sets the preview to an empty string.
            label1.Text = URL;

            //默认切换到项目内超链接
            innerSceneRadioButton.Checked = true;
            // BeginInvoke queues the focus call to run after Load returns and the form is shown.
            this.BeginInvoke(new MethodInvoker(delegate()
            {
                externalLinkEdit.Focus();
            }));

            loadScene();
        }

        private void loadScene()
        {
            DataTable ProjectItemTab = new DataTable();
            ProjectInfo projectInfo = new ProjectInfo(EditorUtil.Instance.ProjectId);
            ProjectItemTab = projectInfo.GetProjectItemInfo().Tables[0];
            ProjectItem item = null;
            string Url;
            ListItem<string, string> InnerSceneItem;

            foreach (DataRow dr in ProjectItemTab.Rows)
            {
                item = new ProjectItem();
                item.Id = dr["IT_ID"].ToString();

                item.Name = dr["IT_Name"].ToString();

                Url = dr["IT_URL"].ToString();
                // A stored path that does not contain the startup folder is treated as relative to
                // it. One leading backslash is removed first, because Path.Combine returns a
                // rooted second part unchanged and would drop the startup folder.
                if (Url.IndexOf(Application.StartupPath) < 0)
                {
                    if (Url.StartsWith("\\")) Url = Url.Substring(1);
                    Url = Path.Combine(Application.StartupPath, Url);
                }

                item.Url = Url;

                InnerSceneItem = new ListItem<string, string>(item.Url, item.Name);
                innerSceneEdit.Items.Add(InnerSceneItem);

            }
            // The placeholder is inserted at index 0 and selected, so the list opens on it rather
            // than on a scene.
            innerSceneEdit.Items.Insert(0, new ListItem<string, string>("", ResourceLib.Resource.wdSelect));
            innerSceneEdit.DisplayMember = "Display";
            innerSceneEdit.ValueMember = "Value";
            innerSceneEdit.SelectedIndex = 0;
        }
		
        /// <summary>
        /// 加载已经添加过的url地址
        /// </summary>
        private void LoadUrls()
        {
            string urls = Properties.Settings.Default.LinkDialogURLs;
            // Split with no arguments splits on any whitespace, so the newline-separated history
            // becomes one item per address. An empty setting yields one empty item, and Split
            // never returns null.
            string[] urlArr = urls.Split();
            if (urlArr != null)
            {
                foreach (string url in urlArr)
                {
                    externalLinkEdit.Items.Add(url);
                }
            }
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // The typed address is saved even when the scene mode is active.
            string url = externalLinkEdit.Text.Trim();

            string urls = Properties.Settings.Default.LinkDialogURLs;
            if (urls == null) urls = "";
            // Contains is a substring test, so an address that appears inside an address already
            // stored is not added again.
            if (!urls.Contains(url))
            {
                if (urls.Length > 0) urls += "\n";
                urls += url;
            }

            Properties.Settings.Default.LinkDialogURLs = urls;
            Properties.Settings.Default.Save();

            _accepted = true;
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            _accepted = false;
            Close();
        }

        /// <summary>
        /// Changing the protocol prefix refreshes the preview in the same way as typing does.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            label1.Text = URL;
        }


    }
}
