using System;
using System.Runtime.Serialization;

namespace SOLLAVEX.CRM
{
    /// <summary>
    /// An Outlook contact folder, as the add-in reports it.
    /// </summary>
    [DataContract]
    public class ContactFolder
    {
        private string path;
        private string entryId;
        private string storeId;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="path">The folder's path, shown to the user and stored in the settings.</param>
        /// <param name="entryId">Outlook's entry id of the folder.</param>
        /// <param name="storeId">Outlook's id of the store holding the folder.</param>
        public ContactFolder(string path, string entryId, string storeId)
        {
            this.path = path;
            this.entryId = entryId;
            this.storeId = storeId;
        }

        #region Properties

        /// <summary>
        /// The folder's path.
        /// </summary>
        [DataMember]
        public string Path
        {
            get { return this.path; }
            set { this.path = value; }
        }

        /// <summary>
        /// Outlook's entry id of the folder.
        /// </summary>
        [DataMember]
        public string EntryId
        {
            get { return this.entryId; }
            set { this.entryId = value; }
        }

        /// <summary>
        /// Outlook's id of the store holding the folder.
        /// </summary>
        [DataMember]
        public string StoreId
        {
            get { return this.storeId; }
            set { this.storeId = value; }
        }

        #endregion
    }
}
