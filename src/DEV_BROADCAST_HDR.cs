/*
 * Header shared by every broadcast structure that arrives with WM_DEVICECHANGE. Its device type
 * tells which structure the whole message carries.
 */
using System.Runtime.InteropServices;

namespace DeviceManagement
{
	[StructLayout(LayoutKind.Sequential)]
	internal struct DEV_BROADCAST_HDR
	{
		public uint dbch_size;
		public uint dbch_devicetype;
		public uint dbch_reserved;

		public bool IsHandle()
		{
			return dbch_devicetype == (uint)DeviceType.FileSystemHandle;
		}

		public bool IsInterface()
		{
			return dbch_devicetype == (uint)DeviceType.Interface;
		}

		public bool IsPort()
		{
			return dbch_devicetype == (uint)DeviceType.PortDevice;
		}

		public bool IsVolume()
		{
			return dbch_devicetype == (uint)DeviceType.LogicalVolume;
		}
	}
}
