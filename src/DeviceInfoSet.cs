namespace DeviceManagement {
    using System;
    using System.Collections.Generic;
    using System.Runtime.ConstrainedExecution;
    using System.Runtime.InteropServices;
    using System.Text;
    using Microsoft.Win32.SafeHandles;

    /// <summary>
    /// Represents a set of devices.
    /// </summary>
    /// <seealso cref="DeviceInfo"/>
    public class DeviceInfoSet : IDisposable {
        private readonly DeviceInterface _deviceInterface;
        private bool _interfaceEnabled;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceInfoSet"/> class.
        /// </summary>
        /// <param name="handle">The handle of this device info set.</param>
        /// <param name="deviceInterface">The device interface or <c>null</c> to retrieve data for all classes installed on the system.</param>
        /// <exception cref="ArgumentException">Thrown if the parameter <paramref name="handle"/> is not valid.</exception>
        protected internal DeviceInfoSet(IntPtr handle, DeviceInterface deviceInterface = null) {
            // Only a zero handle is rejected here.
            if(handle == IntPtr.Zero) {
                throw new ArgumentException("The given device info handle is invalid.");
            }

            Handle = handle;
            _deviceInterface = deviceInterface;
            _interfaceEnabled = _deviceInterface != null;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="DeviceInfoSet"/> class containing only the devices installed and that
        /// fit the given <paramref name="deviceInterface"/>.
        /// </summary>
        /// <param name="deviceInterface">The device interface.</param>
        /// <returns>A new instance of the <see cref="DeviceInfoSet"/> class.</returns>
        public static DeviceInfoSet GetPresent(DeviceInterface deviceInterface) {
            if(deviceInterface == null) {
                throw new ArgumentNullException("deviceInterface");
            }

            Guid classGuid = deviceInterface.ClassGuid;
            // With the DeviceInterface flag, the GUID is taken as an interface class, and Present
            // keeps only devices currently attached that expose it.
            IntPtr handle = DeviceInstallation.SetupDiGetClassDevs(ref classGuid, IntPtr.Zero, IntPtr.Zero,
                DeviceGetClassDevsFlags.Present | DeviceGetClassDevsFlags.DeviceInterface);
            return new DeviceInfoSet(handle, deviceInterface);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="DeviceInfoSet"/> class containing only the devices installed for
        /// all device classes on the system.
        /// </summary>
        /// <returns>A new instance of the <see cref="DeviceInfoSet"/> class.</returns>
        public static DeviceInfoSet GetAllClassesPresent() {
            // With AllClasses, no class GUID is passed and the set spans every setup class.
            // Present drops devices that are not currently attached.
            IntPtr handle = DeviceInstallation.SetupDiGetClassDevs(IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, DeviceGetClassDevsFlags.AllClasses | DeviceGetClassDevsFlags.Present);
            return new DeviceInfoSet(handle);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="DeviceInfoSet"/> class containing all devices for all device
        /// classes on the system.
        /// </summary>
        /// <returns>A new instance of the <see cref="DeviceInfoSet"/> class.</returns>
        public static DeviceInfoSet GetAllClasses() {
            // Without Present, the set also holds devices that were installed before but are not
            // attached now.
            IntPtr handle = DeviceInstallation.SetupDiGetClassDevs(IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, DeviceGetClassDevsFlags.AllClasses);
            return new DeviceInfoSet(handle);
        }

        /// <summary>
        /// Gets the native handle of this device set.
        /// </summary>
        /// <value>The handle.</value>
        /// <remarks>
        /// <para>
        /// If you need to use the native handle for your own work, beware that you should remember to call
        /// <see cref="DeviceInstallation.SetupDiDestroyDeviceInfoList"/> when you are finished. Otherwise
        /// use the <see cref="DeviceInfoSet"/> class and let it handle the handle release via the <see cref="IDisposable"/> interface.
        /// </para>
        /// </remarks>
        public IntPtr Handle {
            get;
            private set;
        }

        /// <summary>
        /// Gets the name of the class by a given class GUID.
        /// </summary>
        /// <param name="classGuid">The class GUID.</param>
        /// <returns>The class name.</returns>
        public static string GetClassName(Guid classGuid) {
            // This first call has no buffer, so it is expected to fail and only report the
            // required length in characters. If it fails for another reason, bufferLength stays 0,
            // the second call fails too, and null is returned.
            uint bufferLength = 0;
            DeviceInstallation.SetupDiClassNameFromGuid(ref classGuid, IntPtr.Zero, 0, ref bufferLength);

            var name = new StringBuilder((int)bufferLength);
            if(DeviceInstallation.SetupDiClassNameFromGuid(ref classGuid, name, bufferLength, ref bufferLength)) {
                return name.ToString();
            }

            return null;
        }

        /// <summary>
        /// Gets the description of the class by a given class GUID. Usually more user friendly than the class name.
        /// </summary>
        /// <param name="classGuid">The class GUID.</param>
        /// <returns>The class description.</returns>
        public static string GetClassDescription(Guid classGuid) {
            uint bufferLength = 0;
            // Same two-call pattern as GetClassName: a size query first, then the real read. Null
            // is returned on failure.
            DeviceInstallation.SetupDiGetClassDescription(ref classGuid, IntPtr.Zero, 0, ref bufferLength);

            var description = new StringBuilder((int)bufferLength);
            if(DeviceInstallation.SetupDiGetClassDescription(ref classGuid, description, bufferLength, ref bufferLength)) {
                return description.ToString();
            }

            return null;
        }

        /// <summary>
        /// Gets the class icon for the given class GUID. The icon can be used wit the <see cref="ImageList.Images"/> collection.
        /// </summary>
        /// <param name="classGuid">The class GUID.</param>
        /// <returns>An integer identifying the icon of this class.</returns>
        public static IntPtr GetClassIcon(Guid classGuid) {
            IntPtr result;

            // result receives a large-icon handle, which the caller owns and must free with
            // DestroyIcon. The mini-icon index written to iconIndex is discarded.
            int iconIndex = 0;
            DeviceInstallation.SetupDiLoadClassIcon(ref classGuid, out result, ref iconIndex);

            return result;
        }

        /// <summary>
        /// Gets an enumeration of all available devices in this device set.
        /// </summary>
        /// <returns>An enumeration of all available devices in this device set.</returns>
        public IEnumerable<DeviceInfo> GetDevices() {
            uint index = 0;
            var devices = new List<DeviceInfo>();

            while(true) {
                var deviceInfoData = new SP_DEVINFO_DATA();
                // cbSize must be set on every fresh structure before the call, or
                // SetupDiEnumDeviceInfo rejects it.
                deviceInfoData.cbSize = (uint)Marshal.SizeOf(typeof(SP_DEVINFO_DATA));

                // Indexes run from 0 upward, and the first failing index ends the loop.
                bool success = DeviceInstallation.SetupDiEnumDeviceInfo(Handle, index++, ref deviceInfoData);
                if(!success) {
                    break;
                }

                // Each DeviceInfo keeps this set's Handle, so it is only meaningful while the set
                // has not been released.
                devices.Add(new DeviceInfo(Handle, deviceInfoData));
            }

            // The last error must be read before any other Win32 call. A normal end reports
            // NoMoreItems and passes; any other error throws and the devices collected so far are
            // lost.
            ThrowDeviceInstallationExceptionFromLastError();

            return devices.AsReadOnly();
        }

        /// <summary>
        /// Checks whether the underlying device set was constructed with a device interface, which
        /// is necessary to retrieve interface-specific details.
        /// </summary>
        /// <returns><c>true</c> if the underlying device set was constructed with a device interface, otherwise <c>false</c>.</returns>
        public bool HasInterface() {
            return _deviceInterface != null;
        }

        /// <summary>
        /// Gets an enumeration of device interface data of the given device info.
        /// </summary>
        /// <param name="deviceInfo">The device for which available interfaces are given.</param>
        /// <returns>An enumeration of device interface data of the given device info.</returns>
        /// <exception cref="ArgumentNullException">Thrown if the parameter <paramref name="deviceInfo"/> is a null reference.</exception>
        public IEnumerable<DeviceInterfaceData> GetDeviceInterfaceData(DeviceInfo deviceInfo) {
            if(deviceInfo == null) {
                throw new ArgumentNullException("deviceInfo");
            }

            // A set built without an interface GUID has nothing to enumerate, so an empty list is
            // returned instead of throwing.
            if(!HasInterface()) {
                return new List<DeviceInterfaceData>().AsReadOnly();
            }

            // SP_DEVINFO_DATA only has meaning together with the set it came from, so deviceInfo
            // must come from this set.
            SP_DEVINFO_DATA deviceInfoData = deviceInfo._deviceInfoData;
            Guid classGuid = _deviceInterface.ClassGuid;
            return GetDeviceInterfaceDataInternal(deviceInfoData, classGuid);
        }

        private IEnumerable<DeviceInterfaceData> GetDeviceInterfaceDataInternal(SP_DEVINFO_DATA deviceInfoData,
                                                                                Guid classGuid) {
            uint index = 0;
            var interfaceData = new List<DeviceInterfaceData>();

            while(true) {
                var deviceInterfaceData = new SP_DEVICE_INTERFACE_DATA();
                deviceInterfaceData.cbSize = (UInt32)Marshal.SizeOf(typeof(SP_DEVICE_INTERFACE_DATA));

                bool success = DeviceInstallation.SetupDiEnumDeviceInterfaces(Handle, ref deviceInfoData, ref classGuid,
                                                                              index++, ref deviceInterfaceData);
                if(!success) {
                    break;
                }

                // A failed detail lookup throws, which aborts the whole enumeration rather than
                // skipping that one interface.
                SP_DEVICE_INTERFACE_DETAIL_DATA deviceInterfaceDetailData = GetDeviceInterfaceDetailData(deviceInfoData, deviceInterfaceData);
                interfaceData.Add(new DeviceInterfaceData(deviceInterfaceData, deviceInterfaceDetailData));
            }

            ThrowDeviceInstallationExceptionFromLastError();
            return interfaceData.AsReadOnly();
        }

        private SP_DEVICE_INTERFACE_DETAIL_DATA GetDeviceInterfaceDetailData(SP_DEVINFO_DATA deviceInfoData, SP_DEVICE_INTERFACE_DATA deviceInterfaceData) {
            // first query to retrieve required buffer length to obtain interface details
            uint requiredLength = 0;
            // Its result is not checked because this call exists only to fill requiredLength.
            DeviceInstallation.SetupDiGetDeviceInterfaceDetail(
                Handle, ref deviceInterfaceData,
                IntPtr.Zero, 0,
                ref requiredLength,
                ref deviceInfoData);

            var detailData = new SP_DEVICE_INTERFACE_DETAIL_DATA();
            // cbSize must match the fixed part of the native structure, not the managed one. On
            // 32-bit the native layout is packed, a 4-byte DWORD plus one 2-byte WCHAR giving 6.
            // On 64-bit, alignment pads it to 8.
            if(IntPtr.Size == 8) {
                // x64 system we need 8 bytes here respectively
                detailData.cbSize = 8;
            } else {
                // 32bit we need 6 bytes for some reason (not 8)
                detailData.cbSize = 6;
            }

            // second query to retrieve interface details with required buffer length
            if(DeviceInstallation.SetupDiGetDeviceInterfaceDetail(
                Handle, ref deviceInterfaceData,
                ref detailData, requiredLength,
                ref requiredLength,
                ref deviceInfoData)) {
                return detailData;
            }

            ThrowDeviceInstallationExceptionFromLastError();
            // Reached only when the last error was Success or NoMoreItems, since any other error
            // has already thrown.
            return SP_DEVICE_INTERFACE_DETAIL_DATA.Empty;
        }

        private static void ThrowDeviceInstallationExceptionFromLastError() {
            uint errorCode = (uint) Marshal.GetLastWin32Error();
            // NoMoreItems is the normal end of a SetupDi enumeration, so it is passed through
            // silently like Success.
            if(errorCode != (int)Win32Error.Success) {
                string errorMessage = Kernel32.GetLastErrorMessage();

                if(errorCode != (int)Win32Error.NoMoreItems) {
                    throw new DeviceInstallationException(errorMessage);
                }
            }
        }

        /// <summary>
        /// Indicates whether this instance was disposed or not.
        /// </summary>
        /// <value><c>true</c> if this instance was disposed; otherwise, <c>false</c>.</value>
        public bool Disposed {
            get;
            private set;
        }

        /// <summary>
        /// Destructor of the class that releases all unmanaged resources.
        /// </summary>
        ~DeviceInfoSet() {
            // The finalizer passes false, but Release still runs, so the native list is freed even
            // without Dispose.
            Dispose(false);
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes this instance releasing all unmanaged resources.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            // Stops the finalizer from running Release a second time after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases all unmanaged resources that are used by this class and --when <paramref name="disposing"/> is <c>true</c>--
        /// all managed resources too.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release unmanaged resources only.
        /// </param>
        protected virtual void Dispose(bool disposing) {
            if(disposing && !Disposed) {
                // clean up disposable (managed) objects here (when disposing is true only)
                Disposed = true;
            }

            // clean up unmanaged stuff here
            Release();
        }

        #endregion

        /// <summary>
        /// Releases this instance.
        /// </summary>
        private void Release() {
            // Errors from the destroy call are swallowed so that neither Dispose nor the finalizer
            // thread ever throws. The handle is cleared, so a later call destroys nothing.
            try {
                if(Handle != IntPtr.Zero) {
                    DeviceInstallation.SetupDiDestroyDeviceInfoList(Handle);
                    Handle = IntPtr.Zero;
                }
            } catch {
            }
        }
    }
}
