/*
 * Holds a device interface class GUID, either given directly or copied from a
 * DEV_BROADCAST_DEVICEINTERFACE record that is then kept. Name is null when no record was given,
 * which is detected by comparing with the Empty record. GetDeviceInfoSet passes this object to
 * DeviceInfoSet.GetPresent.
 */
namespace DeviceManagement {
    using System;

    public class DeviceInterface {
        private readonly Guid deviceInterfaceClassGuid;
        private DEV_BROADCAST_DEVICEINTERFACE deviceInterface = DEV_BROADCAST_DEVICEINTERFACE.Empty;

        public DeviceInterface(Guid deviceInterfaceClassGuid) {
            this.deviceInterfaceClassGuid = deviceInterfaceClassGuid;
        }

        internal DeviceInterface(DEV_BROADCAST_DEVICEINTERFACE deviceInterface) {
            this.deviceInterfaceClassGuid = deviceInterface.dbcc_classguid;
            this.deviceInterface = deviceInterface;
        }

        public Guid ClassGuid {
            get { return this.deviceInterfaceClassGuid; }
        }

        public string Name {
            get {
                return DEV_BROADCAST_DEVICEINTERFACE.Empty.Equals(this.deviceInterface) ? null : this.deviceInterface.dbcc_name;
            }
        }

        public DeviceInfoSet GetDeviceInfoSet() {
            return DeviceInfoSet.GetPresent(this);
        }
    }
}
