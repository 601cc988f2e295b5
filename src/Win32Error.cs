namespace DeviceManagement
{
	/// <summary>
	/// System error codes returned by GetLastError.
	/// </summary>
	internal enum Win32Error : uint
	{
		/// <summary>The operation completed successfully.</summary>
		Success = 0,

		/// <summary>No more data is available.</summary>
		NoMoreItems = 259
	}
}
