using System;
using System.Diagnostics;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace SOLLAVEX.CRM
{
    /// <summary>
    /// Finds the owner of a remote call.
    /// </summary>
    public class OwnerFinder
    {
		#region Private Members

		private const int TOKEN_QUERY = 0x0008;

        /// <summary>
        /// http://msdn.microsoft.com/en-us/library/aa379295.aspx.
        /// </summary>
		[DllImport("advapi32")]
		private static extern bool OpenProcessToken(IntPtr processHandle,
		   int desiredAccess, ref IntPtr tokenHandle);

        /// <summary>
        /// http://msdn.microsoft.com/en-us/library/ms724211.aspx.
        /// </summary>
		[DllImport("kernel32")]
		private static extern bool CloseHandle(IntPtr handle);

  		/// <summary>
		/// Gets the security identifier of the process owner.
		/// </summary>
		private static string getProcessOwner(Process process)
		{
			IntPtr tokenHandle = IntPtr.Zero;

			try
			{
				if (OpenProcessToken(process.Handle, TOKEN_QUERY, ref tokenHandle))
				{
					using (WindowsIdentity ownerIdentity = new WindowsIdentity(tokenHandle))
					{
						if (ownerIdentity == null || ownerIdentity.Owner == null)
						{
							throw new ApplicationException("WindowsIdentity could not be found for process.");
						}
						return ownerIdentity.Owner.Value;
					}
				}
				throw new ApplicationException("Error executing function OpenProcessToken.");
			}
			finally
			{
				if (tokenHandle != IntPtr.Zero)
				{
					CloseHandle(tokenHandle);
				}
			}
		}

		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
        private OwnerFinder()
        {
        }

		/// <summary>
		/// Looks for the owner of the remote call denoted by the given endpoint (address + port number).
		/// </summary>
		/// <param name="remoteEP">The endpoint for which we need the owner.</param>
        /// <returns>The sid of the process owner.</returns>
        public static string GetOwnerId(IPEndPoint remoteEP)
		{
			Process currentProcess = Process.GetCurrentProcess();

			foreach (TcpRow tcpRow in ManagedIpHelper.GetExtendedTcpTable(false))
			{
				if (tcpRow.ProcessId != currentProcess.Id)
				{
					if (tcpRow.LocalEndPoint.Port == remoteEP.Port || 
						tcpRow.RemoteEndPoint.Port == remoteEP.Port)
					{
						// Found, let's return the process owner.
						return getProcessOwner(Process.GetProcessById(tcpRow.ProcessId));
					}
				}
			}
            // not found !
		    throw new ApplicationException("Could not find TcpRow for Port='" + remoteEP.Port + "'");
        }

		/// <summary>
		/// Gets the security identifier of owner of the current process.
		/// </summary>
        public static string GetCurrentProcessOwnerId()
        {
			return getProcessOwner(Process.GetCurrentProcess());
        }
    }
}
