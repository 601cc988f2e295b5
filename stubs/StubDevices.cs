/*
 * Stand-in helper for the example and tests, not part of the library: hands the native user32
 * stand-in a sender that delivers messages through Mono's Windows Forms (XplatUI.SendMessage, so
 * the library's NativeWindow gets them in its WndProc), and triggers device changes of the fake
 * device tree in stubs/devices.txt.
 */
namespace DeviceManagement {
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    internal static class StubDevices {
        /// <summary>
        /// A class GUID that the tree in stubs/devices.txt lacks, and device paths it holds.
        /// </summary>
        public static readonly Guid UnknownClass = new Guid("01234567-89ab-cdef-0123-456789abcdef");
        public const string VolumeE = @"\\?\storage#volume#e#{53f5630d-b6bf-11d0-94f2-00a0c91efb8b}";
        public const string VolumeZ = @"\\?\storage#volume#z#{53f5630d-b6bf-11d0-94f2-00a0c91efb8b}";
        public const string CdRomPath = @"\\?\ide#cdromstub_dvd-rw#0001#{53f56308-b6bf-11d0-94f2-00a0c91efb8b}";
        public const string PortPath = @"\\?\acpi#pnp0501#1#{86e0d1e0-8089-11d0-9ce4-08003e301f73}";

        private delegate IntPtr MessageSender(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        private static readonly MessageSender sender = Send;
        private static readonly Type msgType = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
        private static readonly MethodInfo sendMessage = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod(
            "SendMessage", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null,
            new[] {typeof(IntPtr), msgType, typeof(IntPtr), typeof(IntPtr)}, null);

        [DllImport("libwinstubs.so")]
        private static extern void StubSetMessageSender(MessageSender send);

        [DllImport("libwinstubs.so")]
        private static extern IntPtr StubDeviceChange(uint deviceEvent, string devicePath, uint deviceType);

        static StubDevices() {
            StubSetMessageSender(sender);
        }

        /// <summary>
        /// Broadcasts the event to every window registered for notifications and returns the answer:
        /// the deny result when one denied, else the last window's result, 0 when none received it.
        /// </summary>
        public static IntPtr DeviceChange(DBT_Event deviceEvent, string devicePath, DeviceType deviceType) {
            return StubDeviceChange((uint) deviceEvent, devicePath, (uint) deviceType);
        }

        private static IntPtr Send(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam) {
            return (IntPtr) sendMessage.Invoke(null, new[] {hWnd, Enum.ToObject(msgType, msg), wParam, lParam});
        }
    }
}
