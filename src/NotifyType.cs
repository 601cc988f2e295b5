using System;

namespace DeviceManagement
{
	/// <summary>
	/// Defines the notification filter.
	/// </summary>
	[Flags]
	public enum NotifyType : uint
	{
		/// <summary>Notifications are sent to a window.</summary>
		WindowHandle = 0x00000000,

		/// <summary>Notifications are sent to a service.</summary>
		ServiceHandle = 0x00000001,

		/// <summary>Specifies notifications for all device interface classes in a process.</summary>
		AllInterfaceClasses = 0x00000004
	}
}
