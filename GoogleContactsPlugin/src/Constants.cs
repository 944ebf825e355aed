namespace SOLLAVEX.CRM
{
    public class Constants
    {
        // This is the url that will get opened on the client desktop to edit a contact record
        public static string DefaultOpenContactBaseUrl = "https://accounts.google.com/ServiceLogin?service=contacts&passive=true&rm=false&continue=https%3A%2F%2Fwww.google.com%2Fcontacts_v2%2Fu%2F0%2F%23contact%2F";
        public static string OAuth2ClientId = "YOUR_CLIENT_ID.apps.googleusercontent.com";
        public static string OAuth2ClientSecret = "YOUR_CLIENT_SECRET";
        /// <summary>
        /// The out-of-band redirect makes Google show the authorization code to the user, who then
        /// pastes it into the settings panel.
        /// </summary>
        public static string OAuth2RedirectUri = "urn:ietf:wg:oauth:2.0:oob";
        public static string OAuth2Scope = "https://www.google.com/m8/feeds";
    }
}
