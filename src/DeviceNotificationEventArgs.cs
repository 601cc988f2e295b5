/*
 * Carries one device-change message to event handlers. The constructor that takes a Message reads
 * the broadcast header, then copies the one payload structure that the header's kind calls for.
 * The IsX methods report that kind, and the GetX methods wrap the stored structure. A cancelable
 * subclass lets query subscribers veto a request.
 */
namespace DeviceManagement {
    using System;
    using System.Windows.Forms;

    public class DeviceNotificationEventArgs : EventArgs {
        /// <summary>
        /// Decides which payload field was filled; IsHandle, IsInterface, IsPort and IsVolume all
        /// read it.
        /// </summary>
        private DEV_BROADCAST_HDR broadcastHeader;
        private DEV_BROADCAST_DEVICEINTERFACE deviceInterface;
        private DEV_BROADCAST_HANDLE handle;
        private DEV_BROADCAST_PORT port;
        private DEV_BROADCAST_VOLUME volume;

        protected internal DeviceNotificationEventArgs(Message m) {
            Initialize(m);
        }

        /// <summary>
        /// Copies every stored field, including NotificationHandle, from e; a null e throws
        /// NullReferenceException.
        /// </summary>
        public DeviceNotificationEventArgs(DeviceNotificationEventArgs e) {
            broadcastHeader = e.broadcastHeader;
            volume = e.volume;
            handle = e.handle;
            deviceInterface = e.deviceInterface;
            port = e.port;
            NotificationHandle = e.NotificationHandle;
        }

        /// <summary>
        /// The header stays at its default, so no payload field is filled and NotificationHandle is
        /// the only data.
        /// </summary>
        public DeviceNotificationEventArgs(int notificationHandle = 0) {
            NotificationHandle = notificationHandle;
        }

        public int NotificationHandle {
            get;
            private set;
        }

        /// <summary>
        /// Meaningful only when IsHandle is true; otherwise it wraps a default structure.
        /// </summary>
        public DeviceHandle GetHandle() {
            return new DeviceHandle(handle);
        }

        public DeviceInterface GetInterface() {
            return new DeviceInterface(deviceInterface);
        }

        public Port GetPort() {
            return new Port(port);
        }

        public Volume GetVolume() {
            return new Volume(volume);
        }

        public bool IsHandle() {
            return broadcastHeader.IsHandle();
        }

        public bool IsInterface() {
            return broadcastHeader.IsInterface();
        }

        public bool IsPort() {
            return broadcastHeader.IsPort();
        }

        public bool IsVolume() {
            return broadcastHeader.IsVolume();
        }

        /// <summary>
        /// Tests kinds in the order volume, handle, interface, port and fills only the first match;
        /// an unrecognised kind leaves every payload field at its default.
        /// </summary>
        private void Initialize(Message m) {
            broadcastHeader = m.GetBroadcastHeader();
            if (IsVolume()) {
                volume = m.GetLParam<DEV_BROADCAST_VOLUME>();
            } else
                if (IsHandle()) {
                    handle = m.GetLParam<DEV_BROADCAST_HANDLE>();
                } else
                    if (IsInterface()) {
                        deviceInterface = m.GetLParam<DEV_BROADCAST_DEVICEINTERFACE>();
                    } else
                        if (IsPort()) {
                            port = m.GetLParam<DEV_BROADCAST_PORT>();
                        }
        }
    }

    public class DeviceNotificationCancelEventArgs : DeviceNotificationEventArgs {
        internal DeviceNotificationCancelEventArgs(Message m)
            : base(m) {
        }

        public bool Cancel {
            get;
            set;
        }
    }
}
