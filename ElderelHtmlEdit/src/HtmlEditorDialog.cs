/*
 * A dialog for editing raw HTML in a rich text box, with a WebBrowser preview that renders it; on
 * confirm it exposes the result through HtmlBody and closes with DialogResult.OK. The IsShow
 * setter swaps which control is visible and rewires the action button between its preview and
 * return handlers. Rendering works by assigning DocumentText, which finishes later, so a click
 * that starts a render is stored in a ClickEvent and replayed from the Navigated handler once the
 * browser text matches the editor. The Navigating handler disables both buttons, and a one-shot
 * thread timer re-enables them after _WaitTime if no Navigated arrives.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elderel.Controller;
using Elderel.ResourceLib;

namespace Elderel.HtmlEdit
{
    public class HtmlEditorDialog : Form
    {
        /// <summary>
        /// Milliseconds; used as the due time of the one-shot timer created in CreateOverTimer.
        /// </summary>
        private const int _WaitTime = 5000; // 5s overtime

        private System.Windows.Forms.GroupBox gbx_showBox;
        private System.Windows.Forms.Button btn_confirm;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.WebBrowser wbwr_show;
        private System.Windows.Forms.Button btn_action;
        private System.Windows.Forms.RichTextBox rtbx_edit;

        #region Components
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Stops and disposes any pending timeout before the form goes away, so its
                // callback cannot reach the form after disposal.
                this.ClearOverTimer();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.gbx_showBox = new System.Windows.Forms.GroupBox();
            this.rtbx_edit = new System.Windows.Forms.RichTextBox();
            this.wbwr_show = new System.Windows.Forms.WebBrowser();
            this.btn_confirm = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.btn_action = new System.Windows.Forms.Button();
            this.gbx_showBox.SuspendLayout();
            this.SuspendLayout();
            this.gbx_showBox.Controls.Add(this.rtbx_edit);
            this.gbx_showBox.Controls.Add(this.wbwr_show);
            this.gbx_showBox.Location = new System.Drawing.Point(2, 10);
            this.gbx_showBox.Name = "gbx_showBox";
            this.gbx_showBox.Size = new System.Drawing.Size(780, 452);
            this.gbx_showBox.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.gbx_showBox.TabIndex = 0;
            this.gbx_showBox.TabStop = false;
            this.gbx_showBox.Text = Resource.wdEdit;
            this.rtbx_edit.Location = new System.Drawing.Point(3, 17);
            this.rtbx_edit.Multiline = true;
            this.rtbx_edit.Name = "tbx_edit";
            this.rtbx_edit.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.rtbx_edit.Size = new System.Drawing.Size(774, 432);
            this.rtbx_edit.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.rtbx_edit.TabIndex = 1;
            this.wbwr_show.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbwr_show.Location = new System.Drawing.Point(3, 17);
            this.wbwr_show.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbwr_show.Name = "wbwr_show";
            this.wbwr_show.Size = new System.Drawing.Size(774, 432);
            this.wbwr_show.TabIndex = 0;
            this.btn_confirm.Location = new System.Drawing.Point(592, 470);
            this.btn_confirm.Name = "btn_confirm";
            this.btn_confirm.Size = new System.Drawing.Size(75, 23);
            this.btn_confirm.TabIndex = 1;
            this.btn_confirm.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.btn_confirm.Text = Resource.wdConfirm;
            this.btn_confirm.UseVisualStyleBackColor = true;
            this.btn_cancel.Location = new System.Drawing.Point(691, 470);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.btn_cancel.TabIndex = 2;
            this.btn_cancel.Text = Resource.wdCancel;
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_action.Location = new System.Drawing.Point(493, 470);
            this.btn_action.Name = "btn_action";
            this.btn_action.Size = new System.Drawing.Size(75, 23);
            this.btn_action.TabIndex = 3;
            this.btn_action.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.btn_action.Text = "action";
            this.btn_action.UseVisualStyleBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(784, 500);
            this.Controls.Add(this.btn_action);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_confirm);
            this.Controls.Add(this.gbx_showBox);
            this.MaximizeBox = false;
            this.Name = "HtmlEditorDialog";
            this.Text = "HTML Code  " + Resource.wdForWindows;
            this.Icon = Resource.newmicon;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.MaximizeBox = false;
            this.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.gbx_showBox.ResumeLayout(false);
            this.gbx_showBox.PerformLayout();
            this.ResumeLayout(false);
        }
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Click Event
        /// <summary>
        /// A pending click: the sender and args to replay, plus a State flag that
        /// wbwr_show_Navigated checks and clears.
        /// </summary>
        private class ClickEvent
        {
            private bool mState;
            private object mSender;
            private EventArgs mE;

            public ClickEvent(bool state)
            {
                this.State = state;
            }

            public bool State
            {
                get { return mState; }
                set { mState = value; }
            }
            public object Sender
            {
                get { return mSender; }
                set { mSender = value; }
            }
            public EventArgs E
            {
                get { return mE; }
                set { mE = value; }
            }

            /// <summary>
            /// Arms the record; State stays true until wbwr_show_Navigated replays the click.
            /// </summary>
            public void SetEventArgs(object sender, EventArgs e)
            {
                this.Sender = sender;
                this.E = e;
                this.State = true;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Get: The HTML body by editing
        /// </summary>
        public string HtmlBody { get; private set; }

        /// <summary>
        /// Get and Set: Whether the preview is shown instead of the editor.
        /// </summary>
        protected bool IsShow
        {
            get { return _IsShow; }
            set
            {
                // Each branch detaches the handler of the other mode before attaching its own, so
                // the same button alternates between entering the preview and returning to the
                // editor.
                _IsShow = value;
                if (_IsShow)
                {
                    wbwr_show.Visible = true;
                    rtbx_edit.Visible = false;
                    btn_action.Text = Resource.wdEdit;
                    gbx_showBox.Text = Resource.wdPreview;

                    // Event action 
                    btn_action.Click -= btn_action_showClick;
                    btn_action.Click += btn_action_returnClick;
                }
                else
                {
                    rtbx_edit.Visible = true;
                    wbwr_show.Visible = false;
                    btn_action.Text = Resource.wdPreview;
                    gbx_showBox.Text = Resource.wdEdit;

                    // Event action 
                    btn_action.Click -= btn_action_returnClick;
                    btn_action.Click += btn_action_showClick;
                }
            }
        }
        #endregion

        #region Constructor and Inital
        public HtmlEditorDialog()
        {
            InitializeComponent();
            // Must follow InitializeComponent, since it touches the controls created there.
            InitInceptive();
        }
        private void btn_action_returnClick(object sender, EventArgs e)
        {
            if (this.IsShow)
            {
                this.IsShow = false;
            }
        }
        private void btn_action_showClick(object sender, EventArgs e)
        {
            if (!this.IsShow)
            {
                this.IsShow = true;
            }

            // If the preview already shows the current editor text, nothing is re-rendered;
            // otherwise the click is recorded so that Navigated calls this method again, and on
            // that second pass the texts match and the branch is skipped.
            if (wbwr_show.DocumentText != rtbx_edit.Text)
            {
                ShowClickEvent.SetEventArgs(sender, e);
                wbwr_show.DocumentText = rtbx_edit.Text;
                // Pumps pending messages so the browser starts loading the new document.
                Application.DoEvents();
            }
        }
        private bool _IsShow = false;
        private ClickEvent ShowClickEvent = null;
        private ClickEvent ConfirmClickEvent = null;
        private void InitInceptive()
        {
            // _IsShow is already false, but running the setter puts the editor in front and
            // attaches btn_action_showClick as the first action handler.
            this.IsShow = false;

            // WebBrowser
            wbwr_show.ScriptErrorsSuppressed = true;
            wbwr_show.Navigating += new WebBrowserNavigatingEventHandler(wbwr_show_Navigating);
            wbwr_show.Navigated += new WebBrowserNavigatedEventHandler(wbwr_show_Navigated);

            // Button click
            btn_confirm.Click += new EventHandler(btn_confirm_Click);
            btn_cancel.Click += new EventHandler(btn_cancel_Click);

            // Both records start unarmed; only a click that triggers a render arms one.
            ShowClickEvent = new ClickEvent(false);
            ConfirmClickEvent = new ClickEvent(false);
        }
        #endregion

        #region Event
        void wbwr_show_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            // Ignores navigations whose document does not match the editor text; for a matching
            // one it re-enables the buttons, captures the rendered body into HtmlBody, and replays
            // at most one pending click, with a pending show click checked before a pending
            // confirm.
            if (wbwr_show.DocumentText == rtbx_edit.Text)
            {
                this.btn_action.Enabled = true;
                this.btn_confirm.Enabled = true;
                #region
                if (wbwr_show.Document != null && wbwr_show.Document.Body != null)
                {
                    this.HtmlBody = wbwr_show.Document.Body.InnerHtml;
                }
                if (ShowClickEvent.State)
                {
                    this.btn_action_showClick(ShowClickEvent.Sender, ShowClickEvent.E);
                    ShowClickEvent.State = false;
                }
                else if (ConfirmClickEvent.State)
                {
                    this.btn_confirm_Click(ConfirmClickEvent.Sender, ConfirmClickEvent.E);
                    ConfirmClickEvent.State = false;
                }
                #endregion
            }
        }
        void wbwr_show_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (this.wbwr_show.DocumentText == this.rtbx_edit.Text)
            {
                // Disabling here also starts the timeout that re-enables the buttons if Navigated
                // never fires for this render.
                this.ButtonEnable(false);
            }
        }
        /// <summary>
        /// Runs on a thread-pool thread; ButtonEnable marshals back to the UI thread through
        /// Invoke.
        /// </summary>
        private void OverTimeCallback(object state)
        {
            this.ButtonEnable(true);
            this.ClearOverTimer();
        }
        private System.Threading.Timer _OverTimer = null;
        private void CreateOverTimer()
        {
            // Clearing first keeps at most one timeout pending. A period of Infinite makes the
            // timer fire once, 5000 ms after creation.
            this.ClearOverTimer();
            _OverTimer = new System.Threading.Timer(this.OverTimeCallback, null, _WaitTime, System.Threading.Timeout.Infinite);
        }
        private void ClearOverTimer()
        {
            if (_OverTimer != null)
            {
                // Cancels any pending callback before the timer is disposed.
                _OverTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                _OverTimer.Dispose();
                _OverTimer = null;
            }
        }
        private void ButtonEnable(bool value)
        {
            // Called from the timer thread as well as UI handlers, so it re-enters itself on the
            // UI thread when needed.
            if (btn_action.InvokeRequired || btn_confirm.InvokeRequired)
            {
                this.Invoke(new Action<bool>(this.ButtonEnable), value);
                return;
            }
            this.btn_action.Enabled = value;
            this.btn_confirm.Enabled = value;
            // Disabling arms the timeout, and enabling cancels it, so the buttons stay disabled
            // for at most _WaitTime.
            if (!value)
            {
                this.CreateOverTimer();
            }
            else
            {
                this.ClearOverTimer();
            }
        }
        private void CloseBrowser()
        {
            wbwr_show.Dispose();
        }
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // HtmlBody is left as it was; the caller should go by DialogResult.Cancel.
            this.CloseBrowser();
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        private void btn_confirm_Click(object sender, EventArgs e)
        {
            // Confirming from the editor with unrendered changes first renders them.
            // wbwr_show_Navigated then calls this method again, and the texts match, so the dialog
            // closes. A browser that holds no document (none rendered yet, or no engine, as under
            // Mono) is not waited for: the raw editor text is taken below.
            if (!this.IsShow && wbwr_show.Document != null && (wbwr_show.DocumentText != rtbx_edit.Text))
            {
                ConfirmClickEvent.SetEventArgs(sender, e);
                wbwr_show.DocumentText = rtbx_edit.Text;
                Application.DoEvents();
            }
            else
            {
                // When the browser holds a parsed body, its inner HTML is returned rather than the
                // editor text; otherwise the editor text is returned unchanged.
                if (wbwr_show.Document != null && wbwr_show.Document.Body != null)
                {
                    this.HtmlBody = wbwr_show.Document.Body.InnerHtml;
                }
                else
                {
                    this.HtmlBody = rtbx_edit.Text;
                }
                // The browser is disposed before closing on both confirm and cancel.
                this.CloseBrowser();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }
        #endregion

    }
}
