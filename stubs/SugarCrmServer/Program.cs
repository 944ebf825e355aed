// Stand-in for a SugarCRM server: command line of its SOAP service.
//   SugarCrmServer.exe <port> <records.xml>
// serves http://127.0.0.1:<port>/<any path>/soap.php until the process is stopped.
using System;
using System.Threading;

namespace BRIVOLIA.SugarCrmStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: SugarCrmServer.exe <port> <records.xml>");
                return 2;
            }
            SoapServer server = new SoapServer(Convert.ToInt32(args[0]), args[1]);
            server.Log = Console.Out;
            server.Start();
            Console.WriteLine("SugarCRM stand-in listening on http://127.0.0.1:{0}/sugarcrm/soap.php, records in {1}", args[0], args[1]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
