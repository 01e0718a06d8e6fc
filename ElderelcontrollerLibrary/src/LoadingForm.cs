/*
 * Runs a caller-supplied action on a background thread while this dialog shows a progress bar,
 * then closes itself. Execute must be set before the form is shown. OnShown creates the
 * LoadingArgs and starts the worker. Progress the worker reports through the args' OnChange
 * callback reaches OnChange, which updates the bar on the UI thread, and only in Progress style.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Elderel.ResourceLib;

namespace Elderel.controllerLibrary
{
    /// <summary>
    /// 加载窗口：在后台线程执行 Execute，执行期间模态显示进度，执行完毕后关闭。
    /// None 显示滚动进度条；Progress 显示 LoadingArgs 通过 Change() 报告的 MinValue/MaxValue/Value。
    /// </summary>
    public class LoadingForm : Form
    {
        private ProgressBar progressBar1;
        private LoadingStyle _style;
        private Action<LoadingArgs> _execute;

        public LoadingForm(LoadingStyle style)
        {
            _style = style;
            InitializeComponent();
            progressBar1.Style = style == LoadingStyle.Progress ? ProgressBarStyle.Blocks : ProgressBarStyle.Marquee;
        }

        /// <summary>
        /// 要执行的工作；窗口显示后在后台线程执行
        /// </summary>
        public Action<LoadingArgs> Execute
        {
            get { return _execute; }
            set { _execute = value; }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            LoadingArgs args = new LoadingArgs();
            args.Owner = this;
            args.OnChange = OnChange;
            // Work starts only once the dialog is already visible. A thrown exception becomes
            // State Error plus its message, and in every case Close is then posted back to the UI
            // thread.
            Thread thread = new Thread(() =>
            {
                try
                {
                    args.State = LoadingState.Handling;
                    if (Execute != null) Execute(args);
                    args.State = LoadingState.Completion;
                }
                catch (Exception ex)
                {
                    args.State = LoadingState.Error;
                    args.Error = ex.Message;
                }
                BeginInvoke((Action)Close);
            });
            thread.IsBackground = true;
            thread.Start();
        }

        private void OnChange(LoadingArgs args)
        {
            if (_style != LoadingStyle.Progress) return;
            BeginInvoke((Action)(() =>
            {
                progressBar1.Minimum = args.MinValue;
                progressBar1.Maximum = args.MaxValue;
                // Value is clamped into range because the ProgressBar setter rejects values
                // outside Minimum to Maximum; for example Min 0, Max 100 and Value 130 show 100.
                progressBar1.Value = Math.Max(args.MinValue, Math.Min(args.MaxValue, args.Value));
            }));
        }

        private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 12);
            this.progressBar1.Size = new System.Drawing.Size(276, 20);
            this.progressBar1.Name = "progressBar1";
            // 
            // LoadingForm
            // 
            this.ClientSize = new System.Drawing.Size(300, 44);
            this.Controls.Add(this.progressBar1);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.Name = "LoadingForm";
            this.Icon = Resource.newmicon;
            this.ResumeLayout(false);
        }
    }
}
