using System.IO;
using System.Linq;
using SOLLAVEX.CRM;
using Xunit;

namespace BRIVOLIA.Tests
{
    public class ConfigurationTests
    {
        public ConfigurationTests()
        {
            TestEnv.Reset();
        }

        [Fact]
        public void ValuesAndCryptedValuesRoundTripThroughTheIniFile()
        {
            ConfigurationManager ini = TestEnv.Ini;
            ini.SetValue("Section A", "Key", "plain value");
            ini.SetCryptedValue("Section A", "Password", "s3cret=;[x]");
            ini.SetValue("Section B", "Key", "other");
            ini.SetValue("Section A", "Key", "changed");

            string text = File.ReadAllText(ini.FilePath);
            Assert.DoesNotContain("s3cret", text);
            Assert.Equal("changed", new ConfigurationManager("3CXCRM.ini").GetValue("section a", "key", "default"));
            Assert.Equal("s3cret=;[x]", ini.GetCryptedValue("Section A", "Password", ""));
            Assert.Equal("other", ini.GetValue("Section B", "Key", "default"));
            Assert.Equal("default", ini.GetValue("Section B", "Missing", "default"));
            Assert.Equal("", ini.GetCryptedValue("Section C", "Password", ""));
        }

        [Fact]
        public void CryptedValuesAreNotEncryptedWithTheKeyInTheCodeWhichStillReadsOlderValues()
        {
            ConfigurationManager ini = TestEnv.Ini;
            TripleDesCrypter codeKey = new TripleDesCrypter(Enumerable.Range(1, 24).Select(i => (byte)i).ToArray());
            ini.SetCryptedValue("Section A", "Password", "s3cret");
            Assert.NotEqual(codeKey.Encrypt("s3cret"), ini.GetValue("Section A", "Password", ""));

            ini.SetValue("Section A", "Older", codeKey.Encrypt("older secret"));
            Assert.Equal("older secret", ini.GetCryptedValue("Section A", "Older", ""));
        }

        [Fact]
        public void GeneralConfigurationRoundTripsAndFallsBackToDefaults()
        {
            Assert.Equal(7, GeneralConfiguration.MaxCompareLength);
            Assert.Equal(ContactDetailsOpenModes.OnRing, GeneralConfiguration.ContactDetailsOpenMode);
            Assert.True(GeneralConfiguration.StoreCallInformation);
            Assert.Equal(30000, GeneralConfiguration.OutboundCallFailureMillisecondsTimeout);

            GeneralConfiguration.MaxCompareLength = 9;
            GeneralConfiguration.ContactDetailsOpenMode = ContactDetailsOpenModes.DontShow;
            GeneralConfiguration.CreateContactIfNotFound = false;
            Assert.Equal(9, GeneralConfiguration.MaxCompareLength);
            Assert.Equal(ContactDetailsOpenModes.DontShow, GeneralConfiguration.ContactDetailsOpenMode);
            Assert.False(GeneralConfiguration.CreateContactIfNotFound);
            Assert.Contains("ContactDetailsOpenMode=DontShow", File.ReadAllText(TestEnv.Ini.FilePath));

            TestEnv.Ini.SetValue("General", "MinCallerIdLengthForContactDetails", "abc");
            Assert.Equal(3, GeneralConfiguration.MinCallerIdLengthForContactDetails);
        }
    }
}
