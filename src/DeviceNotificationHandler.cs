/*
 * Turns device-change messages into .NET events. Each explicit IDeviceNotificationHandler method
 * wraps the Message in event arguments and calls a protected On method. That method looks up the
 * subscribers stored under the event's key in an EventHandlerList and invokes them. Removal
 * completion also unregisters a handle notification, and a remove query lets subscribers set
 * Cancel to choose the reply value. Disposal disposes the handler list.
 */
namespace DeviceManagement {
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class DeviceNotificationHandler : IDeviceNotificationHandler, IDisposable {
        /// <summary>
        /// Reply value written when a subscriber cancels a remove query.
        /// </summary>
        private const int BroadcastQueryDeny = 0x424D5144;
        /// <summary>
        /// Each static object is a key into Events, compared by reference.
        /// </summary>
        private static readonly object DeviceMessageEvent = new object();
        private static readonly object DeviceSpecificEvent = new object();
        private static readonly object DeviceNodesChangedEvent = new object();
        private static readonly object QueryChangeConfigurationEvent = new object();
        private static readonly object ConfigurationChangeCanceledEvent = new object();
        private static readonly object DeviceRemovePendingEvent = new object();
        private static readonly object DeviceRemoveCompleteEvent = new object();
        private static readonly object DeviceQueryRemoveFailedEvent = new object();
        private static readonly object DeviceQueryRemoveEvent = new object();
        private static readonly object DeviceArrivalEvent = new object();
        private static readonly object DeviceConfigurationChangedEvent = new object();
        /// <summary>
        /// Stores delegates only for events that have subscribers, so an event with no subscribers
        /// costs no field.
        /// </summary>
        protected readonly EventHandlerList Events = new EventHandlerList();

        public DeviceNotificationHandler() {
        }

        /// <summary>
        /// Events[ev] is null when nothing has subscribed, and then no handler runs; a subscriber
        /// that throws stops the later subscribers, and the exception propagates to the caller.
        /// </summary>
        protected void InvokeEvent(object ev, DeviceNotificationEventArgs e) {
            var eventHandler =
                (EventHandler<DeviceNotificationEventArgs>) (Events[ev]);
            if (eventHandler != null) {
                eventHandler(this, e);
            }
        }

        #region IDeviceNotificationHandler Members

        protected virtual void OnDeviceMessage(DeviceNotificationEventArgs e) {
            InvokeEvent(DeviceMessageEvent, e);
        }

        /// <summary>
        /// Sent for a device-specific event; the arguments carry whichever payload the header
        /// names.
        /// </summary>
        void IDeviceNotificationHandler.DeviceSpecificEvent(Message m) {
            OnDeviceSpecificEvent(new DeviceNotificationEventArgs(m));
        }

        /// <summary>
        /// Private, unlike its siblings, so derived classes cannot override this one.
        /// </summary>
        private void OnDeviceSpecificEvent(DeviceNotificationEventArgs e) {
            InvokeEvent(DeviceSpecificEvent, e);
        }

        /// <summary>
        /// Handlers are combined under the key, so adding the same handler twice calls it twice.
        /// </summary>
        public event EventHandler<DeviceNotificationEventArgs> DeviceSpecific {
            add { Events.AddHandler(DeviceSpecificEvent, value); }
            remove { Events.RemoveHandler(DeviceSpecificEvent, value); }
        }

        void IDeviceNotificationHandler.DeviceNodesChanged(Message m) {
            OnDeviceNodesChanged(new DeviceNotificationEventArgs(m));
        }

        protected virtual void OnDeviceNodesChanged(DeviceNotificationEventArgs e) {
            InvokeEvent(DeviceNodesChangedEvent, e);
        }

        public event EventHandler<DeviceNotificationEventArgs> DeviceNodesChanged {
            add { Events.AddHandler(DeviceNodesChangedEvent, value); }
            remove { Events.RemoveHandler(DeviceNodesChangedEvent, value); }
        }

        void IDeviceNotificationHandler.QueryChangeConfiguration(Message m) {
            OnQueryChangeConfiguration(new DeviceNotificationEventArgs(m));
        }

        /// <summary>
        /// Raised for a configuration change query; unlike the remove query, no reply value is set
        /// here.
        /// </summary>
        protected virtual void OnQueryChangeConfiguration(DeviceNotificationEventArgs e) {
            InvokeEvent(QueryChangeConfigurationEvent, e);
        }

        public event EventHandler<DeviceNotificationEventArgs> QueryChangeConfiguration {
            add { Events.AddHandler(QueryChangeConfigurationEvent, value); }
            remove { Events.RemoveHandler(QueryChangeConfigurationEvent, value); }
        }

        /// <summary>
        /// Forwards to OnConfigurationCanceled, whose name differs from the
        /// ConfigurationChangeCanceled event it raises.
        /// </summary>
        void IDeviceNotificationHandler.ConfigurationChangeCanceled(Message m) {
            OnConfigurationCanceled(new DeviceNotificationEventArgs(m));
        }

        protected virtual void OnConfigurationCanceled(DeviceNotificationEventArgs e) {
            InvokeEvent(ConfigurationChangeCanceledEvent, e);
        }

        public event EventHandler<DeviceNotificationEventArgs> ConfigurationChangeCanceled {
            add { Events.AddHandler(ConfigurationChangeCanceledEvent, value); }
            remove { Events.RemoveHandler(ConfigurationChangeCanceledEvent, value); }
        }

        void IDeviceNotificationHandler.DeviceRemovePending(Message m) {
            OnDeviceRemovePending(new DeviceNotificationEventArgs(m));
        }

        protected virtual void OnDeviceRemovePending(DeviceNotificationEventArgs e) {
            InvokeEvent(DeviceRemovePendingEvent, e);
        }

        public event EventHandler<DeviceNotificationEventArgs> DeviceRemovePending {
            add { Events.AddHandler(DeviceRemovePendingEvent, value); }
            remove { Events.RemoveHandler(DeviceRemovePendingEvent, value); }
        }

        /// <summary>
        /// When the removed device was registered by handle, the notification handle stored in the
        /// handle payload is unregistered before any subscriber runs.
        /// </summary>
        void IDeviceNotificationHandler.DeviceRemoveComplete(Message m) {
            var e = new DeviceNotificationEventArgs(m);
            if (e.IsHandle()) {
                var handle = e.GetHandle();
                DeviceBroadcast.UnregisterDeviceNotification(handle.NotificationHandle);
            }

            OnDeviceRemoveComplete(e);
        }

        /// <summary>
        /// An override that skips the base call silences the DeviceRemoveComplete event, but the
        /// unregistering in the interface method has already run.
        /// </summary>
        protected virtual void OnDeviceRemoveComplete(DeviceNotificationEventArgs e) {
            InvokeEvent(DeviceRemoveCompleteEvent, e);
        }

        public event EventHandler<DeviceNotificationEventArgs> DeviceRemoveComplete {
            add { Events.AddHandler(DeviceRemoveCompleteEvent, value); }
            remove { Events.RemoveHandler(DeviceRemoveCompleteEvent, value); }
        }

        void IDeviceNotificationHandler.DeviceQueryRemoveFailed(Message m) {
            OnDeviceQueryRemoveFailed(new DeviceNotificationEventArgs(m));
        }

        protected virtual void OnDeviceQueryRemoveFailed(DeviceNotificationEventArgs e) {
            InvokeEvent(DeviceQueryRemoveFailedEvent, e);
        }

        public event EventHandler<DeviceNotificationEventArgs> DeviceQueryRemoveFailed {
            add { Events.AddHandler(DeviceQueryRemoveFailedEvent, value); }
            remove { Events.RemoveHandler(DeviceQueryRemoveFailedEvent, value); }
        }

        /// <summary>
        /// Subscribers receive a DeviceNotificationCancelEventArgs typed as the base class; casting
        /// back and setting Cancel to true selects BroadcastQueryDeny for m.Result, and otherwise
        /// the result is 1.
        /// </summary>
        void IDeviceNotificationHandler.DeviceQueryRemove(ref Message m) {
            var e = new DeviceNotificationCancelEventArgs(m);
            OnDeviceQueryRemove(e);

            // All subscribers share one instance and Cancel is read after all of them have run, so
            // the last value set wins.
            if (e.Cancel) {
                m.Result = (IntPtr) BroadcastQueryDeny;
            } else {
                m.Result = (IntPtr) 1;
            }
        }

        /// <summary>
        /// Receives the cancelable arguments built by the interface method, so an override can cast
        /// and set Cancel without calling the base.
        /// </summary>
        protected virtual void OnDeviceQueryRemove(DeviceNotificationEventArgs e) {
            InvokeEvent(DeviceQueryRemoveEvent, e);
        }

        public event EventHandler<DeviceNotificationEventArgs> DeviceQueryRemove {
            add { Events.AddHandler(DeviceQueryRemoveEvent, value); }
            remove { Events.RemoveHandler(DeviceQueryRemoveEvent, value); }
        }

        /// <summary>
        /// Raised when a device arrives; IsVolume and the other checks tell which payload the
        /// arguments carry.
        /// </summary>
        void IDeviceNotificationHandler.DeviceArrival(Message m) {
            OnDeviceArrival(new DeviceNotificationEventArgs(m));
        }

        protected virtual void OnDeviceArrival(DeviceNotificationEventArgs e) {
            InvokeEvent(DeviceArrivalEvent, e);
        }

        public event EventHandler<DeviceNotificationEventArgs> DeviceArrival {
            add { Events.AddHandler(DeviceArrivalEvent, value); }
            remove { Events.RemoveHandler(DeviceArrivalEvent, value); }
        }

        void IDeviceNotificationHandler.DeviceConfigurationChanged(Message m) {
            OnDeviceConfigurationChanged(new DeviceNotificationEventArgs(m));
        }

        protected virtual void OnDeviceConfigurationChanged(DeviceNotificationEventArgs e) {
            InvokeEvent(DeviceConfigurationChangedEvent, e);
        }

        public event EventHandler<DeviceNotificationEventArgs> DeviceConfigurationChanged {
            add { Events.AddHandler(DeviceConfigurationChangedEvent, value); }
            remove { Events.RemoveHandler(DeviceConfigurationChangedEvent, value); }
        }

        #endregion

        #region IDisposable Members

        void IDisposable.Dispose() {
            Dispose(true);
        }

        protected bool Disposed {
            get;
            private set;
        }

        /// <summary>
        /// Events.Dispose runs on every call, including from the finalizer, and clears all
        /// subscriptions.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (disposing && !Disposed) {
                Disposed = true;
            }

            Events.Dispose();
        }

        /// <summary>
        /// Finalization passes false, so Disposed stays false, but the handler list is still
        /// disposed.
        /// </summary>
        ~DeviceNotificationHandler() {
            Dispose(false);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
