// Stand-in for the EWS managed API (Microsoft.Exchange.WebServices): mailbox items (contacts) that
// are created, loaded, bound and updated in the local mailbox files (see Mailbox.cs).
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum BodyType
    {
        HTML,
        Text
    }

    public enum ConflictResolutionMode
    {
        AlwaysOverwrite
    }

    public enum PhoneNumberKey
    {
        AssistantPhone,
        BusinessFax,
        BusinessPhone,
        BusinessPhone2,
        Callback,
        CarPhone,
        CompanyMainPhone,
        HomeFax,
        HomePhone,
        HomePhone2,
        Isdn,
        MobilePhone,
        OtherFax,
        OtherTelephone,
        Pager,
        PrimaryPhone,
        RadioPhone,
        Telex,
        TtyTddPhone
    }

    public class ItemId
    {
        public ItemId(string uniqueId)
        {
            this.UniqueId = uniqueId;
        }

        public string UniqueId { get; private set; }
    }

    public class MessageBody
    {
        public MessageBody(BodyType bodyType, string text)
        {
            this.BodyType = bodyType;
            this.Text = text;
        }

        public BodyType BodyType { get; set; }

        public string Text { get; set; }
    }

    public class PhoneNumberDictionary
    {
        private readonly Dictionary<PhoneNumberKey, string> numbers = new Dictionary<PhoneNumberKey, string>();

        public string this[PhoneNumberKey key]
        {
            get { return this.numbers[key]; }
            set { this.numbers[key] = value; }
        }

        public bool Contains(PhoneNumberKey key)
        {
            return this.numbers.ContainsKey(key);
        }

        internal IEnumerable<KeyValuePair<PhoneNumberKey, string>> Entries
        {
            get { return this.numbers; }
        }
    }

    public abstract class Item
    {
        protected readonly ExchangeService service;

        protected Item(ExchangeService service)
        {
            this.service = service;
            this.Body = new MessageBody(BodyType.Text, String.Empty);
        }

        public ItemId Id { get; private set; }

        public MessageBody Body { get; set; }

        /// <summary>
        /// Creates the item in the mailbox and gives it its Id.
        /// </summary>
        public void Save()
        {
            Mailbox.Request(this.service, true, mailbox =>
            {
                this.Id = new ItemId("AAMkA" + Convert.ToBase64String(Guid.NewGuid().ToByteArray()));
                XElement element = new XElement("contact", new XAttribute("id", this.Id.UniqueId));
                this.Write(element);
                mailbox.Add(element);
                return element;
            });
        }

        /// <summary>
        /// Reads the item's stored properties back.
        /// </summary>
        public void Load()
        {
            Mailbox.Request(this.service, false, mailbox =>
            {
                this.Read(Mailbox.Find(mailbox, this.Id));
                return this;
            });
        }

        /// <summary>
        /// Writes the item's properties over the stored ones.
        /// </summary>
        public void Update(ConflictResolutionMode conflictResolutionMode)
        {
            // The conflict resolution mode is never read: this stub always writes over the stored
            // contact, as AlwaysOverwrite, the only value its enum holds, does in EWS.
            Mailbox.Request(this.service, true, mailbox =>
            {
                this.Write(Mailbox.Find(mailbox, this.Id));
                return this;
            });
        }

        internal virtual void Read(XElement element)
        {
            this.Id = new ItemId((string)element.Attribute("id"));
            XElement body = element.Element("body");
            this.Body = body == null
                ? new MessageBody(BodyType.Text, String.Empty)
                : new MessageBody((string)body.Attribute("type") == "HTML" ? BodyType.HTML : BodyType.Text, body.Value);
        }

        /// <summary>
        /// Stores the item's properties. As the server does, an HTML body is kept as a whole
        /// document: a fragment is wrapped in html and body tags.
        /// </summary>
        internal virtual void Write(XElement element)
        {
            string text = this.Body.Text;
            if (this.Body.BodyType == BodyType.HTML && !String.IsNullOrEmpty(text) && text.IndexOf("</body>", StringComparison.OrdinalIgnoreCase) < 0)
            {
                text = "<html><body>" + text + "</body></html>";
            }
            element.Elements().Remove();
            element.Add(new XElement("body", new XAttribute("type", this.Body.BodyType.ToString()), text));
        }
    }

    public class Contact : Item
    {
        public Contact(ExchangeService service) : base(service)
        {
            this.PhoneNumbers = new PhoneNumberDictionary();
        }

        public string GivenName { get; set; }

        public PhoneNumberDictionary PhoneNumbers { get; private set; }

        /// <summary>
        /// Loads the stored contact with the given Id; throws ServiceResponseException when there is none.
        /// </summary>
        public static Contact Bind(ExchangeService service, ItemId id)
        {
            Contact contact = new Contact(service);
            Mailbox.Request(service, false, mailbox =>
            {
                contact.Read(Mailbox.Find(mailbox, id));
                return contact;
            });
            return contact;
        }

        internal override void Read(XElement element)
        {
            base.Read(element);
            this.GivenName = (string)element.Attribute("givenName");
            this.PhoneNumbers = new PhoneNumberDictionary();
            foreach (XElement phone in element.Elements("phone"))
            {
                this.PhoneNumbers[(PhoneNumberKey)Enum.Parse(typeof(PhoneNumberKey), (string)phone.Attribute("key"))] = phone.Value;
            }
        }

        internal override void Write(XElement element)
        {
            base.Write(element);
            element.SetAttributeValue("givenName", this.GivenName);
            foreach (KeyValuePair<PhoneNumberKey, string> phone in this.PhoneNumbers.Entries)
            {
                element.Add(new XElement("phone", new XAttribute("key", phone.Key.ToString()), phone.Value));
            }
        }
    }
}
