/*
 * Modal dialog that asks for the name of a new contact when no contact was found for the caller
 * ID. The constructor must run InitializeComponent before loadLabelsFromResources, because the
 * latter sets text on controls that only exist afterwards. Create closes the dialog with OK only
 * when a name was entered, and Cancel closes it with Cancel. Callers read ContactName after the
 * dialog closes.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace SOLLAVEX.CRM
{
    public partial class EnterContactNameForm : Form
    {
        void loadLabelsFromResources()
        {
            //  Load the localized labels
            this.Text = LocalizedResourceManager.GetString("Office365 Plugin", "EnterContactNameForm.Text");
            this.lblContactName.Text = LocalizedResourceManager.GetString("Office365 Plugin", "EnterContactNameForm.lblContactName.Text");
            this.createContactButton.Text = LocalizedResourceManager.GetString("Office365 Plugin", "EnterContactNameForm.createContactButton.Text");
            this.cancelButton.Text = LocalizedResourceManager.GetString("Office365 Plugin", "EnterContactNameForm.cancelButton.Text");
        }


        public EnterContactNameForm()
        {
            InitializeComponent();
            loadLabelsFromResources();
        }

        /// <summary>
        /// Selects any existing text on focus, so typing replaces it instead of appending to it.
        /// </summary>
        private void textBox_GotFocus(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;
            tb.SelectAll();
        }

        private void createContactButton_Click(object sender, EventArgs e)
        {
            // A name of only spaces passes this check. An empty name shows the error and leaves
            // the dialog open.
            if (String.IsNullOrEmpty(this.txtContactName.Text))
            {
                MessageBox.Show(LocalizedResourceManager.GetString("Office365 Plugin", "EnterContactNameForm.Error.ContactNameEmpty"), "BRIVOLIA Plugins", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        public string ContactName { get { return this.txtContactName.Text; } }
    }
}
