using System.IO;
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
