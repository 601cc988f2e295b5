/*
 * Registers a hidden window for device-change notifications and routes each received message to an
 * IDeviceNotificationHandler. Register creates the window with a callback, and the window hands
 * device-change messages that carry data back to InvokeNotificationHandler. That method picks a
 * handler method from a table keyed by the event code in WParam. UnregisterNotification and
 * Dispose release the registration and the window.
 */
namespace DeviceManagement {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public class DeviceNotification : IComponent {
        private static readonly object DisposedEvent = new object();
        private readonly EventHandlerList eventHandlers = new EventHandlerList();
        /// <summary>
        /// Maps each event code to a lambda that calls the matching handler method; codes without
        /// an entry are ignored.
        /// </summary>
        private readonly IDictionary<uint, DeviceCallback> messageHandlers = new Dictionary<uint, DeviceCallback>();
        private IntPtr notificationHandle;
        private DeviceNotificationWindow notificationWindow;

        /// <summary>
        /// The handler must be assigned before InitializeMessageHandlers runs, because that method
        /// throws when NotificationHandler is null.
        /// </summary>
        public DeviceNotification() {
            NotificationHandler = new DeviceNotificationHandler();
            InitializeMessageHandlers();
        }

        /// <summary>
        /// The lambdas read this property when a message arrives, so assigning another handler
        /// redirects later messages without rebuilding the table; a null value makes the next
        /// dispatch throw NullReferenceException.
        /// </summary>
        public IDeviceNotificationHandler NotificationHandler {
            get;
            set;
        }

        /// <summary>
        /// Each call first releases the window and registration of an earlier call, then builds a
        /// new hidden window and registers it.
        /// </summary>
        public void Register(DeviceType deviceType) {
            Release();
            notificationWindow = new DeviceNotificationWindow(DeviceChange_Callback);

            var deviceInterface = new DEV_BROADCAST_DEVICEINTERFACE();
            // The size field must hold the marshalled size of the structure, or the system rejects
            // the registration.
            deviceInterface.dbcc_size = (uint) Marshal.SizeOf(deviceInterface);
            deviceInterface.dbcc_devicetype = (uint) deviceType;
            deviceInterface.dbcc_classguid = DeviceBroadcast.GUID_DEVCLASS_VOLUME;
            deviceInterface.dbcc_reserved = 0;

            // With DEVICE_NOTIFY_ALL_INTERFACE_CLASSES the class GUID set above is ignored, and
            // interface events of every class are delivered.
            var flags = (uint) (DBT_Flags.DEVICE_NOTIFY_WINDOW_HANDLE | DBT_Flags.DEVICE_NOTIFY_ALL_INTERFACE_CLASSES);

            notificationHandle = DeviceBroadcast.RegisterDeviceNotification(notificationWindow.Handle,
                ref deviceInterface, flags);
        }

        /// <summary>
        /// Does nothing when Register has not been called or the registration is already released,
        /// because the handle is then IntPtr.Zero.
        /// </summary>
        public void UnregisterNotification() {
            if (notificationHandle != IntPtr.Zero) {
                DeviceBroadcast.UnregisterDeviceNotification(notificationHandle);
                notificationHandle = IntPtr.Zero;
            }
        }

        private void DeviceChange_Callback(ref Message m) {
            InvokeNotificationHandler(ref m);
        }

        private void InitializeMessageHandlers() {
            if (NotificationHandler == null) {
                throw new InvalidOperationException("The NotificationHandler-property is not set.");
            }

            messageHandlers[(uint) DBT_Event.DBT_CONFIGCHANGECANCELED] =
                (ref Message m) => NotificationHandler.ConfigurationChangeCanceled(m);

            messageHandlers[(uint) DBT_Event.DBT_CONFIGCHANGED] =
                (ref Message m) => NotificationHandler.DeviceConfigurationChanged(m);

            messageHandlers[(uint) DBT_Event.DBT_DEVICEARRIVAL] =
                (ref Message m) => NotificationHandler.DeviceArrival(m);
            messageHandlers[(uint) DBT_Event.DBT_DEVICEQUERYREMOVE] =
                (ref Message m) => NotificationHandler.DeviceQueryRemove(ref m);
            messageHandlers[(uint) DBT_Event.DBT_DEVICEQUERYREMOVEFAILED] =
                (ref Message m) => NotificationHandler.DeviceQueryRemoveFailed(m);
            messageHandlers[(uint) DBT_Event.DBT_DEVICEREMOVECOMPLETE] =
                (ref Message m) => NotificationHandler.DeviceRemoveComplete(m);
            messageHandlers[(uint) DBT_Event.DBT_DEVICEREMOVEPENDING] =
                (ref Message m) => NotificationHandler.DeviceRemovePending(m);
            messageHandlers[(uint) DBT_Event.DBT_DEVICETYPESPECIFIC] =
                (ref Message m) => NotificationHandler.DeviceSpecificEvent(m);
            messageHandlers[(uint) DBT_Event.DBT_DEVNODES_CHANGED] =
                (ref Message m) => NotificationHandler.DeviceNodesChanged(m);
            messageHandlers[(uint) DBT_Event.DBT_QUERYCHANGECONFIG] =
                (ref Message m) => NotificationHandler.QueryChangeConfiguration(m);
        }

        private void InvokeNotificationHandler(ref Message m) {
            // The event code, for example DBT_DEVICEARRIVAL, travels in WParam and is converted to
            // uint to match the table's keys.
            var wParam = (uint) m.WParam.ToInt32();
            if (messageHandlers.ContainsKey(wParam)) {
                messageHandlers[wParam](ref m);
            }
        }

        public void Dispose() {
            Dispose(true);
        }

        protected bool Disposed {
            get;
            private set;
        }

        /// <summary>
        /// Release runs on every call, whether disposing or finalizing; Disposed only records the
        /// first explicit disposal, which also raises the Disposed event.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (disposing && !Disposed) {
                Disposed = true;
                var disposed = (EventHandler) eventHandlers[DisposedEvent];
                if (disposed != null) {
                    disposed(this, EventArgs.Empty);
                }
            }

            Release();
        }

        /// <summary>
        /// Unregisters first, then releases the window handle and drops the reference, so a later
        /// Release skips the window.
        /// </summary>
        private void Release() {
            UnregisterNotification();

            if (notificationWindow != null) {
                notificationWindow.ReleaseHandle();
                notificationWindow = null;
            }
        }

        ~DeviceNotification() {
            Dispose(false);
            GC.SuppressFinalize(this);
        }

        #region IComponent Members

        event EventHandler IComponent.Disposed {
            add { eventHandlers.AddHandler(DisposedEvent, value); }
            remove { eventHandlers.RemoveHandler(DisposedEvent, value); }
        }

        ISite IComponent.Site {
            get;
            set;
        }

        #endregion
    }
}
