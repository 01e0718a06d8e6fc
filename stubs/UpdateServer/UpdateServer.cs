// Stand-in for the update web service that VersionUpdate (UpdateLibrary.Service.Service) asks,
// which is not here. A console program on 127.0.0.1: it answers the SOAP call
// getUpdateInfo(language, kind) with a node that holds one child (download address, file name,
// version) for each .zip file in the folder it is started with, the version being the one it
// is started with, and serves those files under /files/.
//     mono UpdateServer.exe <folder> <version> [port]      (port 8090 when left out)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace UpdateServer
{
    public class Server
    {
        private const String Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private const String Tempuri = "http://tempuri.org/";
        private readonly HttpListener listener = new HttpListener();
        private readonly String folder;
        private readonly String version;

        public Server(String folder, String version, int port)
        {
            this.folder = folder;
            this.version = version;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context.Request, context.Response);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    // An error gives status 500 with an empty body, not the SOAP Fault envelope
                    // that SOAP 1.1 returns with a 500 status.
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            String path = request.Url.AbsolutePath;
            if (request.HttpMethod == "GET" && path.StartsWith("/files/"))
            {
                String file = Path.Combine(folder, Path.GetFileName(Uri.UnescapeDataString(path.Substring(7))));
                Console.WriteLine("GET " + file);
                if (!File.Exists(file))
                {
                    response.StatusCode = 404;
                    return;
                }
                using (FileStream input = File.OpenRead(file))
                {
                    response.ContentLength64 = input.Length;
                    input.CopyTo(response.OutputStream);
                }
                return;
            }
            XmlDocument call = new XmlDocument();
            call.Load(request.InputStream);
            XmlNamespaceManager ns = new XmlNamespaceManager(call.NameTable);
            ns.AddNamespace("soap", Soap);
            ns.AddNamespace("t", Tempuri);
            XmlNode method = call.SelectSingleNode("/soap:Envelope/soap:Body/t:getUpdateInfo", ns);
            if (request.HttpMethod != "POST" || method == null)
            {
                response.StatusCode = 404;
                return;
            }
            Console.WriteLine("getUpdateInfo(" + method.SelectSingleNode("t:language", ns)?.InnerText + ", " + method.SelectSingleNode("t:kind", ns)?.InnerText + ")");

            MemoryStream body = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(body, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                writer.WriteStartElement("soap", "Envelope", Soap);
                writer.WriteStartElement("soap", "Body", Soap);
                writer.WriteStartElement("getUpdateInfoResponse", Tempuri);
                writer.WriteStartElement("getUpdateInfoResult", Tempuri);
                writer.WriteStartElement("update", Tempuri);
                foreach (String zip in Directory.GetFiles(folder, "*.zip"))
                {
                    String name = Path.GetFileName(zip);
                    writer.WriteStartElement("file", Tempuri);
                    writer.WriteElementString("url", Tempuri, "http://" + request.Url.Authority + "/files/" + Uri.EscapeDataString(name));
                    writer.WriteElementString("name", Tempuri, name);
                    writer.WriteElementString("version", Tempuri, version);
                    writer.WriteEndElement();
                }
                writer.WriteEndDocument();
            }
            response.ContentType = "text/xml; charset=utf-8";
            response.ContentLength64 = body.Length;
            body.WriteTo(response.OutputStream);
        }

        static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("UpdateServer.exe <folder> <version> [port]");
                return;
            }
            int port = args.Length > 2 ? int.Parse(args[2]) : 8090;
            new Server(Path.GetFullPath(args[0]), args[1], port).Start();
            Console.WriteLine("Update server on http://127.0.0.1:" + port + "/ (version " + args[1] + "), Ctrl+C stops it");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
