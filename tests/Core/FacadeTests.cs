/*
 * Registers a small command with the facade by name and checks three things: it runs, an exception
 * inside it is written to the day's log file instead of reaching the caller, and empty names are
 * refused.
 */
using System;
using System.IO;
using Elderel.Core.Command;
using Elderel.Core.Facade;
using Xunit;

namespace Elderel.Tests.Core
{
    public class FacadeTests
    {
        /// <summary>
        /// The facade is expected to build the command through the public constructor, which gives
        /// the "echo:" prefix; Create reaches the private one.
        /// </summary>
        public class EchoCommand : CommandBase
        {
            private readonly string _prefix;

            public EchoCommand() : this("echo:") { }

            private EchoCommand(string prefix) { _prefix = prefix; }

            public static EchoCommand Create(string prefix) { return new EchoCommand(prefix); }

            public override object Execute(params object[] args)
            {
                if (args.Length == 0)
                {
                    throw new InvalidOperationException("no argument");
                }
                return _prefix + args[0];
            }
        }

        [Fact]
        public void CommandRunsThroughTheFacadeAndItsExceptionIsLoggedNotThrown()
        {
            EbFacade.RegisterCommand<EchoCommand>("FacadeTests.Echo");
            Assert.Equal("echo:a", EbFacade.ExecuteCommand("FacadeTests.Echo", "a"));

            Assert.Null(EbFacade.ExecuteCommand("FacadeTests.Echo"));
            // The log file is named by the current date under LogFile in the base directory. The
            // exception's message must appear there, while ExecuteCommand returned null.
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogFile", DateTime.Now.ToString("yyyy_MM_dd") + ".txt");
            Assert.Contains("no argument", File.ReadAllText(log));
        }

        [Fact]
        public void PrivateConstructorRunsWithItsArguments()
        {
            Assert.Equal("p-x", EchoCommand.Create("p-").Execute("x"));
        }

        [Fact]
        public void EmptyNamesAreRefused()
        {
            Assert.Throws<ArgumentException>(() => EbFacade.RegisterCommand<EchoCommand>(""));
            Assert.Throws<ArgumentException>(() => EbFacade.ExecuteEasy(null));
        }
    }
}
