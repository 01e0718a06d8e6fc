using System;
using System.Linq;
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
            // A dialog an earlier test left open is not the one this click opens.
            var open = Application.OpenForms.OfType<T>().ToList();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                if (form == null)
                {
                    form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && !open.Contains(f));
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
