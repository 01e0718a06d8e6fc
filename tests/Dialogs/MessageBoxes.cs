using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Elderel.Tests.Dialogs
{
    /// <summary>
    /// Closes the message boxes that a dialog shows on this thread while an action runs and returns their texts
    /// (Mono's MessageBoxForm keeps the text in its msgbox_text field).
    /// </summary>
    public static class MessageBoxes
    {
        public static List<string> Dismiss(Action action)
        {
            var texts = new List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && !f.InvokeRequired).ToList())
                {
                    texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    f.Close();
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
