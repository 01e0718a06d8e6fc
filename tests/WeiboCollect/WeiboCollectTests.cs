/*
 * Runs WeiboCollect against a local Weibo API. The fixture writes an XML file of users and
 * statuses to the temp folder, serves it at the configured loopback address for the whole
 * collection, and stops the server on dispose. Tests point the per-process ConfigHandle at a new
 * file through NewConfig, insert users and topics, and then run WeiboCollectHandle. They then read
 * the XML it writes under the basic folder, split into Users and Topics. Other tests cover
 * periodic collection with its stop, the interval box of ManageCollectMain, and ConfigHandle's
 * insert, flag rules and reads during saves.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Elderel.ControllerLibrary.WeiboCollect;
using Elderel.ManageCollect;
using WeiboApi;
using Xunit;

namespace Elderel.Tests.WeiboCollect
{
    /// <summary>
    /// Starts the Weibo API stand-in where the client is pointed (appSettings SinaWeiboApiUrl of
    /// the test assembly's App.config), with statuses for alice and bob.
    /// </summary>
    public class WeiboApiFixture : IDisposable
    {
        private readonly WeiboApiServer _Server;

        public WeiboApiFixture()
        {
            // The client calls the address in appSettings, so the server has to listen there. Only
            // a loopback http address is accepted, and any other value fails at once with a
            // message.
            string url = ConfigurationManager.AppSettings["SinaWeiboApiUrl"];
            if (url == null || !url.StartsWith("http://127.0.0.1:"))
                throw new InvalidOperationException("App.config of the tests must set SinaWeiboApiUrl to http://127.0.0.1:<port>/");
            string data = Path.Combine(Path.GetTempPath(), "weiboapi_" + Guid.NewGuid().ToString("N") + ".xml");
            // There are two configured users with token and secret. One status is by one of them
            // and mentions the other; two are by an unconfigured author. Two of the statuses carry
            // the same topic, and one of those is also a mention.
            File.WriteAllText(data, "<weibo><user screen_name='alice' token='ta' secret='sa'/><user screen_name='bob' token='tb' secret='sb'/>"
                + "<status user='bob'>@alice 早上好 #新年#</status><status user='carol'>@bob 开会 #会议#</status>"
                + "<status user='carol'>大家 #新年# 快乐</status></weibo>");
            _Server = new WeiboApiServer(data);
            _Server.Start(url);
        }

        public void Dispose()
        {
            _Server.Stop();
        }
    }

    /// <summary>
    /// Both test classes below share this collection name. The API server is therefore started once
    /// for both, and their tests do not run alongside each other.
    /// </summary>
    [CollectionDefinition("WeiboCollect")]
    public class WeiboCollectCollection : ICollectionFixture<WeiboApiFixture>
    {
    }

    /// <summary>ConfigHandle is one per process, so every test here points it at a new file.</summary>
    [Collection("WeiboCollect")]
    public class WeiboCollectTests
    {
        internal static ConfigHandle NewConfig()
        {
            // Initializer returns the single per-process instance, so switching its path to a file
            // in a new folder keeps each test's users and topics apart.
            ConfigHandle config = ConfigHandle.Initializer();
            config.ChangeConfigPath(Path.Combine(Path.GetTempPath(), "weibocollect_" + Guid.NewGuid().ToString("N"), "dataConfig.xml"));
            config.DeleteTopic("elbelor.Online", "sina");
            return config;
        }

        internal static ConfigHandle.SUser User(string name, string key, string keyValue)
        {
            // The user name is derived from the screen name, and SelectUser and ChangeFlag look
            // users up later by that derived name.
            return new ConfigHandle.SUser { Weibo = "sina", UserName = name + "@mail.example", ScreenName = name, Key = key, keyValue = keyValue };
        }

        private static string NewBasic()
        {
            return Path.Combine(Path.GetTempPath(), "weibocollect_" + Guid.NewGuid().ToString("N"));
        }

        private static string DataFile(string basic, string type, string name)
        {
            // The type folder is joined with a backslash, as the handle is expected to write it:
            // basic, then weiboData and the type, then the name with .xml.
            return Path.Combine(Path.Combine(basic, "weiboData\\" + type), name + ".xml");
        }

        [Fact]
        public void CollectWritesUsersAndTopicsOnceAndSkipsUserWithoutToken()
        {
            ConfigHandle config = NewConfig();
            config.Insert(User("alice", "ta", "sa"));
            config.Insert(User("bob", "tb", "sb"));
            // This user has an empty token and secret, and the check below expects no file for
            // that user.
            config.Insert(User("dave", "", ""));
            config.Insert(new ConfigHandle.STopic { Content = "新年", Weibo = "sina" });
            config.Insert(new ConfigHandle.STopic { Content = "会议", Weibo = "sina" });
            string basic = NewBasic();
            var handle = new WeiboCollectHandle(basic);
            var saved = new List<object[]>();
            // Each event hands on an array whose first entry is the XML text, the second the type
            // and the third the name, as the assertions below read them.
            handle.UserSaving += p => saved.Add(p);
            handle.TopicSaving += p => saved.Add(p);

            handle.Collect();

            // A user's file holds the statuses that mention that user, including statuses by
            // authors that are not configured.
            Assert.Contains("@alice 早上好", File.ReadAllText(DataFile(basic, "Users", "alice")));
            Assert.Contains("@bob 开会", File.ReadAllText(DataFile(basic, "Users", "bob")));
            Assert.False(File.Exists(DataFile(basic, "Users", "dave")));
            // Two statuses carry this topic, and both end up in its file.
            Assert.Equal(2, System.Xml.Linq.XDocument.Parse(File.ReadAllText(DataFile(basic, "Topics", "新年"))).Root.Elements("status").Count());
            Assert.Contains("#会议#", File.ReadAllText(DataFile(basic, "Topics", "会议")));
            // Sorting ordinally makes the check independent of the order in which users and topics
            // are collected.
            Assert.Equal(new[] { "Topics:会议", "Topics:新年", "Users:alice", "Users:bob" }, saved.Select(p => p[1] + ":" + p[2]).OrderBy(s => s, StringComparer.Ordinal));
            Assert.All(saved, p => Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?><statuses>", (string)p[0]));

            // Unchanged statuses are neither written nor handed on again.
            saved.Clear();
            // The second run finds nothing new, so no event fires.
            handle.Collect();
            Assert.Empty(saved);
        }

        [Fact]
        public void TheConnectionCheckAsksTheApiOfTheConfiguredWeibos()
        {
            ConfigHandle config = NewConfig();
            config.Insert(User("alice", "ta", "sa"));
            config.Insert(new ConfigHandle.STopic { Content = "新年", Weibo = "sina" });

            // The weibo is listed once even though a user and a topic both name it.
            Assert.Equal(new[] { "sina" }, config.WeiboTypes());
            // The check succeeds while the fixture's server answers at the configured address.
            Assert.True(config.ConnectedToWeb());
        }

        [Fact]
        public void CirculateCollectStartsAtOnceAndStopHaltsIt()
        {
            ConfigHandle config = NewConfig();
            config.Insert(User("alice", "ta", "sa"));
            string basic = NewBasic();
            string file = DataFile(basic, "Users", "alice");
            var handle = new WeiboCollectHandle(basic);

            // A tick that finds a collection running waits for it on a pool thread, so the period
            // stays well above one collection.
            handle.CirculateCollect(1000);
            try
            {
                // Polls for up to about ten seconds for the first collection's file.
                for (int i = 0; i < 100 && !File.Exists(file); i++) Thread.Sleep(100);
                Assert.True(File.Exists(file));
            }
            finally
            {
                // Stop is set in finally, so a failed assertion does not leave collection running.
                handle.Stop = true;
            }
            // The first wait lets a collection already under way finish. The file is then deleted,
            // and 2.5 seconds, more than two periods, pass without it being written again, which
            // shows no further ticks ran.
            Thread.Sleep(1500);
            File.Delete(file);
            Thread.Sleep(2500);
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void StartAfterStopCollectsAtTheNewIntervalOnly()
        {
            ConfigHandle config = NewConfig();
            config.Insert(User("alice", "ta", "sa"));
            string basic = NewBasic();
            string file = DataFile(basic, "Users", "alice");
            var handle = new WeiboCollectHandle(basic);

            handle.CirculateCollect(300);
            try
            {
                for (int i = 0; i < 100 && !File.Exists(file); i++) Thread.Sleep(100);
                handle.Stop = true;
                // Restarting right after stop may collect once more at once, so the file is
                // deleted after that. With a 60-second period, the next tick cannot come within
                // the wait, while the old 300 ms timer would have rewritten the file.
                handle.CirculateCollect(60000);
                Thread.Sleep(1500);
                File.Delete(file);
                Thread.Sleep(1500);
                Assert.False(File.Exists(file));
            }
            finally
            {
                handle.Stop = true;
            }
        }

        [Fact]
        public void IntervalFallsBackToHalfAMinuteAndIsRounded()
        {
            // Gives the form a new config file to read, with no users or topics in it.
            NewConfig();
            using (var form = new ManageCollectMain())
            {
                var box = Field<TextBox>(form, "tbx_time");
                var start = Field<Button>(form, "btn_start");
                // The start queues DoTask on a pool thread, which comes back to this thread.
                for (int i = 0; i < 100 && start.Enabled; i++) { Application.DoEvents(); Thread.Sleep(50); }
                Assert.False(start.Enabled);
                try
                {
                    // Each pair is the text typed and the text expected back. A non-number, a
                    // value that rounds to zero and a negative value all fall back to 0.5. A valid
                    // value is rounded to two decimals, so 1.234 becomes 1.23 and 0.004 would
                    // round to 0 and falls back.
                    foreach (var c in new[] { new[] { "abc", "0.5" }, new[] { "1.234", "1.23" }, new[] { "0.004", "0.5" }, new[] { "-2", "0.5" } })
                    {
                        box.Text = c[0];
                        // DoTask is called directly, and it is expected to read the box and write
                        // back the interval it uses.
                        form.DoTask(null);
                        Assert.Equal(c[1], box.Text);
                    }
                }
                finally
                {
                    // The stop handler is private, so it is called through reflection. Calling it
                    // in finally ends the timers even when a case fails.
                    typeof(ManageCollectMain).GetMethod("btn_stop_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                    // Lets collections the timers already began end before the next test rewrites the config.
                    Thread.Sleep(300);
                }
                // Stopping makes the start button available again.
                Assert.True(start.Enabled);
            }
        }

        private static T Field<T>(object o, string name)
        {
            // Reads a private instance field by name, such as a designer control of the form.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }
    }

    [Collection("WeiboCollect")]
    public class ConfigHandleTests
    {
        [Fact]
        public void InsertReplacesTheTopicOrUserWithTheSameKey()
        {
            ConfigHandle config = WeiboCollectTests.NewConfig();
            // The same content on the same weibo is stored once, while the same content on another
            // weibo is a separate topic. A second user with the same screen name replaces the
            // first one's key.
            config.Insert(new ConfigHandle.STopic { Content = "新年", Weibo = "sina" });
            config.Insert(new ConfigHandle.STopic { Content = "新年", Weibo = "sina" });
            config.Insert(new ConfigHandle.STopic { Content = "新年", Weibo = "qq" });
            config.Insert(WeiboCollectTests.User("alice", "k1", "v1"));
            config.Insert(WeiboCollectTests.User("alice", "k2", "v2"));

            // ExistSTopics and ExistSUser are static and read what the current config file holds.
            Assert.Equal(new[] { "qq", "sina" }, ConfigHandle.STopic.ExistSTopics().Where(t => t.Content == "新年").Select(t => t.Weibo).OrderBy(w => w));
            Assert.Single(ConfigHandle.SUser.ExistSUser(), u => u.ScreenName == "alice");
            Assert.Equal("k2", config.SelectUser("alice@mail.example", "sina").Key);
        }

        [Fact]
        public void ChangeFlagMarksOneUserOfTheWeiboAndWeiboUserNeedsAToken()
        {
            ConfigHandle config = WeiboCollectTests.NewConfig();
            // This user has no token. The user on the other weibo starts flagged and must keep its
            // flag.
            config.Insert(WeiboCollectTests.User("alice", "", ""));
            config.Insert(WeiboCollectTests.User("bob", "tb", "sb"));
            var carol = WeiboCollectTests.User("carol", "tc", "sc");
            carol.Weibo = "qq";
            carol.UserFlag = "1";
            config.Insert(carol);

            // Flagging a user clears the other users of the same weibo only.
            config.ChangeFlag("alice@mail.example", "sina");
            Assert.Equal("alice", config.FlagUser("sina").ScreenName);
            Assert.Equal("0", config.SelectUser("bob@mail.example", "sina").UserFlag);
            Assert.Equal("1", config.SelectUser("carol@mail.example", "qq").UserFlag);

            // An unknown name flags the first user of that weibo instead.
            config.ChangeFlag("nobody", "sina");
            // Whatever name is passed, exactly one user of the weibo ends up flagged.
            Assert.Single(ConfigHandle.SUser.ExistSUser(), u => u.Weibo == "sina" && u.UserFlag == "1");

            // WeiboUser skips the flagged user because it has no token, and returns the one that
            // has one.
            Assert.Equal("bob", config.WeiboUser("sina").ScreenName);
        }

        [Fact]
        public void ReadingWhileAFlagIsSavedKeepsTheStoredTopics()
        {
            ConfigHandle config = WeiboCollectTests.NewConfig();
            config.Insert(new ConfigHandle.STopic { Content = "新年", Weibo = "sina" });
            config.Insert(WeiboCollectTests.User("alice", "ta", "sa"));
            // Two hundred saves run on another thread while this thread keeps reading, so reads
            // and saves overlap.
            Thread saving = new Thread(() => { for (int i = 0; i < 200; i++) config.ChangeFlag("alice@mail.example", "sina"); });
            saving.Start();
            while (saving.IsAlive)
                config.FlagUser("sina");
            // The stored topic must survive the overlapping reads and saves.
            Assert.Single(ConfigHandle.STopic.ExistSTopics(), t => t.Content == "新年");
        }
    }
}
