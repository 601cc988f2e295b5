/*
 * Wraps kernel32 functions for module loading, export lookup and error reporting. It turns the
 * calling thread's last Win32 error into a DeviceManagementException that carries the system's
 * message text for that code.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace DeviceManagement
{
    internal static class Kernel32
    {
        #region Constants

        /// <summary>
        /// Declared as long so it compares directly with the long result codes returned by the
        /// Storprop delegates.
        /// </summary>
        internal const long  ERROR_SUCCESS   = 0;

        /// <summary>
        /// FROM_SYSTEM looks the code up in the system message table. ALLOCATE_BUFFER makes
        /// FormatMessage allocate the text buffer and return its address through lpBuffer.
        /// </summary>
        private const uint FORMAT_MESSAGE_FROM_SYSTEM   = 0x00001000;
        private const uint FORMAT_MESSAGE_ALLOCATE_BUFFER = 0x00000100;

        #endregion

        #region Kernel32.dll

        [DllImport("kernel32.dll", CharSet=CharSet.Auto, SetLastError=false)]
        internal static extern IntPtr GetModuleHandle(
            [MarshalAs(UnmanagedType.LPTStr)] string moduleName
            );

        [DllImport("kernel32.dll", CharSet=CharSet.Auto, SetLastError=false)]
        internal static extern IntPtr LoadLibrary(
            [MarshalAs(UnmanagedType.LPTStr)] string lpFileName);

        [DllImport("kernel32.dll", CharSet=CharSet.Auto, SetLastError=false)]
        internal static extern bool FreeLibrary(IntPtr hModule);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = false)]
        internal static extern IntPtr GetProcAddress(IntPtr hModule,
            [MarshalAs(UnmanagedType.LPStr)] string lpProcName);

        [DllImport("kernel32.dll", SetLastError = false)]
        internal static extern uint GetLastError();

        [DllImport("kernel32.dll", SetLastError = false)]
        internal static extern IntPtr LocalFree(IntPtr hMem);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = false)]
        internal static extern uint FormatMessage(
            uint dwFlags, 
            IntPtr lpSource,
            uint dwMessageId, 
            uint dwLanguageId, 
            out IntPtr lpBuffer, 
            uint nSize, 
            IntPtr arguments
            );

        #endregion

        /// <summary>
        /// FormatMessage returns the number of characters written, and 0 on failure. With
        /// ALLOCATE_BUFFER, nSize 0 is only a minimum size. If the code has no message, or none in
        /// the UI culture's language, the count is 0 and the fixed fallback text is returned.
        /// </summary>
        public static string GetLastErrorMessage()
        {
            string str;
            IntPtr ptrStr;
            uint lastErrorCode = GetLastError();
            var cultureInfo = CultureInfo.CurrentUICulture;        // e.g. en-US or da-DK.
            uint lcId = (uint) cultureInfo.LCID;                   // e.g. 1033 or 1030.

            // Get the error message.
            if (FormatMessage(
                    FORMAT_MESSAGE_ALLOCATE_BUFFER | FORMAT_MESSAGE_FROM_SYSTEM,
                    IntPtr.Zero, 
                    lastErrorCode, 
                    lcId,
                    out ptrStr,  0, IntPtr.Zero) > 0)
            {
                str = Marshal.PtrToStringAuto(ptrStr);
                // The system allocated the buffer, so it is freed once the text is copied.
                LocalFree(ptrStr);
            }
            else
            {
                str = "Unknown error.";
            }
            
            return str;
        }

        /// <summary>
        /// The code is read before the message. If the last error is 0, the method returns without
        /// throwing. For example, after CdRom sets the last error to a nonzero result such as 5,
        /// this throws with the system text for code 5.
        /// </summary>
        public static void ThrowDeviceManagementExceptionFromLastError()
        {
            long lastErrorCode = GetLastError();
            string lastErrorMessage = GetLastErrorMessage();

            if (lastErrorCode != ERROR_SUCCESS)
            {
                throw new DeviceManagementException(lastErrorMessage);
            }
        }
    }
}
