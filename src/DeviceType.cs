namespace DeviceManagement
{
	/// <summary>
	/// Specifies the device type used in a structure containing device information.
	/// </summary>
	public enum DeviceType : uint
	{
		/// <summary>The device type is a device interface class.</summary>
		Interface = 0x00000005,

		/// <summary>The device type is the file system handle.</summary>
		FileSystemHandle = 0x00000006,

		/// <summary>The device type is OEM-defined.</summary>
		OemDefined = 0x00000000,

		/// <summary>The device type is a port device.</summary>
		PortDevice = 0x00000003,

		/// <summary>The device type is a logical volume.</summary>
		LogicalVolume = 0x00000002
	}
}
