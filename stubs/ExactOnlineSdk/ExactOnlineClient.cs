// Stand-in for the Exact Online SDK's client (ExactOnline.Client.Sdk.Controllers): every request
// first asks its owner for the access token, then reads or writes the service store.
using System;
using System.Collections.Generic;
using System.Linq;
using ExactOnline.Client.Sdk.Delegates;

namespace ExactOnline.Client.Sdk.Controllers
{
    public class ExactOnlineClient
    {
        private AccessTokenDelegate accessToken;

        /// <summary>
        /// The end point names the service; here the service is always the store file.
        /// </summary>
        public ExactOnlineClient(string endPoint, AccessTokenDelegate accessToken)
        {
            this.accessToken = accessToken;
        }

        /// <summary>
        /// Asks for the access token and opens the service.
        /// </summary>
        internal ServiceStore Request()
        {
            if (String.IsNullOrEmpty(this.accessToken()))
            {
                throw new UnauthorizedAccessException("Exact Online refused a request without an access token.");
            }
            return ServiceStore.Load();
        }

        /// <summary>
        /// The user's current division.
        /// </summary>
        public int GetDivision()
        {
            return this.Request().Division;
        }

        public EntityController<T> For<T>() where T : class
        {
            return new EntityController<T>(this);
        }
    }

    /// <summary>
    /// Reads and creates records of one entity type.
    /// </summary>
    public class EntityController<T> where T : class
    {
        private ExactOnlineClient client;

        internal EntityController(ExactOnlineClient client)
        {
            this.client = client;
        }

        public List<T> Get()
        {
            return this.client.Request().RecordsOf(typeof(T)).Cast<T>().ToList();
        }

        /// <summary>
        /// Stores the record under a new ID, which is set on the given entity.
        /// </summary>
        public bool Insert(ref T entity)
        {
            ServiceStore store = this.client.Request();
            typeof(T).GetProperty("ID").SetValue(entity, Guid.NewGuid(), null);
            store.RecordsOf(typeof(T)).Add(entity);
            store.Save();
            return true;
        }
    }
}
