/*
 * Checks the confirm step of two template settings dialogs and the title-bar drag they share. The
 * draw dialog turns each name:phone line into a participant, accepting ASCII or full-width colons
 * and either line break. It refuses repeated or malformed lines with a single message. The weibo
 * dialog trims its text, reads full-width digits and refuses a blank title, and its config
 * survives binary serialization.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Elderel.Tests.Dialogs;
using Xunit;

namespace Elderel.Tests.Templates
{
    [Collection("WinForms")]
    public class DrawOrdonnanceFormTests
    {
        [Fact]
        public void Confirm_ReturnsConfigWithParticipantsFromNamePhoneLines()
        {
            var form = new DrawEditTemplate.OrdonnanceForm();
            form.Show();
            // Lines split on \r or \n, and the full-width colon on the second line is accepted. A
            // name with nothing after the colon gives an empty phone.
            MessageBoxes.Find<RichTextBox>(form, "rtbx_Participators").Text = "张三:13800000001\r李四：13800000002\n王五:";
            MessageBoxes.Find<Button>(form, "btn_Confirm").PerformClick();

            Assert.Equal(DialogResult.OK, form.DialogResult);
            // With no config set beforehand, confirming yields the dialog's default title and a
            // 1024 by 768 resolution.
            Assert.Equal("现场抽奖", form.Config.Title);
            Assert.Equal(new Size(1024, 768), form.Config.Resolution);
            Assert.Equal(new[] { "张三|13800000001", "李四|13800000002", "王五|" },
                form.Config.Participators.Select(p => p.Name + "|" + p.Phone));
        }

        [Fact]
        public void Confirm_RefusesBadAndRepeatedLines_AndKeepsTheBadOneInTheBox()
        {
            var form = new DrawEditTemplate.OrdonnanceForm();
            form.Show();
            var box = MessageBoxes.Find<RichTextBox>(form, "rtbx_Participators");
            // A repeated line, a line with no name, and a line with two colons together make the
            // input fail.
            box.Text = "张三:1\r\n:2\r\n张三:1\r\n李四:3:4";
            var messages = MessageBoxes.Answer(() => MessageBoxes.Find<Button>(form, "btn_Confirm").PerformClick());

            Assert.Null(form.Config);
            Assert.NotEqual(DialogResult.OK, form.DialogResult);
            // The box keeps the first copy of the repeated line plus both malformed lines; the
            // second copy is removed.
            Assert.Equal(new[] { "张三:1", ":2", "李四:3:4" }, box.Lines.Where(l => l != ""));
            var message = Assert.Single(messages);
            Assert.Contains("张三:1 重复 1 次", message);
            // The message counts repeats per line and lists the malformed lines separated by a
            // tab.
            Assert.Contains(":2\t李四:3:4", message);
            form.Close();
        }
    }

    [Collection("WinForms")]
    public class SlippageWeiboOrdonnanceFormTests
    {
        [Fact]
        public void Confirm_ReturnsTheEditedConfig_WhichSerializesForTheTemplate()
        {
            var form = new SlippageWeiboEditTemplate.OrdonnanceForm();
            form.SetConfig(new SlippageWeiboEditTemplate.ConfigInformation { Title = "微博墙", Note = "", Resolution = new Size(800, 600), BackgroundImg = "" });
            form.Show();
            MessageBoxes.Find<TextBox>(form, "tbx_Note").Text = " 每周更新 ";
            // Full-width digits are read as 1920, while the height keeps 600 from SetConfig.
            MessageBoxes.Find<TextBox>(form, "tbx_resolution_width").Text = "１９２０";
            MessageBoxes.Find<Button>(form, "btn_Confirm").PerformClick();

            Assert.Equal(DialogResult.OK, form.DialogResult);
            var stream = new System.IO.MemoryStream();
            BasicEditTemplate.SerializeHandle.BinarySerialize(stream, form.Config);
            stream.Position = 0;
            // The round trip through SerializeHandle shows that the trimmed note and the new width
            // are in the config itself.
            var config = (SlippageWeiboEditTemplate.ConfigInformation)BasicEditTemplate.SerializeHandle.BinaryDeserialize(stream);
            Assert.Equal(new object[] { "微博墙", "每周更新", new Size(1920, 600), "" },
                new object[] { config.Title, config.Note, config.Resolution, config.BackgroundImg });
        }

        [Fact]
        public void Confirm_RefusesAnEmptyTitle()
        {
            var form = new SlippageWeiboEditTemplate.OrdonnanceForm();
            form.Show();
            // A title of only spaces counts as empty.
            MessageBoxes.Find<TextBox>(form, "tbx_ContentTitle").Text = " ";
            var messages = MessageBoxes.Answer(() => MessageBoxes.Find<Button>(form, "btn_Confirm").PerformClick());

            Assert.Equal(new[] { "标题不能为空" }, messages);
            Assert.Null(form.Config);
            form.Close();
        }
    }

    [Collection("WinForms")]
    public class TemplateTitleBarTests
    {
        [Theory]
        [InlineData(typeof(DrawEditTemplate.OrdonnanceForm))]
        [InlineData(typeof(SlippageWeiboEditTemplate.OrdonnanceForm))]
        public void DraggingTheTitle_LeavesTheDialogOpen(Type formType)
        {
            var form = (Form)Activator.CreateInstance(formType);
            form.Show();
            var title = MessageBoxes.Find<Panel>(form, "pantitle");
            // The MouseDown handler is invoked directly with a left-button press at 50,10 on the
            // title panel, and the form must still be showing afterwards.
            formType.GetMethod("pantitle_MouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(form, new object[] { title, new MouseEventArgs(MouseButtons.Left, 1, 50, 10, 0) });

            Assert.True(form.Visible);
            form.Close();
        }
    }
}
