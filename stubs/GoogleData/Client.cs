// Stand-in for the Google Data API client library (namespace Google.GData.Client): the OAuth 2.0
// sign-in helpers, the request settings and the paged feed. Only what the Google Contacts plug-in
// calls; the service behind it is LocalService.
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Google.GData.Client
{
    /// <summary>
    /// The OAuth 2.0 values of one sign-in: the application's, the authorization code and the tokens.
    /// </summary>
    public class OAuth2Parameters
    {
        public string ClientId;
        public string ClientSecret;
        public string RedirectUri;
        public string Scope;
        public string ApprovalPrompt;
        public string AccessCode;
        public string AccessToken;
        public string RefreshToken;
    }

    public static class OAuthUtil
    {
        /// <summary>
        /// The URL of the page where the user allows the application and is shown an authorization code.
        /// </summary>
        public static string CreateOAuth2AuthorizationUrl(OAuth2Parameters parameters)
        {
            return "https://accounts.google.com/o/oauth2/auth?response_type=code" +
                "&client_id=" + Uri.EscapeDataString(parameters.ClientId ?? "") +
                "&redirect_uri=" + Uri.EscapeDataString(parameters.RedirectUri ?? "") +
                "&scope=" + Uri.EscapeDataString(parameters.Scope ?? "") +
                "&approval_prompt=" + Uri.EscapeDataString(parameters.ApprovalPrompt ?? "auto");
        }

        /// <summary>
        /// Redeems the authorization code (once) for an access and a refresh token, and sets both.
        /// </summary>
        public static void GetAccessToken(OAuth2Parameters parameters)
        {
            LocalService.Use(30000, true, root =>
            {
                if (string.IsNullOrEmpty(parameters.ClientId) || string.IsNullOrEmpty(parameters.ClientSecret))
                {
                    throw LocalService.Error(401, "Unauthorized", "invalid_client");
                }
                string code = parameters.AccessCode;
                foreach (XElement used in root.Elements("redeemedCode"))
                {
                    if ((string)used.Attribute("code") == code)
                    {
                        code = null;
                    }
                }
                if (string.IsNullOrEmpty(code))
                {
                    throw LocalService.Error(400, "Bad Request", "invalid_grant");
                }
                root.Add(new XElement("redeemedCode", new XAttribute("code", code)));
                parameters.AccessToken = LocalService.NewToken(24);
                parameters.RefreshToken = LocalService.NewToken(16);
                root.Add(new XElement("token", new XAttribute("access", parameters.AccessToken), new XAttribute("refresh", parameters.RefreshToken)));
                return true;
            });
        }
    }

    /// <summary>
    /// What every request of one application carries: its name, its sign-in and how long to wait.
    /// </summary>
    public class RequestSettings
    {
        public RequestSettings(string applicationName, OAuth2Parameters parameters)
        {
            this.Application = applicationName;
            this.OAuth2Parameters = parameters;
            this.Timeout = 100000;
        }

        public string Application { get; private set; }

        public OAuth2Parameters OAuth2Parameters { get; private set; }

        /// <summary>
        /// Milliseconds to wait for the service.
        /// </summary>
        public int Timeout { get; set; }
    }

    public enum FeedRequestType
    {
        Next
    }

    /// <summary>
    /// One page of a feed, with where its next page starts (none when this is the last).
    /// </summary>
    public class Feed<T>
    {
        internal Feed(string uri, int pageSize, List<T> entries, int nextStart)
        {
            this.Uri = uri;
            this.PageSize = pageSize;
            this.Entries = entries;
            this.NextStart = nextStart;
        }

        internal string Uri { get; private set; }

        internal int PageSize { get; private set; }

        /// <summary>
        /// Index of the first entry of the next page, or -1.
        /// </summary>
        internal int NextStart { get; private set; }

        public IEnumerable<T> Entries { get; private set; }
    }
}
