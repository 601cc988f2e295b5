/*
 * Calls the three digital-playback functions exported by Storprop.dll without a static import.
 * Each wrapper loads the library by name, looks up the export by its string name, turns that
 * pointer into a delegate of matching signature and invokes it. The function's result code is
 * returned unchanged, and CdRom treats 0 (ERROR_SUCCESS) as success. The lookup is repeated on
 * every call; nothing is kept between calls.
 */
using System;
using System.Runtime.InteropServices;

namespace DeviceManagement
{
    internal static class DeviceManagement
    {
        #region Constants

        private const string StorpropLibrary = "Storprop.dll";

        #endregion

        #region Storprop.dll

        /// <summary>
        /// The delegate's parameter list must match the native export exactly, because
        /// GetDelegateForFunctionPointer marshals arguments by this declaration.
        /// </summary>
        private delegate long CdromEnableDigitalPlaybackProc(
            IntPtr devInfo, ref SP_DEVINFO_DATA deviceInfoData, bool forceUnknown);

        public static long CdromEnableDigitalPlayback(IntPtr devInfo,
            ref SP_DEVINFO_DATA deviceInfoData, bool forceUnknown)
        {
            var moduleHandle = Kernel32.LoadLibrary(StorpropLibrary);

            var pFunctionPointer = Kernel32.GetProcAddress(moduleHandle, "CdromEnableDigitalPlayback");

            var functionDelegate =
                (CdromEnableDigitalPlaybackProc)
                Marshal.GetDelegateForFunctionPointer(pFunctionPointer,
                    typeof (CdromEnableDigitalPlaybackProc));

            return functionDelegate(devInfo, ref deviceInfoData, forceUnknown);
        }

        private delegate long CdromDisableDigitalPlaybackProc(
            IntPtr devInfo, ref SP_DEVINFO_DATA deviceInfoData);

        public static long CdromDisableDigitalPlayback(IntPtr devInfo,
            ref SP_DEVINFO_DATA deviceInfoData)
        {
            var moduleHandle = Kernel32.LoadLibrary(StorpropLibrary);

            var pFunctionPointer = Kernel32.GetProcAddress(moduleHandle, "CdromDisableDigitalPlayback");

            var functionDelegate =
                (CdromDisableDigitalPlaybackProc)
                Marshal.GetDelegateForFunctionPointer(pFunctionPointer,
                    typeof(CdromDisableDigitalPlaybackProc));

            return functionDelegate(devInfo, ref deviceInfoData);
        }


        /// <summary>
        /// The native function writes the playback state through the ref bool. By default a bool
        /// marshals as a 4-byte Win32 BOOL.
        /// </summary>
        private delegate long CdromIsDigitalPlaybackEnabledProc(IntPtr devInfo,
            ref SP_DEVINFO_DATA devInfoData, ref bool enabled);

        public static long CdromIsDigitalPlaybackEnabled(IntPtr devInfo,
            ref SP_DEVINFO_DATA devInfoData, ref bool enabled)
        {
            var moduleHandle = Kernel32.LoadLibrary(StorpropLibrary);

            var pFunctionPointer = Kernel32.GetProcAddress(moduleHandle, "CdromIsDigitalPlaybackEnabled");

            var functionDelegate =
                (CdromIsDigitalPlaybackEnabledProc)
                Marshal.GetDelegateForFunctionPointer(pFunctionPointer,
                    typeof(CdromIsDigitalPlaybackEnabledProc));

            return functionDelegate(devInfo, ref devInfoData, ref enabled);
        }

        #endregion
    }
}
