/*
 * Fixed Office 365 addresses: the default EWS endpoint and the OWA contact base.
 */
namespace SOLLAVEX.CRM
{
    public class Constants
    {
        public const string DefaultOffice365ServiceUrl = "https://outlook.office365.com/EWS/Exchange.asmx";
        public const string OpenContactBaseUrl = "https://outlook.office365.com/owa/";
    }
}
