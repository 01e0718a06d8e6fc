/*
 * Compiles a small console program against the core assemblies, runs it under mono with a fresh
 * config file beside it, and checks both the lines it prints and the setting it leaves in that
 * config. The program prints the language, sets and reads back "Language", prints the language
 * again, then sets the close state to true and to null. The test then reads appSettings and turns
 * the stored value back into text with Tools.Decrypt. Once the config exists, the exe and config
 * are deleted even if an assertion fails.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Elderel.Core.Command;
using Microsoft.CSharp;
using Xunit;

namespace Elderel.Tests.CoreCommand
{
    public class AppSetUtilityTests
    {
        /// <summary>
        /// AppSetUtility keeps its settings in the config file of the running program, so they are
        /// written by a small program made here, run from the test folder.
        /// </summary>
        private const string Program = @"
using System;
using Elderel.Core.Command;
class SettingsProgram
{
    static void Main()
    {
        Console.WriteLine(Global.Instance.GetLanguage().Name);
        AppSetUtility.Instance().SetValue(""Language"", ""en-US"");
        Console.WriteLine(AppSetUtility.Instance().GetValue(""Language""));
        Console.WriteLine(Global.Instance.GetLanguage().Name);
        CloseStateUtility.Instance().CloseState = true;
        Console.WriteLine(CloseStateUtility.Instance().CloseState);
        CloseStateUtility.Instance().CloseState = null;
        Console.WriteLine(CloseStateUtility.Instance().CloseState == null);
    }
}";

        [Fact]
        public void SettingIsWrittenEncryptedAndReadBack()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // A fresh id per run gives the exe a unique name, so a file left by an earlier run is
            // never reused.
            string exe = Path.Combine(dir, "Settings" + CoreDatabase.NewId() + ".exe");
            // The program is compiled against System.dll and the two core assemblies taken from
            // the test folder.
            CompilerParameters options = new CompilerParameters(new[] { "System.dll", Path.Combine(dir, "ElderelCore.dll"), Path.Combine(dir, "ElderelCoreCommand.dll") }, exe);
            options.GenerateExecutable = true;
            CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(options, Program);
            Assert.Empty(built.Errors);
            // The config starts with an empty appSettings, so any add element found later was
            // written by the program.
            File.WriteAllText(exe + ".config", "<?xml version=\"1.0\"?><configuration><appSettings /></configuration>");
            try
            {
                // UseShellExecute must be false for RedirectStandardOutput to work.
                ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = dir };
                string output;
                using (Process run = Process.Start(start))
                {
                    // Reading all output before WaitForExit keeps the child from blocking on a
                    // full output pipe.
                    output = run.StandardOutput.ReadToEnd();
                    run.WaitForExit();
                }
                // Carriage returns are stripped so the split works with either line ending, and
                // the final newline gives the trailing "". The fifth line is True because it
                // prints the result of comparing the close state with null.
                Assert.Equal(new[] { "zh-CN", "en-US", "en-US", "True", "True", "" }, output.Replace("\r", "").Split('\n'));

                XmlDocument config = new XmlDocument();
                config.Load(exe + ".config");
                XmlNodeList settings = config.SelectNodes("/configuration/appSettings/add");
                Assert.Equal(1, settings.Count);
                Assert.Equal("Language", settings[0].Attributes["key"].Value);
                // The stored attribute is not plain text; only Decrypt turns it back into en-US.
                Assert.Equal("en-US", Tools.Instance().Decrypt(settings[0].Attributes["value"].Value));
            }
            finally
            {
                File.Delete(exe);
                File.Delete(exe + ".config");
            }
        }
    }
}
