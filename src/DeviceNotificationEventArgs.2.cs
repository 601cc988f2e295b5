/*
 * Builds event data from a window Message that carries a device broadcast. The broadcast header is
 * read first. Its device type selects which one of four broadcast structures is read from the
 * message's LParam, and the matching getter wraps that structure in a Volume, DeviceHandle,
 * DeviceInterface or Port. The cancel subclass adds a flag that handlers can set.
 */
using System;
using System.Windows.Forms;

namespace DeviceManagement
{
    /// <summary>
    /// Provides data for the <see cref="M:DeviceManagement.DeviceNotification.DeviceArrived"/>
    /// and the <see cref="M:DeviceManagement.DeviceNotification.DeviceRemoved"/> events.
    /// </summary>
    public class DeviceNotificationEventArgs : EventArgs
    {
        private DEV_BROADCAST_HDR   _broadcastHeader;
        private DEV_BROADCAST_VOLUME _volume;
        private DEV_BROADCAST_HANDLE _handle;
        private DEV_BROADCAST_DEVICEINTERFACE _deviceInterface;
        private DEV_BROADCAST_PORT _port;

        protected internal DeviceNotificationEventArgs(Message m)
        {
            Initialize(m);
        }

        /// <summary>
        /// Copies every field, including the notification handle, so the copy answers the Is and
        /// Get methods the same way as the source.
        /// </summary>
        public DeviceNotificationEventArgs(DeviceNotificationEventArgs e)
        {
            _broadcastHeader    = e._broadcastHeader;
            _volume             = e._volume;
            _handle             = e._handle;
            _deviceInterface    = e._deviceInterface;
            _port               = e._port;
            NotificationHandle  = e.NotificationHandle;
        }

        public DeviceNotificationEventArgs(int notificationHandle = 0)
        {
            NotificationHandle  = notificationHandle;
        }

        /// <summary>
        /// The header must be read before LParam, because only its device type tells which
        /// structure layout LParam points to. Only the matching field is filled. If no type
        /// matches, all four keep their default values.
        /// </summary>
        private void Initialize(Message m)
        {
            // Get the device type.
            _broadcastHeader = m.GetBroadcastHeader();

            if (IsVolume())
            {
                _volume = m.GetLParam<DEV_BROADCAST_VOLUME>();
            }
            else if (IsHandle())
            {
                _handle = m.GetLParam<DEV_BROADCAST_HANDLE>();
            }
            else if (IsInterface())
            {
                _deviceInterface = m.GetLParam<DEV_BROADCAST_DEVICEINTERFACE>();
            }
            else if (IsPort())
            {
                _port = m.GetLParam<DEV_BROADCAST_PORT>();
            }
        }

        public bool IsVolume()
        {
            return _broadcastHeader.IsVolume();
        }

        public bool IsHandle()
        {
            return _broadcastHeader.IsHandle();
        }

        public bool IsInterface()
        {
            return _broadcastHeader.IsInterface();
        }

        public bool IsPort()
        {
            return _broadcastHeader.IsPort();
        }

        /// <summary>
        /// No check is made against IsVolume. On a notification of another type, this wraps the
        /// default structure.
        /// </summary>
        public Volume GetVolume()
        {
            return new Volume(_volume);
        }

        public DeviceHandle GetHandle()
        {
            return new DeviceHandle(_handle);
        }

        public DeviceInterface GetInterface()
        {
            return new DeviceInterface(_deviceInterface);
        }

        public Port GetPort()
        {
            return new Port(_port);
        }

        /// <summary>
        /// Gets the notification handle.
        /// </summary>
        public int NotificationHandle { get; private set; }
    }

    /// <summary>
    /// Cancel starts as false until a handler sets it.
    /// </summary>
    public class DeviceNotificationCancelEventArgs : DeviceNotificationEventArgs
    {
        internal DeviceNotificationCancelEventArgs(Message m) : base(m) {}

        public bool Cancel { get; set; }
    }
}
