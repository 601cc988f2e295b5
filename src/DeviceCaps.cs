using System;

namespace DeviceManagement
{
	/// <summary>
	/// Specifies the properties of a device.
	/// </summary>
	[Flags]
	public enum DeviceCaps : uint
	{
		/// <summary>The device supports locking.</summary>
		LockSupported = 0x00000001,

		/// <summary>The device supports ejecting.</summary>
		EjectSupported = 0x00000002,

		/// <summary>The device is removable.</summary>
		Removable = 0x00000004,

		/// <summary>The device supports docking. You can dock and eject the docking device.</summary>
		DockDevice = 0x00000008,

		/// <summary>The instance ID is not guaranteed to be unique, so the system uses information in addition to the instance ID to uniquely identify the device.</summary>
		UniqueId = 0x00000010,

		/// <summary>The device can be installed silently.</summary>
		SilentInstall = 0x00000020,

		/// <summary>The device supports using raw device I/O.</summary>
		RawDeviceOk = 0x00000040,

		/// <summary>The device supports surprise removal.</summary>
		SuppriseRemovalOk = 0x00000080,

		/// <summary>The device is disabled by hardware profile support.</summary>
		HardwareDisabled = 0x00000100,

		/// <summary>The device is a dynamically enumerated device with a non-persistent instance path.</summary>
		NonDynamic = 0x00000200
	}
}
