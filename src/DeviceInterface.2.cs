using System;

namespace DeviceManagement
{
    /// <remarks>
    /// The device management uses device interfaces to advertises the external
    /// interfaces of a device, such as a mouse or a camera. In contrast, driver
    /// interfaces are defined in the Windows Driver Kit (WDK) and indicate how
    /// to kernel-streaming or external interface as well as the device interfaces
    /// advertised by device drivers. When a device is attached to the system, a
    /// device interface with a Device interface class is created. The creation
    /// of this instance causes the appropriate driver(s) to be loaded.
    /// </remarks>
    public class DeviceInterface
    {
        private readonly Guid _deviceInterfaceClassGuid;
        /// <summary>
        /// Empty marks an instance built from a class GUID alone. Name relies on this to tell the
        /// two constructors apart.
        /// </summary>
        private DEV_BROADCAST_DEVICEINTERFACE _deviceInterface 
            = DEV_BROADCAST_DEVICEINTERFACE.Empty;

        /// <summary>
        /// Carries only a class GUID, with no broadcast data, so Name returns null.
        /// </summary>
        public DeviceInterface(Guid deviceInterfaceClassGuid)
        {
            _deviceInterfaceClassGuid = deviceInterfaceClassGuid;
        }

        internal DeviceInterface(DEV_BROADCAST_DEVICEINTERFACE deviceInterface)
        {
            _deviceInterfaceClassGuid = deviceInterface.dbcc_classguid;
            _deviceInterface = deviceInterface;
        }

        public Guid ClassGuid { get { return _deviceInterfaceClassGuid; } }

        /// <summary>
        /// Gets the device interface name, or null when the instance was created
        /// from a device interface class GUID.
        /// </summary>
        public string Name
        {
            get
            {
                // Compares whole structures with Equals. A received structure equal to Empty would
                // also give null.
                if (!DEV_BROADCAST_DEVICEINTERFACE.Empty.Equals(_deviceInterface))
                {
                    return _deviceInterface.dbcc_name;
                }

                return null;
            }
        }

        /// <summary>
        /// Passes this instance, and therefore its class GUID, to DeviceInfoSet.GetPresent.
        /// </summary>
        public DeviceInfoSet GetDeviceInfoSet()
        {
            return DeviceInfoSet.GetPresent(this);
        }
    }
}
