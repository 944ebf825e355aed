// Stand-in for the BRIVOLIA phone, the host program that loads the CRM plug-ins. It loads a
// plug-in assembly, calls its [CRMPluginInitializer] with this call handler, turns typed lines
// into call events and prints every MakeCall and DropCall that a plug-in asks for. When it quits,
// it calls the plug-in's [CRMPluginDispose] method, if it has one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using MyPhonePlugins;

namespace BRIVOLIA.PhoneStandIn
{
    public class Phone : IMyPhoneCallHandler, IExtensionInfo
    {
        private readonly Dictionary<string, CallStatus> calls = new Dictionary<string, CallStatus>();
        private int nextCallId = 1000;

        public event CallInfoHandler OnCallStatusChanged;
        public event MyPhoneStatusHandler OnMyPhoneStatusChanged;

        public string Number { get; set; } = "100";
        public string FirstName { get; set; } = "Phone";
        public string LastName { get; set; } = "User";

        /// <summary>When set, MakeCall fails as the phone does when it cannot place a call.</summary>
        public bool FailMakeCall { get; set; }

        /// <summary>What the phone printed, in order.</summary>
        public List<string> Output { get; } = new List<string>();

        public TextWriter Writer { get; set; } = Console.Out;

        private void print(string line)
        {
            lock (this.Output)
            {
                this.Output.Add(line);
            }
            this.Writer.WriteLine(line);
            this.Writer.Flush();
        }

        /// <summary>
        /// Writes the phone's install path to the registry, as the phone's installer does.
        /// </summary>
        public static void RegisterInstallPath(string path)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\BRIVOLIA\BRIVOLIAPhone for Windows"))
            {
                key.SetValue("Path", path);
            }
        }

        /// <summary>
        /// Loads a plug-in assembly and calls its initializer with this call handler.
        /// </summary>
        public Type Load(string assemblyPath)
        {
            Assembly assembly = Assembly.LoadFrom(assemblyPath);
            Type loader = assembly.GetTypes().FirstOrDefault(t => t.GetCustomAttributes(typeof(CRMPluginLoaderAttribute), false).Length > 0);
            if (loader == null)
            {
                throw new InvalidOperationException("No [CRMPluginLoader] class in " + assemblyPath);
            }
            MethodInfo init = loader.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(m => m.GetCustomAttributes(typeof(CRMPluginInitializerAttribute), false).Length > 0);
            if (init == null)
            {
                throw new InvalidOperationException("No [CRMPluginInitializer] method in " + loader.FullName);
            }
            init.Invoke(null, new object[] { this });
            this.print("Loaded " + loader.FullName);
            return loader;
        }

        /// <summary>
        /// Calls the loader's [CRMPluginDispose] method, if it has one, as the phone does when it quits.
        /// </summary>
        public void Unload(Type loader)
        {
            MethodInfo dispose = loader.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(m => m.GetCustomAttributes(typeof(CRMPluginDisposeAttribute), false).Length > 0);
            if (dispose != null)
            {
                dispose.Invoke(null, null);
            }
        }

        public CallStatus MakeCall(string destination)
        {
            this.print("MakeCall " + destination);
            if (this.FailMakeCall)
            {
                throw new InvalidOperationException("The phone could not place the call to " + destination);
            }
            string callId = (this.nextCallId++).ToString();
            return this.raise(callId, false, destination, null, CallState.Dialing);
        }

        public void DropCall(string callId)
        {
            this.print("DropCall " + callId);
            if (this.calls.ContainsKey(callId))
            {
                this.End(callId);
            }
        }

        public void SetStatus(MyPhoneStatus status)
        {
            MyPhoneStatusHandler handler = this.OnMyPhoneStatusChanged;
            if (handler != null)
            {
                handler(this, status);
            }
        }

        public CallStatus Ring(string callId, string number, string name)
        {
            return this.raise(callId, true, number, name, CallState.Ringing);
        }

        public CallStatus Dial(string callId, string number)
        {
            return this.raise(callId, false, number, null, CallState.Dialing);
        }

        public CallStatus Connect(string callId)
        {
            return this.change(callId, CallState.Connected);
        }

        public CallStatus End(string callId)
        {
            CallStatus status = this.change(callId, CallState.Ended);
            this.calls.Remove(callId);
            return status;
        }

        private CallStatus change(string callId, CallState state)
        {
            CallStatus known;
            if (!this.calls.TryGetValue(callId, out known))
            {
                throw new ArgumentException("Unknown call " + callId);
            }
            return this.raise(callId, known.Incoming, known.OtherPartyNumber, known.OtherPartyName, state);
        }

        private CallStatus raise(string callId, bool incoming, string number, string name, CallState state)
        {
            CallStatus status = new CallStatus { CallID = callId, Incoming = incoming, OtherPartyNumber = number, OtherPartyName = name, State = state };
            this.calls[callId] = status;
            this.print(string.Format("Call {0} {1} {2} {3}", callId, incoming ? "in" : "out", number, state));
            CallInfoHandler handler = this.OnCallStatusChanged;
            if (handler != null)
            {
                handler(this, status);
            }
            return status;
        }

        /// <summary>
        /// Carries out one typed line; false when the line asks to quit.
        /// </summary>
        public bool Execute(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return true;
            }
            switch (words[0].ToLowerInvariant())
            {
                case "ready": this.SetStatus(MyPhoneStatus.Ready); break;
                case "offline": this.SetStatus(MyPhoneStatus.Offline); break;
                case "ring": this.Ring(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null); break;
                case "dial": this.Dial(words[1], words[2]); break;
                case "connect": this.Connect(words[1]); break;
                case "end": this.End(words[1]); break;
                case "failmakecall": this.FailMakeCall = words.Length < 2 || words[1] == "on"; break;
                case "quit": return false;
                default:
                    this.print("Commands: ready | offline | ring <callid> <number> [name] | dial <callid> <number> | connect <callid> | end <callid> | failmakecall on|off | quit");
                    break;
            }
            return true;
        }
    }
}
