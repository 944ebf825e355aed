/*
 * Declares two COM interfaces that pass call data as IDispatch objects: one for new-call and
 * call-state notifications, one for call history.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

using Datev.Sdd.Data.ClientInterfaces;
using Microsoft.Win32;

using MyPhoneCRMIntegration;

namespace DatevCtiBuddyLib
{
	#region typed interface functions
	#region IDatevCtiNotification
	/// <summary>
	/// With no InterfaceType attribute this interface is dual by default, so late-bound callers
	/// reach members by the DispIds below.
	/// </summary>
	[Guid("2C706C43-A0E8-4B18-98C2-BF1629AAD7C4")]
	[TypeIdentifier]
	[ComImport]
	public interface IDatevCtiNotification
	{
		[DispId(1)]
		void NewCall([In][MarshalAs(UnmanagedType.IDispatch)] object pCallData);

		/// <summary>
		/// Callers match on dispatch ID, not name, so 3 must stay even though no member here uses
		/// 2.
		/// </summary>
		[DispId(3)]
		void CallStateChanged([In][MarshalAs(UnmanagedType.IDispatch)] object pCallData);
	}
	#endregion

	#region IDatevCtiHistory
	/// <summary>
	/// IUnknown-only, so callers bind by vtable slot and method order matters.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[TypeIdentifier]
	[Guid("9B1B44F5-222A-49A1-A200-56DE9DF10676")]
	[ComImport]
	public interface IDatevCtiHistory
	{
		void GetCallData([In][MarshalAs(UnmanagedType.IDispatch)] object pCallData);
	}
	#endregion
	#endregion typed interface functions
}
