// Stand-in for Sage ACT!'s user interface (namespace Act.UI), the host application that loads the
// Sage ACT! add-in. Only what the add-in calls: the add-in interface, the application window with
// its logon and logoff events and Invoke, and the contact and company UI managers, which record
// each record they were asked to show.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;

namespace Act.UI
{
    /// <summary>
    /// An add-in that the application loads.
    /// </summary>
    public interface IPlugin
    {
        void OnLoad(ActApplication actApp);
        void OnUnLoad();
    }

    /// <summary>
    /// The application's main window. Invoke (the window's Control.Invoke) runs a delegate on the
    /// window's thread, and the logon events are raised there.
    /// </summary>
    public class ActApplication : Form
    {
        public event EventHandler AfterLogon;
        public event EventHandler BeforeLogoff;

        public ActApplication()
        {
            this.Text = "ACT!";
            this.ActFramework = new ActFramework();
            this.UIContactManager = new ContactUIManager(this);
            this.UICompanyManager = new CompanyUIManager(this);
        }

        /// <summary>
        /// The database the application is logged on to.
        /// </summary>
        public ActFramework ActFramework { get; private set; }

        public ContactUIManager UIContactManager { get; private set; }

        public CompanyUIManager UICompanyManager { get; private set; }

        /// <summary>
        /// Creates the application window on its own UI thread and returns once it is shown.
        /// </summary>
        public static ActApplication Start()
        {
            ActApplication application = null;
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                application = new ActApplication();
                application.Shown += (sender, e) => shown.Set();
                Application.Run(application);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            shown.WaitOne();
            return application;
        }

        /// <summary>
        /// Loads an add-in, as the application does when it starts.
        /// </summary>
        public void LoadPlugin(IPlugin plugin)
        {
            this.Invoke(new Action<ActApplication>(plugin.OnLoad), this);
        }

        /// <summary>
        /// Logs on to the database: raises AfterLogon on the window's thread.
        /// </summary>
        public void Logon()
        {
            this.Invoke(new Action(() => this.raise(this.AfterLogon)));
        }

        /// <summary>
        /// Logs off: raises BeforeLogoff on the window's thread.
        /// </summary>
        public void Logoff()
        {
            this.Invoke(new Action(() => this.raise(this.BeforeLogoff)));
        }

        private void raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Shows contacts in the application window; like any window work, only on the window's thread.
    /// </summary>
    public class ContactUIManager
    {
        private readonly ActApplication application;

        public ContactUIManager(ActApplication application)
        {
            this.application = application;
            this.ShownContacts = new List<Contact>();
        }

        /// <summary>
        /// The contacts shown so far, in order.
        /// </summary>
        public List<Contact> ShownContacts { get; private set; }

        public void ShowContact(Contact contact)
        {
            if (this.application.InvokeRequired)
            {
                throw new InvalidOperationException("ShowContact was called off the application's UI thread.");
            }
            this.ShownContacts.Add(contact);
            this.application.Text = "ACT! - " + contact.FullName;
        }
    }

    /// <summary>
    /// Shows companies in the application window; like any window work, only on the window's thread.
    /// </summary>
    public class CompanyUIManager
    {
        private readonly ActApplication application;

        public CompanyUIManager(ActApplication application)
        {
            this.application = application;
            this.ShownCompanies = new List<Company>();
        }

        /// <summary>
        /// The companies shown so far, in order.
        /// </summary>
        public List<Company> ShownCompanies { get; private set; }

        public void ShowCompany(Company company)
        {
            if (this.application.InvokeRequired)
            {
                throw new InvalidOperationException("ShowCompany was called off the application's UI thread.");
            }
            this.ShownCompanies.Add(company);
            this.application.Text = "ACT! - " + company.Name;
        }
    }
}
