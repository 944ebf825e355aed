/*
 * Carries the pipe protocol for the phone client. It answers the SRVHELLO handshake, runs
 * MAKE-CALL and DROP-CALL through the handler callbacks, and sends call-state commands. A map from
 * the handler's call IDs to TspCall objects lets pipe callids be turned back into call IDs.
 * Make-call work and status updates are queued on an exclusive scheduler and run one at a time, in
 * order.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MyPhonePlugins;

namespace _melvoVio
{
    internal delegate void OnDropCallRequest(string callId);

    internal delegate CallStatus OnMakeCallRequest(string number, uint ccode);

    internal class TspComm
    {
        private readonly PipeClient _conn;

        /// <summary>
        /// Keys are the handler's CallID; each value holds the handle used on the pipe.
        /// </summary>
        private readonly ConcurrentDictionary<string, TspCall> _calls = new ConcurrentDictionary<string, TspCall>();

        private readonly TaskScheduler _exclusiveScheduler;

        private readonly Func<string, uint, CallStatus> _makeCallReq;
        private readonly Action<string> _dropCallReq;

        /// <summary>
        /// Incremented in CreateCommand, which is reached from the queued status tasks.
        /// </summary>
        private int _cmd_id;
        /// <summary>
        /// Stays empty until the first status other than Offline arrives.
        /// </summary>
        private PhoneInfo _phone_info = new PhoneInfo(null);

        internal TspComm(Func<string, uint, CallStatus> makeCallReq, Action<string> dropCallReq)
        {
            _makeCallReq = makeCallReq;
            _dropCallReq = dropCallReq;

            // Runs queued work one task at a time, in the order it was queued.
            _exclusiveScheduler = new ConcurrentExclusiveSchedulerPair().ExclusiveScheduler;

            _conn = new PipeClient();
            // Subscribed before Start so that no early message is missed.
            _conn.MessageReceived += conn_OnMessageReceived;
            _conn.Start();
        }

        internal void UpdatePhoneInfo(PhoneInfo pi)
        {
            _phone_info = pi;
        }

        private void conn_OnMessageReceived(PipeClient pipe, PipeMessage msg)
        {
            string cmd = msg["cmd"];
            // The reply reuses the received message, so every key it carried is echoed back
            // alongside __answ# and reply.
            if (cmd == "SRVHELLO")
            {
                // Server says hello, client answers hello
                msg["__answ#"] = "1";
                msg["reply"] = "CLIHELLO";
                pipe.SendMessage(msg);
            }
            // Because this task runs exclusively, a status event raised during _makeCallReq is
            // queued behind it. The call is therefore registered under the server's callid before
            // its first status is sent.
            if (cmd == "MAKE-CALL")
            {
                // Plugin: I make a call.
                BeginInvokeExclusive(() =>
                                         {
                                             msg["__answ#"] = "1";
                                             try
                                             {
                                                 var num = msg["number"];
                                                 var call = _makeCallReq(num, 0);
                                                 msg["status"] = "OK";
                                                 // This TspCall takes the callid from the request,
                                                 // not a generated one.
                                                 _calls[call.CallID] = new TspCall(msg);
                                             }
                                             catch
                                             {
                                                 // Any failure in the make-call path is reported as
                                                 // Error, with the request's keys echoed back.
                                                 msg["status"] = "Error";
                                             }
                                             pipe.SendMessage(msg);
                                         });
            }
            if (cmd == "DROP-CALL")
            {
                // I: Drop hcall
                string hcall = msg["callid"];
                try
                {
                    // First throws when no handle matches; the exception is swallowed, so an
                    // unknown callid is ignored.
                    var kvp = _calls.First(kvp2 => kvp2.Value.CallHandle == hcall);
                    var call_id = kvp.Key;
                    _dropCallReq(call_id);
                }
                catch (Exception)
                {
                }
            }
        }

        internal void CallStatusChanged(TapiLine line, CallStatus callInfo)
        {
            BeginInvokeExclusive(() =>
                                     {
                                         TspCall call = null;
                                         _calls.TryGetValue(callInfo.CallID, out call);
                                         // The first status for an unknown call creates a call
                                         // with a generated handle.
                                         if (call == null)
                                         {
                                             call = new TspCall(callInfo);
                                             _calls[callInfo.CallID] = call;
                                         }

                                         call.NotifyStatusChanged(callInfo, this, _phone_info);
                                     });
        }

        private void BeginInvokeExclusive(Action action)
        {
            Task.Factory.StartNew(() =>
                                      {
                                          // Each action also holds a lock on this object while it
                                          // runs.
                                          lock (this)
                                          {
                                              action();
                                          }
                                      }, 
                CancellationToken.None, TaskCreationOptions.None, _exclusiveScheduler);
        }

        internal void Shutdown()
        {
            _conn.Shutdown();
        }
        internal PipeMessage CreateCommand()
        {
            // Example: the first command begins as "__reqId=1".
            return new PipeMessage("__reqId=" + (++_cmd_id));
        }

        internal bool SendCommand(PipeMessage msg)
        {
            if (_conn == null) return false;
            return _conn.SendMessage(msg);
        }
    }
}
