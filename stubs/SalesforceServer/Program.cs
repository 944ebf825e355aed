// Stand-in for the Salesforce SOAP API: the command line that starts it.
//   SalesforceServer.exe [port] [records.xml]
// It serves http://127.0.0.1:<port>/services/Soap/c/35.0 (data) and .../m/35.0 (metadata) over the
// records in the file, which a run seeds (users, Contact, Lead, Account) and reads back (Task,
// CustomField, Session).
using System;
using System.IO;
using System.Threading;

namespace BRIVOLIA.SalesforceStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? Convert.ToInt32(args[0]) : 47100;
            string dataFile = Path.GetFullPath(args.Length > 1 ? args[1] : "salesforce-records.xml");
            if (!File.Exists(dataFile))
            {
                File.WriteAllText(dataFile, "<Salesforce BatchSize=\"200\" />");
            }
            SforceServer server = new SforceServer(port, dataFile);
            server.Log = Console.Out;
            server.Start();
            Console.WriteLine("Salesforce stand-in listening on http://127.0.0.1:{0}/services/Soap/c/35.0 - records in {1}", port, dataFile);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
