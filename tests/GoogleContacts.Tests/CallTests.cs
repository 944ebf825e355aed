// The Google Contacts plug-in's jobs on calls, through its Loader and the phone's events, and the
// AbsCallNotifier rules they rest on.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;
using static BRIVOLIA.Tests.GoogleEnv;

namespace BRIVOLIA.Tests
{
    /// <summary>
    /// Each test starts with Reset, which empties the log, so Opened counts only this test's
    /// contacts. Every phone event goes through Send, so each assertion sees the plug-in's finished
    /// work.
    /// </summary>
    public class CallTests
    {
        /// <summary>
        /// The counts are totals since Reset. With OnRing the contact opens at ring and stays at 1
        /// after Connect, OnAnswer opens it only at Connect, and DontShow never opens it.
        /// </summary>
        [Theory]
        [InlineData("OnRing", 1, 1)]
        [InlineData("OnAnswer", 0, 1)]
        [InlineData("DontShow", 0, 0)]
        public void CallerStoredInAnotherFormatIsShownWhenTheOpenModeSays(string mode, int shownOnRing, int shownOnAnswer)
        {
            Reset("ContactDetailsOpenMode=" + mode);
            // The ringing number and the stored "+44 (20) 7946-0001" differ in format, and a
            // non-matching contact comes first, so opening c1 shows the numbers were compared.
            Seed(Contact("other", "+1 555 0100"), Contact("c1", "+44 (20) 7946-0001"));
            string id = NewCallId();

            Send(id, () => Phone.Ring(id, "02079460001", null));
            Assert.Equal(shownOnRing, Opened());
            Send(id, () => Phone.Connect(id));
            Assert.Equal(shownOnAnswer, Opened());
            if (shownOnAnswer > 0)
            {
                // The log line counted by Opened can come before the browser records the URL, so
                // wait for the URL itself.
                TestEnv.WaitFor(() => TestEnv.OpenedUrls().Count > 0, "the browser");
                Assert.Equal(new[] { BaseUrl + "c1" }, TestEnv.OpenedUrls());
            }
            Send(id, () => Phone.End(id));
        }

        [Fact]
        public void MatchIsFoundOnALaterPage()
        {
            Reset();
            // A thousand non-matching contacts come before the match, so it is found only by
            // reading past the first page the service returns.
            Seed(Enumerable.Range(0, 1000).Select(i => Contact("p" + i, "+1 555 " + (1000 + i))).Concat(new[] { Contact("last", "020 7946 0001") }).ToArray());
            string id = NewCallId();

            Send(id, () => Phone.Ring(id, "+44 20 7946 0001", null));
            TestEnv.WaitFor(() => TestEnv.OpenedUrls().Count > 0, "the browser");
            Assert.Equal(new[] { BaseUrl + "last" }, TestEnv.OpenedUrls());
            Send(id, () => Phone.End(id));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void UnknownCallerIsCreatedOnlyWhenAllowed(bool create)
        {
            // When created, the contact gets the rung number as a work, primary number, it is
            // opened, and its note begins "Missed" because the call was never connected. Otherwise
            // nothing is added or opened, and both the lookup at ring and the storing at end log
            // an error.
            Reset("CreateContactIfNotFound=" + create);
            Seed(Contact("c1", "+44 (20) 7946-0001"));
            string id = NewCallId();

            Send(id, () => Phone.Ring(id, "0301234567", null));
            Send(id, () => Phone.End(id));
            string log = Log();
            if (create)
            {
                XElement added = Stored().Single(c => (string)c.Attribute("id") != "c1");
                XElement number = added.Element("phoneNumber");
                Assert.Equal("0301234567", number.Value);
                Assert.Equal("http://schemas.google.com/g/2005#work", (string)number.Attribute("rel"));
                Assert.Equal("true", (string)number.Attribute("primary"));
                TestEnv.WaitFor(() => TestEnv.OpenedUrls().Count > 0, "the browser");
                Assert.Equal(new[] { BaseUrl + (string)added.Attribute("id") }, TestEnv.OpenedUrls());
                Assert.StartsWith("Missed inbound call from 0301234567", (string)added.Element("content"));
            }
            else
            {
                Assert.Single(Stored());
                Assert.Equal(0, Opened());
                Assert.Contains("An error occurred processing an inbound call from 0301234567: No Google contact was found", log);
                Assert.Contains("Error storing call information: contact with phone number '0301234567' could not be found.", log);
            }
        }

        [Theory]
        [InlineData(true, "True", "^Met at fair\nInbound call from 02079460001 at .+, duration 1 minutes$")]
        [InlineData(false, "True", "^Met at fair\nMissed inbound call from 02079460001 at .+, ringing for 1 minutes$")]
        [InlineData(true, "False", "^Met at fair$")]
        public void EndedCallIsAppendedToTheNotes(bool answered, string store, string notes)
        {
            // DontShow keeps opening out of this test. The anchored patterns show the note goes on
            // a new line after the existing notes exactly once, and that "False" leaves the notes
            // as seeded.
            Reset("ContactDetailsOpenMode=DontShow", "StoreCallInformation=" + store);
            Seed(Contact("c1", "+44 (20) 7946-0001", "Met at fair"));
            string id = NewCallId();

            Send(id, () => Phone.Ring(id, "02079460001", null));
            if (answered)
            {
                Send(id, () => Phone.Connect(id));
            }
            Send(id, () => Phone.End(id));
            Assert.Matches(notes, Notes("c1"));
        }

        [Fact]
        public void ShortCallerIdsAreNeitherShownNorStored()
        {
            // With a minimum of 3, "123" (three digits) is neither shown nor stored while "1234"
            // is shown, so the caller id must be longer than the minimum.
            Reset("OnlyShowContactDetailsForLargeNumbers=True", "MinCallerIdLengthForContactDetails=3");
            Seed(Contact("short", "123"), Contact("long", "1234"));
            string shortCall = NewCallId(), longCall = NewCallId();

            Send(shortCall, () => Phone.Ring(shortCall, "123", null));
            Send(shortCall, () => Phone.End(shortCall));
            Assert.Equal(0, Opened());
            // Seeded without notes, so null means nothing was written.
            Assert.Null(Notes("short"));
            Send(longCall, () => Phone.Ring(longCall, "1234", null));
            Assert.Equal(1, Opened());
            Send(longCall, () => Phone.End(longCall));
        }

        [Fact]
        public void TwoLegsOfOneCallAreShownOnceAndStoredWhenTheLastEnds()
        {
            Reset();
            Seed(Contact("c1", "+44 (20) 7946-0001"));
            string id = NewCallId();

            // Both legs carry the same call id before the colon.
            Send(id, () => Phone.Ring(id + ":leg1", "02079460001", null));
            Send(id, () => Phone.Ring(id + ":leg2", "02079460001", null));
            Send(id, () => Phone.Connect(id + ":leg1"));
            Send(id, () => Phone.End(id + ":leg1"));
            // Ending one leg neither opens the contact again nor stores the call. The note is
            // written only when the last leg ends.
            Assert.Equal(1, Opened());
            Assert.Null(Notes("c1"));
            Send(id, () => Phone.End(id + ":leg2"));
            Assert.Matches("^Inbound call from [^\n]+$", Notes("c1"));
        }

        [Fact]
        public void EmptyCustomBrowserIsLoggedAndNothingIsOpened()
        {
            Reset();
            // Reset has set UseDefaultBrowser to False, so this empty custom browser is the one
            // the plug-in must use.
            TestEnv.Ini.SetValue(Section, "CustomBrowser", "");
            Seed(Contact("c1", "+44 (20) 7946-0001"));
            string id = NewCallId();

            Send(id, () => Phone.Ring(id, "02079460001", null));
            Send(id, () => Phone.End(id));
            Assert.Contains("No custom browser is configured", Log());
            Assert.Empty(TestEnv.OpenedUrls());
        }

        [Fact]
        public void RequestsWithoutATokenAreRefusedAndTheNextCallSignsInAgain()
        {
            // A phone of its own: the shared plug-in instance is signed in already.
            Reset();
            // With no access token the service refuses the first lookup with 401.
            TestEnv.Ini.SetValue(Section, "OAuth2Parameters_AccessToken", "");
            Seed(Contact("c1", "+44 (20) 7946-0001"));
            ProcessStartInfo start = new ProcessStartInfo("mono", "Phone.exe GoogleContactsPlugin.dll")
            {
                WorkingDirectory = TestEnv.BinFolder, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
            };
            using (Process phone = Process.Start(start))
            {
                // Commands go to the phone on standard input as "ring <id> <number>".
                phone.StandardInput.WriteLine("ring 1 02079460001");
                // The longer wait also covers starting the process and loading the plug-in.
                TestEnv.WaitFor(() => Log().Contains("(401) Unauthorized"), "the refusal", 30000);
                Assert.Equal(0, Opened());

                // The token is written while the phone runs, and the second ring picks it up and
                // opens the contact.
                TestEnv.Ini.SetValue(Section, "OAuth2Parameters_AccessToken", Tokens.AccessToken);
                phone.StandardInput.WriteLine("ring 2 02079460001");
                TestEnv.WaitFor(() => TestEnv.OpenedUrls().Count > 0, "the browser", 30000);
                Assert.Equal(new[] { BaseUrl + "c1" }, TestEnv.OpenedUrls());
                // Quit lets the phone exit before the process is disposed. The wait is bounded at
                // ten seconds.
                phone.StandardInput.WriteLine("quit");
                phone.WaitForExit(10000);
            }
        }
    }
}
