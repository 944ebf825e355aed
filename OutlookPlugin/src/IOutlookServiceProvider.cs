using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace SOLLAVEX.CRM
{
    /// <summary>
    /// Service that the Outlook add-in publishes over a named pipe; the plugin calls it to open
    /// contact records, store calls and list the contact folders.
    /// </summary>
    [ServiceContract]
    public interface IOutlookServiceProvider
    {
        /// <summary>
        /// Opens the contact record for the given number in Outlook.
        /// </summary>
        /// <param name="contactNumber">The other party's number.</param>
        /// <param name="createIfNotFound">Whether a new contact is offered when none is found.</param>
        [OperationContract]
        void ShowContactRecord(string contactNumber, bool createIfNotFound);

        /// <summary>
        /// Stores the details of a finished call in Outlook.
        /// </summary>
        /// <param name="callInformation">The call's details.</param>
        [OperationContract]
        void StoreCallInformation(CallInformation callInformation);

        /// <summary>
        /// Gets every contact folder that Outlook holds.
        /// </summary>
        /// <returns>The contact folders.</returns>
        [OperationContract]
        List<ContactFolder> GetContactFolderList();
    }
}
