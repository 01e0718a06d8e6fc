// Stand-in for agsXMPP (XMPP client library, not served by any registry here): only the members
// that Elderel.Core.Command.xmppClient calls. A chat message stanza and its XML form.
using System.Security;

namespace agsXMPP.protocol.client
{
    public enum MessageType
    {
        normal,
        chat
    }

    public class Message
    {
        public Message(Jid to, MessageType type, string body)
        {
            To = to;
            Type = type;
            Body = body;
        }

        public Jid To { get; set; }
        public Jid From { get; set; }
        public MessageType Type { get; set; }
        public string Body { get; set; }

        /// <summary>
        /// The stanza as it goes on the stream.
        /// </summary>
        public override string ToString()
        {
            return "<message" + Attr("to", To) + Attr("from", From) + " type=\"" + Type + "\"><body>"
                + SecurityElement.Escape(Body ?? string.Empty) + "</body></message>";
        }

        private static string Attr(string name, Jid jid)
        {
            return jid == null ? string.Empty : " " + name + "=\"" + SecurityElement.Escape(jid.ToString()) + "\"";
        }
    }
}
