// Stand-in for the BRIVOLIA phone's plug-in API (MyPhonePlugins), which the phone hands to each
// plug-in it loads. Only the members that the plug-ins call are declared; the phone stand-in
// (stubs/Phone) implements IMyPhoneCallHandler.
using System;

namespace MyPhonePlugins
{
    /// <summary>Marks the class that the phone loads from a plug-in assembly.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CRMPluginLoaderAttribute : Attribute
    {
    }

    /// <summary>Marks the static method that the phone calls with its call handler.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CRMPluginInitializerAttribute : Attribute
    {
    }

    /// <summary>Marks the static method that the phone calls when it unloads the plug-in.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CRMPluginDisposeAttribute : Attribute
    {
    }

    public enum CallState
    {
        Ringing,
        Dialing,
        Connected,
        Ended,
        Terminated = Ended,
        Rejected
    }

    public enum MyPhoneStatus
    {
        Ready,
        Offline,
        NoConnection
    }

    /// <summary>The state of one call as the phone reports it.</summary>
    public class CallStatus
    {
        public string CallID { get; set; }
        public bool Incoming { get; set; }
        public string OtherPartyNumber { get; set; }
        public string OtherPartyName { get; set; }
        public CallState State { get; set; }
    }

    public delegate void CallInfoHandler(object sender, CallStatus callInfo);
    public delegate void MyPhoneStatusHandler(object sender, MyPhoneStatus status);

    /// <summary>The extension that the phone is registered as.</summary>
    public interface IExtensionInfo
    {
        string Number { get; }
        string FirstName { get; }
        string LastName { get; }
    }

    /// <summary>What the phone offers a plug-in: call control and call events.</summary>
    public interface IMyPhoneCallHandler
    {
        event CallInfoHandler OnCallStatusChanged;
        event MyPhoneStatusHandler OnMyPhoneStatusChanged;
        CallStatus MakeCall(string destination);
        void DropCall(string callId);
    }
}
