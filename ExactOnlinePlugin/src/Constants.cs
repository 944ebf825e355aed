namespace SOLLAVEX.CRM
{
    public class Constants
    {
        /// <summary>
        /// Loopback port of the bundled web server that receives the sign-in redirect.
        /// </summary>
        public const int WebServerPort = 47300;
    }
}
