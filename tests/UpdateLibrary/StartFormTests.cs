/*
 * Runs the update wizard end to end against a local update server and checks what it settles on.
 * The constructor writes version.xml (version 3.105), the main program's config and a config
 * naming the service port. It then creates a separate AppDomain over the base directory and gets a
 * Wizard proxy into it. Each test may call Serve to zip a package and start the server with a
 * chosen version. It then drives the form through the proxy and inspects the files or the text the
 * wizard ends with. Dispose unloads the domain, stops the server and removes the temp folder.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Elderel.Core.Command;
using Elderel.ResourceLib;
using ICSharpCode.SharpZipLib.Zip;
using UpdateLibrary;
using Xunit;

namespace Elderel.Tests.UpdateLibrary
{
    /// <summary>
    /// The update wizard as VersionUpdate opens it, against the update server stand-in on
    /// 127.0.0.1. The wizard runs in an AppDomain set up as VersionUpdate.exe's: a base directory
    /// ending in a separator (the code appends file names to it; the test host's lacks one), with
    /// version.xml and the main program's config, and a config file holding the service address.
    /// </summary>
    public class StartFormTests : IDisposable
    {
        /// <summary>
        /// Trimming first and appending one '/' gives exactly one separator, whether or not the
        /// host's base directory already ends in one.
        /// </summary>
        private static readonly String Base = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + "/";
        private readonly String folder = Path.Combine(Path.GetTempPath(), "updateserver_" + Guid.NewGuid().ToString("N"));
        private readonly int port;
        private readonly AppDomain domain;
        private readonly Wizard wizard;
        private UpdateServer.Server server;

        public StartFormTests()
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Base + "digital signage.exe.config", "<configuration><appSettings></appSettings></configuration>");
            File.WriteAllText(Base + "version.xml", "<product><versiontype>online</versiontype><version>3.105</version><updatetime>2011-01-01</updatetime></product>");
            // Removing updatever keeps files unpacked by an earlier run from satisfying the size
            // and existence checks.
            if (Directory.Exists(Base + "updatever"))
                Directory.Delete(Base + "updatever", true);
            // Binding to port 0 lets the OS choose a free port. It is read and released so the
            // server can take it later.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // Written before the domain is created, because the new domain reads this file as its
            // configuration.
            File.WriteAllText(Base + "versionupdate.tests.config", "<configuration><appSettings><add key='UpdateLibrary.Service.Service' value='http://127.0.0.1:" + port + "/Service.asmx'/></appSettings></configuration>");
            domain = AppDomain.CreateDomain("VersionUpdate", null, new AppDomainSetup { ApplicationBase = Base, ConfigurationFile = Base + "versionupdate.tests.config" });
            // Wizard is a MarshalByRefObject, so this returns a proxy, and every call on it runs
            // inside the new domain.
            wizard = (Wizard)domain.CreateInstanceAndUnwrap(typeof(Wizard).Assembly.FullName, typeof(Wizard).FullName);
        }

        public void Dispose()
        {
            AppDomain.Unload(domain);
            // Windows Forms in that domain made its handler Xlib's error handler: under Mono, the
            // next X error would call into the unloaded domain and crash the host. Ours is put back.
            Type x11 = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11");
            object handler = x11.GetField("ErrorHandler", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            if (handler != null)
                x11.GetMethod("XSetErrorHandler", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new[] { handler });
            // The server is null in tests that never call Serve.
            server?.Stop();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Packs a single 100000-byte entry under a/ into update.zip and starts the server on the
        /// configured port, reporting the given version.
        /// </summary>
        private void Serve(String version)
        {
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(Path.Combine(folder, "update.zip"))))
            {
                zip.PutNextEntry(new ZipEntry("a/b.txt"));
                zip.Write(new byte[100000], 0, 100000);
            }
            server = new UpdateServer.Server(folder, version, port);
            server.Start();
        }

        /// <summary>Runs StartForm(false) in the program's AppDomain.</summary>
        public class Wizard : MarshalByRefObject
        {
            private StartForm form;

            /// <summary>
            /// Reads one of the form's private fields by name through reflection.
            /// </summary>
            private T Field<T>(String name)
            {
                return (T)typeof(StartForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            }

            /// <summary>Shows the wizard until it settles (20 s at most): "major", "finished:" + progress, or the status line.</summary>
            public String Show()
            {
                // DoEvents pumps the message queue on this thread, so the form's timer and
                // handlers run between checks. The checks run in order: a visible major-update
                // label, then a progress text beginning with the finished word, then a status text
                // that has moved past "checking" while the timer is stopped. If none holds within
                // 20 seconds, the result is null.
                form = new StartForm(false);
                form.Show();
                DateTime end = DateTime.Now.AddSeconds(20);
                String outcome = null;
                while (outcome == null && DateTime.Now < end)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                    if (Field<Label>("lbl_Update").Visible)
                        outcome = "major";
                    else if (Field<Label>("labelP").Text.StartsWith(Resource.wdFinished))
                        outcome = "finished:" + Field<Label>("labelP").Text;
                    else if (Field<Label>("labStatus").Text != Resource.tipsCheckingUpdate && !Field<System.Windows.Forms.Timer>("timer").Enabled)
                        outcome = Field<Label>("labStatus").Text;
                }
                // Stopping the timer keeps it from firing after the test has read its outcome.
                Field<System.Windows.Forms.Timer>("timer").Stop();
                return outcome;
            }

            public bool DragTitle()
            {
                // Calls the private mouse-down handler directly with a left-button press at (5,
                // 5), and then reports whether the form is still visible.
                typeof(StartForm).GetMethod("panelTitle_MouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                return form.Visible;
            }

            public String Culture()
            {
                // Building the form is what sets the thread's UI culture, so the culture is read
                // right after construction.
                form = new StartForm(false);
                return Thread.CurrentThread.CurrentUICulture.Name;
            }
        }

        [Fact]
        public void NewerVersionIsDownloadedAndUnpackedIntoUpdatever()
        {
            Serve("3.106");
            Assert.StartsWith("finished:" + Resource.wdFinished + ":(100%)", wizard.Show());
            // The entry must be unpacked at its full size, and the archive must not be left beside
            // it.
            Assert.Equal(100000, new FileInfo(Base + "updatever/a/b.txt").Length);
            Assert.False(File.Exists(Base + "updatever/update.zip"));
        }

        /// <summary>
        /// The cases rank 3.2 below 3.105 and 3.105.0 above it. A changed first number shows the
        /// major-update label. An unreadable version counts as nothing newer.
        /// </summary>
        [Theory]
        [InlineData("3.105", "newest")]
        [InlineData("3.2", "newest")]
        [InlineData("3.105.0", "finished")]
        [InlineData("4.0", "major")]
        [InlineData("next", "newest")]
        public void VersionFromServerIsComparedWithVersionXml(String version, String expected)
        {
            Serve(version);
            // The already-newest text becomes "newest", and the finished text is cut at its first
            // ':', so each outcome reduces to one word.
            Assert.Equal(expected, wizard.Show().Replace(Resource.tipsAlreadyNewVer, "newest").Split(':')[0]);
        }

        [Fact]
        public void StoppedServerEndsTheWizardAsAlreadyNewest()
        {
            // Serve is never called, so nothing listens on the configured port.
            Assert.Equal(Resource.tipsAlreadyNewVer, wizard.Show());
        }

        [Fact]
        public void PackageThatFailsToUnpackEndsTheWizardAsAlreadyNewest()
        {
            Serve("3.106");
            // The archive written by Serve is overwritten with plain text, so the package cannot
            // be unpacked.
            File.WriteAllText(Path.Combine(folder, "update.zip"), "not a zip");
            Assert.Equal(Resource.tipsAlreadyNewVer, wizard.Show());
        }

        [Fact]
        public void LanguageIsReadDecryptedFromTheMainProgramConfig()
        {
            // The language value is stored encrypted, so the wizard must decrypt it before it sets
            // the culture.
            File.WriteAllText(Base + "digital signage.exe.config", "<configuration><appSettings><add key='Language' value='" + Tools.Instance().Encrypt("en-US") + "'/></appSettings></configuration>");
            Assert.Equal("en-US", wizard.Culture());
        }

        [Fact]
        public void DraggingTheTitleWithoutUser32LeavesTheWizardRunning()
        {
            wizard.Show();
            Assert.True(wizard.DragTitle());
        }
    }
}
