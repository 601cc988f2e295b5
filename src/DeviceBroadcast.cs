/*
 * Declares the user32 entry points that register a window for device-change notifications and
 * release that registration.
 */
namespace DeviceManagement {
    using System;
    using System.Runtime.InteropServices;

    internal static class DeviceBroadcast {
        public static readonly Guid GUID_DEVCLASS_VOLUME = DeviceClasses.GUID_DEVCLASS_VOLUME;

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient,
            ref DEV_BROADCAST_DEVICEINTERFACE notificationFilter, uint flags);

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool UnregisterDeviceNotification(IntPtr handle);
    }
}
