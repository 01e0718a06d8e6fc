/*
 * Exercises SocketLibrary over loopback. Connect starts a SocketServer on a free port, connects a
 * SocketClient, waits for the accept event and returns the server-side SocketInfo. Tests send
 * through the client's Wapper or write Bag-framed Protocol headers and bodies straight onto the
 * client stream, which lets them control how bytes arrive. The server's end events set
 * ManualResetEvents that the tests wait on with timeouts, so a lost message fails the test instead
 * of hanging it. The last two tests check that ProtocolHelper parses back what Protocol and
 * OrderInfos write.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SocketLibrary;
using Xunit;

namespace Elderel.Tests.SocketLibrary
{
    public class SocketTests
    {
        /// <summary>Starts a SocketServer on a free loopback port, connects a SocketClient and returns the server side.</summary>
        private static SocketInfo Connect(out SocketClient client)
        {
            // Listening on port 0 makes the system pick a free port. The probe is stopped so that
            // SocketServer can bind that same port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            SocketServer server = new SocketServer(port);
            SocketInfo accepted = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // The handler is attached before listening starts, so an early accept is not missed.
            // The accepted client is stored before Set, which means it is non-null once WaitOne
            // succeeds.
            server.OnAccept += c => { accepted = c; done.Set(); };
            server.StartListen();
            client = new SocketClient("127.0.0.1", 0, "127.0.0.1", port);
            client.SocketConnect();
            Assert.True(done.WaitOne(5000));
            return accepted;
        }

        /// <summary>Runs the test with a new temporary folder as the current directory, where received files are saved.</summary>
        private static void InTempDirectory(Action<string> test)
        {
            string dir = Path.Combine(Path.GetTempPath(), "SocketTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string old = Environment.CurrentDirectory;
            // Received files land relative to the current directory, as the checks on Project/AS1
            // show. The current directory is process-wide, so it is restored in finally.
            Environment.CurrentDirectory = dir;
            try
            {
                test(dir);
            }
            finally
            {
                Environment.CurrentDirectory = old;
                // A failure to delete, for example a file still held open, is ignored so it cannot
                // hide the test's own result.
                try { Directory.Delete(dir, true); } catch { }
            }
        }

        [Fact]
        public void MessageArrivesWhole()
        {
            SocketInfo server = Connect(out SocketClient client);
            string got = null;
            ManualResetEvent done = new ManualResetEvent(false);
            server.OnReceiverMessageEnd += (m, ip, port) => { got = m; done.Set(); };
            // A long message with non-ASCII text at its start must come back as one string equal
            // to what was sent.
            string msg = "播放 " + new string('x', 30000) + " end";
            client.Wapper.SendMessage(msg, MessageType.Message, "");
            Assert.True(done.WaitOne(5000));
            Assert.Equal(msg, got);
            // The event is reset so that the next wait is for the second message, not the first.
            done.Reset();
            // The leading space and the trailing CRLF check that the edges of a message are not
            // trimmed.
            client.Wapper.SendMessage(" edge\r\n", MessageType.Message, "");
            Assert.True(done.WaitOne(5000));
            Assert.Equal(" edge\r\n", got);
        }

        [Fact]
        public void FileArrivesWholeAndIsAcknowledged()
        {
            InTempDirectory(dir =>
            {
                byte[] data = new byte[25000];
                // The seed fixes the bytes, so every run sends the same content.
                new Random(1).NextBytes(data);
                string src = Path.Combine(dir, "src.bin");
                File.WriteAllBytes(src, data);
                SocketInfo server = Connect(out SocketClient client);
                ManualResetEvent received = new ManualResetEvent(false), finished = new ManualResetEvent(false);
                server.OnReceiverFileEnd += (names, asName, markId) => received.Set();
                List<OrderInfos> replies = new List<OrderInfos>();
                client.Wapper.OnReceiverReplyEnd += r =>
                {
                    // Replies arrive on the socket's thread while the test reads the list, so both
                    // sides take the lock.
                    OrderInfos o = new ProtocolHelper(r).GetOrderProtocol();
                    lock (replies) replies.Add(o);
                    if (o.OrderType == OrderType.Finished) finished.Set();
                };

                // The dictionary maps each source path to a value, and M1 and AS1 are the mark id
                // and the as-name. The checks below show the file is saved under Project/AS1.
                client.Wapper.SendFile(new Dictionary<string, string> { { src, "0" } }, "M1", "AS1");

                Assert.True(received.WaitOne(10000));
                string saved = Path.Combine(dir, "Project", "AS1");
                Assert.Equal(data, File.ReadAllBytes(Path.Combine(saved, "src.bin")));
                // An ini file named after the mark id is written beside the files, and it holds
                // that mark id.
                Assert.Equal("M1", FileDown.ReadIniFile(Path.Combine(saved, "M1.ini")));
                Assert.True(finished.WaitOne(5000));
                lock (replies)
                {
                    // The first reply is a Process order and a Finished order ends the sequence;
                    // every reply carries the batch's mark id.
                    Assert.Equal(OrderType.Process, replies[0].OrderType);
                    Assert.All(replies, o => Assert.Equal("M1", o.MarkID));
                }
            });
        }

        [Fact]
        public void AMissingFileInTheBatchIsSkippedAndTheRestArrive()
        {
            InTempDirectory(dir =>
            {
                string src = Path.Combine(dir, "src.bin");
                File.WriteAllBytes(src, new byte[100]);
                SocketInfo server = Connect(out SocketClient client);
                ManualResetEvent received = new ManualResetEvent(false);
                server.OnReceiverFileEnd += (names, asName, markId) => received.Set();
                // The first entry names a file that does not exist; the batch must still deliver
                // the second one.
                client.Wapper.SendFile(new Dictionary<string, string> { { Path.Combine(dir, "gone.bin"), "0" }, { src, "0" } }, "M1", "AS1");
                Assert.True(received.WaitOne(10000));
                Assert.Equal(100, new FileInfo(Path.Combine(dir, "Project", "AS1", "src.bin")).Length);
            });
        }

        [Fact]
        public void SendingFilesWhileAMessageArrivesKeepsTheMessage()
        {
            SocketInfo server = Connect(out SocketClient client);
            string got = null;
            ManualResetEvent done = new ManualResetEvent(false);
            server.OnReceiverMessageEnd += (m, ip, port) => { got = m; done.Set(); };
            Bag bag = new Bag();
            NetworkStream stream = client.Client.GetStream();
            // Only the header of a message goes out here. The body is written after the server has
            // started a send on the same connection.
            byte[] head = bag.GetFullBag(Encoding.Default.GetBytes(new Protocol("Message", "5", "", "0", "", "", "0", "0").ToString()));
            stream.Write(head, 0, head.Length);
            // The pause gives the server time to read the header, so the send happens while the
            // message is half received.
            Thread.Sleep(300);
            server.SendFile(new Dictionary<string, string>(), "", "AS2");
            byte[] body = bag.GetFullBag(Encoding.Default.GetBytes("hello"));
            stream.Write(body, 0, body.Length);
            Assert.True(done.WaitOne(5000));
            Assert.Equal("hello", got);
        }

        [Fact]
        public void PacketsSplitInsideTheLengthArriveWhole()
        {
            SocketInfo server = Connect(out SocketClient client);
            string got = null;
            ManualResetEvent done = new ManualResetEvent(false);
            server.OnReceiverMessageEnd += (m, ip, port) => { got = m; done.Set(); };
            Bag bag = new Bag();
            byte[] head = bag.GetFullBag(Encoding.Default.GetBytes(new Protocol("Message", "5", "", "0", "", "", "0", "0").ToString()));
            byte[] body = bag.GetFullBag(Encoding.Default.GetBytes("hello"));
            byte[] all = new byte[head.Length + body.Length];
            head.CopyTo(all, 0);
            body.CopyTo(all, head.Length);
            // NoDelay stops small writes from being merged before they are sent, so each write
            // below leaves as its own segment.
            client.Client.NoDelay = true;
            NetworkStream stream = client.Client.GetStream();
            // The first write ends inside the header's length, the second inside the body's.
            int[] cuts = { 0, 2, head.Length + 3, all.Length };
            // The cuts make three writes: bytes 0 to 2, then the rest of the header plus the first
            // three body bytes, then the remainder. With a 40-byte header, for example, these are
            // 0..2, 2..43 and 43..end.
            for (int i = 0; i < 3; i++)
            {
                stream.Write(all, cuts[i], cuts[i + 1] - cuts[i]);
                // The pause between writes makes the server see them as separate reads.
                Thread.Sleep(300);
            }
            Assert.True(done.WaitOne(5000));
            Assert.Equal("hello", got);
        }

        [Fact]
        public void AClientIsAcceptedAfterAnEarlierOneWasClosed()
        {
            SocketInfo first = Connect(out SocketClient client);
            // Closing the server side of the first connection must not stop the next accept.
            first.client.Close();
            SocketInfo second = Connect(out client);
            // The static client list holds the second connection.
            Assert.Contains(second, ClientList.RemoteClients);
        }

        [Fact]
        public void FileHeaderNamesRoundTripThroughProtocolHelper()
        {
            // The file name and the as-name contain ampersands, quotes and angle brackets. They
            // must come back unchanged through ToString and ProtocolHelper.
            Protocol back = new ProtocolHelper(new Protocol("File", "1", "R&D \"1\".mp4", "0", "M", "a<b", "1", "0").ToString()).GetProtocol();
            Assert.Equal("R&D \"1\".mp4", back.FileName);
            Assert.Equal("a<b", back.AsName);
        }

        [Fact]
        public void OrderTextRoundTripsThroughProtocolHelper()
        {
            // The text already contains an entity, plus angle brackets, quotes and pipes, so the
            // round trip must neither decode nor double-encode it.
            OrderInfos order = new OrderInfos("a&amp;b <c> \"d\" |快|", OrderType.SendReceive, "Weibo", "Weibohi&u");
            OrderInfos back = new ProtocolHelper(order.ToString()).GetOrderProtocol();
            Assert.Equal(OrderType.SendReceive, back.OrderType);
            Assert.Equal("Weibo", back.MarkID);
            Assert.Equal(order.ToString(), back.ToString());
        }
    }
}
