/*
 * Native volume broadcast structure. Each bit of the unit mask stands for one drive, bit 0 for A.
 */
using System.Runtime.InteropServices;

namespace DeviceManagement
{
	[StructLayout(LayoutKind.Sequential)]
	internal struct DEV_BROADCAST_VOLUME
	{
		private const ushort DBTF_MEDIA = 0x0001;
		private const ushort DBTF_NET = 0x0002;

		public uint dbcv_size;
		public uint dbcv_devicetype;
		public uint dbcv_reserved;
		public uint dbcv_unitmask;
		public ushort dbcv_flags;

		/// <summary>
		/// Gives the letter of the lowest drive set in the unit mask, or null when none is set.
		/// </summary>
		public string GetDriveLetter()
		{
			for (int i = 0; i < 26; i++)
			{
				if ((dbcv_unitmask & (1u << i)) != 0)
				{
					return ((char)('A' + i)).ToString();
				}
			}

			return null;
		}

		public bool IsMedia()
		{
			return (dbcv_flags & DBTF_MEDIA) != 0;
		}

		public bool IsNetworkVolume()
		{
			return (dbcv_flags & DBTF_NET) != 0;
		}

		public bool IsPhysicalDeviceOrDrive()
		{
			return (dbcv_flags & DBTF_MEDIA) == 0;
		}
	}
}
