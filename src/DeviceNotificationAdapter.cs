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
        /// Reads the stored flag; for a control whose flag was never set, the store returns false,
        /// the default the designer is given.
        /// </summary>
        [DefaultValue(false)]
        public bool GetReceiveNotifications(Control control) {
            return GetProperty<bool>(control, ReceiveNotificationsProperty);
        }

        public void SetReceiveNotifications(Control control, bool value) {
            SetProperty(control, ReceiveNotificationsProperty, value);

            // Registration waits for the control's HandleCreated event; IsRegisteredProperty is
            // set only then, so it stays false until the handle exists. The handler is taken off
            // first, so a control holds it once at most, and only while its flag is on.
            control.HandleCreated -= ExtendeeHandleCreated;
            if (value && !GetProperty<bool>(control, IsRegisteredProperty)) {
                control.HandleCreated += ExtendeeHandleCreated;
            }

            extendees[control] = value;
        }

        /// <summary>
        /// The sender is the control whose handle was created.
        /// </summary>
        private void ExtendeeHandleCreated(object sender, EventArgs e) {
            RegisterNotificationForExtendee((Control) sender);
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
        /// On the first explicit call only: sets Disposed, releases the shared notification and
        /// raises the Disposed event.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (disposing && !Disposed) {
                Disposed = true;
                notification.Dispose();
                var disposed = (EventHandler) eventHandlers[DisposedEvent];
                if (disposed != null) {
                    disposed(this, EventArgs.Empty);
                }
            }
        }

        ~DeviceNotificationAdapter() {
            Dispose(false);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
