// Stand-in for Sage ACT!'s framework (namespaces Act.Framework, Act.Framework.Contacts,
// Act.Framework.Companies and Act.Shared.Collections): the open database's contacts and companies,
// which a run seeds, and their look-ups by ID that the Sage ACT! add-in calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Shared.Collections;

namespace Act.Shared.Collections
{
    /// <summary>
    /// A read-only list of records returned by a look-up.
    /// </summary>
    public class RecordList<T>
    {
        private readonly List<T> items;

        public RecordList(IEnumerable<T> items)
        {
            this.items = new List<T>(items);
        }

        public int Count
        {
            get { return this.items.Count; }
        }

        public T this[int index]
        {
            get { return this.items[index]; }
        }
    }
}

namespace Act.Framework
{
    /// <summary>
    /// The database the application is logged on to.
    /// </summary>
    public class ActFramework
    {
        public ActFramework()
        {
            this.Contacts = new ContactManager();
            this.Companies = new CompanyManager();
        }

        public ContactManager Contacts { get; private set; }

        public CompanyManager Companies { get; private set; }
    }
}

namespace Act.Framework.Contacts
{
    public class Contact
    {
        public Contact(Guid id, string fullName)
        {
            this.ID = id;
            this.FullName = fullName;
        }

        public Guid ID { get; private set; }

        public string FullName { get; private set; }
    }

    public class ContactList : RecordList<Contact>
    {
        public ContactList(IEnumerable<Contact> contacts)
            : base(contacts)
        {
        }
    }

    /// <summary>
    /// The database's contacts.
    /// </summary>
    public class ContactManager
    {
        private readonly List<Contact> contacts = new List<Contact>();

        /// <summary>
        /// Adds a contact to the database (a run seeds its records with this).
        /// </summary>
        public void Add(Contact contact)
        {
            lock (this.contacts)
            {
                this.contacts.Add(contact);
            }
        }

        /// <summary>
        /// Gets the contacts with the given ID, sorted by the given criteria (null: unsorted).
        /// </summary>
        public ContactList GetContactsByID(object sortCriteria, Guid id)
        {
            lock (this.contacts)
            {
                return new ContactList(this.contacts.Where(contact => contact.ID == id));
            }
        }
    }
}

namespace Act.Framework.Companies
{
    public class Company
    {
        public Company(Guid id, string name)
        {
            this.ID = id;
            this.Name = name;
        }

        public Guid ID { get; private set; }

        public string Name { get; private set; }
    }

    public class CompanyList : RecordList<Company>
    {
        public CompanyList(IEnumerable<Company> companies)
            : base(companies)
        {
        }
    }

    /// <summary>
    /// The database's companies.
    /// </summary>
    public class CompanyManager
    {
        private readonly List<Company> companies = new List<Company>();

        /// <summary>
        /// Adds a company to the database (a run seeds its records with this).
        /// </summary>
        public void Add(Company company)
        {
            lock (this.companies)
            {
                this.companies.Add(company);
            }
        }

        /// <summary>
        /// Gets the companies with the given ID, sorted by the given criteria (null: unsorted).
        /// </summary>
        public CompanyList GetCompaniesByID(object sortCriteria, Guid id)
        {
            lock (this.companies)
            {
                return new CompanyList(this.companies.Where(company => company.ID == id));
            }
        }
    }
}
