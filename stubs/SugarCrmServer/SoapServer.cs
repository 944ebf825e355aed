// Stand-in for a SugarCRM server's SOAP service (soap.php, rpc/encoded, namespace
// http://www.sugarcrm.com/sugarcrm): login, logout, get_entry_list, get_entry and set_entry over
// the records of a local XML file, which is read on every call and written back by set_entry:
//   <records>
//     <Users id="u1" user_name="admin" password="secret" />
//     <Leads id="l1" phone_work="+49 30 1234567" />   (one element per record, named after its
//     <Contacts ... />  <Accounts ... />                 module; attributes are its fields)
//   </records>
// Sessions live in memory: a new server does not know the sessions of the one before.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace BRIVOLIA.SugarCrmStandIn
{
    public class SoapServer
    {
        private static readonly XNamespace soapEnv = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace soapEnc = "http://schemas.xmlsoap.org/soap/encoding/";
        private static readonly XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
        private static readonly XNamespace xsd = "http://www.w3.org/2001/XMLSchema";
        private static readonly XNamespace tns = "http://www.sugarcrm.com/sugarcrm";

        private readonly HttpListener listener = new HttpListener();
        private readonly string recordsFile;
        /// <summary>
        /// Sessions stay in this dictionary until logout and never expire, unlike SugarCRM's PHP
        /// sessions, which time out.
        /// </summary>
        private readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
        private readonly object lockObj = new object();

        public SoapServer(int port, string recordsFile)
        {
            this.recordsFile = recordsFile;
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
        }

        /// <summary>
        /// Where each call is reported (one line), or null.
        /// </summary>
        public TextWriter Log { get; set; }

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(acceptLoop);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void acceptLoop()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    ThreadPool.QueueUserWorkItem(state => handle(context));
                }
            }
            catch (Exception)
            {
                // the listener was stopped
            }
        }

        private void handle(HttpListenerContext context)
        {
            string answer;
            int status = 200;
            try
            {
                if (context.Request.HttpMethod != "POST" || !context.Request.Url.AbsolutePath.EndsWith("/soap.php"))
                {
                    throw new ArgumentException("Only POST to .../soap.php is served");
                }
                XElement body = XDocument.Load(context.Request.InputStream).Root.Element(soapEnv + "Body");
                XElement call = body.Elements().First();
                XElement result;
                lock (lockObj)
                {
                    result = invoke(call.Name.LocalName, body, name => resolve(body, call.Elements().FirstOrDefault(e => e.Name.LocalName == name)));
                }
                answer = envelope(new XElement(tns + (call.Name.LocalName + "Response"), result));
            }
            catch (Exception ex)
            {
                status = 500;
                report("fault: " + ex.Message);
                answer = envelope(new XElement(soapEnv + "Fault",
                    new XElement("faultcode", "SOAP-ENV:Server"), new XElement("faultstring", ex.Message)));
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private XElement invoke(string operation, XElement body, Func<string, XElement> parameter)
        {
            XDocument records = XDocument.Load(recordsFile);
            string session;
            switch (operation)
            {
                case "login":
                    XElement auth = parameter("user_auth");
                    string userName = child(auth, "user_name");
                    string password = child(auth, "password");
                    XElement user = records.Root.Elements("Users").FirstOrDefault(u => (string)u.Attribute("user_name") == userName);
                    if (user == null || (password != (string)user.Attribute("password") && password != md5((string)user.Attribute("password"))))
                    {
                        report("login " + userName + ": invalid login");
                        return structure("return", "set_entry_result", text("id", "-1"),
                            error("10", "Invalid Login", "Login attempt failed please check the username and password"));
                    }
                    session = Guid.NewGuid().ToString("N");
                    sessions[session] = userName;
                    report("login " + userName + ": session " + session);
                    return structure("return", "set_entry_result", text("id", session), noError());

                case "logout":
                    session = parameter("session").Value;
                    report("logout " + session);
                    XElement logoutResult = sessions.Remove(session) ? noError() : invalidSession();
                    logoutResult.Name = "return";
                    return logoutResult;

                case "get_entry_list":
                    if (!sessions.ContainsKey(session = parameter("session").Value))
                    {
                        return structure("return", "get_entry_list_result", integer("result_count", 0), integer("next_offset", 0), invalidSession());
                    }
                    string module = parameter("module_name").Value;
                    string query = parameter("query").Value;
                    int offset = Convert.ToInt32(parameter("offset").Value);
                    int maxResults = Convert.ToInt32(parameter("max_results").Value);
                    bool deleted = parameter("deleted").Value == "1";
                    WhereClause where = new WhereClause(query);
                    // The order_by parameter of get_entry_list is never read, so records come back
                    // in the order of the records file rather than sorted as SugarCRM would sort
                    // them.
                    List<XElement> page = records.Root.Elements(module)
                        .Where(r => ((string)r.Attribute("deleted") == "1") == deleted && where.Matches(name => (string)r.Attribute(name)))
                        .Skip(offset).Take(maxResults).ToList();
                    report(string.Format("get_entry_list {0} where {1}: {2} record(s) from {3}", module, query, page.Count, offset));
                    return structure("return", "get_entry_list_result", integer("result_count", page.Count), integer("next_offset", offset + page.Count),
                        entryList(page, parameter("select_fields")), noError());

                case "get_entry":
                    if (!sessions.ContainsKey(session = parameter("session").Value))
                    {
                        return structure("return", "get_entry_result", invalidSession());
                    }
                    string id = parameter("id").Value;
                    List<XElement> found = records.Root.Elements(parameter("module_name").Value).Where(r => (string)r.Attribute("id") == id).ToList();
                    report(string.Format("get_entry {0} {1}: {2} record(s)", parameter("module_name").Value, id, found.Count));
                    return structure("return", "get_entry_result", entryList(found, parameter("select_fields")), noError());

                case "set_entry":
                    if (!sessions.ContainsKey(session = parameter("session").Value))
                    {
                        return structure("return", "set_entry_result", text("id", "-1"), invalidSession());
                    }
                    Dictionary<string, string> values = parameter("name_value_list").Elements()
                        .Select(nv => resolve(body, nv))
                        .ToDictionary(nv => child(nv, "name"), nv => child(nv, "value"));
                    string newId;
                    XElement record = values.TryGetValue("id", out newId) ? records.Root.Elements(parameter("module_name").Value).FirstOrDefault(r => (string)r.Attribute("id") == newId) : null;
                    if (record == null)
                    {
                        newId = Guid.NewGuid().ToString();
                        record = new XElement(parameter("module_name").Value, new XAttribute("id", newId));
                        records.Root.Add(record);
                    }
                    foreach (KeyValuePair<string, string> value in values)
                    {
                        record.SetAttributeValue(value.Key, value.Value);
                    }
                    records.Save(recordsFile);
                    report(string.Format("set_entry {0} {1}", parameter("module_name").Value, newId));
                    return structure("return", "set_entry_result", text("id", newId), noError());

                // SugarCRM's SOAP service offers many more operations, for example
                // get_module_fields, set_relationship and get_server_version; each of them ends
                // here in a SOAP fault with status 500.
                default:
                    throw new NotSupportedException("Operation not served by the stand-in: " + operation);
            }
        }

        private void report(string line)
        {
            if (Log != null)
            {
                Log.WriteLine(line);
                Log.Flush();
            }
        }

        /// <summary>
        /// An encoded parameter or struct member may stand in place or refer (href="#id") to a
        /// multi-reference element elsewhere in the body.
        /// </summary>
        private static XElement resolve(XElement body, XElement element)
        {
            string href = element == null ? null : (string)element.Attribute("href");
            if (href == null)
            {
                return element;
            }
            return body.Descendants().First(e => (string)e.Attribute("id") == href.TrimStart('#'));
        }

        private static string child(XElement structure, string name)
        {
            XElement element = structure.Elements().FirstOrDefault(e => e.Name.LocalName == name);
            return element == null ? null : element.Value;
        }

        private static string md5(string text)
        {
            using (MD5 hash = MD5.Create())
            {
                return string.Concat(hash.ComputeHash(Encoding.UTF8.GetBytes(text ?? "")).Select(b => b.ToString("x2")));
            }
        }

        private XElement entryList(List<XElement> found, XElement selectFields)
        {
            List<string> fields = selectFields == null ? new List<string>() : selectFields.Elements().Select(e => e.Value).ToList();
            return array("entry_list", "entry_value", found.Select(r => structure("item", "entry_value",
                text("id", (string)r.Attribute("id")),
                text("module_name", r.Name.LocalName),
                array("name_value_list", "name_value", r.Attributes()
                    .Where(a => fields.Count == 0 || fields.Contains(a.Name.LocalName))
                    .Select(a => structure("item", "name_value", text("name", a.Name.LocalName), text("value", a.Value)))))));
        }

        private static XElement error(string number, string name, string description)
        {
            return structure("error", "error_value", text("number", number), text("name", name), text("description", description));
        }

        private static XElement noError()
        {
            return error("0", "No Error", "No Error");
        }

        private static XElement invalidSession()
        {
            return error("11", "Invalid Session ID", "The session ID is invalid");
        }

        private static XElement structure(string name, string type, params object[] members)
        {
            return new XElement(name, new XAttribute(xsi + "type", "tns:" + type), members);
        }

        private static XElement array(string name, string itemType, IEnumerable<XElement> items)
        {
            List<XElement> list = items.ToList();
            return new XElement(name, new XAttribute(xsi + "type", "SOAP-ENC:Array"),
                new XAttribute(soapEnc + "arrayType", string.Format("tns:{0}[{1}]", itemType, list.Count)), list);
        }

        private static XElement text(string name, string value)
        {
            return new XElement(name, new XAttribute(xsi + "type", "xsd:string"), value ?? "");
        }

        private static XElement integer(string name, int value)
        {
            return new XElement(name, new XAttribute(xsi + "type", "xsd:int"), value);
        }

        private static string envelope(XElement content)
        {
            XElement root = new XElement(soapEnv + "Envelope",
                new XAttribute(XNamespace.Xmlns + "SOAP-ENV", soapEnv),
                new XAttribute(XNamespace.Xmlns + "SOAP-ENC", soapEnc),
                new XAttribute(XNamespace.Xmlns + "xsi", xsi),
                new XAttribute(XNamespace.Xmlns + "xsd", xsd),
                new XAttribute(XNamespace.Xmlns + "tns", tns),
                new XAttribute(soapEnv + "encodingStyle", soapEnc.NamespaceName),
                new XElement(soapEnv + "Body", content));
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + root.ToString(SaveOptions.DisableFormatting);
        }
    }
}
