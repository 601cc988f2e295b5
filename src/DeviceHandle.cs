/*
 * Wraps a DEV_BROADCAST_HANDLE given at construction and exposes its dbch_handle and
 * dbch_hdevnotify fields as read-only IntPtr properties.
 */
using System;

namespace DeviceManagement
{
    public class DeviceHandle
    {
        private readonly DEV_BROADCAST_HANDLE _handle;

        /// <summary>
        /// Internal, so only code in this assembly can create instances.
        /// </summary>
        internal DeviceHandle(DEV_BROADCAST_HANDLE handle)
        {
            _handle = handle;
        }

        public IntPtr Handle
        {
            get { return _handle.dbch_handle; }
        }

        public IntPtr NotificationHandle
        {
            get { return _handle.dbch_hdevnotify; }
        }
    }
}
