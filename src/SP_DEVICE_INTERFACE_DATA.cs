using System;
using System.Runtime.InteropServices;

namespace DeviceManagement
{
	/// <summary>
	/// Contains information about a device interface that belongs to a device information set.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SP_DEVICE_INTERFACE_DATA
	{
		/// <summary>The size, in bytes, of the structure.</summary>
		public uint cbSize;

		/// <summary>The globally unique ID of the device interface.</summary>
		public Guid InterfaceClassGuid;

		/// <summary>A mask.</summary>
		public uint Flags;

		/// <summary>Reserved. Do not use.</summary>
		public IntPtr Reserved;
	}
}
