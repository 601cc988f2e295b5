using System;

namespace DeviceManagement
{
	/// <summary>
	/// The device interface's status.
	/// </summary>
	[Flags]
	public enum DeviceInterfaceDataFlags : uint
	{
		/// <summary>Device interface is active</summary>
		Active = 0x00000001,

		/// <summary>Device interface is removed</summary>
		Removed = 0x00000004,

		/// <summary>Device interface is the default interface for this class</summary>
		Default = 0x00000002
	}
}
