/*
 * Creates a hidden native window and forwards the device-change messages it receives to a
 * callback. The constructor registers the window class if needed, creates the window, stores the
 * callback and then attaches the handle, so that WndProc sees the window's messages. WndProc
 * passes WM_DEVICECHANGE messages with a non-zero LParam to the callback and marks them handled,
 * so they do not reach the base procedure.
 */
namespace DeviceManagement {
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    internal sealed class DeviceNotificationWindow : NativeWindow {
        private const string ClassName = "DeviceNotificationWindow";
        /// <summary>
        /// Returned by GetLastWin32Error when the class name is already registered, which lets a
        /// second window reuse the class.
        /// </summary>
        private const int ERR_CLASS_ALREADY_EXISTS = 1410;
        private const int WM_DEVICECHANGE = 0x0219;
        private readonly DeviceCallback _deviceChangeCallback;
        /// <summary>
        /// Static so the delegate stays reachable for as long as the native class may call it; the
        /// garbage collector does not track references held by native code.
        /// </summary>
        private static WndProc windowProcedure;

        public DeviceNotificationWindow(DeviceCallback callback) {
            IntPtr windowHandle = CreateWindow();

            // The callback is stored before AssignHandle, so messages arriving once the handle is
            // attached already find it.
            _deviceChangeCallback = callback;
            AssignHandle(windowHandle);
        }

        [DllImport("user32.dll", SetLastError = true, EntryPoint = "CreateWindowEx")]
        private static extern IntPtr CreateWindowEx(uint dwExStyle,
                                                    [MarshalAs(UnmanagedType.LPWStr)] string lpClassName,
                                                    [MarshalAs(UnmanagedType.LPWStr)] string lpWindowName, uint dwStyle,
                                                    int x, int y, int nWidth, int nHeight, IntPtr hWndParent,
                                                    IntPtr hMenu, IntPtr hInstance, IntPtr lpParam);

        [DllImport("user32.dll", SetLastError = true, EntryPoint = "DefWindowProc")]
        private static extern IntPtr DefWindowProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", SetLastError = true, EntryPoint = "RegisterClass")]
        private static extern ushort RegisterClass([In] ref tagWNDCLASS lpWndClass);

        protected override void WndProc(ref Message m) {
            // Messages without data in LParam skip the callback and go to the base procedure;
            // handled ones keep the Result the callback left, which the base procedure would replace.
            if (m.Msg == WM_DEVICECHANGE && m.LParam != IntPtr.Zero) {
                DeviceChange(ref m);
            } else {
                base.WndProc(ref m);
            }
        }

        private static IntPtr CreateWindow() {
            var wndclass = new tagWNDCLASS();
            wndclass.lpszClassName = ClassName;
            if (windowProcedure == null) {
                windowProcedure = (hWnd, msg, wParam, lParam) => DefWindowProc(hWnd, msg, wParam, lParam);
            }
            wndclass.lpfnWndProc = windowProcedure;
            // GetLastWin32Error must follow immediately, before another call with SetLastError can
            // overwrite the code.
            ushort classRegistered = RegisterClass(ref wndclass);
            int lastError = Marshal.GetLastWin32Error();
            if (classRegistered == 0 && lastError != ERR_CLASS_ALREADY_EXISTS) {
                throw new InvalidOperationException("Could not register window class.");
            }

            // Zero style, position and size with no parent give a window that is never shown.
            return CreateWindowEx(0, ClassName, string.Empty, 0, 0, 0, 0, 0, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero,
                                  IntPtr.Zero);
        }

        private void DeviceChange(ref Message m) {
            // Set before the callback, so 1 stays the answer only where the callback stores none.
            m.Result = (IntPtr) 1;
            InvokeDeviceCallback(ref m);
        }

        private void InvokeDeviceCallback(ref Message m) {
            DeviceCallback handler = _deviceChangeCallback;
            if (handler != null) {
                handler(ref m);
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct tagWNDCLASS {
            public uint style;
            public WndProc lpfnWndProc;
            public int cbClsExtra;
            public int cbWndExtra;
            public IntPtr hInstance;
            public IntPtr hIcon;
            public IntPtr hCursor;
            public IntPtr hbrBackground;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpszMenuName;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpszClassName;
        }
    }
}
