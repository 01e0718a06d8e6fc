using System.Windows.Forms;
using Elderel.Controller;
using Elderel.ResourceLib;
using Elderel.Tests.Dialogs;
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
            Assert.Equal(new[] { Resource.wdInstallerExcel, Resource.wdInstallerWord, Resource.wdInstallerPPT },
                System.Array.ConvertAll(plugins, p => p.Description));
            foreach (BaseController plugin in plugins)
            {
                var builder = Modal.Builder(plugin);
                Assert.False(plugin.IsModify);
                plugin.Insert(null);
                Assert.Null(builder.Concourse().GetItem(builder.SameControllerPredicate(plugin.IDTag)));
            }
        }

        private static void RefusesNoFileAndReportsAFailedConversion(Form dialog, string title)
        {
            dialog.Show();
            Assert.Equal(title, dialog.Text);
            var submit = MessageBoxes.Find<Button>(dialog, "btnSubmit");
            Assert.True(submit.Enabled);
            var messages = MessageBoxes.Answer(() => submit.PerformClick());
            Assert.True(dialog.Visible);
            // Office is not here: the conversion fails and the dialog closes with No.
            MessageBoxes.Find<TextBox>(dialog, "txtOfficeSrc").Text = "/tmp/report.doc";
            messages.AddRange(MessageBoxes.Answer(() => submit.PerformClick()));

            Assert.Equal(new[] { "1034: " + Resource.tipsSelectFile, "1033: " + Resource.tipsFileConverErr }, messages);
            Assert.Equal(DialogResult.No, dialog.DialogResult);
            Assert.False(dialog.Visible);
        }

        [Fact]
        public void PowerPointDialogRefusesNoFileAndReportsAFailedConversion()
        {
            var component = new OfficeComponent { DocumentType = OfficeDocumentType.PPT };
            RefusesNoFileAndReportsAFailedConversion(new PPTLibrary.OfficeDialog(component), "PowerPoint");
            Assert.Null(component.FilePath);
        }

        [Fact]
        public void WordDialogRefusesNoFileAndReportsAFailedConversion()
        {
            RefusesNoFileAndReportsAFailedConversion(new WordLibrary.Dialog.OfficeDialog(new OfficeComponent { DocumentType = OfficeDocumentType.Word }), "Word");
        }
    }
}
