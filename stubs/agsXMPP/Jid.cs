// Stand-in for agsXMPP (XMPP client library, not served by any registry here): only the members
// that Elderel.Core.Command.xmppClient calls. A Jid is an XMPP address user@server/resource.
namespace agsXMPP
{
    public class Jid
    {
        public Jid(string user, string server, string resource)
        {
            User = user;
            Server = server;
            Resource = resource;
        }

        public string User { get; private set; }
        public string Server { get; private set; }
        public string Resource { get; private set; }

        public override string ToString()
        {
            string bare = string.IsNullOrEmpty(User) ? Server : User + "@" + Server;
            return string.IsNullOrEmpty(Resource) ? bare : bare + "/" + Resource;
        }
    }
}
