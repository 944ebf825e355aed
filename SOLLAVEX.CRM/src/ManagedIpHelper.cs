using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

namespace SOLLAVEX.CRM
{
    /// <summary>
    /// Managed wrapper over IpHelper 'C' methods.
    /// </summary>
	public class TcpTable: IEnumerable<TcpRow>
    {
		#region Private members

		private IEnumerable<TcpRow> tcpRows;

		#endregion

        #region Public interface

        /// <summary>
        /// Constructor.
        /// </summary>
		public TcpTable(IEnumerable<TcpRow> tcpRows)
        {
			this.tcpRows = tcpRows;
        }

        /// <summary>
        /// Gets the list of rows stored in this container.
        /// </summary>
		public IEnumerable<TcpRow> Rows
        {
			get { return this.tcpRows; }
        }
        #endregion

        #region IEnumerable<TcpRow> Members

		public IEnumerator<TcpRow> GetEnumerator()
        {
			return this.tcpRows.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
			return this.tcpRows.GetEnumerator();
        }

        #endregion
	}

    /// <summary>
    /// Represents a row fetched from the TcpTable returned from the lib_helper.
    /// </summary>
	public class TcpRow
    {
		#region Private members

		private IPEndPoint localEndPoint;
		private IPEndPoint remoteEndPoint;
		private TcpState state;
		private int processId;

		#endregion

        #region Public interface

        /// <summary>
        /// Constructor.
        /// </summary>
		public TcpRow(IpHelper.TcpRow tcpRow)
		{
			this.state = tcpRow.state;
			this.processId = tcpRow.owningPid;

			int localPort = (tcpRow.localPort1 << 8) + tcpRow.localPort2 + (tcpRow.localPort3 << 24) + (tcpRow.localPort4 << 16);
			this.localEndPoint = new IPEndPoint(tcpRow.localAddr, localPort);

			int remotePort = (tcpRow.remotePort1 << 8) + tcpRow.remotePort2 + (tcpRow.remotePort3 << 24) + (tcpRow.remotePort4 << 16);
			this.remoteEndPoint = new IPEndPoint(tcpRow.remoteAddr, remotePort);
		}


        /// <summary>
        /// Gets the local endpoint.
        /// </summary>
		public IPEndPoint LocalEndPoint
        {
			get { return this.localEndPoint; }
        }

        /// <summary>
        /// Gets the remote endpoint.
        /// </summary>
		public IPEndPoint RemoteEndPoint
        {
			get { return this.remoteEndPoint; }
        }

        /// <summary>
        /// Gets the state of the TPC connection.
        /// </summary>
		public TcpState State
        {
			get { return this.state; }
        }

        /// <summary>
        /// Gets the process id of the process which has generated the TCP connection.
        /// </summary>
		public int ProcessId
        {
			get { return this.processId; }
        }

        #endregion
	}

    /// <summary>
    /// Exposes only what's necessary from IpHelper.
    /// </summary>
	public static class ManagedIpHelper
    {
        /// <summary>
        /// Provides access to the TCP/IP active connections table.
        /// </summary>
        /// <param name="sorted">True to order the table, False otherwise.</param>
        /// <returns>The TCP/IP active connections table.</returns>
		public static TcpTable GetExtendedTcpTable(bool sorted)
        {
			List<TcpRow> tcpRows = new List<TcpRow>();

			IntPtr tcpTable = IntPtr.Zero;
			int tcpTableLength = 0;

			if (IpHelper.GetExtendedTcpTable(tcpTable, ref tcpTableLength, sorted, IpHelper.AF_INET, IpHelper.TcpTableType.OwnerPidAll, 0) != 0)
			{
				try
				{
					tcpTable = Marshal.AllocHGlobal(tcpTableLength);
					if (IpHelper.GetExtendedTcpTable(tcpTable, ref tcpTableLength, sorted, IpHelper.AF_INET, IpHelper.TcpTableType.OwnerPidAll, 0) == 0)
					{
						IpHelper.TcpTable table = (IpHelper.TcpTable)Marshal.PtrToStructure(tcpTable, typeof(IpHelper.TcpTable));

						IntPtr rowPtr = (IntPtr)((long)tcpTable + Marshal.SizeOf(table.length));
						for (int i = 0; i < table.length; ++i)
						{
							tcpRows.Add(new TcpRow((IpHelper.TcpRow)Marshal.PtrToStructure(rowPtr, typeof(IpHelper.TcpRow))));
							rowPtr = (IntPtr)((long)rowPtr + Marshal.SizeOf(typeof(IpHelper.TcpRow)));
						}
					}
				}
				finally
				{
					if (tcpTable != IntPtr.Zero)
					{
						Marshal.FreeHGlobal(tcpTable);
					}
				}
			}

			return new TcpTable(tcpRows);
        }
    }
}
