/*
 * Keeps a named-pipe connection to a server on the local machine and exchanges messages with it,
 * each framed as a two-byte length and then UTF-16 text. Start creates the pipe and runs Loop as a
 * long-running task, which connects, reconnects after a drop and starts one asynchronous length
 * read whenever the receiver is idle. RecvLength and RecvData run as read callbacks and move the
 * receive state forward; when a message is complete or a read fails, they return it to Idle and
 * signal _wait so the loop wakes early. Connected, MessageReceived and Disconnected report to
 * subscribers, and SendMessage writes only while connected.
 */
using System;
using System.Collections.Concurrent;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace _melvoVio
{
    public delegate void PipeClientEvent(PipeClient pipe);

    public delegate void PipeClientMessage(PipeClient pipe, PipeMessage message);


    public class PipeClient
    {
        /// <summary>
        /// Idle means no read is pending, so the loop should start a new length read. The other two
        /// states mark which callback owns the pending read.
        /// </summary>
        private enum RcvState
        {
            Idle = 0,
            WaitingLength,
            WaitingData
        }

        /// <summary>
        /// Set by Shutdown from another thread and read by the loop on each pass.
        /// </summary>
        private volatile bool _exit = false;
        private NamedPipeClientStream _stream;

        public event PipeClientEvent Connected = x => { };
        public event PipeClientMessage MessageReceived = (x, y) => { };
        public event PipeClientEvent Disconnected = x => { };

        /// <summary>
        /// Guarded by _sync; SendMessage refuses to write while this is false.
        /// </summary>
        private bool _connected = false;
        private RcvState _recv_state = RcvState.Idle;
        /// <summary>
        /// Bytes received so far into the current buffer; it starts again at zero when the length
        /// buffer is swapped for the data buffer.
        /// </summary>
        private int _recv_offset;

        private object _sync = new object();

        /// <summary>
        /// Set by the read callbacks and by Shutdown so the loop's 200 ms wait ends at once.
        /// </summary>
        private readonly EventWaitHandle _wait = new EventWaitHandle(false, EventResetMode.AutoReset);

        public void Start()
        {
            lock (_sync)
            {
                // The stream has to exist before the loop starts, because the loop reads _stream
                // straight away.
                CreatePipe();
                Task.Factory.StartNew(Loop, CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);   
            }
        }

        private void CreatePipe()
        {
            _stream = new NamedPipeClientStream(".", "BRIVOLIA_tsp_server", PipeDirection.InOut, PipeOptions.Asynchronous);
        }

        public bool SendMessage(PipeMessage message)
        {
            lock (_sync)
            {
                if (!_connected) return false;
                try
                {
                    var str = message.ToString();
                    var bytes = Encoding.Unicode.GetBytes(str);
                    // Frame layout is a little-endian two-byte byte count followed by the UTF-16
                    // bytes. For example, "cmd=X" is 5 characters, so 10 bytes, so the header is
                    // 10,0 and 12 bytes are written in all.
                    var datalen = 2 + bytes.Length;
                    var data = new byte[datalen];
                    data[0] = (byte)(bytes.Length % 256);
                    data[1] = (byte)(bytes.Length / 256);
                    bytes.CopyTo(data, 2);
                    // The write is asynchronous, so true only means the write was started.
                    _stream.BeginWrite(data, 0, datalen, SendFinished, _stream);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        private void SendFinished(IAsyncResult asyncResult)
        {
            try
            {
                // Ended on the stream it was begun on, which the loop may have replaced since.
                ((NamedPipeClientStream)asyncResult.AsyncState).EndWrite(asyncResult);
            }
            catch (Exception)
            {
                // A broken pipe is found by the read side, which reconnects.
            }
        }

        private void OnConnected()
        {
            lock (_sync)
            {
                _connected = true;
                Connected(this);
            }
        }

        private void OnDisconnected()
        {
            lock (_sync)
            {
                _connected = false;
                Disconnected(this);
            }
        }

        private void OnMessageReceived(string instr)
        {
            var message = new PipeMessage(instr);
            MessageReceived(this, message);
        }

        private void Loop()
        {
            var was_connected = false;

            while (!_exit)
            {
                // A stream that was connected and has since dropped is disposed and replaced, and
                // the receive state is cleared before Disconnected is raised.
                if (was_connected && !_stream.IsConnected)
                {
                    was_connected = false;
                    _stream.Dispose();
                    CreatePipe();
                    _recv_state = RcvState.Idle;
                    OnDisconnected();
                }

                if (!_stream.IsConnected)
                {
                    try
                    {
                        // Waits up to 100 ms. A timeout or other failure is swallowed, and the
                        // not-connected check below then sleeps 2 s before the next try.
                        _stream.Connect(100);
                    }
                    catch
                    {
                        
                    }
                }

                if (!_stream.IsConnected)
                {
                    Thread.Sleep(2000);
                    continue;
                }

                // Connected is raised once per connection, not on every pass.
                if (!was_connected)
                {
                    was_connected = true;
                    OnConnected();
                }

                // At most one read is outstanding: a new length read starts only from Idle, and
                // the callbacks return to Idle.
                if (_recv_state == RcvState.Idle)
                {
                    _recv_state = RcvState.WaitingLength;
                    _recv_offset = 0;
                    try
                    {
                        var data = new byte[2];
                        // The buffer travels as the async state so that RecvLength can find it.
                        _stream.BeginRead(data, 0, data.Length, RecvLength, data);
                    }
                    catch
                    {
                        _stream.Close();
                        _recv_state = RcvState.Idle;
                        continue;
                    }
                }

                // Sleeps until a callback or Shutdown signals, or 200 ms pass, and then checks the
                // connection again.
                _wait.WaitOne(200);
            }
            _stream.Close();
        }

        private void RecvLength(IAsyncResult asyncResult)
        {
            try
            {
                // A read of no bytes means the driver closed its end; under Mono IsConnected stays true.
                var read = _stream.EndRead(asyncResult);
                if (read == 0 || !asyncResult.IsCompleted) { Reset(); return; }
                var bytes = (byte[]) asyncResult.AsyncState;
                // A read may return one byte of the two; the other is read next.
                _recv_offset += read;
                if (_recv_offset < bytes.Length) { _stream.BeginRead(bytes, _recv_offset, bytes.Length - _recv_offset, RecvLength, bytes); return; }
                // Example: header bytes 10,0 give a 10-byte data buffer, and 0,1 give 256.
                var len = (uint)(bytes[0] + bytes[1] * 256);
                var buffer = new byte[len];
                _recv_state = RcvState.WaitingData;
                _recv_offset = 0;
                _stream.BeginRead(buffer, 0, buffer.Length, RecvData, buffer);
            }
            catch (Exception)
            {
                Reset();    
            }
        }

        private void RecvData(IAsyncResult asyncResult)
        {
            // The data buffer passed as state by RecvLength or by the previous RecvData.
            var data = (byte[])asyncResult.AsyncState;
            try
            {
                var read = _stream.EndRead(asyncResult);
                if (!asyncResult.IsCompleted) { Reset(); return; }
                // A read may return part of the message; the rest is read before it is handled.
                _recv_offset += read;
                if (_recv_offset < data.Length)
                {
                    // A zero-byte read while the buffer is still short means the other end closed.
                    if (read == 0) { Reset(); return; }
                    _stream.BeginRead(data, _recv_offset, data.Length - _recv_offset, RecvData, data);
                    return;
                }
            }
            catch (Exception)
            {
                Reset();
                return;
            }
            // The message is decoded and raised on the callback's thread; only after that does the
            // receiver go Idle and wake the loop for the next length read.
            OnMessageReceived(Encoding.Unicode.GetString(data));
            _recv_state = RcvState.Idle;
            _wait.Set();
        }

        /// <summary>
        /// Closes the stream so that the loop, woken here, finds it not connected and builds a new
        /// one through the reconnect branch.
        /// </summary>
        private void Reset()
        {
            _stream.Close();
            _recv_state = RcvState.Idle;
            _wait.Set();
        }

        /// <summary>
        /// The loop stops after its current wait and closes the stream; Disconnected is not raised
        /// on this path.
        /// </summary>
        internal void Shutdown()
        {
            _exit = true;
            _wait.Set();
        }
    }
}
