using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Elderel.Controller;
using Elderel.Controller.Concourse.Editor;

namespace Elderel.Tests.Plugins
{
    /// <summary>
    /// Runs a plug-in's click, which shows its dialog modally, and works the dialog once it is open
    /// on this thread. A dialog still open five seconds after that is closed, so a test fails in
    /// place of hanging.
    /// </summary>
    public static class Modal
    {
        public static void Drive<T>(Action click, Action<T> work) where T : Form
        {
            // An editor that an earlier test opened may be disposed: the dialog opens unowned.
            EditorUtil.Instance.EditorForm = null;
            T form = null;
            int after = 0;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                if (form == null)
                {
                    form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                    if (form != null) work(form);
                }
                else if (form.Visible && ++after > 100)
                {
                    form.Close();
                }
            };
            timer.Start();
            try { click(); }
            finally { timer.Dispose(); }
        }

        /// <summary>
        /// Runs an action and answers the message boxes it shows, on this thread or another
        /// (Mono's MessageBoxForm keeps its text in msgbox_text); returns their texts. A box is
        /// answered through its DialogResult: Mono drops a Close that comes while another modal
        /// form, such as the loading window on the main thread, is the active one.
        /// </summary>
        public static List<string> Answer(Action action)
        {
            var texts = new List<string>();
            var answered = new HashSet<Form>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && answered.Add(f)).ToList())
                {
                    texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    f.BeginInvoke((Action)(() => f.DialogResult = DialogResult.OK));
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return texts;
        }

        public static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>The plug-in with a new concourse, as the editor hands it one.</summary>
        public static EditorControllerConcourseBuilder Builder(BaseController plugin)
        {
            var builder = new EditorControllerConcourseBuilder();
            builder.NewConcourse();
            builder.AddControllers(plugin);
            plugin.ControllerBuilder = builder;
            return builder;
        }

        public static IControllerConcourseItem[] Items(EditorControllerConcourseBuilder builder, BaseController plugin)
        {
            return builder.Concourse().GetItems(builder.SameControllerPredicate(plugin.IDTag));
        }
    }
}
