/*
 * Calls three CD-ROM digital playback exports of Storprop.dll, bound at run time rather than
 * through DllImport. Each public method loads the library with Kernel32.LoadLibrary and finds the
 * export by name with Kernel32.GetProcAddress. It then wraps the pointer in a matching delegate
 * with Marshal.GetDelegateForFunctionPointer and invokes it with the caller's device set and
 * device data, returning the function's 32-bit result unchanged. Nothing is cached, so every call
 * repeats the load and the lookup, and frees the library again with Kernel32.FreeLibrary.
 */
namespace DeviceManagement {
    using System;
    using System.Runtime.InteropServices;
    using Microsoft.Win32.SafeHandles;

    internal static class DeviceManagement {

        private const String StorpropLibrary = "Storprop.dll";

        /// <summary>
        /// The delegate must match the native export's parameters and stdcall convention exactly;
        /// forceUnknown is marshalled as a 4-byte Win32 BOOL.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, SetLastError = true)]
        private delegate UInt32 CdromEnableDigitalPlaybackProc(IntPtr devInfo, ref SP_DEVINFO_DATA deviceInfoData, [MarshalAs(UnmanagedType.Bool)] bool forceUnknown);

        public static UInt32 CdromEnableDigitalPlayback(IntPtr devInfo, ref SP_DEVINFO_DATA deviceInfoData, bool forceUnknown) {
            IntPtr hModule = Kernel32.LoadLibrary(StorpropLibrary);
            IntPtr functionPointer = Kernel32.GetProcAddress(hModule, "CdromEnableDigitalPlayback");

            var enableDigitalPlayback = (CdromEnableDigitalPlaybackProc)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(CdromEnableDigitalPlaybackProc));

            UInt32 result = enableDigitalPlayback(devInfo, ref deviceInfoData, forceUnknown);
            Kernel32.FreeLibrary(hModule);
            return result;
        }

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate UInt32 CdromDisableDigitalPlaybackProc(IntPtr devInfo, ref SP_DEVINFO_DATA deviceInfoData);

        public static UInt32 CdromDisableDigitalPlayback(IntPtr devInfo, ref SP_DEVINFO_DATA deviceInfoData) {
            IntPtr hModule = Kernel32.LoadLibrary(StorpropLibrary);
            IntPtr functionPointer = Kernel32.GetProcAddress(hModule, "CdromDisableDigitalPlayback");

            var disableDigitalPlayback = (CdromDisableDigitalPlaybackProc)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(CdromDisableDigitalPlaybackProc));

            UInt32 result = disableDigitalPlayback(devInfo, ref deviceInfoData);
            Kernel32.FreeLibrary(hModule);
            return result;
        }

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate UInt32 CdromIsDigitalPlaybackEnabledProc(IntPtr devInfo, ref SP_DEVINFO_DATA devInfoData, ref bool enabled);

        /// <summary>
        /// enabled is passed by reference so the native function can write the current state back
        /// into the caller's variable.
        /// </summary>
        public static UInt32 CdromIsDigitalPlaybackEnabled(IntPtr devInfo, ref SP_DEVINFO_DATA devInfoData, ref bool enabled) {
            IntPtr hModule = Kernel32.LoadLibrary(StorpropLibrary);
            IntPtr functionPointer = Kernel32.GetProcAddress(hModule, "CdromIsDigitalPlaybackEnabled");

            var isDigitalPlaybackEnabled = (CdromIsDigitalPlaybackEnabledProc)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(CdromIsDigitalPlaybackEnabledProc));

            UInt32 result = isDigitalPlaybackEnabled(devInfo, ref devInfoData, ref enabled);
            Kernel32.FreeLibrary(hModule);
            return result;
        }
    }
}
