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
        private delegate IntPtr MessageSender(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        private static readonly MessageSender sender = Send;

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
            Type xplatUI = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
            Type msgType = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
            MethodInfo send = xplatUI.GetMethod("SendMessage", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public,
                                                null, new[] {typeof(IntPtr), msgType, typeof(IntPtr), typeof(IntPtr)}, null);
            return (IntPtr) send.Invoke(null, new[] {hWnd, Enum.ToObject(msgType, msg), wParam, lParam});
        }
    }
}
