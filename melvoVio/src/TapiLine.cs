/*
 * Connects the phone client's call handler to the pipe link. It forwards call-state changes and
 * the extension's own number and name to TspComm, and passes make-call and drop-call requests from
 * the pipe back to the handler. Close unsubscribes both events and stops the pipe.
 */
using MyPhonePlugins;

namespace _melvoVio
{
    internal class TapiLine
    {
        private readonly TspComm _tsp;
        private readonly IMyPhoneCallHandler _handler;

        internal TapiLine(IMyPhoneCallHandler handler)
        {
            _handler = handler;
            _handler.OnCallStatusChanged += _handler_OnCallStatusChanged;
            _handler.OnMyPhoneStatusChanged += _handler_OnMyPhoneStatusChanged;
            // Created last; its constructor starts the pipe connection at once.
            _tsp = new TspComm(TSPMakeCallRequestHandler, TSPDropCallRequestHandler);
        }

        private CallStatus TSPMakeCallRequestHandler(string number, uint ccode)
        {
            // ccode is not used here.
            return _handler.MakeCall(number);
        }

        private void TSPDropCallRequestHandler(string callId)
        {
            _handler.DropCall(callId);
        }

        private void _handler_OnMyPhoneStatusChanged(object sender, MyPhoneStatus status)
        {
            if (status != MyPhoneStatus.Offline)
            {
                // If the handler does not implement IExtensionInfo, the cast gives null and
                // PhoneInfo keeps empty strings.
                _tsp.UpdatePhoneInfo(new PhoneInfo(_handler as IExtensionInfo));
            }
        }

        private void _handler_OnCallStatusChanged(object sender, CallStatus callInfo)
        {
            _tsp.CallStatusChanged(this, callInfo);
        }

        internal void Close()
        {
            _handler.OnCallStatusChanged -= _handler_OnCallStatusChanged;
            _handler.OnMyPhoneStatusChanged -= _handler_OnMyPhoneStatusChanged;
            _tsp.Shutdown();
        }
    }
}
