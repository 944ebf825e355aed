/*
 * Accepts loopback TCP connections on a background thread, gives each a new index and reads each
 * on its own background thread, raising OnDataArrival with that index and the UTF-8 text of each
 * chunk. The connections dictionary, locked on itself, is shared by the accept, read, Send and
 * Dispose paths. close takes an entry out under the lock before closing the socket, so whichever
 * path gets there first closes it and the rest do nothing.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SOLLAVEX.CRM
{
    /// <summary>
    /// A server that hands each piece of text it receives to its listeners, with the index of the
    /// connection to answer on.
    /// </summary>
    public abstract class AbsTcpServer : IDisposable
    {
        public delegate void DataArrivalHandler(int index, string data);

        public event DataArrivalHandler OnDataArrival;

        protected void raiseDataArrival(int index, string data)
        {
            DataArrivalHandler handler = this.OnDataArrival;
            if (handler != null)
            {
                handler(index, data);
            }
        }

        public abstract void Listen(int port);
        public abstract void Send(int index, string data);
        public abstract void Dispose();
    }

    /// <summary>
    /// Listens on a loopback port; Send answers one connection and closes it, as an HTTP/1.0 server does.
    /// </summary>
    public class TcpServer : AbsTcpServer
    {
        private TcpListener listener;
        private readonly Dictionary<int, Socket> connections = new Dictionary<int, Socket>();
        private int lastIndex;

        public override void Listen(int port)
        {
            this.listener = new TcpListener(IPAddress.Loopback, port);
            this.listener.Start();
            Thread acceptThread = new Thread(this.acceptLoop);
            acceptThread.IsBackground = true;
            acceptThread.Start();
        }

        private void acceptLoop()
        {
            try
            {
                while (true)
                {
                    Socket socket = this.listener.AcceptSocket();
                    int index;
                    lock (this.connections)
                    {
                        // Indexes start at 1 and rise by one per accepted connection, so they do
                        // not repeat while lastIndex stays below int.MaxValue.
                        index = ++this.lastIndex;
                        this.connections[index] = socket;
                    }
                    // index and socket are declared inside the loop, so each lambda captures its
                    // own pair.
                    Thread readThread = new Thread(() => this.readLoop(index, socket));
                    readThread.IsBackground = true;
                    readThread.Start();
                }
            }
            catch (Exception)
            {
                // the listener was stopped
            }
        }

        private void readLoop(int index, Socket socket)
        {
            byte[] buffer = new byte[8192];
            try
            {
                int count;
                while ((count = socket.Receive(buffer)) > 0)
                {
                    // A chunk is whatever one Receive returned, so a single request may reach
                    // listeners over several events.
                    this.raiseDataArrival(index, Encoding.UTF8.GetString(buffer, 0, count));
                }
            }
            catch (Exception)
            {
                // the connection was closed
            }
            // Reached on a zero-byte read or on an exception, including one raised because Send or
            // Dispose already closed the socket.
            this.close(index);
        }

        private void close(int index)
        {
            Socket socket;
            lock (this.connections)
            {
                if (!this.connections.TryGetValue(index, out socket))
                {
                    return;
                }
                this.connections.Remove(index);
            }
            try
            {
                // Shutdown may throw when the peer already dropped the link; that is ignored so
                // Close still runs.
                socket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception)
            {
            }
            socket.Close();
        }

        public override void Send(int index, string data)
        {
            Socket socket;
            lock (this.connections)
            {
                this.connections.TryGetValue(index, out socket);
            }
            if (socket != null)
            {
                socket.Send(Encoding.UTF8.GetBytes(data));
                // Closing right after the reply means a second Send for this index finds no entry
                // and does nothing.
                this.close(index);
            }
        }

        public override void Dispose()
        {
            if (this.listener != null)
            {
                this.listener.Stop();
            }
            List<int> indexes;
            lock (this.connections)
            {
                // Keys are copied under the lock because close removes entries, and that would
                // break an enumeration of the dictionary.
                indexes = new List<int>(this.connections.Keys);
            }
            foreach (int index in indexes)
            {
                this.close(index);
            }
        }
    }
}
