/*
 * Drives EditorForm through reflection: the tests call its private button handlers, read its
 * private fields, and check the effects against the project's scene rows read back through
 * ProjectInfo. Each test opens a fresh project with OpenedProject and disposes it. Disposing
 * removes the form's Idle handler and deletes the preview folders keyed by the project id. Message
 * boxes raised by a handler are answered and counted through MessageBoxes.Answer, so a count of
 * zero means the action finished without prompting. All tests sit in the CoreCommand collection,
 * so xUnit runs them one after another with the other tests of that collection.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Elderel.Controller;
using Elderel.Controls.Editor;
using Elderel.controllerLibrary.ex;
using Elderel.Core.Command;
using Elderel.Core.Facade;
using Elderel.Tests.Dialogs;
using Xunit;

namespace Elderel.Tests.Editor
{
    /// <summary>
    /// A plug-in controller registered under a key starting with 'z'. The toolbar test therefore
    /// expects its button on toolStrip2 rather than on the typeset strip.
    /// </summary>
    [Controller("zEditorDocumentPlugin")]
    public class DocumentPlugin : BaseController
    {
        /// <summary>
        /// Reports Document as its target. The toolbar test checks that this plug-in's button is
        /// enabled in an editor opened on a project.
        /// </summary>
        public override CirculatesTarget.ETarget GetAegisTargets()
        {
            return CirculatesTarget.ETarget.Document;
        }
    }

    /// <summary>
    /// The editor as the main program opens it: on a new project of the default database, its
    /// scene strip showing. Its members are reached by name, as its buttons reach them.
    /// </summary>
    [Collection("CoreCommand")]
    public class EditorTests
    {
        /// <summary>
        /// Does nothing on either callback, so the editor runs with no window reacting to its state
        /// changes.
        /// </summary>
        private class WindowsState : IWindowsStateInteractive
        {
            public void EditorChanged(FormWindowState state) { }
            public void InitEvent(object sender, EventArgs e) { }
        }

        /// <summary>
        /// The editor on a new project; disposing it also removes the previews its saves wrote
        /// under the program folder.
        /// </summary>
        private sealed class OpenedProject : IDisposable
        {
            public readonly string Id;
            public readonly EditorForm Editor;

            public OpenedProject()
            {
                // The command is registered before the editor is constructed. The template-editor
                // test repeats this step before its own constructor.
                EbFacade.RegisterCommand<ProjectInfo>("ProjectInfo");
                // Inserts a new project with a generated 'project' name and a 1024*768 resolution,
                // and keeps the returned id. The same id names the preview folders that Dispose
                // deletes.
                Id = new Project().ReturnInsertNewProjectName(Project.GetNewName("project", string.Empty), "1024*768", "");
                Editor = new EditorForm(new WindowsState(), Id, null);
                Editor.CurrentMaterialType = MaterialType.Template;
                // Saves without asking, as the editor does with its save prompt off.
                Set(Editor, "_ShowSave", false);
                // Showing the form creates its control handles, so the handlers invoked later act
                // on a live form.
                Editor.Show();
            }

            public void Dispose()
            {
                Release(Editor);
                // Three folders keyed by the project id are removed. The existence check lets a
                // test that wrote only some of them, or none, still dispose cleanly.
                foreach (string folder in new[] { "ScencePreview", @"Project\ContentFirstView", @"Project\ProjectPage" })
                {
                    string path = Path.Combine(Application.StartupPath, folder, Id);
                    if (Directory.Exists(path)) Directory.Delete(path, true);
                }
            }
        }

        /// <summary>
        /// Disposes an editor that was not closed. Only its OnClosed takes its handler off
        /// Application.Idle: left on, it would run in every later message loop of any thread.
        /// </summary>
        private static void Release(EditorForm editor)
        {
            // The delegate built here equals the one the form added, because it has the same
            // target instance and the same method. Delegate equality is what lets -= find and
            // remove it.
            Application.Idle -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), editor,
                typeof(EditorForm).GetMethod("Application_Idle", BindingFlags.NonPublic | BindingFlags.Instance));
            editor.Dispose();
        }

        private static object Get(EditorForm editor, string name)
        {
            // A misspelled name makes GetField return null, and the call then throws
            // NullReferenceException.
            return typeof(EditorForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor);
        }

        private static void Set(EditorForm editor, string name, object value)
        {
            typeof(EditorForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(editor, value);
        }

        /// <summary>
        /// Runs a button's handler; the message boxes it shows get the answer, and are counted.
        /// </summary>
        private static int Click(EditorForm editor, string handler, DialogResult answer = DialogResult.OK)
        {
            // Handlers are invoked with a null sender and EventArgs.Empty. An exception thrown
            // inside the handler reaches the test wrapped in TargetInvocationException.
            MethodInfo method = typeof(EditorForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
            return MessageBoxes.Answer(() => method.Invoke(editor, new object[] { null, EventArgs.Empty }), answer).Count;
        }

        private static DataTable Scenes(string projectId)
        {
            // Takes the first table of the project's item info, one row per saved scene. Tests
            // read IT_PLAYORDER, IT_ID, IT_NAME and IT_STAYTIME from it.
            return new ProjectInfo(projectId).GetProjectItemInfo().Tables[0];
        }

        [Fact]
        public void AddingASceneStoresTheCurrentSceneAndTheNewOneOnSave()
        {
            using (OpenedProject project = new OpenedProject())
            {
                EditorForm editor = project.Editor;
                // Adding a scene while one is open asks nothing. The save then stores both scenes,
                // giving two rows with play orders 1 and 2 and two buttons on the scene strip.
                Assert.Equal(0, Click(editor, "btn_Add_Click"));
                Assert.Equal(0, Click(editor, "btnSave_Click"));

                DataTable scenes = Scenes(project.Id);
                Assert.Equal(2, scenes.Rows.Count);
                Assert.Equal(new[] { "1", "2" }, scenes.Rows.Cast<DataRow>().Select(r => r["IT_PLAYORDER"].ToString()));
                Assert.Equal(2, ((ToolStrip)Get(editor, "toolStrip_Scenes")).Items.Count);
            }
        }

        [Fact]
        public void RenamingTheSceneAndTypingItsSecondsAreSaved()
        {
            using (OpenedProject project = new OpenedProject())
            {
                EditorForm editor = project.Editor;
                ((TextBox)Get(editor, "txtBox_Name")).Text = "Intro";
                ((TextBox)Get(editor, "txtBox_Sec")).Text = "20";
                // The save takes the typed name and seconds. Its message count is not checked
                // here, and the seconds come back as the text "20".
                Click(editor, "btnSave_Click");

                DataRow scene = Scenes(project.Id).Rows[0];
                Assert.Equal("Intro", scene["IT_NAME"].ToString());
                Assert.Equal("20", scene["IT_STAYTIME"].ToString());
            }
        }

        [Fact]
        public void LettersAreRefusedInTheSecondsAndADigitlessTimeIsNotSaved()
        {
            using (OpenedProject project = new OpenedProject())
            {
                EditorForm editor = project.Editor;
                // The key-press handler is called directly with hand-made event args, so Handled
                // can be read back afterwards.
                MethodInfo keyPress = typeof(EditorForm).GetMethod("txtBox_Sec_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
                KeyPressEventArgs letter = new KeyPressEventArgs('a');
                KeyPressEventArgs digit = new KeyPressEventArgs('7');
                // A letter raises one message box and is marked Handled, which keeps the TextBox
                // from taking the character. A digit passes with no box and stays unhandled.
                Assert.Equal(1, MessageBoxes.Answer(() => keyPress.Invoke(editor, new object[] { null, letter })).Count);
                keyPress.Invoke(editor, new object[] { null, digit });
                Assert.True(letter.Handled);
                Assert.False(digit.Handled);

                // Pasted text still reaches the save, which refuses it.
                ((TextBox)Get(editor, "txtBox_Sec")).Text = "2x";
                // Starts as true, so the assertion proves that SaveScene returned false rather
                // than never running.
                bool saved = true;
                // Setting Text bypasses KeyPress, so "2x" reaches SaveScene. SaveScene shows one
                // message and stores no row.
                Assert.Equal(1, MessageBoxes.Answer(() => saved = editor.SaveScene()).Count);
                Assert.False(saved);
                Assert.Equal(0, Scenes(project.Id).Rows.Count);
            }
        }

        [Fact]
        public void MovingASceneForwardAndBackSwapsItsPlayOrder()
        {
            using (OpenedProject project = new OpenedProject())
            {
                EditorForm editor = project.Editor;
                Click(editor, "btn_Add_Click");
                Click(editor, "btnSave_Click");
                // After the save the rows are in play order, so row 1 holds the added scene.
                string second = Scenes(project.Id).Rows[1]["IT_ID"].ToString();

                // Forward moves that scene ahead of the first, so its id heads the list. Backward
                // then puts it back in second place.
                Click(editor, "btn_Forward_Click");
                Assert.Equal(second, Scenes(project.Id).Rows[0]["IT_ID"].ToString());

                Click(editor, "btn_Backward_Click");
                Assert.Equal(second, Scenes(project.Id).Rows[1]["IT_ID"].ToString());
            }
        }

        [Fact]
        public void DeletingTheSceneAfterConfirmingRemovesItAndClosingReportsTheChange()
        {
            using (OpenedProject project = new OpenedProject())
            {
                EditorForm editor = project.Editor;
                Click(editor, "btnSave_Click");
                // Cancel on the confirmation keeps the scene. The count of one shows the handler
                // asks exactly once before deleting.
                Assert.Equal(1, Click(editor, "btn_Del_Click", DialogResult.Cancel));
                Assert.Equal(1, Scenes(project.Id).Rows.Count);

                // The default answer, OK, confirms the deletion.
                Click(editor, "btn_Del_Click");
                Assert.Equal(0, Scenes(project.Id).Rows.Count);

                string reported = null;
                bool changed = false;
                // Subscribed just before Close. The callback carries the project id and a changed
                // flag, which is true here after the deletion.
                editor.SaveEditingFormCallBack += (id, isChanged, isDefaultUP) => { reported = id; changed = isChanged; };
                editor.Close();
                Assert.Equal(project.Id, reported);
                Assert.True(changed);
            }
        }

        [Fact]
        public void TheResolutionListOfTheTemplateEditorResizesThePage()
        {
            EbFacade.RegisterCommand<ProjectInfo>("ProjectInfo");
            // This editor has no project id and is given "Motherboard", and it shows the
            // resolution list. It is not wrapped in OpenedProject, so finally releases it by hand.
            EditorForm editor = new EditorForm(new WindowsState(), null, "", "", false, "", "Motherboard", Size.Empty);
            try
            {
                editor.Show();
                ToolStripCustomComboBox resolution = (ToolStripCustomComboBox)Get(editor, "cbxResolution");
                Assert.True(resolution.Visible);
                // "1920*1080" is split into width 1920 and height 1080, and both Resolution and
                // the browser control take that size.
                resolution.MyControl.SelectedItem = "1920*1080";

                Assert.Equal(new Size(1920, 1080), editor.Resolution);
                Assert.Equal(new Size(1920, 1080), editor.webBrowser.Size);
            }
            finally { Release(editor); }
        }

        [Fact]
        public void TheBringToTopButtonWithNothingSelectedLeavesTheEditorOpen()
        {
            using (OpenedProject project = new OpenedProject())
            {
                // With no element selected, the menu handler shows no message and leaves the form
                // undisposed.
                Assert.Equal(0, Click(project.Editor, "auto_topToolStripMenuItem_Click"));
                Assert.False(project.Editor.IsDisposed);
            }
        }

        [Fact]
        public void TheLayerButtonHidesAndShowsTheLayerWindow()
        {
            using (OpenedProject project = new OpenedProject())
            {
                EditorForm editor = project.Editor;
                Button layer = (Button)Get(editor, "btn_layer");
                Form layers = (Form)Get(editor, "PayerForm");
                // The first click hides the layer window, so it is showing when the editor opens.
                // Each later click flips it.
                layer.PerformClick();
                Assert.False(layers.Visible);
                layer.PerformClick();
                Assert.True(layers.Visible);
                layer.PerformClick();
                Assert.False(layers.Visible);
            }
        }

        [Fact]
        public void EveryPlugInGetsAnEnabledToolbarButton()
        {
            // The test plug-in is added to the factory's shared type table before the editor is
            // built, so the editor makes a button for it along with every other registered type.
            ControllerFactory.Instance.Types["zEditorDocumentPlugin"] = typeof(DocumentPlugin);
            using (OpenedProject project = new OpenedProject())
            {
                EditorForm editor = project.Editor;
                ToolStrip tools = (ToolStrip)Get(editor, "toolStrip2");
                ToolStrip typeset = (ToolStrip)Get(editor, "typesetToolStrip");
                foreach (string key in ControllerFactory.Instance.Types.Keys)
                {
                    // Keys starting with 't' in any case go to typesetToolStrip and all others to
                    // toolStrip2. Each button is found by its key and carries a BaseController in
                    // Tag.
                    ToolStrip strip = key.StartsWith("t", StringComparison.OrdinalIgnoreCase) ? typeset : tools;
                    Assert.IsAssignableFrom<BaseController>(strip.Items[key].Tag);
                }
                Assert.True(tools.Items["zEditorDocumentPlugin"].Enabled);
            }
        }

        [Fact]
        public void ThePublishButtonRaisesPublishClick()
        {
            using (OpenedProject project = new OpenedProject())
            {
                EditorForm editor = project.Editor;
                int clicks = 0;
                // PerformClick on the publish item must raise PublishClick exactly once.
                editor.PublishClick += (s, e) => clicks++;
                ((ToolStripItem)Get(editor, "btnPublish")).PerformClick();
                Assert.Equal(1, clicks);
            }
        }

        [Fact]
        public void TheClockDialogKeepsItsChoicesForTheInsert()
        {
            // An empty clock1.swf is written to the flash folder under the startup path, and the
            // dialog reports it as the chosen movie. Only the file is deleted afterwards; the
            // folder stays.
            string flash = Path.Combine(Application.StartupPath, "flash");
            string movie = Path.Combine(flash, "clock1.swf");
            Directory.CreateDirectory(flash);
            File.WriteAllText(movie, "");
            try
            {
                using (FrmClock dialog = new FrmClock(new Clock()))
                {
                    dialog.Show();
                    dialog.Controls.OfType<CheckBox>().Single().Checked = true;
                    // The form's only check box is ticked. Its only button without a DialogResult
                    // then stores the choices in static fields of FrmClock.
                    dialog.Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.None).PerformClick();

                    Assert.Equal("clock1.swf", FrmClock.FlashName);
                    Assert.Equal("transparent", FrmClock.Transparent);
                    // The zone is the local base UTC offset in hours as text, for example "8" for
                    // an offset of +08:00.
                    Assert.Equal(TimeZoneInfo.Local.BaseUtcOffset.TotalHours.ToString(), FrmClock.Zone);
                }
            }
            finally
            {
                File.Delete(movie);
            }
        }
    }
}
