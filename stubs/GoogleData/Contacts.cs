// Stand-in for the Google Data API's contacts classes (namespaces Google.Contacts,
// Google.GData.Contacts and Google.GData.Extensions): the contact entry, its phone numbers, the
// contacts query and the request that reads, pages, inserts and updates contacts of the service
// (LocalService). Only what the Google Contacts plug-in calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Google.GData.Client;
using Google.GData.Contacts;
using Google.GData.Extensions;

namespace Google.GData.Extensions
{
    public class PhoneNumber
    {
        public string Value { get; set; }

        public bool Primary { get; set; }

        /// <summary>
        /// The kind of number, e.g. ContactsRelationships.IsWork.
        /// </summary>
        public string Rel { get; set; }
    }
}

namespace Google.GData.Contacts
{
    public static class ContactsRelationships
    {
        public const string IsWork = "http://schemas.google.com/g/2005#work";
    }

    public class ContactsQuery
    {
        public ContactsQuery(string uri)
        {
            this.Uri = uri;
        }

        public string Uri { get; private set; }

        /// <summary>
        /// The page size; 0 leaves it to the service.
        /// </summary>
        public int NumberToRetrieve { get; set; }

        /// <summary>
        /// The feed of a user's contacts ("default": the signed-in user).
        /// </summary>
        public static string CreateContactsUri(string user)
        {
            return "https://www.google.com/m8/feeds/contacts/" + System.Uri.EscapeDataString(user) + "/full";
        }
    }
}

namespace Google.Contacts
{
    public class Contact
    {
        public Contact()
        {
            this.Phonenumbers = new List<PhoneNumber>();
        }

        /// <summary>
        /// Assigned by the service.
        /// </summary>
        public string Id { get; internal set; }

        /// <summary>
        /// The contact's notes.
        /// </summary>
        public string Content { get; set; }

        public List<PhoneNumber> Phonenumbers { get; private set; }
    }

    public class ContactsRequest
    {
        private const int ServiceDefaultPageSize = 25;

        private RequestSettings settings;

        public ContactsRequest(RequestSettings settings)
        {
            this.settings = settings;
        }

        /// <summary>
        /// The first page of the query's feed.
        /// </summary>
        public Feed<T> Get<T>(ContactsQuery query) where T : Contact, new()
        {
            return this.page<T>(query.Uri, query.NumberToRetrieve > 0 ? query.NumberToRetrieve : ServiceDefaultPageSize, 0);
        }

        /// <summary>
        /// The page after the given one, or null when it was the last.
        /// </summary>
        public Feed<T> Get<T>(Feed<T> feed, FeedRequestType type) where T : Contact, new()
        {
            if (feed.NextStart < 0)
            {
                return null;
            }
            return this.page<T>(feed.Uri, feed.PageSize, feed.NextStart);
        }

        /// <summary>
        /// Stores a new contact in the feed and returns it as stored, with its Id.
        /// </summary>
        public T Insert<T>(Uri feedUri, T entry) where T : Contact, new()
        {
            return this.call(true, root =>
            {
                XElement stored = new XElement("contact", new XAttribute("id", LocalService.NewToken(8)));
                write(stored, entry);
                root.Add(stored);
                return read<T>(stored);
            });
        }

        /// <summary>
        /// Replaces the stored notes and phone numbers of the contact with the entry's.
        /// </summary>
        public T Update<T>(T entry) where T : Contact, new()
        {
            return this.call(true, root =>
            {
                XElement stored = root.Elements("contact").FirstOrDefault(c => LocalService.ContactIdBase + (string)c.Attribute("id") == entry.Id);
                if (stored == null)
                {
                    throw LocalService.Error(404, "Not Found", "Contact not found: " + entry.Id);
                }
                stored.RemoveNodes();
                write(stored, entry);
                return read<T>(stored);
            });
        }

        private Feed<T> page<T>(string uri, int pageSize, int start) where T : Contact, new()
        {
            return this.call(false, root =>
            {
                List<XElement> all = root.Elements("contact").ToList();
                List<T> entries = all.Skip(start).Take(pageSize).Select(c => read<T>(c)).ToList();
                return new Feed<T>(uri, pageSize, entries, start + pageSize < all.Count ? start + pageSize : -1);
            });
        }

        private TResult call<TResult>(bool save, Func<XElement, TResult> work)
        {
            return LocalService.Use(this.settings.Timeout, save, root =>
            {
                LocalService.Authorize(root, this.settings.OAuth2Parameters);
                return work(root);
            });
        }

        private static T read<T>(XElement stored) where T : Contact, new()
        {
            T contact = new T();
            contact.Id = LocalService.ContactIdBase + (string)stored.Attribute("id");
            contact.Content = (string)stored.Element("content");
            foreach (XElement number in stored.Elements("phoneNumber"))
            {
                contact.Phonenumbers.Add(new PhoneNumber
                {
                    Value = number.Value,
                    Rel = (string)number.Attribute("rel"),
                    Primary = (bool?)number.Attribute("primary") ?? false
                });
            }
            return contact;
        }

        private static void write(XElement stored, Contact entry)
        {
            if (entry.Content != null)
            {
                stored.Add(new XElement("content", entry.Content));
            }
            foreach (PhoneNumber number in entry.Phonenumbers)
            {
                XElement element = new XElement("phoneNumber", number.Value);
                if (number.Rel != null)
                {
                    element.Add(new XAttribute("rel", number.Rel));
                }
                if (number.Primary)
                {
                    element.Add(new XAttribute("primary", "true"));
                }
                stored.Add(element);
            }
        }
    }
}
