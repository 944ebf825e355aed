using System;
using System.ServiceModel;

namespace SOLLAVEX.CRM
{
    // WCF ServiceContract
    [ServiceContract]
    public interface IOutboundCallRequestServiceProvider
    {
        [OperationContract]
        void MakeCall(ContactInfo contactInfo);
    }

    /// <summary>
    /// Served by OutlookPlugin for the Outlook add-in. Each call gets a new instance; the request
    /// is handed to OutboundCallRequestManager, which makes the call asynchronously.
    /// </summary>
    [ServiceBehavior(
        ConcurrencyMode = ConcurrencyMode.Multiple,
        InstanceContextMode = InstanceContextMode.PerCall,
        UseSynchronizationContext = false)]
    public class OutboundCallRequestServiceProvider : IOutboundCallRequestServiceProvider
    {
        public void MakeCall(ContactInfo contactInfo)
        {
            OutboundCallRequestManager.RequestOutboundCall(contactInfo);
        }
    }
}
