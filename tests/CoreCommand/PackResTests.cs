/*
 * Creates a project through the facade, puts one page into its page folder that refers to a
 * picture by absolute path, and converts and packs it with PackRes and a password. The resulting
 * zip is opened with SharpZipLib. Both entries must be encrypted and unreadable without the
 * password. The page must point at the picture under AllRes and carry a scroll attribute on its
 * body.
 */
using System;
using System.IO;
using Elderel.Core.Command;
using Elderel.Core.Facade;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;
using ZipPack;

namespace Elderel.Tests.CoreCommand
{
    [Collection("CoreCommand")]
    public class PackResTests
    {
        static PackResTests()
        {
            // Registering here, once before any test in the class, lets ExecuteEasy("Project",
            // ...) find the command.
            EbFacade.RegisterCommand<Project>("Project");
        }

        [Fact]
        public void SmallProjectIsPackedIntoAPasswordZip()
        {
            // A new name on each run keeps projects apart in the shared database; the call returns
            // the new project's id.
            string projectId = EbFacade.ExecuteEasy("Project", "ReturnInsertNewProjectName", "", "P" + CoreDatabase.NewId(), "800*600", "").ToString();
            string projectDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Project");
            string source = Path.Combine(projectDir, "ProjectPage", projectId);
            string target = Path.Combine(projectDir, "ZipProjectPage", projectId, "page");
            string picture = Path.Combine(projectDir, "Resource", projectId + ".png");
            Directory.CreateDirectory(source);
            Directory.CreateDirectory(Path.GetDirectoryName(picture));
            // The picture's bytes are never checked, only that its entry exists and is encrypted.
            File.WriteAllBytes(picture, new byte[] { 1, 2, 3 });
            File.WriteAllText(Path.Combine(source, "scene.html"), "<html><head></head><body><img src=\"" + picture + "\" /></body></html>");

            PackRes pack = new PackRes(new ZipPackRes());
            // An empty string is the success result the test expects.
            Assert.Equal("", pack.ConverPageToZip(projectId, source, target, null));
            pack.PackProject(target, projectId + ".zip", "secret");

            // The archive lands in ZipProjectPage/<id>, one level above the "page" target folder.
            using (ZipFile zip = new ZipFile(Path.Combine(projectDir, "ZipProjectPage", projectId, projectId + ".zip")))
            {
                ZipEntry page = zip.GetEntry("scene.html");
                Assert.True(page.IsCrypted);
                Assert.True(zip.GetEntry("AllRes/" + projectId + ".png").IsCrypted);
                // Without the password, reading the encrypted entry must throw.
                Assert.ThrowsAny<Exception>(() => zip.GetInputStream(page).ReadByte());
                zip.Password = "secret";
                using (StreamReader reader = new StreamReader(zip.GetInputStream(page)))
                {
                    string html = reader.ReadToEnd();
                    Assert.Contains("<img src=\"AllRes/" + projectId + ".png\" />", html);
                    Assert.Contains("<body scroll=\"no\"", html);
                }
            }
        }
    }
}
