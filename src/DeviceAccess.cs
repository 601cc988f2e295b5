using System;

namespace DeviceManagement
{
	/// <summary>
	/// Specifies the access to a device.
	/// </summary>
	[Flags]
	public enum DeviceAccess : uint
	{
		/// <summary>No access.</summary>
		None = 0x00000000,

		/// <summary>Receive access.</summary>
		Receive = 0x00000001,

		/// <summary>Send access.</summary>
		Send = 0x00000002,

		/// <summary>Send and receive access.</summary>
		SendReceive = 0x00000003
	}
}
