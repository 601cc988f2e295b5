using System;

namespace DeviceManagement
{
    /// <summary>
    /// Provides access to the digital playback functionality of a CD-ROM device or CD burner.
    /// <para>
    /// This class cannot be inherited.
    /// </para>
    /// </summary>
    /// <remarks>
    /// 
    /// Disable CD-ROM Autoplay
    /// http://msdn.microsoft.com/en-us/library/aa363215(v=VS.85)
    /// </remarks>
    public sealed class CdRom
    {
        /// <summary>
        /// Private constructor, so the class is used only through its static members.
        /// </summary>
        private CdRom() { }

        /// <summary>
        /// Enables or disables digital playback for the specified device.
        /// </summary>
        /// <param name="deviceInfoSet">A pointer to a device information set that contains the device.</param>
        /// <param name="deviceInfo">A pointer to an SP_DEVINFO_DATA structure that defines the device instance.</param>
        /// <param name="enable">To enable digital playback, set to <c>true</c>. To disable digital playback, set to <c>false</c>.</param>
        /// <param name="forceUnknown">
        /// Normally, if either the IOCTL_SCSI_MINIPORT_CONFIGURE_CDDA or
        /// IOCTL_SCSI_MINIPORT_DISABLE_CDDA SCSI miniport I/O control is not supported, the user receives
        /// a popup message that says digital playback is not supported. If forceUnknown is set to <c>true</c>,
        /// this popup message is suppressed and IsDigitalPlaybackEnabled will indicate that the CD-ROM autoplay
        /// state is unknown.
        /// </param>
        public static void EnableDigitalPlayback(DeviceInfoSet deviceInfoSet, DeviceInfo deviceInfo, 
            bool enable, bool forceUnknown = false)
        {
            if (deviceInfoSet == null)
            {
                throw new ArgumentNullException("deviceInfoSet");
            }

            if (deviceInfo == null)
            {
                throw new ArgumentNullException("deviceInfo");
            }

            // The device data is passed by ref to the Storprop functions.
            SP_DEVINFO_DATA internalDeviceInfo = deviceInfo._deviceInfoData;
            // The current state is read first, so a native call is made only when the state has to
            // change. If reading fails it throws, and no change is attempted.
            bool isDigitalPlaybackEnabled = IsDigitalPlaybackEnabled(deviceInfoSet, deviceInfo);
            long returnValue = Kernel32.ERROR_SUCCESS;

            if (enable && !isDigitalPlaybackEnabled)
            {
                // forceUnknown is passed only when enabling. The disable function takes no such
                // flag.
                returnValue = DeviceManagement.CdromEnableDigitalPlayback(
                    deviceInfoSet.Handle, ref internalDeviceInfo, forceUnknown);
            }
            else if (!enable && isDigitalPlaybackEnabled)
            {
                returnValue = DeviceManagement.CdromDisableDigitalPlayback(
                    deviceInfoSet.Handle, ref internalDeviceInfo);
            }

            // A failed change throws with the message of the error code the function returned.
            if (returnValue != Kernel32.ERROR_SUCCESS)
            {
                Kernel32.SetLastError((uint) returnValue);
                Kernel32.ThrowDeviceManagementExceptionFromLastError();
            }
        }

        /// <summary>
        /// Determines if digital playback is enabled for the specified device.
        /// </summary>
        /// <param name="deviceInfoSet">A pointer to a device information set that contains the device. The device may
        /// or may not support digital playback. The caller is responsible for freeing the device information set
        /// in a timely manner.</param>
        /// <param name="deviceInfo">A pointer to the SP_DEVINFO_DATA structure that describes the device.</param>
        /// <returns>
        /// If the operation is successful, the method returns true</returns>
        public static bool IsDigitalPlaybackEnabled(DeviceInfoSet deviceInfoSet, DeviceInfo deviceInfo)
        {
            if (deviceInfoSet == null)
            {
                throw new ArgumentNullException("deviceInfoSet");
            }
            if (deviceInfo == null)
            {
                throw new ArgumentNullException("deviceInfo");
            }

            SP_DEVINFO_DATA internalDeviceInfo = deviceInfo._deviceInfoData;
            // Is also set to fallse if there was an error:
            // http://msdn.microsoft.com/en-us/library/aa363217(v=VS.85).aspx
            bool isEnabled = false;
            // Any result other than ERROR_SUCCESS leads to an exception built from that result,
            // which is made the thread's last Win32 error.
            long returnValue = DeviceManagement.CdromIsDigitalPlaybackEnabled(
                deviceInfoSet.Handle, ref internalDeviceInfo, ref isEnabled);

            if (returnValue == Kernel32.ERROR_SUCCESS)
            {
                return isEnabled;
            }

            Kernel32.SetLastError((uint) returnValue);
            Kernel32.ThrowDeviceManagementExceptionFromLastError();
            // Not reached, because the code set above is never zero and so always throws.
            return false;
        }
    }
}
