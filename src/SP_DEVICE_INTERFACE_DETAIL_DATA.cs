using System.Runtime.InteropServices;

namespace DeviceManagement
{
	/// <summary>
	/// Contains the path for a device interface, as SetupDiGetDeviceInterfaceDetail fills it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	internal struct SP_DEVICE_INTERFACE_DETAIL_DATA
	{
		/// <summary>A record with no path, returned when no detail could be read.</summary>
		public static readonly SP_DEVICE_INTERFACE_DETAIL_DATA Empty = new SP_DEVICE_INTERFACE_DETAIL_DATA();

		/// <summary>The size, in bytes, of the fixed part of the native structure.</summary>
		public uint cbSize;

		/// <summary>The device interface path, usable with CreateFile.</summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string DevicePath;
	}
}
