// Stand-in for the Exact Online sign-in connector (ExactOnline.Client.OAuth): holds the tokens the
// plug-in stored after signing in. There is no sign-in service here, so an expired access token
// cannot be refreshed: it is refused instead.
using System;

namespace ExactOnline.Client.OAuth
{
    public class Connector
    {
        private string accessToken;
        private DateTime? expiration;

        /// <summary>
        /// Takes the stored tokens; refuses an empty access token. Times are taken as UTC.
        /// </summary>
        public Connector(string accessToken, DateTime? accessTokenExpirationUtc, DateTime? accessTokenIssueDateUtc, string refreshToken)
        {
            if (String.IsNullOrEmpty(accessToken))
            {
                throw new ArgumentException("No access token: sign in to Exact Online first.", "accessToken");
            }
            this.accessToken = accessToken;
            this.expiration = accessTokenExpirationUtc;
        }

        /// <summary>
        /// The service's base URL, as the service store names it.
        /// </summary>
        public string EndPoint
        {
            get { return ExactOnline.Client.Sdk.ServiceStore.Load().EndPoint; }
        }

        public string GetAccessToken()
        {
            if (this.expiration.HasValue &&
                DateTime.SpecifyKind(this.expiration.Value, DateTimeKind.Utc) <= DateTime.UtcNow)
            {
                throw new UnauthorizedAccessException(String.Format(
                    "The access token expired at {0:u}; sign in to Exact Online again.", this.expiration.Value));
            }
            return this.accessToken;
        }
    }
}
