// Stand-in for agsXMPP (XMPP client library, not served by any registry here): only the members
// that Elderel.Core.Command.xmppClient calls. Open connects to Server:Port on a background
// thread, opens the XMPP stream, logs in with SASL PLAIN (no TLS), binds a resource and sends
// presence; the state is then Connected. Messages sent before that are held and sent after the
// login; a failed connection or login drops them and leaves the state Disconnected.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using agsXMPP.protocol.client;

namespace agsXMPP
{
    public enum XmppConnectionState
    {
        Disconnected,
        Connecting,
        Authenticating,
        Connected
    }

    public class XmppClientConnection
    {
        private readonly object _lock = new object();
        private readonly List<string> _pending = new List<string>();
        private readonly StringBuilder _received = new StringBuilder();
        private TcpClient _client;
        private NetworkStream _stream;
        private Decoder _decoder;

        public XmppClientConnection()
        {
            Port = 5222;
            Resource = "agsXMPP";
            XmppConnectionState = XmppConnectionState.Disconnected;
        }

        public string Server { get; set; }
        public int Port { get; set; }
        public string Resource { get; set; }
        public XmppConnectionState XmppConnectionState { get; private set; }

        /// <summary>
        /// The full address the server bound for this connection, null until logged in.
        /// </summary>
        public Jid MyJID { get; private set; }

        public void Open(string username, string password)
        {
            lock (_lock)
            {
                if (XmppConnectionState != XmppConnectionState.Disconnected) return;
                XmppConnectionState = XmppConnectionState.Connecting;
            }
            Thread t = new Thread(() => Login(username, password));
            t.IsBackground = true;
            t.Start();
        }

        public void Send(Message msg)
        {
            lock (_lock)
            {
                if (XmppConnectionState == XmppConnectionState.Connected) Write(msg.ToString());
                else if (XmppConnectionState != XmppConnectionState.Disconnected) _pending.Add(msg.ToString());
            }
        }

        public void Close()
        {
            lock (_lock)
            {
                try { if (XmppConnectionState == XmppConnectionState.Connected) Write("</stream:stream>"); }
                catch (Exception) { }
                Drop();
            }
        }

        private void Login(string username, string password)
        {
            try
            {
                _client = new TcpClient(Server, Port);
                _client.ReceiveTimeout = 15000;
                _stream = _client.GetStream();
                _decoder = Encoding.UTF8.GetDecoder();
                OpenStream();
                XmppConnectionState = XmppConnectionState.Authenticating;
                string auth = Convert.ToBase64String(Encoding.UTF8.GetBytes("\0" + username + "\0" + password));
                // This stub sends PLAIN without looking at the mechanisms the server lists in its
                // features. agsXMPP chooses from the offered list and also supports others, such
                // as DIGEST-MD5.
                Write("<auth xmlns=\"urn:ietf:params:xml:ns:xmpp-sasl\" mechanism=\"PLAIN\">" + auth + "</auth>");
                if (!ReadUntil(new Regex("<success|<failure")).Contains("<success")) throw new Exception("XMPP login refused");
                string features = OpenStream();
                Write("<iq type=\"set\" id=\"bind_1\"><bind xmlns=\"urn:ietf:params:xml:ns:xmpp-bind\"><resource>"
                    + SecurityElement.Escape(Resource) + "</resource></bind></iq>");
                Match jid = Regex.Match(ReadIq("bind_1"), "<jid>([^<@]*)@([^</]*)/([^<]*)</jid>");
                MyJID = jid.Success ? new Jid(jid.Groups[1].Value, jid.Groups[2].Value, jid.Groups[3].Value) : new Jid(username, Server, Resource);
                if (features.Contains("urn:ietf:params:xml:ns:xmpp-session"))
                {
                    Write("<iq type=\"set\" id=\"sess_1\"><session xmlns=\"urn:ietf:params:xml:ns:xmpp-session\"/></iq>");
                    ReadIq("sess_1");
                }
                lock (_lock)
                {
                    Write("<presence/>");
                    foreach (string stanza in _pending) Write(stanza);
                    _pending.Clear();
                    // Nothing reads the stream once the state is Connected, so incoming messages
                    // and presence never reach the caller. The stub has none of agsXMPP's events,
                    // such as OnLogin, OnMessage or OnAuthError.
                    XmppConnectionState = XmppConnectionState.Connected;
                }
            }
            catch (Exception)
            {
                // A failed connection or login raises no error event here, unlike agsXMPP. The
                // only sign of it is the state going back to Disconnected.
                lock (_lock) Drop();
            }
        }

        /// <summary>
        /// Opens (or restarts) the stream and returns the server's stream features.
        /// </summary>
        private string OpenStream()
        {
            Write("<?xml version=\"1.0\"?><stream:stream to=\"" + SecurityElement.Escape(Server)
                + "\" xmlns=\"jabber:client\" xmlns:stream=\"http://etherx.jabber.org/streams\" version=\"1.0\">");
            return ReadUntil(new Regex("</stream:features>|<stream:features/>"));
        }

        private string ReadIq(string id)
        {
            string reply = ReadUntil(new Regex("<iq[^>]*id=['\"]" + id + "['\"][^>]*(/>|>[\\s\\S]*?</iq>)"));
            if (Regex.IsMatch(reply, "type=['\"]error['\"]")) throw new Exception("XMPP request " + id + " failed");
            return reply;
        }

        /// <summary>
        /// Reads from the stream until the text received so far matches end, and returns it.
        /// </summary>
        private string ReadUntil(Regex end)
        {
            byte[] buffer = new byte[4096];
            char[] chars = new char[4096];
            while (!end.IsMatch(_received.ToString()))
            {
                if (_received.ToString().Contains("<stream:error") || _received.ToString().Contains("</stream:stream>"))
                    throw new Exception("XMPP stream closed by the server");
                int n = _stream.Read(buffer, 0, buffer.Length);
                if (n <= 0) throw new Exception("XMPP connection closed");
                _received.Append(chars, 0, _decoder.GetChars(buffer, 0, n, chars, 0));
            }
            string text = _received.ToString();
            _received.Length = 0;
            return text;
        }

        private void Write(string xml)
        {
            byte[] data = Encoding.UTF8.GetBytes(xml);
            _stream.Write(data, 0, data.Length);
        }

        private void Drop()
        {
            if (_client != null) _client.Close();
            _client = null;
            _stream = null;
            _pending.Clear();
            XmppConnectionState = XmppConnectionState.Disconnected;
        }
    }
}
