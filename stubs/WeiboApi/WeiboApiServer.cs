// Stand-in for the Sina Weibo API (http://api.t.sina.com.cn/), which can't be reached here. A small
// HTTP server on 127.0.0.1 that keeps statuses in memory, loaded from the data file it is started
// with or posted to it, and answers the two requests of the project's Weibo client
// (ElderelWeiboControl) from them, checking the user's token:
//   GET  statuses/mentions.xml?count=N              statuses whose text has "@<screen_name>" of the token's user
//   GET  trends/statuses.xml?trend_name=T&count=N   statuses whose text has "#T#"
//   POST statuses/update.xml  (form field status)   a new status of the token's user
// Newest first; an unknown token or a wrong token secret gets 401, other paths 404.
// The token comes as the client sends it: Authorization: OAuth oauth_token="key",
// oauth_signature_method="PLAINTEXT", oauth_signature="%26<secret>".
// Data file:
//   <weibo>
//     <user screen_name="alice" token="key" secret="secret" />
//     <status user="bob">@alice 你好 #话题#</status>
//   </weibo>
namespace WeiboApi
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Threading;
    using System.Web;
    using System.Xml.Linq;

    public class WeiboApiServer
    {
        private class Status
        {
            public long Id;
            public DateTime CreatedAt;
            public string User;
            public string Text;
        }

        private readonly Dictionary<string, XElement> _Users = new Dictionary<string, XElement>();
        private readonly List<Status> _Statuses = new List<Status>();
        private HttpListener _Listener;

        public WeiboApiServer(string dataFile)
        {
            if (string.IsNullOrEmpty(dataFile)) return;
            XElement root = XElement.Load(dataFile);
            foreach (XElement u in root.Elements("user"))
                _Users[(string)u.Attribute("token")] = u;
            foreach (XElement s in root.Elements("status"))
                Add((string)s.Attribute("user"), s.Value);
        }

        private Status Add(string user, string text)
        {
            lock (_Statuses)
            {
                Status s = new Status { Id = _Statuses.Count + 1, CreatedAt = DateTime.Now, User = user, Text = text };
                _Statuses.Add(s);
                return s;
            }
        }

        /// <summary>Listens on prefix, e.g. http://127.0.0.1:8090/, on a background thread.</summary>
        public void Start(string prefix)
        {
            _Listener = new HttpListener();
            _Listener.Prefixes.Add(prefix);
            _Listener.Start();
            Thread t = new Thread(() =>
            {
                // A request that fails, or a client that goes away, ends only that request.
                while (_Listener.IsListening)
                {
                    try
                    {
                        HttpListenerContext ctx = _Listener.GetContext();
                        try { Answer(ctx); }
                        finally { ctx.Response.Close(); }
                    }
                    catch (Exception) { }
                }
            });
            t.IsBackground = true;
            t.Start();
        }

        public void Stop()
        {
            // Under Mono, Close alone leaves IsListening true and the thread above spinning.
            _Listener.Stop();
            _Listener.Close();
        }

        private void Answer(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            string path = req.Url.AbsolutePath.TrimStart('/');
            if (path != "statuses/mentions.xml" && path != "trends/statuses.xml" && path != "statuses/update.xml")
            {
                Write(ctx, 404, Error(path, 404, "not found"));
                return;
            }
            XElement user = TokenUser(req.Headers["Authorization"]);
            if (user == null)
            {
                Write(ctx, 401, Error(path, 401, "invalid token"));
                return;
            }
            string name = (string)user.Attribute("screen_name");
            if (path == "statuses/update.xml")
            {
                string body;
                using (StreamReader r = new StreamReader(req.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
                string text = HttpUtility.ParseQueryString(body, Encoding.UTF8)["status"];
                if (string.IsNullOrEmpty(text))
                {
                    Write(ctx, 400, Error(path, 400, "status is empty"));
                    return;
                }
                Write(ctx, 200, ToXml(Add(name, text)));
                return;
            }
            string mark = path == "statuses/mentions.xml" ? "@" + name : "#" + req.QueryString["trend_name"] + "#";
            int count;
            if (!int.TryParse(req.QueryString["count"], out count) || count <= 0) count = 20;
            List<Status> found;
            lock (_Statuses)
                found = _Statuses.Where(s => s.Text.Contains(mark)).OrderByDescending(s => s.Id).Take(count).ToList();
            Write(ctx, 200, new XElement("statuses", found.Select(ToXml)));
        }

        /// <summary>The user whose token and secret the OAuth header carries, or null.</summary>
        private XElement TokenUser(string authorization)
        {
            if (authorization == null || !authorization.StartsWith("OAuth ")) return null;
            Dictionary<string, string> p = new Dictionary<string, string>();
            foreach (string part in authorization.Substring(6).Split(','))
            {
                string[] kv = part.Trim().Split(new[] { '=' }, 2);
                if (kv.Length == 2) p[kv[0]] = Uri.UnescapeDataString(kv[1].Trim('"'));
            }
            string token, signature;
            XElement user;
            if (!p.TryGetValue("oauth_token", out token) || !p.TryGetValue("oauth_signature", out signature)
                || !_Users.TryGetValue(token, out user))
                return null;
            return signature == "&" + Uri.EscapeDataString((string)user.Attribute("secret") ?? "") ? user : null;
        }

        private static XElement ToXml(Status s)
        {
            return new XElement("status",
                new XElement("created_at", s.CreatedAt.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)),
                new XElement("id", s.Id),
                new XElement("text", s.Text),
                new XElement("user", new XElement("screen_name", s.User)));
        }

        private static XElement Error(string path, int code, string message)
        {
            return new XElement("hash", new XElement("request", "/" + path), new XElement("error_code", code), new XElement("error", message));
        }

        private static void Write(HttpListenerContext ctx, int status, XElement xml)
        {
            byte[] data = Encoding.UTF8.GetBytes(new XDeclaration("1.0", "UTF-8", null) + xml.ToString(SaveOptions.DisableFormatting));
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
        }
    }

    public static class Program
    {
        /// <summary>mono WeiboApi.exe [port, default 8090] [data file]</summary>
        public static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : "8090";
            WeiboApiServer server = new WeiboApiServer(args.Length > 1 ? args[1] : null);
            server.Start("http://127.0.0.1:" + port + "/");
            Console.WriteLine("Weibo API stand-in on http://127.0.0.1:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
