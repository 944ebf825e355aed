// The Google Contacts settings page as the Plugins Manager (the phone's --configure) shows it.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BRIVOLIA.PhoneStandIn;
using SOLLAVEX.CRM;
using Xunit;
using static BRIVOLIA.Tests.GoogleEnv;

namespace BRIVOLIA.Tests
{
    /// <summary>
    /// Each test reads settings back from the ini, so every assertion after a form is disposed
    /// shows what Save actually wrote rather than what was left in the controls.
    /// </summary>
    public class SettingsPageTests
    {
        /// <summary>
        /// Shows the form and pumps the message loop once with Application.DoEvents, so handlers
        /// that run on showing have finished before a test reads or changes controls. The caller
        /// disposes the form.
        /// </summary>
        private static ConfigurationForm open()
        {
            ConfigurationForm form = new ConfigurationForm(Path.Combine(TestEnv.BinFolder, "GoogleContactsPlugin.dll"));
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Searches the whole control tree (searchAllChildren is true); Single throws when the name
        /// is missing or matches more than one control, so a renamed control fails the test at the
        /// lookup.
        /// </summary>
        private static T find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// The "(missing)" default lets an assertion tell an absent key from one stored as an empty
        /// string.
        /// </summary>
        private static string ini(string key)
        {
            return TestEnv.Ini.GetValue(Section, key, "(missing)");
        }

        [Fact]
        public void AuthorizeOpensTheSignInPageInTheChosenBrowserAndSaveStoresTokensAndBrowser()
        {
            Reset();
            string browser = TestEnv.BrowserScript();
            // Reset wrote the recording browser; switching the ini to the default browser with no
            // custom one means the browser read back at the end can only have come from the form.
            TestEnv.Ini.SetValue(Section, "UseDefaultBrowser", "True");
            TestEnv.Ini.SetValue(Section, "CustomBrowser", "");
            using (ConfigurationForm form = open())
            {
                find<CheckBox>(form, "chkBoxUseDefaultBrowser").Checked = false;
                find<TextBox>(form, "txtBrowser").Text = browser;
                find<Button>(form, "authorizeButton").PerformClick();
                // The browser is started outside this call, so the test polls for the recorded URL
                // instead of reading it at once.
                TestEnv.WaitFor(() => TestEnv.OpenedUrls().Count > 0, "the browser");
                string url = TestEnv.OpenedUrls().Single();
                Assert.StartsWith("https://accounts.google.com/o/oauth2/auth?", url);
                Assert.Contains("client_id=" + Uri.EscapeDataString(Constants.OAuth2ClientId), url);

                // A fresh code each run, unlike Tokens.AccessCode which GoogleEnv already
                // redeemed, so the token exchange in Save is expected to succeed and issue new
                // tokens.
                find<TextBox>(form, "txtAuthorizationCode").Text = "4/" + Guid.NewGuid();
                form.Save();
            }
            Assert.NotEqual(Tokens.AccessToken, ini("OAuth2Parameters_AccessToken"));
            Assert.NotEqual(Tokens.RefreshToken, ini("OAuth2Parameters_RefreshToken"));
            Assert.NotEmpty(ini("OAuth2Parameters_AccessToken"));
            Assert.NotEmpty(ini("OAuth2Parameters_RefreshToken"));
            using (ConfigurationForm form = open())
            {
                Assert.False(find<CheckBox>(form, "chkBoxUseDefaultBrowser").Checked);
                Assert.Equal(browser, find<TextBox>(form, "txtBrowser").Text);
            }
        }

        [Theory]
        [InlineData("")]
        [InlineData("/no/such/browser")]
        public void SaveWithoutAValidBrowserShowsTheErrorAndSavesNothingAfterIt(string browser)
        {
            Reset();
            // The "old" marker shows whether Save got as far as writing the authorization code.
            TestEnv.Ini.SetValue(Section, "AuthorizationCode", "old");
            using (DialogCloser closer = new DialogCloser())
            using (ConfigurationForm form = open())
            {
                find<CheckBox>(form, "chkBoxUseDefaultBrowser").Checked = false;
                find<TextBox>(form, "txtBrowser").Text = browser;
                find<TextBox>(form, "txtAuthorizationCode").Text = "new";
                form.Save();
                // The message texts are joined with "|" so one Contains covers every box shown;
                // for the empty browser the expected text simply ends after the colon.
                Assert.Contains("The custom browser is empty or could not be found: " + browser, string.Join("|", closer.Messages));
            }
            // The browser error stops Save before both the code and the custom browser are
            // written, so they keep the values set above and by Reset.
            Assert.Equal("old", ini("AuthorizationCode"));
            Assert.Equal(TestEnv.BrowserScript(), ini("CustomBrowser"));
        }

        [Fact]
        public void FailedTokenExchangeShowsTheErrorAndSavesTheRest()
        {
            Reset();
            using (DialogCloser closer = new DialogCloser())
            using (ConfigurationForm form = open())
            {
                find<Button>(form, "authorizeButton").PerformClick();
                // already redeemed by GoogleEnv
                find<TextBox>(form, "txtAuthorizationCode").Text = Tokens.AccessCode;
                form.Save();
                Assert.Contains("The access token could not be obtained from Google", string.Join("|", closer.Messages));
            }
            // The failed exchange keeps the tokens Reset wrote, yet the code itself is stored, so
            // Save continues past that error.
            Assert.Equal(Tokens.AccessToken, ini("OAuth2Parameters_AccessToken"));
            Assert.Equal(Tokens.AccessCode, ini("AuthorizationCode"));
        }
    }
}
