using System;

namespace SOLLAVEX.CRM
{
    /// <summary>
    /// Passes outbound call requests from the Outlook add-in's service on to the plugin.
    /// </summary>
    public static class OutboundCallRequestManager
    {
        /// <summary>
        /// Handles a request to call the given contact.
        /// </summary>
        /// <param name="contactInfo">The contact to call.</param>
        public delegate void OutboundCallRequestHandler(ContactInfo contactInfo);

        /// <summary>
        /// Raised for every outbound call request.
        /// </summary>
        public static event OutboundCallRequestHandler OnOutboundCallRequest;

        /// <summary>
        /// Raises OnOutboundCallRequest; nothing happens when no one subscribed.
        /// </summary>
        /// <param name="contactInfo">The contact to call.</param>
        internal static void RequestOutboundCall(ContactInfo contactInfo)
        {
            OutboundCallRequestHandler handler = OnOutboundCallRequest;
            if (handler != null)
            {
                handler(contactInfo);
            }
        }
    }
}
