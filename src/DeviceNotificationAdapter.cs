/*
 * Adds a ReceiveNotifications property to every Control in the designer. Once a control that has
 * it switched on gets its window handle, the adapter registers device notifications through one
 * shared DeviceNotification. Values are kept in the base class store, keyed per control.
 */
namespace DeviceManagement {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Security.Permissions;
    using System.Security.Policy;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;

    [ProvideProperty("ReceiveNotifications", typeof (Control))]
    [ToolboxBitmap(typeof (DeviceNotificationAdapter), "Ressources.event.ico")]
    [Designer(typeof(DeviceNotificationDesigner), typeof(IDesigner))]
    public class DeviceNotificationAdapter : ExtenderProvider<Control>, IComponent {
        private static readonly object DisposedEvent = new object();

        private static readonly object ReceiveNotificationsProperty =
            new object();

        private static readonly object IsRegisteredProperty = new object();
        private readonly EventHandlerList eventHandlers = new EventHandlerList();
        private readonly IDictionary<object, object> extendees = new Dictionary<object, object>();
        /// <summary>
        /// Shared by all extended controls; every registration goes through this single instance.
        /// </summary>
        private readonly DeviceNotification notification = new DeviceNotification();

        public DeviceNotificationAdapter() {}

        /// <summary>
        /// Reads the stored flag; for a control whose flag was never set, the store returns false.
        /// </summary>
        [DefaultValue(true)]
        public bool GetReceiveNotifications(Control control) {
            return GetProperty<bool>(control, ReceiveNotificationsProperty);
        }

        public void SetReceiveNotifications(Control control, bool value) {
            SetProperty(control, ReceiveNotificationsProperty, value);

            // Registration waits for the control's HandleCreated event; IsRegisteredProperty is
            // set only then, so it stays false until the handle exists.
            if (value && !GetProperty<bool>(control, IsRegisteredProperty)) {
                // The sender is the control whose handle was created.
                control.HandleCreated += (sender, e) =>
                    RegisterNotificationForExtendee((Control) sender);
            }

            extendees[control] = value;
        }

        /// <summary>
        /// Registers for interface events and marks the control, so later SetReceiveNotifications
        /// calls skip subscribing again.
        /// </summary>
        private void RegisterNotificationForExtendee(Control control) {
            notification.Register(DeviceType.Interface);
            SetProperty(control, IsRegisteredProperty, true);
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

        #region IDisposable Members

        void IDisposable.Dispose() {
            Dispose(true);
        }

        protected bool Disposed {
            get;
            private set;
        }

        /// <summary>
        /// Only sets Disposed, and only on the first explicit call.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (disposing && !Disposed) {
                Disposed = true;
            }
        }

        ~DeviceNotificationAdapter() {
            Dispose(false);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
