/*
 * Runs a small listener on a fixed local port and answers every incoming request with the same
 * "Code Received" HTML page. The request text is only echoed to the console; nothing in it is
 * parsed or stored. ExactOnlineSession creates this server in Login and disposes it in Logout.
 */
using System;
using System.Text;
using System.Net.Sockets;

namespace SOLLAVEX.CRM
{
    public class WebServer : IDisposable
    {
        private TcpServer tcpServer;

        /// <summary>
        /// Called for each piece of data that arrives on connection index; the reply never depends
        /// on what arrived.
        /// </summary>
        private void tcpServer_OnDataArrival(int index, string data)
        {
            Console.Write(data);
            Console.WriteLine();

            String contentText = "<html><head><title>BRIVOLIA Plugins API</title></head><body><div style=\"font-size: 10pt; color: darkblue; font-family: Tahoma\">Code Received</div></body></html>";
            DateTime now = DateTime.Now.ToUniversalTime();
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("HTTP/1.1 200 OK");
            // Recomputed from contentText, so a changed body keeps its length header in step.
            sb.AppendLine(String.Format("Content-Length: {0}", contentText.Length));
            sb.AppendLine("Content-Type: text/html");
            sb.AppendLine("Cache-Control: no-cache");
            sb.AppendLine("Cache-Control: no-store");
            // The "R" format gives the RFC 1123 form that HTTP dates use; now is already in UTC.
            sb.AppendLine(String.Format("Last-Modified: {0}", now.ToString("R")));
            sb.AppendLine("Accept-Ranges: bytes");
            sb.AppendLine(String.Format("Date: {0}", now.ToString("R")));
            sb.AppendLine();
            // The body is exactly Content-Length long: no line end follows it.
            sb.Append(contentText);

            tcpServer.Send(index, sb.ToString());
        }

        public WebServer() 
        {
            tcpServer = new TcpServer();
            tcpServer.OnDataArrival += new AbsTcpServer.DataArrivalHandler(tcpServer_OnDataArrival);
            try
            {
                // A failed Listen is logged and swallowed, so the object still exists but serves
                // nothing.
                tcpServer.Listen(Constants.WebServerPort);
            }
            catch (Exception e)
            {
                LogHelper.Log(Environment.SpecialFolder.ApplicationData, "ExactOnline.log",
                              String.Format("Error starting bundled web server, this is normal when BRIVOLIA Plugins Manager and the Exact Online plug-in are running simultaneously: {0}",
                                   ErrorHelper.GetErrorDescription(e)));
            }
        }

        public void Dispose()
        {
            tcpServer.Dispose();
        }

    }
}
