using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Elderel.Tests.Dialogs
{
    /// <summary>
    /// Answers the message boxes shown while an action runs, on this thread or another, and
    /// returns their texts (Mono's MessageBoxForm keeps the text in its msgbox_text field). A box
    /// is answered through its DialogResult: Mono drops a Close that comes while another modal
    /// form, such as the loading window on the main thread, is the active one.
    /// </summary>
    public static class MessageBoxes
    {
        public static List<string> Answer(Action action, DialogResult answer = DialogResult.OK)
        {
            var texts = new List<string>();
            var answered = new HashSet<Form>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && answered.Add(f)).ToList())
                {
                    texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    f.BeginInvoke((Action)(() => f.DialogResult = answer));
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return texts;
        }

        /// <summary>A designer control of a form, by name.</summary>
        public static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }
    }

    /// <summary>
    /// Mono's Windows Forms is not safe to start from several threads at once: the tests that
    /// open forms run in this collection, alone; some of them use the default database.
    /// </summary>
    [Xunit.CollectionDefinition("WinForms", DisableParallelization = true)]
    public class WinFormsCollection : Xunit.ICollectionFixture<CoreCommand.CoreDatabase>
    {
    }
}
