// Stand-in for the panel maker's firmware update service, which the ITV2 driver (144) calls over HTTP at the four
// addresses its ServerComponents\ITV2Configuration.xml names: FirmwareAuth (sign-in), FirmwareUpdate (recommended
// images), FirmwareDownload (start the download) and FirmwareStatusRequestPart1 + MAC + Part2 (the download status).
// The JSON is that of 144's Itv2BusinessLayer\Models contracts: camelCase, except the download answer (PascalCase).
// Sign-in checks the user's password (else 401) and opens a session, which the other POSTs must carry in their
// SessionId header (else 401). The recommended images are, for each device the request reports, the newest catalog
// image of the device's type and market newer than its version (none at all: recommendedUpdate null). A download
// of catalog images gives each a request id; any other file is refused (operationStatus false). Each status request
// moves the panel's requests on: Download (2), then Success (5) or the status FailWith names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using System.Xml;

namespace Itv2FirmwareService
{
    public class CatalogImage
    {
        public string Type, Market, Version, FileName;
        public int UpdateOrder;
    }

    public class FirmwareService : IDisposable
    {
        private readonly JavaScriptSerializer json = new JavaScriptSerializer();
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
        private readonly Dictionary<string, List<Dictionary<string, object>>> requests = new Dictionary<string, List<Dictionary<string, object>>>();
        private readonly string auth, update, download, statusStart, statusEnd;
        private int nextId = 1000;

        public Dictionary<string, string> Users { get; } = new Dictionary<string, string>();
        public List<CatalogImage> Catalog { get; } = new List<CatalogImage>();
        /// <summary>The final status of every request (5 Success; e.g. 6 Failure, 3 FileLost, 4 Timeout).</summary>
        public int FailWith { get; set; } = 5;
        /// <summary>Each request received: method, path and body.</summary>
        public List<string> Received { get; } = new List<string>();

        /// <summary>The routes of a driver settings file (ITV2Configuration.xml).</summary>
        public FirmwareService(string settingsFile)
        {
            var xml = new XmlDocument();
            xml.Load(settingsFile);
            Func<string, Uri> setting = key => new Uri(xml.SelectSingleNode("configuration/appSettings/add[@key='" + key + "']/@value").Value);
            Uri status = setting("FirmwareStatusRequestPart1");
            auth = setting("FirmwareAuth").AbsolutePath;
            update = setting("FirmwareUpdate").AbsolutePath;
            download = setting("FirmwareDownload").AbsolutePath;
            statusStart = status.AbsolutePath;
            statusEnd = xml.SelectSingleNode("configuration/appSettings/add[@key='FirmwareStatusRequestPart2']/@value").Value;
            foreach (string key in new[] { "FirmwareAuth", "FirmwareUpdate", "FirmwareDownload", "FirmwareStatusRequestPart1" })
            {
                string prefix = setting(key).GetLeftPart(UriPartial.Authority) + "/";
                if (!listener.Prefixes.Contains(prefix)) listener.Prefixes.Add(prefix);
            }
        }

        public string[] Prefixes { get { return listener.Prefixes.ToArray(); } }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try { Handle(listener.GetContext()); }
                    catch (Exception) { }
                }
            }) { IsBackground = true }.Start();
        }

        private void Handle(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath, body = new StreamReader(context.Request.InputStream).ReadToEnd();
            string line = context.Request.HttpMethod + " " + path + (body.Length > 0 ? " " + body : "");
            lock (Received) Received.Add(line);
            Console.WriteLine("service got " + line);
            var request = body.Length > 0 ? (Dictionary<string, object>)json.DeserializeObject(body) : null;
            string session = context.Request.Headers["SessionId"];
            object answer = null;
            int code = 200;
            if (path == auth)
            {
                string user = (string)request["userName"], password;
                if (user != null && Users.TryGetValue(user, out password) && password == (string)request["password"])
                {
                    string id = Guid.NewGuid().ToString("N");
                    sessions[id] = user;
                    answer = new Dictionary<string, object> { { "sessionId", id }, { "userName", user }, { "referrerUrl", null }, { "responseStatus", "OK" } };
                }
                else code = 401;
            }
            else if ((path == update || path == download) && (session == null || !sessions.ContainsKey(session)))
            {
                code = 401;
            }
            else if (path == update)
            {
                var devices = new List<object>();
                foreach (Dictionary<string, object> device in (object[])request["inputDeviceList"])
                {
                    CatalogImage image = Catalog.Where(i => i.Type == (string)device["type"] && i.Market == (string)device["market"] && Newer(i.Version, (string)device["version"]))
                        .OrderBy(i => i.Version, Comparer<string>.Create((a, b) => Newer(a, b) ? 1 : Newer(b, a) ? -1 : 0)).LastOrDefault();
                    if (image != null)
                        devices.Add(new Dictionary<string, object> { { "fileName", image.FileName }, { "updateOrder", image.UpdateOrder.ToString() }, { "displayName", image.Type + " " + image.Version },
                            { "type", image.Type }, { "version", image.Version }, { "market", image.Market },
                            { "imageFiles", new[] { new Dictionary<string, object> { { "imageFileId", "01" }, { "imageFileVer", image.Version } } } } });
                }
                answer = new Dictionary<string, object> { { "recommendedUpdate", devices.Count == 0 ? null : new Dictionary<string, object> { { "packageId", "P" + nextId }, { "firmwareDeviceList", devices } } },
                    { "operationStatus", "true" }, { "statusCode", "1" }, { "statusMessage", devices.Count + " recommended" } };
            }
            else if (path == download)
            {
                var devices = ((object[])request["firmwareDeviceList"] ?? new object[0]).Cast<Dictionary<string, object>>().ToList();
                var images = devices.Select(d => Catalog.FirstOrDefault(i => i.FileName == (string)d["fileName"])).ToList();
                var started = new List<object>();
                if (devices.Count > 0 && images.All(i => i != null))
                {
                    var held = new List<Dictionary<string, object>>();
                    foreach (CatalogImage image in images)
                    {
                        string id = (++nextId).ToString();
                        held.Add(new Dictionary<string, object> { { "requestID", id }, { "fileName", image.FileName }, { "statusCode", 1 }, { "startTime", DateTime.UtcNow.ToString("s") } });
                        started.Add(new Dictionary<string, object> { { "RequestId", id }, { "FileName", image.FileName }, { "UpdateOrder", image.UpdateOrder }, { "DisplayName", image.Type + " " + image.Version },
                            { "Type", image.Type }, { "Version", image.Version }, { "Market", image.Market }, { "EstimatedLocalUpdateTimeInMinutes", 5 },
                            { "ImageFiles", new[] { new Dictionary<string, object> { { "ImageFileID", "01" }, { "ImageFileVer", image.Version } } } } });
                    }
                    lock (requests) requests[(string)request["uid"]] = held;
                }
                answer = new Dictionary<string, object> { { "SessionFirmwareDevices", started.Count > 0 ? started : null }, { "OperationStatus", started.Count > 0 }, { "StatusCode", started.Count > 0 ? 1 : 0 },
                    { "StatusMessage", started.Count > 0 ? "download started" : "unknown firmware file" } };
            }
            else if (path.StartsWith(statusStart) && path.EndsWith(statusEnd) && path.Length >= statusStart.Length + statusEnd.Length)
            {
                string uid = path.Substring(statusStart.Length, path.Length - statusStart.Length - statusEnd.Length);
                List<Dictionary<string, object>> held;
                lock (requests) requests.TryGetValue(uid, out held);
                foreach (var r in held ?? new List<Dictionary<string, object>>())
                {
                    int status = (int)r["statusCode"];
                    r["statusCode"] = status < 2 ? 2 : status == 2 ? FailWith : status;
                    r["percentage"] = (int)r["statusCode"] == 5 ? 100 : 50;
                    r["timestamp"] = r["updateTime"] = DateTime.UtcNow.ToString("s");
                    if ((int)r["statusCode"] != 2) r["finishTime"] = r["updateTime"];
                }
                answer = new Dictionary<string, object> { { "history", held ?? new List<Dictionary<string, object>>() }, { "operationStatus", true }, { "statusCode", 1 } };
            }
            else code = 404;
            string text = answer == null ? "" : json.Serialize(answer);
            Console.WriteLine("service answered " + code + (text.Length > 0 ? " " + text : ""));
            context.Response.StatusCode = code;
            context.Response.ContentType = "application/json";
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>Whether version a is newer than b (dotted numbers compared as numbers).</summary>
        private static bool Newer(string a, string b)
        {
            Version va, vb;
            if (Version.TryParse(a, out va) && Version.TryParse(b ?? "", out vb)) return va > vb;
            return b == null || string.CompareOrdinal(a, b) > 0;
        }

        public void Dispose()
        {
            if (listener.IsListening) listener.Stop();
            listener.Close();
        }
    }
}
