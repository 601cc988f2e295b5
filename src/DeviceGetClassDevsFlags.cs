namespace DeviceManagement
{
	/// <summary>
	/// The DIGCF_ flags of SetupDiGetClassDevs, kept as uint so that they are OR-ed and passed as they are.
	/// </summary>
	internal static class DeviceGetClassDevsFlags
	{
		/// <summary>Only devices that are currently present.</summary>
		public const uint Present = DeviceInstallation.DIGCF_PRESENT;

		/// <summary>Devices of all installed setup classes.</summary>
		public const uint AllClasses = DeviceInstallation.DIGCF_ALLCLASSES;

		/// <summary>Devices that expose the given device interface class.</summary>
		public const uint DeviceInterface = DeviceInstallation.DIGCF_DEVICEINTERFACE;
	}
}
