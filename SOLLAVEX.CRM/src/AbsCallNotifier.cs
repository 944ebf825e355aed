/*
 * Tracks phone-system call events for one extension and turns them into CRM actions. The two CRM
 * actions, showing a contact and storing finished call information, are left to subclasses through
 * two abstract methods. An outbound call starts at MakeCall, which reserves a single pending
 * descriptor, dials on a worker thread and arms a one-shot timer that drops the reservation if no
 * matching event arrives. Status events are moved to the thread pool and routed by state to
 * arrival, connected and ended handlers, which share one lock with the dialing and timer code.
 * Inbound and outbound descriptors sit in two tables keyed by the real-time call id, and a leg
 * count ensures a call is stored and removed only after its last leg ends.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using MyPhonePlugins;
using System.Windows.Forms;
using Timer = System.Threading.Timer;

namespace SOLLAVEX.CRM
{
    /// <summary>
    /// Handles incoming and outgoing calls and stores the associated notes. CRM-specific behaviour
    /// is delegated to the subclass.
    /// </summary>
    public abstract class AbsCallNotifier
    {
        /// <summary>
        /// Table of pending outbound calls, which have either 
        /// never been connected, or for which we never got an 'Ended' event.
        /// </summary>
        private Dictionary<string, CallDescriptor> outboundCallTable = new Dictionary<string, CallDescriptor>();
        /// <summary>
        /// Table of pending inbound calls, which have either 
        /// never been connected, or for which we never got an 'Ended' event.
        /// </summary>
        private Dictionary<string, CallDescriptor> inboundCallTable = new Dictionary<string, CallDescriptor>();

        /// <summary>
        /// Passed as the log file name to every LogHelper.Log call made by this notifier.
        /// </summary>
        private string loggerFileName;
        private ConfigurationManager configurationManager;
        private IMyPhoneCallHandler callHandler;
        private IExtensionInfo extensionInfo;
        /// <summary>
        /// Guards the two call tables, the pending outbound descriptor and the failure timer, which
        /// are touched from the dialing thread, the timer callback and the pool threads that run
        /// status events.
        /// </summary>
        private object lockObj = new object();
        /// <summary>
        /// One-shot timer armed after each dial; it is disposed and nulled when the dialed call is
        /// matched to an event, or when it fires.
        /// </summary>
        private Timer outboundCallFailureTimer;
        /// <summary>
        /// The single outbound call requested through MakeCall but not yet matched to a call id;
        /// while it is non-null, further MakeCall requests are refused with a message box.
        /// </summary>
        private CallDescriptor pendingOutboundCallDescriptor;
        // last outbound realTimeCallID is stored as a workaround for phone system version 7.0.8248.0
        // which issues wrong realTimeCallIDs in inbound calls originating from/terminated to an extension's user.
        private string lastOutboundRealTimeCallId = string.Empty;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="loggerFileName">File name to be used by the notifier's logger in order to log its activities.</param>
        /// <param name="callHandler">Provider's Call Handler, used to make phone calls. Can be null.</param>
        protected AbsCallNotifier(string loggerFileName, IMyPhoneCallHandler callHandler)
        {
            this.loggerFileName = loggerFileName;
            this.configurationManager = new ConfigurationManager("3CXCRM.ini");
            // When callHandler is null, the call to MakeCall in invokeMakeCallOnCallHandler throws
            // a NullReferenceException, which doMakeCall's catch block logs.
            this.callHandler = callHandler;
        }

        /// <summary>
        /// Initiates an outbound call asynchronously.
        /// </summary>
        /// <param name="contactInfo">The associated contact.</param>
        protected void MakeCall(ContactInfo contactInfo)
        {
            // Returns at once; the busy check, the dial and any error message box run on a pool
            // thread, so the caller is not blocked while dialing.
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(doMakeCall), contactInfo);
        }

        /// <summary>
        /// Initiates an outbound call.
        /// </summary>
        /// <param name="contactInfo">The associated contact.</param>
        private void doMakeCall(object state)
        {
            // The original number is kept for the log and the busy message, while only the
            // digits-only form is dialed.
            ContactInfo contactInfo = state as ContactInfo;
            string originalDestination = contactInfo.Number;

            try
            {
                CallDescriptor activeCallDescriptor;
                // Check-and-set under the lock, so two concurrent requests cannot both become
                // pending; the second one sees the first one's descriptor and is refused.
                lock (this.lockObj)
                {
                    activeCallDescriptor = this.pendingOutboundCallDescriptor;
                    if (activeCallDescriptor == null)
                    {
                        this.pendingOutboundCallDescriptor = new CallDescriptor(
                            new CallInformation(DateTime.Now, CallTypes.Outbound, originalDestination, contactInfo)
                        );
                    }
                }
                // The refusal message is shown after the lock is released, so a modal box waiting
                // for the user does not block call events.
                if (activeCallDescriptor != null)
                {
                    MessageBox.Show(
                        string.Format(
                            LocalizedResourceManager.GetString("BRIVOLIA CRM Integration", "CallNotifier.Error.OutboundCallActive"), 
                            originalDestination
                        ), 
                        "BRIVOLIA Plugins",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                    );
                    return;
                }

                // only digits are allowed to make a call, so we have to strip non digits.
                string actualDestination = PhoneMatchHelper.StripNonDigits(originalDestination);
                LogHelper.Log(
                    Environment.SpecialFolder.ApplicationData,
                    this.loggerFileName,
                    "Making call to '" +
                    actualDestination +
                    "' - Original destination='" + originalDestination + "'"
                );
                // Virtual hook, so a subclass can change how the handler is asked to dial; the
                // base version forwards the destination unchanged.
                this.invokeMakeCallOnCallHandler(this.callHandler, actualDestination);

                // Any earlier timer is disposed before the new one is stored, so only one failure
                // timeout is ever live.
                lock (this.lockObj)
                {
                    if (this.outboundCallFailureTimer != null)
                    {
                        this.outboundCallFailureTimer.Dispose();
                    }
                    // The due time comes from configuration (30000 ms by default) and the period
                    // is Infinite, so the callback fires once. If the dialed call was matched
                    // before this line runs, the timer later finds no pending descriptor and only
                    // disposes itself.
                    this.outboundCallFailureTimer = new Timer(
                        new TimerCallback(this.onOutboundCallFailureTimeout), 
                        null, 
                        GeneralConfiguration.OutboundCallFailureMillisecondsTimeout, 
                        Timeout.Infinite
                    );
                }
            }
            catch (Exception ex)
            {
                // something went wrong, reset the status so that another call can be made
                this.pendingOutboundCallDescriptor = null;
                LogHelper.Log(
                    Environment.SpecialFolder.ApplicationData,
                    this.loggerFileName,
                    "Error executing callHandler.MakeCall(" + originalDestination + "): " + ErrorHelper.GetErrorDescription(ex)
                );
            }
        }

        /// <summary>
        /// Invokes the MakeCall method on the given call handler.
        /// </summary>
        /// <param name="callHandler">The call handler on which to invoke the method.</param>
        /// <param name="destination">Destination to dial.</param>
        protected virtual void invokeMakeCallOnCallHandler(IMyPhoneCallHandler callHandler, string destination)
        {
            // Default behaviour: dials the digits-only destination through the provider's call
            // handler.
            callHandler.MakeCall(destination);
        }

        /// <summary>
        /// Called in case an outbound call failed, i.e. its actual destination did not ring, 
        /// and an ended state was not received.
        /// </summary>
        /// <param name="state"></param>
        private void onOutboundCallFailureTimeout(object state)
        {
            // Taking the same lock as the event handlers means the timeout cannot clear a
            // descriptor while a handler is moving it into the outbound table.
            lock (this.lockObj)
            {
                // A null value here means the call was already matched to an event, so there is
                // nothing to clear.
                if (this.pendingOutboundCallDescriptor != null)
                {
                    LogHelper.Log(
                        Environment.SpecialFolder.ApplicationData,
                        this.loggerFileName,
                        "Clearing pendingOutboundCallDescriptor, the establishment of the outgoing call has taken too long. " +
                            "If you're experiencing this problem too often, consider changing the configuration parameter " + 
                            "'OutboundCallFailureMillisecondsTimeout' in section [BRIVOLIA CRM Integration] into the configuration file " +
                            "%AppData%\\BRIVOLIA CRM Integration\\3CXCRM.ini. " +
                            "If the parameter is missing, the default value is 30000 (ie 30 seconds). " +
                            "Be aware that you will not be able to make a second outbound call until this time period elapses."
                    );
                    // Clearing the reservation is what lets the next MakeCall request proceed.
                    this.pendingOutboundCallDescriptor = null;
                }
                if (this.outboundCallFailureTimer != null)
                {
                    // The one-shot timer disposes itself, and the next dial creates a new one.
                    this.outboundCallFailureTimer.Dispose();
                    this.outboundCallFailureTimer = null;
                }
            }
        }

        /// <summary>
        /// Called when the MyPhoneStatus has changed.
        /// </summary>
        /// <param name="sender">A reference to the extension info object.</param>
        /// <param name="status">The new status.</param>
        protected void onMyPhoneStatusChanged(object sender, MyPhonePlugins.MyPhoneStatus status)
        {
            // The extension info is captured only on Ready; other statuses keep the previous
            // value. That value is used to recognise calls to or from this extension's own number.
            if (status == MyPhonePlugins.MyPhoneStatus.Ready)
            {
                this.extensionInfo = sender as IExtensionInfo;
            }

            LogHelper.Log(
                Environment.SpecialFolder.ApplicationData,
                this.loggerFileName,
                string.Format("MyPhoneStatusChanged - Status='{0}' - Extension='{1}'", 
                    status, 
                    this.extensionInfo == null ? string.Empty : this.extensionInfo.Number
                )
            );
        }

        /// <summary>
        /// Called when the call status has changed.
        /// </summary>
        /// <param name="callInfo">The new status.</param>
        protected void onCallStatusChanged(object sender, MyPhonePlugins.CallStatus callInfo)
        {
            // Returns immediately and processes the event on a pool thread. The pool does not
            // guarantee that queued events run in arrival order; the handlers serialise their
            // table updates through lockObj.
            System.Threading.ThreadPool.QueueUserWorkItem(
                new System.Threading.WaitCallback(onCallStatusChangedHandler),
                callInfo
            );
        }

        private void onCallStatusChangedHandler(object state)
        {
            try
            {
                // Keeps only the text before the first colon as the key. For example, a CallID of
                // "12:34" gives "12", and an empty or null CallID gives an empty key.
                MyPhonePlugins.CallStatus callInfo = state as CallStatus;
                
                // workaround to cut the part /CloudCallDestinationNumber/CloudCallDestinationURI from CallID
                // present on Cloud installations with an outbound leg, which would result in inconsistent behaviour
                string realTimeCallId = string.IsNullOrEmpty(callInfo.CallID) 
                    ? string.Empty : callInfo.CallID.Split(':')[0];

                LogHelper.Log(
                    Environment.SpecialFolder.ApplicationData,
                    this.loggerFileName,
                    string.Format(
                        "CallStatusChanged - CallID='{0}' - RealTimeCallID='{1}' - Incoming='{2}' - OtherPartyNumber='{3}' - State='{4}'",
                        callInfo.CallID, realTimeCallId, callInfo.Incoming, callInfo.OtherPartyNumber, callInfo.State
                    )
                );

                // Only Ringing, Dialing, Connected and Ended are acted on; any other state is
                // logged above and otherwise ignored.
                switch (callInfo.State)
                {
                    case MyPhonePlugins.CallState.Ringing:
                    case MyPhonePlugins.CallState.Dialing:
                        // When the other party is this extension's own number, the event is
                        // treated as outbound whatever its Incoming flag says.
                        if (this.extensionInfo != null && this.extensionInfo.Number == callInfo.OtherPartyNumber)
                        {
                            LogHelper.Log(
                                Environment.SpecialFolder.ApplicationData,
                                this.loggerFileName,
                                string.Format(
                                    "CallStatusChanged - CallID='{0}' - RealTimeCallID='{1}' - notification will be sent as 'Outbound call' " +
                                    "because it belongs to our extension.",
                                    callInfo.CallID, realTimeCallId
                                )
                            );
                            // Remembering this id makes later Connected and Ended events with the
                            // same id also count as outbound, even if they arrive flagged as
                            // incoming.
                            this.lastOutboundRealTimeCallId = realTimeCallId;
                            this.onCallArrival(callInfo.OtherPartyNumber, CallTypes.Outbound, realTimeCallId);
                        }
                        else
                        {
                            // Otherwise the event's own Incoming flag decides between inbound and
                            // outbound.
                            this.onCallArrival(callInfo.OtherPartyNumber, callInfo.Incoming ? CallTypes.Inbound : CallTypes.Outbound, realTimeCallId);
                        }
                        break;
                    case MyPhonePlugins.CallState.Connected:
                        // The same override as for ringing: an id recorded as this extension's
                        // outbound call stays outbound for the connected notification.
                        if (realTimeCallId == lastOutboundRealTimeCallId)
                        {
                            LogHelper.Log(
                                Environment.SpecialFolder.ApplicationData,
                                this.loggerFileName,
                                string.Format(
                                    "CallStatusChanged - CallID='{0}' - RealTimeCallID='{1}' - notification will be sent as 'Outbound call' " + 
                                    "because it belongs to our extension.",
                                    callInfo.CallID, realTimeCallId
                                )
                            );
                            this.onCallConnected(CallTypes.Outbound, realTimeCallId);
                        }
                        else
                        {
                            this.onCallConnected(callInfo.Incoming ? CallTypes.Inbound : CallTypes.Outbound, realTimeCallId);
                        }
                        break;
                    case MyPhonePlugins.CallState.Ended:
                        // Applies the same override to the end of the call, so the call is closed
                        // in the outbound table where it was opened.
                        if (realTimeCallId == lastOutboundRealTimeCallId)
                        {
                            LogHelper.Log(
                                Environment.SpecialFolder.ApplicationData,
                                this.loggerFileName,
                                string.Format(
                                    "CallStatusChanged - CallID='{0}' - RealTimeCallID='{1}' - notification will be sent as 'Outbound call' " + 
                                    "because it belongs to our extension.",
                                    callInfo.CallID, realTimeCallId
                                )
                            );
                            this.onCallEnded(CallTypes.Outbound, realTimeCallId);
                        }
                        else
                        {
                            this.onCallEnded(callInfo.Incoming ? CallTypes.Inbound : CallTypes.Outbound, realTimeCallId);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from routing is logged here, so it does not escape the pool
                // thread.
                LogHelper.Log(Environment.SpecialFolder.ApplicationData, loggerFileName, "Error notifying CallStatusChanged event: " + ErrorHelper.GetErrorDescription(ex));
            }
        }

        /// <summary>
        /// Called when a call has arrived.
        /// </summary>
        /// <param name="contactNumber"></param>
        /// <param name="callType"></param>
        /// <param name="callId"></param>
        private void onCallArrival(string contactNumber, CallTypes callType, string callId)
        {
            // The whole method, including the subclass's onShowContact lookup, runs under the
            // lock, so other call events wait until the contact form call returns.
            lock (this.lockObj)
            {
                LogHelper.Log(
                    Environment.SpecialFolder.ApplicationData,
                    this.loggerFileName,
                    "Call arrived - " +
                    "contactNumber='" + contactNumber + "' - " +
                    "callType='" + callType.ToString() + "' - " +
                    "callId='" + callId + "'."
                );

                if (callType == CallTypes.Inbound)
                {
                    try
                    {
                        // An inbound party named "MakeCall" is not treated as a caller and gets no
                        // descriptor.
                        if (contactNumber.Equals("MakeCall", StringComparison.CurrentCultureIgnoreCase))
                        {
                            LogHelper.Log(
                                Environment.SpecialFolder.ApplicationData,
                                this.loggerFileName,
                                "Inbound Call from contactNumber='" + contactNumber + "' ignored because it belongs to an outbound call notification."
                            );
                        }
                        else
                        {
                            int minCallerIdLengthForContactDetails = GeneralConfiguration.MinCallerIdLengthForContactDetails;
                            // The length check counts every character of the caller id. With the
                            // default minimum of 3, "101" is skipped and "1234" is shown; the
                            // check applies only when the OnlyShowContactDetailsForLargeNumbers
                            // flag is on.
                            if (GeneralConfiguration.OnlyShowContactDetailsForLargeNumbers &&
                                contactNumber.Length <= minCallerIdLengthForContactDetails)
                            {
                                LogHelper.Log(
                                    Environment.SpecialFolder.ApplicationData,
                                    this.loggerFileName,
                                    "Inbound Call from contactNumber='" + contactNumber + "' ignored because its length is equal or less than '" + 
                                    minCallerIdLengthForContactDetails + "'."
                                );
                            }
                            else if (this.inboundCallTable.ContainsKey(callId))
                            {
                                LogHelper.Log(
                                    Environment.SpecialFolder.ApplicationData,
                                    this.loggerFileName,
                                    "Inbound Call from contactNumber='" + contactNumber + 
                                    "' ignored because the same callId='" + callId + "' has been already notified, incrementing leg count."
                                );
                                // A repeated arrival for an id already in the table counts as
                                // another leg of the same call. Each leg then needs its own Ended
                                // event before the call is stored.
                                this.inboundCallTable[callId].IncrementLegCount();
                            }
                            else
                            {
                                // A new descriptor starts with a leg count of 1.
                                CallDescriptor callDescriptor = new CallDescriptor(
                                    new CallInformation(DateTime.Now, CallTypes.Inbound, contactNumber)
                                );
                                // The descriptor is added before the contact is shown, so the call
                                // stays tracked even if onShowContact throws and the catch below
                                // logs it.
                                this.inboundCallTable.Add(callId, callDescriptor);
                                // In OnRing mode the contact is shown here; in OnAnswer mode it is
                                // shown by onCallConnected, and in DontShow mode neither path
                                // shows it.
                                if (GeneralConfiguration.ContactDetailsOpenMode == ContactDetailsOpenModes.OnRing)
                                {
                                    ContactInfo info = this.onShowContact(contactNumber, GeneralConfiguration.CreateContactIfNotFound);
                                    if (info != null)
                                    {
                                        // A null result leaves the descriptor without contact
                                        // info, but the call is still tracked and stored at the
                                        // end.
                                        callDescriptor.CallInformation.ContactInfo = info;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log(Environment.SpecialFolder.ApplicationData, loggerFileName, string.Format("An error occurred processing an inbound call from {0}: {1}",
                            contactNumber, ErrorHelper.GetErrorDescription(ex)));
                    }
                }
                else
                {
                    // The first outbound event carrying an id not yet in the table takes over the
                    // pending descriptor. This makes any unknown outbound id seen while a dial is
                    // pending count as that dial.
                    if (this.pendingOutboundCallDescriptor != null && !this.outboundCallTable.ContainsKey(callId))
                    {
                        this.outboundCallTable.Add(callId, this.pendingOutboundCallDescriptor);
                        this.pendingOutboundCallDescriptor = null;
                        LogHelper.Log(
                            Environment.SpecialFolder.ApplicationData,
                            this.loggerFileName,
                            "Outbound Call added to table."
                        );
                        // Once the dial is matched, the failure timeout is no longer needed.
                        if (this.outboundCallFailureTimer != null)
                        {
                            this.outboundCallFailureTimer.Dispose();
                            this.outboundCallFailureTimer = null;
                        }
                    }
                    else if (this.outboundCallTable.ContainsKey(callId))
                    {
                        LogHelper.Log(
                            Environment.SpecialFolder.ApplicationData,
                            this.loggerFileName,
                            "Outbound Call ignored because the same callId='" + callId +
                            "' has been already notified, incrementing leg count."
                        );
                        // A repeated outbound arrival adds a leg, in the same way as for inbound
                        // calls.
                        this.outboundCallTable[callId].IncrementLegCount();
                    }
                    else
                    {
                        // Outbound calls not started through MakeCall reach this branch, unless a
                        // dial is pending at that moment, and are never tracked.
                        LogHelper.Log(
                            Environment.SpecialFolder.ApplicationData,
                            this.loggerFileName,
                            "Outbound Call ignored because pendingOutboundCallDescriptor is null and callId='" + callId + "' is unknown."
                        );
                    }
                }
            }
        }

        /// <summary>
        /// Called when a call is connected.
        /// </summary>
        /// <param name="callType"></param>
        /// <param name="callId"></param>
        private void onCallConnected(CallTypes callType, string callId)
        {
            // Runs under the same lock as arrival and end handling, so the state changes here see
            // a consistent table.
            lock (this.lockObj)
            {
                LogHelper.Log(
                    Environment.SpecialFolder.ApplicationData,
                    this.loggerFileName,
                    "Call connected - " +
                    "callType='" + callType.ToString() + "' - " +
                    "callId='" + callId + "'."
                );

                if (callType == CallTypes.Inbound)
                {
                    try
                    {
                        if (this.inboundCallTable.ContainsKey(callId))
                        {
                            CallDescriptor callDescriptor = this.inboundCallTable[callId];
                            // Only the first Connected event for an inbound call marks it answered
                            // and may open the contact. Connected events from further legs are
                            // logged and ignored.
                            if (callDescriptor.CallInformation.CallState == CallStates.NotAnswered)
                            {
                                callDescriptor.CallInformation.CallState = CallStates.Answered;
                                // Only in OnAnswer mode is the contact form opened here; the
                                // result replaces the descriptor's contact info only when it is
                                // non-null.
                                if (GeneralConfiguration.ContactDetailsOpenMode == ContactDetailsOpenModes.OnAnswer)
                                {
                                    ContactInfo contactInfo = this.onShowContact(
                                        callDescriptor.CallInformation.ContactNumber,
                                        GeneralConfiguration.CreateContactIfNotFound
                                    );
                                    if (contactInfo != null)
                                    {
                                        callDescriptor.CallInformation.ContactInfo = contactInfo;
                                    }
                                }
                            }
                            else
                            {
                                LogHelper.Log(
                                    Environment.SpecialFolder.ApplicationData,
                                    this.loggerFileName,
                                    "Inbound Call connected - Notification ignored because callId='" + callId + "' is already connected."
                                );
                            }
                        }
                        else
                        {
                            // not logging an error, because we ignore inbound calls which we do not show - you could
                            // say that "we never saw that inbound call"
                            LogHelper.Log(
                                Environment.SpecialFolder.ApplicationData,
                                this.loggerFileName,
                                "Inbound Call connected - Notification ignored because callId='" + callId + "' is unknown."
                            );
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log(Environment.SpecialFolder.ApplicationData, loggerFileName, string.Format(
                            "An error occurred processing a call connected event: {0}", ErrorHelper.GetErrorDescription(ex)));
                    }
                }
                else
                {
                    if (this.outboundCallTable.ContainsKey(callId))
                    {
                        // A known outbound call is simply marked answered, without opening any
                        // contact.
                        this.outboundCallTable[callId].CallInformation.CallState = CallStates.Answered;
                    }
                    else if (this.pendingOutboundCallDescriptor != null)
                    {
                        // A Connected event can arrive without a prior Ringing or Dialing event.
                        // In that case the pending dial is adopted here, already marked answered,
                        // and its failure timer is stopped.
                        this.pendingOutboundCallDescriptor.CallInformation.CallState = CallStates.Answered;
                        this.outboundCallTable.Add(callId, this.pendingOutboundCallDescriptor);
                        this.pendingOutboundCallDescriptor = null;
                        LogHelper.Log(
                            Environment.SpecialFolder.ApplicationData,
                            this.loggerFileName,
                            "Outbound Call added to table."
                        );
                        if (this.outboundCallFailureTimer != null)
                        {
                            this.outboundCallFailureTimer.Dispose();
                            this.outboundCallFailureTimer = null;
                        }

                    }
                    else
                    {
                        // An unknown outbound id with nothing pending is ignored, so it never
                        // creates a table entry.
                        LogHelper.Log(
                            Environment.SpecialFolder.ApplicationData,
                            this.loggerFileName,
                            "Outbound Call connected - Notification ignored because callId='" + callId + "' is unknown."
                        );
                    }
                }
            }
        }
        
        /// <summary>
        /// Called when a call has ended.
        /// </summary>
        /// <param name="callType"></param>
        /// <param name="callId"></param>
        private void onCallEnded(CallTypes callType, string callId)
        {
            // Ending, storing and removing happen under the lock, so a late arrival event for the
            // same id cannot interleave.
            lock (this.lockObj)
            {
                try
                {
                    LogHelper.Log(
                        Environment.SpecialFolder.ApplicationData,
                        this.loggerFileName,
                        "Call ended - " +
                        "callType='" + callType.ToString() + "' - " +
                        "callId='" + callId + "'."
                    );

                    if (callType == CallTypes.Inbound)
                    {
                        if (this.inboundCallTable.ContainsKey(callId))
                        {
                            CallDescriptor callDescriptor = this.inboundCallTable[callId];
                            // DecrementLegCount returns true only when the count reaches zero. For
                            // example, two arrivals give a count of 2; the first Ended leaves 1
                            // and is only logged, and the second reaches 0 and completes the call.
                            if (callDescriptor.DecrementLegCount())
                            {
                                // there are no more legs to wait for, complete the call information and store it
                                if (GeneralConfiguration.StoreCallInformation)
                                {
                                    CallInformation callInformation = callDescriptor.CallInformation;
                                    // The end time is stamped only when the call is stored; the
                                    // start time was set when the descriptor was created.
                                    callInformation.End = DateTime.Now;
                                    this.onStoreCallInformation(callInformation);
                                }
                                // The entry is removed whether or not storing is enabled, so the
                                // table holds only calls that are still active.
                                this.inboundCallTable.Remove(callId);
                            }
                            else
                            {
                                LogHelper.Log(
                                    Environment.SpecialFolder.ApplicationData,
                                    this.loggerFileName,
                                    "Inbound Call ended, but there are other legs still connected, ignoring notification..."
                                );
                            }
                        }
                        else
                        {
                            LogHelper.Log(
                                Environment.SpecialFolder.ApplicationData,
                                this.loggerFileName,
                                "Inbound Call ended - Notification ignored because callId='" + callId + "' is unknown."
                            );
                        }
                    }
                    else
                    {
                        // Outbound calls are completed in the same way as inbound ones. An Ended
                        // event for a dial that never received an arrival or connected event finds
                        // no id here; the pending descriptor is then left for the failure timer to
                        // clear.
                        if (this.outboundCallTable.ContainsKey(callId))
                        {
                            CallDescriptor callDescriptor = this.outboundCallTable[callId];
                            if (callDescriptor.DecrementLegCount())
                            {
                                // there are no more legs to wait for, complete the call information and store it
                                if (GeneralConfiguration.StoreCallInformation)
                                {
                                    CallInformation callInformation = callDescriptor.CallInformation;
                                    callInformation.End = DateTime.Now;
                                    this.onStoreCallInformation(callInformation);
                                }
                                this.outboundCallTable.Remove(callId);
                            }
                            else
                            {
                                LogHelper.Log(
                                    Environment.SpecialFolder.ApplicationData,
                                    this.loggerFileName,
                                    "Outbound Call ended, but there are other legs still connected, ignoring notification..."
                                );
                            }
                        }
                        else
                        {
                            LogHelper.Log(
                                Environment.SpecialFolder.ApplicationData,
                                this.loggerFileName,
                                "Outbound Call ended - Notification ignored because callId='" + callId + "' is unknown."
                            );
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors during completion, including those thrown by onStoreCallInformation,
                    // are logged. The lock is still released on exit from the lock block.
                    LogHelper.Log(Environment.SpecialFolder.ApplicationData, loggerFileName, string.Format(
                        "An error occurred processing call finalization: {0}", ErrorHelper.GetErrorDescription(ex)));
                }
            }
        }

        /// <summary>
        /// Implemented by the CRM-specific subclass to find, and optionally create, the contact for
        /// a number. It is called on a pool thread while lockObj is held; a non-null result is
        /// attached to the call's information.
        /// </summary>
        protected abstract ContactInfo onShowContact(string contactNumber, bool createIfNotFound);
        /// <summary>
        /// Implemented by the subclass to persist a finished call. It is called once per call,
        /// under lockObj, when its last leg ends and StoreCallInformation is enabled, with End
        /// already set.
        /// </summary>
        protected abstract void onStoreCallInformation(CallInformation callInformation);
    }
}
