// Stand-in for the Exact Online SDK's entity models (ExactOnline.Client.Models): the fields the
// plug-in reads or sets on accounts and on person contacts.
using System;

namespace ExactOnline.Client.Models
{
    /// <summary>
    /// A CRM account (a company).
    /// </summary>
    public class Account
    {
        public Guid ID { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
    }

    /// <summary>
    /// A person contact.
    /// </summary>
    public class Contact
    {
        public Guid ID { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
    }
}
