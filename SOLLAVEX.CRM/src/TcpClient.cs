using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SOLLAVEX.CRM
{
    /// <summary>
    /// A client that hands each piece of text it receives to its listeners and tells them when the
    /// peer has gone.
    /// </summary>
    public abstract class AbsTcpClient
    {
        public delegate void DataArrivalHandler(string data);
        public delegate void DisconnectHandler();

        public event DataArrivalHandler OnDataArrival;
        public event DisconnectHandler OnDisconnect;

        protected void raiseDataArrival(string data)
        {
            DataArrivalHandler handler = this.OnDataArrival;
            if (handler != null)
            {
                handler(data);
            }
        }

        protected void raiseDisconnect()
        {
            DisconnectHandler handler = this.OnDisconnect;
            if (handler != null)
            {
                handler();
            }
        }

        public abstract void Connect(IPEndPoint remoteEndPoint);
    }

    /// <summary>
    /// Connects to a listener (the Outbound Call Listener in terminal-server mode) and reads from it
    /// in the background.
    /// </summary>
    public class TcpClient : AbsTcpClient
    {
        private Socket socket;

        public override void Connect(IPEndPoint remoteEndPoint)
        {
            Socket newSocket = new Socket(remoteEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            newSocket.Connect(remoteEndPoint);
            this.socket = newSocket;
            Thread readThread = new Thread(() => this.readLoop(newSocket));
            readThread.IsBackground = true;
            readThread.Start();
        }

        private void readLoop(Socket readSocket)
        {
            byte[] buffer = new byte[8192];
            try
            {
                int count;
                while ((count = readSocket.Receive(buffer)) > 0)
                {
                    this.raiseDataArrival(Encoding.UTF8.GetString(buffer, 0, count));
                }
            }
            catch (Exception)
            {
                // the connection was lost
            }
            readSocket.Close();
            this.raiseDisconnect();
        }
    }
}
