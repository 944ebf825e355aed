using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace BRIVOLIA.Tests
{
    public class NetworkTests
    {
        [Fact]
        public void TcpServerAnswersAnHttpGet()
        {
            using (SOLLAVEX.CRM.TcpServer server = new SOLLAVEX.CRM.TcpServer())
            {
                string received = null;
                server.OnDataArrival += (index, data) =>
                {
                    received = data;
                    string body = "<html>ok</html>";
                    server.Send(index, "HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nContent-Type: text/html\r\n\r\n" + body);
                };
                server.Listen(47401);

                using (WebClient client = new WebClient())
                {
                    Assert.Equal("<html>ok</html>", client.DownloadString("http://127.0.0.1:47401/dial?a=1&b=2"));
                }
                Assert.StartsWith("GET /dial?a=1&b=2 HTTP/1.1", received);
            }
        }

        [Fact]
        public void TcpServerRefusesABusyPort()
        {
            using (SOLLAVEX.CRM.TcpServer first = new SOLLAVEX.CRM.TcpServer())
            using (SOLLAVEX.CRM.TcpServer second = new SOLLAVEX.CRM.TcpServer())
            {
                first.Listen(47402);
                Assert.ThrowsAny<SocketException>(() => second.Listen(47402));
            }
        }

        [Fact]
        public void TcpClientReceivesDataAndReportsTheDisconnect()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 47403);
            listener.Start();
            try
            {
                StringBuilder received = new StringBuilder();
                ManualResetEvent disconnected = new ManualResetEvent(false);
                SOLLAVEX.CRM.TcpClient client = new SOLLAVEX.CRM.TcpClient();
                client.OnDataArrival += data => { lock (received) { received.Append(data); } };
                client.OnDisconnect += () => disconnected.Set();
                client.Connect(new IPEndPoint(IPAddress.Loopback, 47403));

                using (Socket peer = listener.AcceptSocket())
                {
                    peer.Send(Encoding.UTF8.GetBytes("GET /?type=contact HTTP/1.1\r\n\r\n"));
                    TestEnv.WaitFor(() => { lock (received) { return received.Length > 0; } }, "data");
                    Assert.False(disconnected.WaitOne(100));
                }
                Assert.True(disconnected.WaitOne(5000));
                Assert.StartsWith("GET /?type=contact", received.ToString());
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
