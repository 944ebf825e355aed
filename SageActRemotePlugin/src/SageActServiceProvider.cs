/*
 * Defines the two remote operations a pipe client can call to bring a contact or company record up
 * in the host application. Each call parses the id as a GUID and looks the record up. If nothing
 * matches, it fails with a FaultException; otherwise it shows the first match in the UI.
 */
using System;
using System.ServiceModel;
using System.Data;

using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.UI;
using Act.Shared.Collections;

namespace SOLLAVEX.CRM
{
    // WCF ServiceContract
    [ServiceContract]
    public interface ISageActServiceProvider
    {
        [OperationContract]
        void ShowContactRecord(string contactId);
        [OperationContract]
        void ShowCompanyRecord(string companyId);
    }

    /// <summary>
    /// PerCall gives each request a new object. With UseSynchronizationContext false, the operation
    /// runs on a service thread rather than the UI thread, which is why the show call goes through
    /// Invoke.
    /// </summary>
    [ServiceBehavior(
        ConcurrencyMode = ConcurrencyMode.Multiple,
        InstanceContextMode = InstanceContextMode.PerCall,
        UseSynchronizationContext = false)]
    public class SageActServiceProvider : ISageActServiceProvider
    {
        /// <summary>
        /// Set by the plugin after logon and cleared before logoff; every operation reaches the
        /// application through it.
        /// </summary>
        internal static SageActRemotePlugin RemotePluginInstance;

        public void ShowContactRecord(string contactId)
        {
            ActApplication actApplication = RemotePluginInstance.GetActApplication();
            // new Guid throws on a null or malformed id, so such input fails before any lookup.
            ContactList contacts =
                actApplication.ActFramework.Contacts.GetContactsByID(null, new Guid(contactId));
            if (contacts.Count == 0)
            {
                throw new FaultException(LocalizedResourceManager.GetString(
                    "SageAct Plugin", "SageActRemotePlugin.Error.InvalidContactId"));
            }

            // Invoke takes a concrete delegate type, hence the private handler wrapping
            // ShowContact; only the first record found is shown.
            actApplication.Invoke(new ShowContactHandler(
                actApplication.UIContactManager.ShowContact), contacts[0]);
        }

        public void ShowCompanyRecord(string companyId)
        {
            ActApplication actApplication = RemotePluginInstance.GetActApplication();
            CompanyList companies =
                actApplication.ActFramework.Companies.GetCompaniesByID(null, new Guid(companyId));
            if (companies.Count == 0)
            {
                throw new FaultException(LocalizedResourceManager.GetString(
                    "SageAct Plugin", "SageActRemotePlugin.Error.InvalidCompanyId"));
            }

            actApplication.Invoke(new ShowCompanyHandler(
                actApplication.UICompanyManager.ShowCompany), companies[0]);
        }

        #region Private helper types

        /// <summary>
        /// Typed delegates let the UI manager methods be passed to Invoke together with their
        /// single record argument.
        /// </summary>
        private delegate void ShowCompanyHandler(Company company);
        private delegate void ShowContactHandler(Contact contact);

        #endregion
    }
}
