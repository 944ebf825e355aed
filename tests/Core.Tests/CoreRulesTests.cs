using System.Reflection;
using SOLLAVEX.CRM;
using Xunit;

namespace BRIVOLIA.Tests
{
    public class CoreRulesTests
    {
        [Fact]
        public void PhoneNumbersMatchOnDigitsOnly()
        {
            Assert.Equal("442079460001", PhoneMatchHelper.StripNonDigits("+44 (20) 7946-0001"));
            // last N digits
            Assert.True(PhoneMatchHelper.TelephoneMatches("02079460001", "+44 (20) 7946-0001", false, 7));
            Assert.False(PhoneMatchHelper.TelephoneMatches("02079460002", "+44 (20) 7946-0001", false, 7));
            // exact compares the whole numbers
            Assert.False(PhoneMatchHelper.TelephoneMatches("02079460001", "+44 (20) 7946-0001", true, 7));
            Assert.True(PhoneMatchHelper.TelephoneMatches("555-1234", "555 12 34", true, 7));
            // shorter than N on one side: the whole number is compared
            Assert.False(PhoneMatchHelper.TelephoneMatches("1234", "5551234", false, 7));
            // a stored number that is missing or holds no digits never matches
            Assert.False(PhoneMatchHelper.TelephoneMatches("5551234", null, false, 7));
            Assert.False(PhoneMatchHelper.TelephoneMatches("5551234", "", true, 7));
            Assert.False(PhoneMatchHelper.TelephoneMatches("", "n/a", true, 7));
        }

        [Theory]
        [InlineData("BRIVOLIA CRM Integration", "GeneralConfigurationControl.lblOpenMode.Text")]
        [InlineData("ExactOnline Plugin", "ExactOnlineSession.Activities.InboundCallText")]
        [InlineData("GoogleContacts Plugin", "GoogleContactsSession.Error.ContactNotFound")]
        [InlineData("Microsoft Outlook Plugin", "OutlookPluginConfigurationControl.lblFolderListExplanation.Text")]
        [InlineData("Office365 Plugin", "Office365PluginConfigurationControl.lblEmail.Text")]
        [InlineData("SageAct Plugin", "SageActRemotePlugin.Error.InvalidContactId")]
        [InlineData("Salesforce Plugin", "SalesforcePlugin.Error.InvalidRequestFormat")]
        [InlineData("SugarCRM Plugin", "SugarCrmPlugin.Error.InvalidEntityType")]
        public void EveryStringsSectionIsShipped(string section, string key)
        {
            string text = LocalizedResourceManager.GetString(section, key);
            Assert.False(string.IsNullOrEmpty(text));
            Assert.NotEqual(key, text);
        }

        [Fact]
        public void CoreImagesLoad()
        {
            PropertyInfo arrowUp = typeof(ConfigurationManager).Assembly
                .GetType("SOLLAVEX.CRM.Properties.Resources")
                .GetProperty("arrow_up", BindingFlags.Static | BindingFlags.NonPublic);
            Assert.NotNull(arrowUp.GetValue(null));
        }
    }
}
