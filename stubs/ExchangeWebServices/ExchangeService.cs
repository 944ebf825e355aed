// Stand-in for the EWS managed API (Microsoft.Exchange.WebServices): the service binding, its
// credentials, autodiscovery and search, served from the local mailbox files (see Mailbox.cs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum ExchangeVersion
    {
        Exchange2010_SP2
    }

    public enum WellKnownFolderName
    {
        Contacts
    }

    /// <summary>
    /// Asked whether autodiscovery may follow a redirection to the given URL.
    /// </summary>
    public delegate bool AutodiscoverRedirectionUrlValidationCallback(string redirectionUrl);

    public class WebCredentials
    {
        public WebCredentials(string username, string password)
        {
            this.UserName = username;
            this.Password = password;
        }

        public string UserName { get; private set; }

        public string Password { get; private set; }
    }

    public class ServiceLocalException : Exception
    {
        public ServiceLocalException(string message) : base(message)
        {
        }
    }

    public class ServiceRequestException : Exception
    {
        public ServiceRequestException(string message) : base(message)
        {
        }
    }

    public class ServiceResponseException : Exception
    {
        public ServiceResponseException(string message) : base(message)
        {
        }
    }

    public class ExchangeService
    {
        public ExchangeService(ExchangeVersion requestedServerVersion)
        {
            this.Timeout = 100000;
        }

        /// <summary>
        /// Request timeout in milliseconds.
        /// </summary>
        public int Timeout { get; set; }

        public WebCredentials Credentials { get; set; }

        /// <summary>
        /// The EWS address requests are sent to.
        /// </summary>
        public Uri Url { get; set; }

        /// <summary>
        /// Finds the EWS address of the address's mailbox and sets Url. Throws
        /// AutodiscoverLocalException when no mailbox is found or a redirection is refused by the
        /// callback, and ServiceRequestException when the credentials are refused.
        /// </summary>
        public void AutodiscoverUrl(string emailAddress, AutodiscoverRedirectionUrlValidationCallback validateRedirectionUrlCallback)
        {
            System.Xml.Linq.XDocument mailbox = Mailbox.Open(emailAddress);
            if (mailbox == null)
            {
                throw new Autodiscover.AutodiscoverLocalException("The Autodiscover service couldn't be located.");
            }
            string redirect = (string)mailbox.Root.Attribute("redirect");
            if (redirect != null && (validateRedirectionUrlCallback == null || !validateRedirectionUrlCallback(redirect)))
            {
                throw new Autodiscover.AutodiscoverLocalException("Autodiscover blocked a potentially insecure redirection to " + redirect + ".");
            }
            Mailbox.CheckCredentials(mailbox, this.Credentials);
            this.Url = new Uri((string)mailbox.Root.Attribute("url"));
        }

        /// <summary>
        /// Returns the folder's items that match the filter, in stored order, at most view.PageSize.
        /// </summary>
        public FindItemsResults<Item> FindItems(WellKnownFolderName parentFolderName, SearchFilter searchFilter, ItemView view)
        {
            return Mailbox.Request(this, false, mailbox =>
            {
                List<Item> items = new List<Item>();
                foreach (System.Xml.Linq.XElement element in mailbox.Elements("contact"))
                {
                    if (items.Count == view.PageSize)
                    {
                        break;
                    }
                    Contact contact = new Contact(this);
                    contact.Read(element);
                    if (searchFilter.Matches(contact))
                    {
                        items.Add(contact);
                    }
                }
                return new FindItemsResults<Item>(items);
            });
        }
    }

    public class ItemView
    {
        public ItemView(int pageSize)
        {
            this.PageSize = pageSize;
        }

        public int PageSize { get; set; }
    }

    public class FindItemsResults<TItem> : IEnumerable<TItem> where TItem : Item
    {
        private readonly List<TItem> items;

        internal FindItemsResults(List<TItem> items)
        {
            this.items = items;
        }

        public IEnumerator<TItem> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.items.GetEnumerator();
        }
    }
}

namespace Microsoft.Exchange.WebServices.Autodiscover
{
    public class AutodiscoverLocalException : Exception
    {
        public AutodiscoverLocalException(string message) : base(message)
        {
        }
    }
}
