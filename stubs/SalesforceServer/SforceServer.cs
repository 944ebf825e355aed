// Stand-in for the Salesforce SOAP API (enterprise data endpoint and metadata endpoint): a small
// HTTP server on a loopback port over the records in an XML file. It answers login, logout, query,
// queryMore, create, createMetadata and updateMetadata; every call but login needs the session id
// that login returned (sessions are kept in the file too, so a run can expire them by removing them).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace BRIVOLIA.SalesforceStandIn
{
    /// <summary>
    /// A SOAP fault: the code and the message the client sees (its SoapException.Message).
    /// </summary>
    public class SoapFault : Exception
    {
        public string Code { get; private set; }

        public SoapFault(string code, string message) : base(code + ": " + message)
        {
            this.Code = code;
        }
    }

    public class SforceServer : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        private static readonly XNamespace Enterprise = "urn:enterprise.soap.sforce.com";
        private static readonly XNamespace SObject = "urn:sobject.enterprise.soap.sforce.com";
        private static readonly XNamespace Meta = "http://soap.sforce.com/2006/04/metadata";

        private readonly HttpListener listener = new HttpListener();
        private readonly string dataFile;
        private readonly object sync = new object();
        private readonly Dictionary<string, List<XElement>> cursors = new Dictionary<string, List<XElement>>();
        private int lastCursor;

        /// <summary>
        /// Where each call is reported (the console when run as a program).
        /// </summary>
        public TextWriter Log { get; set; } = TextWriter.Null;

        public SforceServer(int port, string dataFile)
        {
            this.dataFile = dataFile;
            this.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            this.listener.Prefixes.Add("http://localhost:" + port + "/");
        }

        public void Start()
        {
            this.listener.Start();
            Thread thread = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = this.listener.GetContext();
                        ThreadPool.QueueUserWorkItem(state => this.handle(context));
                    }
                }
                catch (Exception)
                {
                    // the listener was stopped
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public void Dispose()
        {
            this.listener.Close();
        }

        private void handle(HttpListenerContext context)
        {
            XElement answer;
            int status = 200;
            try
            {
                XDocument request = XDocument.Load(context.Request.InputStream);
                XElement call = request.Root.Element(Soap + "Body").Elements().First();
                string sessionId = request.Root.Descendants().Where(e => e.Name.LocalName == "sessionId").Select(e => e.Value).FirstOrDefault();
                string baseUrl = "http://" + context.Request.Url.Authority;
                lock (this.sync)
                {
                    XDocument data = XDocument.Load(this.dataFile);
                    string before = data.ToString();
                    answer = this.dispatch(call, sessionId, baseUrl, data);
                    if (data.ToString() != before)
                    {
                        // replaced in one step, so that whoever reads the file never sees half of it
                        data.Save(this.dataFile + ".new");
                        File.Replace(this.dataFile + ".new", this.dataFile, null);
                    }
                }
            }
            catch (SoapFault fault)
            {
                this.Log.WriteLine("fault " + fault.Message);
                status = 500;
                answer = new XElement(Soap + "Fault",
                    new XElement("faultcode", "sf:" + fault.Code),
                    new XElement("faultstring", fault.Message));
            }
            catch (Exception ex)
            {
                this.Log.WriteLine("fault " + ex);
                status = 500;
                answer = new XElement(Soap + "Fault", new XElement("faultcode", "soapenv:Server"), new XElement("faultstring", ex.Message));
            }
            XDocument response = new XDocument(new XElement(Soap + "Envelope",
                new XAttribute(XNamespace.Xmlns + "soapenv", Soap.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "xsi", Xsi.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "sf", status == 200 ? SObject.NamespaceName : "urn:fault.enterprise.soap.sforce.com"),
                new XElement(Soap + "Body", answer)));
            byte[] bytes = Encoding.UTF8.GetBytes(response.ToString(SaveOptions.DisableFormatting));
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private XElement dispatch(XElement call, string sessionId, string baseUrl, XDocument data)
        {
            string operation = call.Name.LocalName;
            XNamespace ns = call.Name.Namespace;
            if (operation == "login")
            {
                return new XElement(ns + "loginResponse", qualify(this.login(call, baseUrl, data), ns));
            }
            XElement session = data.Root.Elements("Session").FirstOrDefault(s => (string)s.Attribute("Id") == sessionId);
            // A session lasts here until logout or until a run removes it from the file, whereas
            // Salesforce also ends a session after a period of inactivity.
            if (sessionId == null || session == null)
            {
                throw new SoapFault("INVALID_SESSION_ID", "Invalid Session ID found in SessionHeader: Illegal Session");
            }
            IEnumerable<XElement> results;
            switch (operation)
            {
                case "logout":
                    session.Remove();
                    results = new XElement[0];
                    break;
                case "query":
                    results = new[] { this.query(call.Element(ns + "queryString").Value, data) };
                    break;
                case "queryMore":
                    results = new[] { this.page(call.Element(ns + "queryLocator").Value, data) };
                    break;
                case "create":
                    // There is no cap here on the records in one call, whereas Salesforce accepts
                    // at most 200 sObjects in one create.
                    results = call.Elements(ns + "sObjects").Select(o => this.create(o, data)).ToList();
                    break;
                case "createMetadata":
                case "updateMetadata":
                    // There is no limit here on the components in one call, whereas Salesforce
                    // takes at most 10 components in one createMetadata or updateMetadata call.
                    results = call.Elements(ns + "metadata").Select(m => this.saveMetadata(m, operation == "createMetadata", data)).ToList();
                    break;
                default:
                    throw new SoapFault("INVALID_OPERATION", "No such operation: " + operation);
            }
            return new XElement(ns + (operation + "Response"), results.Select(r => qualify(r, ns)));
        }

        /// <summary>
        /// Puts the unqualified elements of a result into the call's namespace.
        /// </summary>
        private static XElement qualify(XElement element, XNamespace ns)
        {
            foreach (XElement e in element.DescendantsAndSelf().Where(e => e.Name.Namespace == XNamespace.None))
            {
                e.Name = ns + e.Name.LocalName;
            }
            return element;
        }

        private XElement login(XElement call, string baseUrl, XDocument data)
        {
            string userName = call.Elements().First(e => e.Name.LocalName == "username").Value;
            string password = call.Elements().First(e => e.Name.LocalName == "password").Value;
            XElement user = data.Root.Elements("User").FirstOrDefault(u =>
                (string)u.Attribute("Username") == userName &&
                (string)u.Attribute("Password") + (string)u.Attribute("SecurityToken") == password);
            if (user == null)
            {
                throw new SoapFault("INVALID_LOGIN", "Invalid username, password, security token; or user locked out.");
            }
            string sessionId = "00D000000000001!" + Guid.NewGuid().ToString("N");
            data.Root.Add(new XElement("Session", new XAttribute("Id", sessionId), new XAttribute("Username", userName)));
            this.Log.WriteLine("login " + userName + ": ok");
            // The result holds only serverUrl and sessionId, whereas Salesforce's login result
            // also carries fields such as metadataServerUrl, userId and userInfo.
            return new XElement("result",
                new XElement("serverUrl", baseUrl + "/services/Soap/c/35.0/00D000000000001"),
                new XElement("sessionId", sessionId));
        }

        private XElement query(string soql, XDocument data)
        {
            Soql query = Soql.Parse(soql);
            List<XElement> records = data.Root.Elements(query.From).Where(query.Where).ToList();
            List<XElement> selected = records.Select(r => new XElement("records",
                new XAttribute(Xsi + "type", "sf:" + query.From),
                query.Fields.Select(f => r.Attribute(f) == null
                    ? new XElement(SObject + f, new XAttribute(Xsi + "nil", "true"))
                    : new XElement(SObject + f, (string)r.Attribute(f))))).ToList();
            this.Log.WriteLine("query " + query.From + ": " + records.Count + " records");
            string cursor = "01g" + Interlocked.Increment(ref this.lastCursor);
            // Cursors stay in memory and are never removed, so a restart loses them while the
            // records persist in the file; Salesforce instead lets an unused query locator expire.
            this.cursors[cursor] = selected;
            return this.page(cursor + "-0", data);
        }

        /// <summary>
        /// One batch of a query's records from the given locator ("cursor-offset") on.
        /// </summary>
        private XElement page(string locator, XDocument data)
        {
            string[] parts = locator.Split('-');
            List<XElement> records;
            int offset;
            if (parts.Length != 2 || !this.cursors.TryGetValue(parts[0], out records) || !int.TryParse(parts[1], out offset))
            {
                throw new SoapFault("INVALID_QUERY_LOCATOR", "invalid query locator");
            }
            // A batch is 200 records when the file has no BatchSize attribute, and any batch size
            // the client asks for in a QueryOptions header is ignored; Salesforce's default batch
            // is 500.
            int batchSize = (int?)data.Root.Attribute("BatchSize") ?? 200;
            List<XElement> batch = records.Skip(offset).Take(batchSize).ToList();
            bool done = offset + batch.Count >= records.Count;
            return new XElement("result",
                new XElement("done", done ? "true" : "false"),
                done ? new XElement("queryLocator", new XAttribute(Xsi + "nil", "true")) : new XElement("queryLocator", parts[0] + "-" + (offset + batch.Count)),
                batch,
                new XElement("size", records.Count));
        }

        private XElement create(XElement sObject, XDocument data)
        {
            string type = ((string)sObject.Attribute(Xsi + "type")).Split(':').Last();
            XElement record = new XElement(type, new XAttribute("Id", this.newId(type, data)));
            foreach (XElement field in sObject.Elements().Where(f => (string)f.Attribute(Xsi + "nil") != "true" && f.Name.LocalName != "Id"))
            {
                record.SetAttributeValue(field.Name.LocalName, field.Value);
            }
            // Only these required fields are checked, so an Account without a Name is accepted
            // here, unlike in Salesforce.
            string[] required = type == "Contact" ? new[] { "LastName" } : type == "Lead" ? new[] { "LastName", "Company" } : new string[0];
            string missing = required.FirstOrDefault(f => record.Attribute(f) == null);
            if (missing != null)
            {
                return new XElement("result",
                    new XElement("errors", new XElement("message", "Required fields are missing: [" + missing + "]"), new XElement("statusCode", "REQUIRED_FIELD_MISSING")),
                    new XElement("success", "false"));
            }
            data.Root.Add(record);
            this.Log.WriteLine("create " + record.ToString(SaveOptions.DisableFormatting));
            return new XElement("result", new XElement("id", (string)record.Attribute("Id")), new XElement("success", "true"));
        }

        /// <summary>
        /// An 18-character id: the type's key prefix, a number and a 3-character suffix.
        /// </summary>
        private string newId(string type, XDocument data)
        {
            string prefix = type == "Contact" ? "003" : type == "Lead" ? "00Q" : type == "Account" ? "001" : type == "Task" ? "00T" : "a00";
            HashSet<string> ids = new HashSet<string>(data.Root.Elements().Select(e => (string)e.Attribute("Id")));
            for (int n = ids.Count + 1; ; n++)
            {
                // The last three characters are always "AAA" here, whereas Salesforce derives them
                // from which of the first 15 characters are capital letters.
                string id = prefix + n.ToString("D12") + "AAA";
                if (!ids.Contains(id))
                {
                    return id;
                }
            }
        }

        /// <summary>
        /// Creates a field that does not exist yet, or updates one that does; any other case fails.
        /// </summary>
        private XElement saveMetadata(XElement metadata, bool create, XDocument data)
        {
            string type = ((string)metadata.Attribute(Xsi + "type")).Split(':').Last();
            string fullName = metadata.Elements().First(e => e.Name.LocalName == "fullName").Value;
            XElement existing = data.Root.Elements(type).FirstOrDefault(e => (string)e.Attribute("fullName") == fullName);
            this.Log.WriteLine((create ? "createMetadata " : "updateMetadata ") + type + " " + fullName + (existing == null ? "" : " (exists)"));
            if (create == (existing != null))
            {
                return new XElement("result",
                    new XElement("errors",
                        new XElement("message", create ? "There is already a field named " + fullName : "No such field: " + fullName),
                        new XElement("statusCode", create ? "DUPLICATE_DEVELOPER_NAME" : "INVALID_CROSS_REFERENCE_KEY")),
                    new XElement("fullName", fullName),
                    new XElement("success", "false"));
            }
            if (existing == null)
            {
                existing = new XElement(type);
                data.Root.Add(existing);
            }
            foreach (XElement field in metadata.Elements())
            {
                existing.SetAttributeValue(field.Name.LocalName, field.Value);
            }
            existing.SetAttributeValue("Saves", ((int?)existing.Attribute("Saves") ?? 0) + 1);
            return new XElement("result", new XElement("fullName", fullName), new XElement("success", "true"));
        }
    }
}
