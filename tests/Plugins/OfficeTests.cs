/*
 * Checks the Excel, Word and PowerPoint plug-ins where Office is not installed. Each plug-in
 * describes its installer, inserts no item, and ignores an update with nothing selected. The Word
 * and PowerPoint dialogs refuse an empty path and close with No when conversion fails. The last
 * test compiles a small program against the shipped libraries and runs it under mono with the main
 * program's config. It checks that the Word conversion gets as far as creating its output folder.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Elderel.Controller;
using Elderel.ResourceLib;
using Elderel.Tests.CoreCommand;
using Elderel.Tests.Dialogs;
using Microsoft.CSharp;
using Xunit;

namespace Elderel.Tests.Plugins
{
    [Collection("CoreCommand")]
    public class OfficeTests
    {
        [Fact]
        public void WithoutOfficeEachButtonAsksForItsInstallationAndInsertsNothing()
        {
            BaseController[] plugins = { new ExcelLibrary.Excel(), new WordLibrary.Word(), new PPTLibrary.PowerPoint() };
            // Each Description is the resource text for its own installer, in the same order as
            // the plug-ins.
            Assert.Equal(new[] { Resource.wdInstallerExcel, Resource.wdInstallerWord, Resource.wdInstallerPPT },
                System.Array.ConvertAll(plugins, p => p.Description));
            foreach (BaseController plugin in plugins)
            {
                var builder = Modal.Builder(plugin);
                Assert.False(plugin.IsModify);
                // Insert(null) returns with no item added; the concourse holds nothing that
                // matches this plug-in's IDTag afterwards.
                plugin.Insert(null);
                Assert.Null(builder.Concourse().GetItem(builder.SameControllerPredicate(plugin.IDTag)));
            }
        }

        [Fact]
        public void UpdateWithNoPlaceholderSelectedDoesNothing()
        {
            foreach (BaseController plugin in new BaseController[] { new ExcelLibrary.Excel(), new WordLibrary.Word(), new PPTLibrary.PowerPoint() })
            {
                // Passes as long as no plug-in throws; there is no other assertion.
                plugin.Update(null);
            }
        }

        private static void RefusesNoFileAndReportsAFailedConversion(Form dialog, string title)
        {
            dialog.Show();
            Assert.Equal(title, dialog.Text);
            var submit = MessageBoxes.Find<Button>(dialog, "btnSubmit");
            Assert.True(submit.Enabled);
            // With the path box empty, submitting shows the select-file message and keeps the
            // dialog open.
            var messages = MessageBoxes.Answer(() => submit.PerformClick());
            Assert.True(dialog.Visible);
            // Office is not here: the conversion fails and the dialog closes with No.
            MessageBoxes.Find<TextBox>(dialog, "txtOfficeSrc").Text = "/tmp/report.doc";
            messages.AddRange(MessageBoxes.Answer(() => submit.PerformClick()));

            // Each collected message is the box's code and text joined by ": ". The select-file
            // prompt comes first and the conversion error second.
            Assert.Equal(new[] { "1034: " + Resource.tipsSelectFile, "1033: " + Resource.tipsFileConverErr }, messages);
            Assert.Equal(DialogResult.No, dialog.DialogResult);
            Assert.False(dialog.Visible);
        }

        [Fact]
        public void PowerPointDialogRefusesNoFileAndReportsAFailedConversion()
        {
            var component = new OfficeComponent { DocumentType = OfficeDocumentType.PPT };
            RefusesNoFileAndReportsAFailedConversion(new PPTLibrary.OfficeDialog(component), "PowerPoint");
            // The failed conversion leaves the component's FilePath unset.
            Assert.Null(component.FilePath);
        }

        [Fact]
        public void WordDialogRefusesNoFileAndReportsAFailedConversion()
        {
            RefusesNoFileAndReportsAFailedConversion(new WordLibrary.Dialog.OfficeDialog(new OfficeComponent { DocumentType = OfficeDocumentType.Word }), "Word");
        }

        /// <summary>
        /// The Word dialog's conversion in a program of its own that runs with the main program's
        /// shipped settings (AppSetUtility reads the config of the running program): it answers the
        /// failure message and prints whether the conversion got past the language to its output folder.
        /// </summary>
        private const string WordProgram = @"
using System;
using System.IO;
using System.Windows.Forms;
using Elderel.Controller;
class WordProgram
{
    [STAThread]
    static void Main()
    {
        var dialog = new Elderel.WordLibrary.Dialog.OfficeDialog(new OfficeComponent { DocumentType = OfficeDocumentType.Word });
        dialog.Show();
        dialog.Controls.Find(""txtOfficeSrc"", true)[0].Text = ""/tmp/report.doc"";
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms)
                if (f.GetType().Name == ""MessageBoxForm"") { f.BeginInvoke((Action)(() => f.DialogResult = DialogResult.OK)); break; }
        };
        timer.Start();
        ((Button)dialog.Controls.Find(""btnSubmit"", true)[0]).PerformClick();
        Console.WriteLine(Directory.Exists(Path.Combine(Application.StartupPath, ""Project/OfficeHtml/WORD"")));
    }
}";

        [Fact]
        public void ShippedSettingsGiveTheWordDialogALanguageSoTheConversionReachesOffice()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // The output folder is deleted first, so if it exists afterwards, the child run
            // created it.
            if (Directory.Exists(Path.Combine(dir, "Project/OfficeHtml/WORD")))
                Directory.Delete(Path.Combine(dir, "Project/OfficeHtml/WORD"), true);
            // A new id in the file name keeps repeated runs from clashing over the same
            // executable.
            string exe = Path.Combine(dir, "Word" + CoreDatabase.NewId() + ".exe");
            string[] references = { "System.dll", "System.Windows.Forms.dll", Path.Combine(dir, "ElderelController.dll"), Path.Combine(dir, "ElderelWordLibrary.dll") };
            CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters(references, exe) { GenerateExecutable = true }, WordProgram);
            Assert.Empty(built.Errors);
            // The main program's config is copied next to the executable under its name plus
            // ".config", the file .NET reads as that program's configuration.
            File.Copy(Path.Combine(dir, "DigitalSignage/App.config"), exe + ".config");
            try
            {
                // Standard output is redirected, so ReadToEnd returns only once the child closes
                // its output, normally on exit. The child prints "True" when the WORD folder
                // exists.
                ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = dir };
                using (Process run = Process.Start(start))
                {
                    Assert.Equal("True", run.StandardOutput.ReadToEnd().Trim());
                    run.WaitForExit();
                }
            }
            finally
            {
                File.Delete(exe);
                File.Delete(exe + ".config");
            }
        }
    }
}
