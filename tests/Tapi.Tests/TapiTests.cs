using System;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using _melvoVio;
using BRIVOLIA.PhoneStandIn;
using BRIVOLIA.TspStandIn;
using MyPhonePlugins;
using Xunit;

namespace BRIVOLIA.Tests
{
    /// <summary>
    /// The driver stand-in serving the real pipe and the phone stand-in with the plug-in loaded once.
    /// </summary>
    public class TapiFixture
    {
        public readonly TspDriver Driver = new TspDriver { Writer = TextWriter.Null };
        public readonly Phone Phone = new Phone { Writer = TextWriter.Null };

        public TapiFixture()
        {
            this.Phone.Load(Path.Combine(TestEnv.BinFolder, "melvoVio.dll"));
            this.Phone.SetStatus(MyPhoneStatus.Ready);
            this.Driver.Start();
            // Waiting for the CLIHELLO reply from mark 0 ensures that the plug-in and the driver
            // are connected before any test runs.
            this.WaitForHello(0);
        }

        public static PipeMessage Parse(string text)
        {
            // PipeMessage's string constructor is not public, so Activator calls it with NonPublic
            // binding. An exception from the constructor therefore arrives wrapped in a
            // TargetInvocationException, as RepeatedKeyThrows expects.
            return (PipeMessage)Activator.CreateInstance(typeof(PipeMessage), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { text }, null);
        }

        public int Mark()
        {
            // The line count taken under the list's lock is the mark; Received skips that many
            // lines, so messages from earlier steps are ignored.
            lock (this.Driver.Output) { return this.Driver.Output.Count; }
        }

        /// <summary>The messages the driver received after the mark.</summary>
        public PipeMessage[] Received(int mark)
        {
            lock (this.Driver.Output)
            {
                // "Received " is nine characters long; the rest of each such line is parsed as one
                // message.
                return this.Driver.Output.Skip(mark).Where(l => l.StartsWith("Received ")).Select(l => Parse(l.Substring(9))).ToArray();
            }
        }

        public PipeMessage WaitFor(int mark, Func<PipeMessage, bool> match, string what)
        {
            TestEnv.WaitFor(() => this.Received(mark).Any(match), what);
            return this.Received(mark).First(match);
        }

        public PipeMessage WaitForHello(int mark)
        {
            // The plug-in answers on the driver's own message by adding reply=CLIHELLO, so cmd
            // stays SRVHELLO and __answ# is 1, as the handshake test checks.
            return this.WaitFor(mark, m => m["reply"] == "CLIHELLO", "the answer to SRVHELLO");
        }

        /// <summary>Sends MAKE-CALL and returns the driver's answer.</summary>
        public PipeMessage MakeCall(string number, string callId)
        {
            int mark = this.Mark();
            this.Driver.MakeCall(number, callId);
            // An answer is recognized by __answ# equal to 1 together with the callid that the
            // driver sent.
            return this.WaitFor(mark, m => m["__answ#"] == "1" && m["callid"] == callId, "the answer to MAKE-CALL " + callId);
        }

        public string[] PhoneLines(string prefix)
        {
            lock (this.Phone.Output) { return this.Phone.Output.Where(l => l.StartsWith(prefix)).ToArray(); }
        }

    }

    public class TapiPluginTests : IClassFixture<TapiFixture>
    {
        private readonly TapiFixture f;

        public TapiPluginTests(TapiFixture fixture)
        {
            this.f = fixture;
            // FailMakeCall lives on the shared fixture phone and one test sets it to true, so
            // every test constructor clears it first.
            this.f.Phone.FailMakeCall = false;
        }

        private string[] commands(int mark, string callId, int count)
        {
            // Waits until at least count messages for the call id have arrived since the mark,
            // then returns their cmd values in arrival order.
            TestEnv.WaitFor(() => this.f.Received(mark).Count(m => m["callid"] == callId) >= count, count + " messages of call " + callId);
            return this.f.Received(mark).Where(m => m["callid"] == callId).Select(m => m["cmd"]).ToArray();
        }

        [Fact]
        public void HandshakeAnswersSrvHelloOnTheSameMessage()
        {
            PipeMessage hello = this.f.WaitForHello(0);
            Assert.Equal("SRVHELLO", hello["cmd"]);
            Assert.Equal("1", hello["__answ#"]);
        }

        [Fact]
        public void MakeCallFromDriverDialsAndReportsStatesUnderItsCallId()
        {
            int mark = this.f.Mark();
            Assert.Equal("OK", this.f.MakeCall("5551234", "8")["status"]);
            // The phone's own call id is the second word of its Dialing line, and it differs from
            // the driver's callid 8.
            string dialled = this.f.PhoneLines("Call ").Last(l => l.EndsWith(" out 5551234 Dialing"));
            Assert.Contains("MakeCall 5551234", this.f.PhoneLines("MakeCall"));
            string id = dialled.Split(' ')[1];
            this.f.Phone.Connect(id);
            this.f.Phone.End(id);

            // The plug-in reports each phone state of that call under the driver's callid 8, after
            // its answer to MAKE-CALL.
            Assert.Equal(new[] { "MAKE-CALL", "RINGBACK", "CONNECTED", "DISCONNECTED" }, this.commands(mark, "8", 4));
            PipeMessage last = this.f.Received(mark).Last();
            // For an outgoing call, originator and originator_name are the phone's extension 100
            // and its user, and called_number is the dialled number.
            Assert.Equal("100", last["originator"]);
            Assert.Equal("Phone User", last["originator_name"]);
            Assert.Equal("5551234", last["called_number"]);
        }

        [Fact]
        public void IncomingCallGetsANewOddCallIdForAllItsStates()
        {
            int mark = this.f.Mark();
            this.f.Phone.Ring("2001", "5559876", "Ann Smith");
            this.f.Phone.Connect("2001");
            this.f.Phone.End("2001");

            PipeMessage ringing = this.f.WaitFor(mark, m => m["cmd"] == "RINGING", "RINGING");
            // An incoming call gets an odd callid from the plug-in, not the phone's 2001, whereas
            // the ids the driver chooses in these tests are all even.
            Assert.Equal(1, int.Parse(ringing["callid"]) % 2);
            Assert.Equal(new[] { "RINGING", "CONNECTED", "DISCONNECTED" }, this.commands(mark, ringing["callid"], 3));
            Assert.Equal("5559876", ringing["originator"]);
            Assert.Equal("Ann Smith", ringing["originator_name"]);
            // For an incoming call the roles swap: the caller is the originator and the extension
            // 100 is called_number.
            Assert.Equal("100", ringing["called_number"]);
        }

        [Fact]
        public void DropCallDropsThePhonesCallAndIgnoresAnUnknownCallId()
        {
            this.f.MakeCall("5554321", "10");
            string id = this.f.PhoneLines("Call ").Last(l => l.EndsWith(" out 5554321 Dialing")).Split(' ')[1];
            int before = this.f.PhoneLines("DropCall").Length;
            // No call here has the id 12, so only the drop of 10 reaches the phone, as a single
            // DropCall line with the phone's own id.
            this.f.Driver.DropCall("12");
            this.f.Driver.DropCall("10");

            TestEnv.WaitFor(() => this.f.PhoneLines("DropCall").Length > before, "DropCall");
            Assert.Equal(new[] { "DropCall " + id }, this.f.PhoneLines("DropCall").Skip(before).ToArray());
        }

        [Fact]
        public void FailingMakeCallAnswersError()
        {
            this.f.Phone.FailMakeCall = true;
            // When the phone's MakeCall fails, the plug-in still answers the driver, with status
            // Error.
            Assert.Equal("Error", this.f.MakeCall("5550000", "14")["status"]);
        }

        private static PipeMessage read(NamedPipeServerStream pipe)
        {
            Task<PipeMessage> reading = Task.Run(() =>
            {
                // A frame is a two-byte little-endian length followed by that many bytes of UTF-16
                // text. For example, the length bytes 24 and 0 announce 24 bytes, which is 12
                // characters.
                byte[] length = new byte[2];
                pipe.Read(length, 0, 2);
                byte[] text = new byte[length[0] + length[1] * 256];
                // Read may return fewer bytes than asked for, so the loop adds up each count until
                // the whole text has arrived.
                for (int read = 0; read < text.Length; read += pipe.Read(text, read, text.Length - read)) { }
                return TapiFixture.Parse(Encoding.Unicode.GetString(text));
            });
            // Reading runs on a task so that a plug-in that never answers fails the test after
            // five seconds instead of hanging it.
            Assert.True(reading.Wait(5000), "a whole answer from the plug-in");
            return reading.Result;
        }

        [Fact]
        public void MessagesArrivingInPiecesAreReadWholeAndADriverGoneWithAReadPendingIsSurvived()
        {
            // the driver goes, and later this test's own pipe, each while the plug-in waits in a read
            Phone phone = new Phone { Writer = TextWriter.Null };
            phone.Load(Path.Combine(TestEnv.BinFolder, "melvoVio.dll"));
            // Stopping the driver frees the pipe name, so this test's own server stream can take
            // the plug-in's connection.
            this.f.Driver.Stop();
            try
            {
                using (NamedPipeServerStream pipe = new NamedPipeServerStream(TspDriver.PipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
                {
                    pipe.WaitForConnection();
                    byte[] hello = Encoding.Unicode.GetBytes("cmd=SRVHELLO");
                    // "cmd=SRVHELLO" is 24 bytes, so the header is 24 and 0. The text follows as
                    // 10 bytes, a pause and the remaining 14, so the plug-in has to read across
                    // the gap.
                    pipe.Write(new byte[] { (byte)hello.Length, 0 }, 0, 2);
                    pipe.Write(hello, 0, 10);
                    Thread.Sleep(300);
                    pipe.Write(hello, 10, hello.Length - 10);
                    Assert.Equal("CLIHELLO", read(pipe)["reply"]);

                    byte[] make = Encoding.Unicode.GetBytes("cmd=MAKE-CALL,number=5552222,callid=20");
                    // Here the header itself is split: the low byte of 76 goes first, then after a
                    // pause the high byte 0, then the message.
                    pipe.Write(new byte[] { (byte)make.Length }, 0, 1);
                    Thread.Sleep(300);
                    pipe.Write(new byte[] { 0 }, 0, 1);
                    pipe.Write(make, 0, make.Length);
                    // The answer to MAKE-CALL keeps the request's number key, and the second
                    // phone's output shows the dial.
                    Assert.Equal("5552222", read(pipe)["number"]);
                    Assert.Contains("MakeCall 5552222", phone.Output);
                }
            }
            finally
            {
                // Restores the fixture for later tests: the driver restarts, the fixture's phone
                // reloads the plug-in and is set Ready, and a hello after the mark confirms the
                // new connection.
                int mark = this.f.Mark();
                this.f.Driver.Start();
                this.f.Phone.Load(Path.Combine(TestEnv.BinFolder, "melvoVio.dll"));
                this.f.Phone.SetStatus(MyPhoneStatus.Ready);
                this.f.WaitForHello(mark);
            }
        }

        [Fact]
        public void PluginKeepsRetryingWhileNoDriverAndConnectsWhenItStarts()
        {
            this.f.Driver.Stop();
            // The plug-in goes on trying to connect while no driver is there. Once the driver
            // starts, the hello and a successful MAKE-CALL show that it reconnected.
            Thread.Sleep(2500);
            int mark = this.f.Mark();
            this.f.Driver.Start();
            this.f.WaitForHello(mark);
            Assert.Equal("OK", this.f.MakeCall("5551111", "16")["status"]);
        }
    }

    public class PipeMessageTests
    {
        [Fact]
        public void ParsesPairsBareKeysAndEqualsFirstPartsAndWritesThemBack()
        {
            // Spaces around keys and values are trimmed, a bare key reads as empty, and an item
            // starting with "=" is kept whole as a bare key. A key that is absent reads as null.
            PipeMessage message = TapiFixture.Parse("cmd=MAKE-CALL, number = 5551234,flag,=x");
            Assert.Equal("MAKE-CALL", message["cmd"]);
            Assert.Equal("5551234", message["number"]);
            Assert.Equal("", message["flag"]);
            Assert.Equal("", message["=x"]);
            Assert.Null(message["callid"]);
            message["status"] = "OK";
            // ToString writes the pairs in insertion order, with bare keys lacking "=" and without
            // the trimmed spaces, so parsing that output again gives the same text.
            Assert.Equal("cmd=MAKE-CALL,number=5551234,flag,=x,status=OK", message.ToString());
            Assert.Equal(message.ToString(), TapiFixture.Parse(message.ToString()).ToString());
        }

        [Fact]
        public void RepeatedKeyThrows()
        {
            // A repeated key makes the constructor throw ArgumentException, which reflection wraps
            // as the inner exception.
            TargetInvocationException e = Assert.Throws<TargetInvocationException>(() => TapiFixture.Parse("cmd=A,cmd=B"));
            Assert.IsType<ArgumentException>(e.InnerException);
        }
    }
}
