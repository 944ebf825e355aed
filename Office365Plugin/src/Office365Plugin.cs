/*
 * Connects a phone client to Office 365 through Exchange Web Services. A single plug-in instance
 * subscribes to the call handler's events and forwards them to the base notifier. It serves
 * contact-display and call-logging requests through one Office365Session. Email, password and
 * timeout come from the shared settings file and are re-read before each contact display, and a
 * changed value logs the session out and in again. Every session call and settings update runs
 * under the static lockObj, so work from the thread pool and from callbacks never overlaps.
 */
using System;
using System.Threading;
using MyPhonePlugins;
using Microsoft.Exchange.WebServices.Autodiscover;
using Microsoft.Exchange.WebServices.Data;

namespace SOLLAVEX.CRM
{
	 [CRMPluginLoader]
	 public class Office365Plugin : AbsCallNotifier
	 {
		  private static object lockObj = new object();
		  private static Office365Plugin instance = null;
		  private ConfigurationManager configurationManager;
		  private Office365Session session;
		  private string email = String.Empty;
		  private string password = String.Empty;
		  /// <summary>
		  /// Seconds, which Login multiplies by 1000. It starts at 30, the same value the settings
		  /// default to.
		  /// </summary>
		  private int timeoutSeconds = 30;

		  private void callHandler_OnMyPhoneStatusChanged(object sender, MyPhonePlugins.MyPhoneStatus status)
		  {
				onMyPhoneStatusChanged(sender, status);
		  }

		  private void callHandler_OnCallStatusChanged(object sender, CallStatus callInfo)
		  {
				onCallStatusChanged(sender, callInfo);
		  }

		  [CRMPluginInitializerAttribute]
		  public static void Loader(IMyPhoneCallHandler callHandler)
		  {
				lock (lockObj)
				{
					 // Only the first call creates the plug-in. Later calls, even with another
					 // handler, leave the existing instance and its subscriptions unchanged.
					 if (instance == null)
					 {
						  instance = new Office365Plugin(callHandler);
					 }
				}
		  }

		  private Office365Plugin(IMyPhoneCallHandler callHandler) : base("Office365.log", callHandler)
		  {
				callHandler.OnCallStatusChanged += new CallInfoHandler(callHandler_OnCallStatusChanged);
				callHandler.OnMyPhoneStatusChanged += new MyPhoneStatusHandler(callHandler_OnMyPhoneStatusChanged);

				this.configurationManager = new ConfigurationManager("3CXCRM.ini");
				this.session = new Office365Session();

				// The first settings load, and any login it triggers, runs on a pool thread so the
				// constructor does not wait on the network. If the saved credentials are empty and
				// the timeout is 30, nothing differs from the initial fields and no login happens
				// here.
				ThreadPool.QueueUserWorkItem(new WaitCallback(reloadConfiguration));
		  }

		  protected override void invokeMakeCallOnCallHandler(IMyPhoneCallHandler callHandler, string destination)
		  {
				callHandler.MakeCall(destination);
		  }

		  protected override ContactInfo onShowContact(string contactNumber, bool createIfNotFound)
		  {
				lock (lockObj)
				{
					 // C# lock is re-entrant, so calling reloadConfiguration while lockObj is
					 // already held does not block.
					 reloadConfiguration(null);

					 if (!session.IsActive)
					 {
						  session.Login(email, password, timeoutSeconds);
					 }

					 return session.ShowContactRecord(contactNumber, createIfNotFound);
				}
		  }

		  override protected void onStoreCallInformation(CallInformation callInformation)
		  {
				lock (lockObj)
				{
					 if (!session.IsActive)
					 {
						  session.Login(email, password, timeoutSeconds);
					 }

					 session.StoreCallInformation(callInformation);
				}
		  }

		  private void reloadConfiguration(Object state)
		  {
				lock (lockObj)
				{
					 try
					 {
						  string newEmail = this.configurationManager.GetValue("Office365 Plug-in", "Email", "");
						  string newPassword = this.configurationManager.GetCryptedValue("Office365 Plug-in", "Password", "");
						  // A non-numeric ConnectionTimeout makes Convert.ToInt32 throw. The catch
						  // below logs it and the previous values stay in place.
						  int newTimeoutSeconds = Convert.ToInt32(this.configurationManager.GetValue("Office365 Plug-in", "ConnectionTimeout", "30"));

						  if (this.email != newEmail || this.password != newPassword || this.timeoutSeconds != newTimeoutSeconds)
						  {
								this.email = newEmail;
								this.password = newPassword;
								this.timeoutSeconds = newTimeoutSeconds;

								if (this.session.IsActive)
								{
									 session.Logout();
								}
								session.Login(email, password, timeoutSeconds);
						  }
					 }
					 catch (Exception ex)
					 {
						  LogHelper.Log(Environment.SpecialFolder.ApplicationData, "Office365.log", "Error loading configuration: " + ErrorHelper.GetErrorDescription(ex));
					 }
				}
		  }
	 }
}
