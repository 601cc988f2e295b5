/*
 * Read-only view of one enumerated device interface: the flags and interface class GUID come from
 * the SP_DEVICE_INTERFACE_DATA record, and the device path comes from the detail record.
 */
namespace DeviceManagement {
    using System;

    public class DeviceInterfaceData {
        private readonly SP_DEVICE_INTERFACE_DATA deviceInterfaceData;
        private readonly SP_DEVICE_INTERFACE_DETAIL_DATA deviceInterfaceDetailData;

        internal DeviceInterfaceData(SP_DEVICE_INTERFACE_DATA deviceInterfaceData, SP_DEVICE_INTERFACE_DETAIL_DATA detailData) {
            this.deviceInterfaceData = deviceInterfaceData;
            this.deviceInterfaceDetailData = detailData;
        }

        public string DevicePath {
            get {
                // A detail record equal to SP_DEVICE_INTERFACE_DETAIL_DATA.Empty counts as absent,
                // so DevicePath is then null rather than an empty value.
                return SP_DEVICE_INTERFACE_DETAIL_DATA.Empty.Equals(this.deviceInterfaceDetailData) ? null : this.deviceInterfaceDetailData.DevicePath;
            }
        }

        public DeviceInterfaceDataFlags Flags {
            get { return (DeviceInterfaceDataFlags)this.deviceInterfaceData.Flags; }
        }

        public Guid InterfaceClassGuid {
            get { return this.deviceInterfaceData.InterfaceClassGuid; }
        }
    }
}
