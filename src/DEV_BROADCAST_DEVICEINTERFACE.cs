/*
 * Native device interface broadcast structure, used both to register for notifications and to read
 * an interface event. The name is an inline fixed-size character field, as in DEV_BROADCAST_PORT.
 */
using System;
using System.Runtime.InteropServices;

namespace DeviceManagement
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	internal struct DEV_BROADCAST_DEVICEINTERFACE
	{
		/// <summary>A record with no data, standing for "no interface record given".</summary>
		public static readonly DEV_BROADCAST_DEVICEINTERFACE Empty = new DEV_BROADCAST_DEVICEINTERFACE();

		public uint dbcc_size;
		public uint dbcc_devicetype;
		public uint dbcc_reserved;
		public Guid dbcc_classguid;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
		public string dbcc_name;
	}
}
