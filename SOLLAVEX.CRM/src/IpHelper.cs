using System;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

namespace SOLLAVEX.CRM
{
    /// <summary>
    /// P/Invoke declarations of iphlpapi's TCP table, as read by ManagedIpHelper.
    /// </summary>
    public static class IpHelper
    {
        public const int AF_INET = 2;

        public enum TcpTableType
        {
            BasicListener,
            BasicConnections,
            BasicAll,
            OwnerPidListener,
            OwnerPidConnections,
            OwnerPidAll,
            OwnerModuleListener,
            OwnerModuleConnections,
            OwnerModuleAll
        }

        /// <summary>
        /// MIB_TCPTABLE_OWNER_PID header: the row count, followed by the rows.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TcpTable
        {
            public uint length;
            public TcpRow row;
        }

        /// <summary>
        /// MIB_TCPROW_OWNER_PID: ports are in network byte order, one byte a field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TcpRow
        {
            public TcpState state;
            public uint localAddr;
            public byte localPort1;
            public byte localPort2;
            public byte localPort3;
            public byte localPort4;
            public uint remoteAddr;
            public byte remotePort1;
            public byte remotePort2;
            public byte remotePort3;
            public byte remotePort4;
            public int owningPid;
        }

        [DllImport("iphlpapi.dll", SetLastError = true)]
        public static extern uint GetExtendedTcpTable(IntPtr tcpTable, ref int tcpTableLength, bool sort, int ipVersion, TcpTableType tcpTableType, int reserved);
    }
}
