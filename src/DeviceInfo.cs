/*
 * One device of a device information set: the set's handle and the SP_DEVINFO_DATA record that
 * SetupDiEnumDeviceInfo filled for it. The record only has meaning together with that set.
 */
namespace DeviceManagement {
    using System;

    public class DeviceInfo {
        private readonly IntPtr _deviceInfoSet;
        internal readonly SP_DEVINFO_DATA _deviceInfoData;

        internal DeviceInfo(IntPtr deviceInfoSet, SP_DEVINFO_DATA deviceInfoData) {
            _deviceInfoSet = deviceInfoSet;
            _deviceInfoData = deviceInfoData;
        }
    }
}
