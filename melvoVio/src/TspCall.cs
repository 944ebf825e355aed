/*
 * Stands for one call by the handle sent over the pipe and turns its state changes into outgoing
 * commands. Calls registered for MAKE-CALL keep the callid from the server's request, while calls
 * first seen through status events get a generated odd handle. NotifyStatusChanged picks the
 * command name from the state and fills the caller and called fields, swapping which side is the
 * local extension by call direction.
 */
using MyPhonePlugins;

namespace _melvoVio
{
    internal class TspCall
    {
        private readonly string _hcall;
        /// <summary>
        /// Static, so the counter is shared by all calls.
        /// </summary>
        private static uint _last_call_id;

        public TspCall(PipeMessage msg)
        {
            _hcall = msg["callid"];
        }

        public TspCall(CallStatus cs)
        {
            // Example: the first generated handle is 3, then 5, then 7, so these handles are
            // always odd.
            _hcall = ((++_last_call_id*2) + 1).ToString();
        }

        public string CallHandle { get { return _hcall; }}


        internal void NotifyStatusChanged(CallStatus csi, TspComm comm, PhoneInfo pi)
        {
            // Each command gets a fresh __reqId from TspComm.
            var cmd = comm.CreateCommand();

            switch (csi.State)
            {
                case CallState.Dialing:
                    cmd["cmd"] = "RINGBACK";
                    break;
                case CallState.Ringing:
                    cmd["cmd"] = "RINGING";
                    break;
                case CallState.Connected:
                    cmd["cmd"] = "CONNECTED";
                    break;
                case CallState.Terminated:
                    cmd["cmd"] = "DISCONNECTED";
                    break;
                case CallState.Rejected:
                    cmd["cmd"] = "REJECTED";
                    break;
                // Any state not listed above is sent as CALL-INFO.
                default:
                    cmd["cmd"] = "CALL-INFO";
                    break;
            }

            cmd["callid"] = _hcall;

            // For an outgoing call, the local extension is the originator and the other party is
            // the called side; incoming calls swap these. Empty values are left out.
            if (!csi.Incoming)
            {
                if (!string.IsNullOrEmpty(pi.Number))
                {
                    cmd["originator"] = pi.Number;
                }

                if (!string.IsNullOrEmpty(pi.FirstLastName))
                {
                    cmd["originator_name"] = pi.FirstLastName;
                }

                if (!string.IsNullOrEmpty(csi.OtherPartyNumber))
                {
                    cmd["called_number"] = csi.OtherPartyNumber;
                }

                if (!string.IsNullOrEmpty(csi.OtherPartyName))
                {
                    cmd["called_name"] = csi.OtherPartyName;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(csi.OtherPartyNumber))
                {
                    cmd["originator"] = csi.OtherPartyNumber;
                }

                if (!string.IsNullOrEmpty(csi.OtherPartyName))
                {
                    cmd["originator_name"] = csi.OtherPartyName;
                }

                if (!string.IsNullOrEmpty(pi.Number))
                {
                    cmd["called_number"] = pi.Number;
                }

                if (!string.IsNullOrEmpty(pi.FirstLastName))
                {
                    cmd["called_name"] = pi.FirstLastName;
                }
            }

            // The send result is ignored, so a command sent while disconnected is lost.
            comm.SendCommand(cmd);
        }
    }
}
