using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using BRIVOLIA.PhoneStandIn;
using SOLLAVEX.CRM;
using Xunit;

namespace BRIVOLIA.Tests
{
    public class PhoneStandInTests
    {
        public PhoneStandInTests()
        {
            TestEnv.Reset();
        }

        [Fact]
        public void PhoneReportsAnAssemblyWithoutPlugin()
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "Phone.exe SOLLAVEX.CRM.dll")
            {
                WorkingDirectory = TestEnv.BinFolder,
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardInput = true
            };
            using (Process phone = Process.Start(start))
            {
                string error = phone.StandardError.ReadToEnd();
                phone.WaitForExit();
                Assert.Equal(1, phone.ExitCode);
                Assert.Contains("No [CRMPluginLoader] class", error);
            }
        }

        [Fact]
        public void GeneralSettingsPageShowsAndSavesTheStoredValues()
        {
            TestEnv.Ini.SetValue("General", "ContactDetailsOpenMode", "OnAnswer");
            TestEnv.Ini.SetValue("General", "MaxCompareLength", "8");

            using (ConfigurationForm form = new ConfigurationForm(null))
            {
                form.Show();
                Application.DoEvents();
                ComboBox mode = find<ComboBox>(form, "comboOpenMode");
                MaskedTextBox compare = find<MaskedTextBox>(form, "txtMaxDigitLengthToCompare");
                MaskedTextBox minLength = find<MaskedTextBox>(form, "txtMinContactDetailsLength");
                Assert.Equal(2, mode.SelectedIndex);
                Assert.Equal("8", compare.Text);
                Assert.Equal("3", minLength.Text);

                bool changed = false;
                form.GeneralPage.ConfigurationControlChanged += (sender, e) => changed = true;
                mode.SelectedIndex = 0;
                compare.Text = "6";
                minLength.Text = "4";
                Assert.True(changed);
                form.SaveButton.PerformClick();
            }

            string ini = File.ReadAllText(TestEnv.Ini.FilePath);
            Assert.Contains("ContactDetailsOpenMode=DontShow", ini);
            Assert.Contains("MaxCompareLength=6", ini);
            Assert.Contains("MinCallerIdLengthForContactDetails=4", ini);
            using (ConfigurationForm again = new ConfigurationForm(null))
            {
                Assert.Equal(0, find<ComboBox>(again, "comboOpenMode").SelectedIndex);
                Assert.Equal("6", find<MaskedTextBox>(again, "txtMaxDigitLengthToCompare").Text);
            }
        }

        [Fact]
        public void ClearedLengthBoxesKeepTheStoredValuesAndTheRestIsSaved()
        {
            TestEnv.Ini.SetValue("General", "MaxCompareLength", "8");
            using (ConfigurationForm form = new ConfigurationForm(null))
            {
                form.Show();
                Application.DoEvents();
                find<MaskedTextBox>(form, "txtMinContactDetailsLength").Text = "";
                find<MaskedTextBox>(form, "txtMaxDigitLengthToCompare").Text = "";
                find<CheckBox>(form, "chkStoreCallInformation").Checked = false;
                form.GeneralPage.Save();
            }

            Assert.Equal(8, GeneralConfiguration.MaxCompareLength);
            Assert.Equal(3, GeneralConfiguration.MinCallerIdLengthForContactDetails);
            Assert.False(GeneralConfiguration.StoreCallInformation);
        }

        private static T find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true)[0];
        }
    }
}
