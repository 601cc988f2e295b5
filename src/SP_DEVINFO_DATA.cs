using System;
using System.Runtime.InteropServices;

namespace DeviceManagement
{
	/// <summary>
	/// Contains information about a device instance that is a member of a device information set.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SP_DEVINFO_DATA
	{
		/// <summary>The size, in bytes, of the structure.</summary>
		public uint cbSize;

		/// <summary>
		/// The globally unique identifier (GUID) of the device setup class to which this device instance belongs.
		/// </summary>
		public Guid ClassGuid;

		/// <summary>Handle to an open instance of this device information set.</summary>
		public uint DevInst;

		/// <summary>Reserved. Do not use.</summary>
		public IntPtr Reserved;
	}
}
