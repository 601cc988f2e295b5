using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace DeviceManagement
{
    /// <summary>
    /// Provides management for receiving device notifications in Microsoft Windows Forms applications.
    /// </summary>
    [Designer(typeof(DeviceNotificationDesigner), typeof(IDesigner))]
    [ProvideProperty("ReceiveNotifications", typeof (Control))]
    [ToolboxBitmap(typeof(DeviceNotificationAdapter), "Ressources.event.ico")]
    public class DeviceNotificationAdapter : ExtenderProvider<Control>, IComponent
    {
        /// <summary>
        /// These keys are plain objects, matched by reference identity only.
        /// </summary>
        private static readonly object disposedEvent = new object();

        private static readonly object ReceiveNotificationsProperty = new object();
        private static readonly object IsRegisteredProperty = new object();

        private readonly IDictionary<object, object> _extendees
            = new Dictionary<object, object>();

        private readonly EventHandlerList _eventHandlers
            = new EventHandlerList();

        private readonly DeviceNotification _notification
            = new DeviceNotification();

        public DeviceNotificationAdapter() { }

        #region Extender Getters & Setters

        /// <summary>
        /// A control that was never set reads false here, because GetProperty returns
        /// default(bool). The attribute only affects designer serialization.
        /// </summary>
        [DefaultValue(true)]
        public bool GetReceiveNotifications(Control control)
        {
            return GetProperty<bool>(control, ReceiveNotificationsProperty);
        }

        public void SetReceiveNotifications(Control control, bool value)
        {
            SetProperty(control, ReceiveNotificationsProperty, value);

            // Registration waits for HandleCreated, because a control created in a form's
            // constructor may not have a handle yet.
            if (value && !GetProperty<bool>(control, IsRegisteredProperty))
            {
                // We are using the OnHandleCreated event because in some scenarios the
                // handle might not be present on the form's constructor.
                control.HandleCreated += (sender, e) =>
                {
                    RegisterNotificationForExtendee((Control) sender);
                };
            }

            // Keeps the last value per control in a store separate from the base-class store.
            _extendees[control] = value;
        }

        #endregion

        /// <summary>
        /// Registers for device interface notifications whichever control triggered it. The control
        /// is then marked as registered, so later SetReceiveNotifications(true) calls add no
        /// further handler.
        /// </summary>
        private void RegisterNotificationForExtendee(Control control)
        {
            // We don't currently have fine control of this, and are register for all.
            _notification.Register(DeviceType.Interface);

            SetProperty(control, IsRegisteredProperty, true);
        }

        #region Implementation of IComponent

        /// <summary>
        /// Occurs when <see cref="M:System.ComponentModel.IComponent.Dispose()"/> disposes the component.
        /// </summary>
        event EventHandler IComponent.Disposed
        {
            // Handlers are kept in an EventHandlerList under the disposedEvent key.
            add { _eventHandlers.AddHandler(disposedEvent, value); }
            remove { _eventHandlers.RemoveHandler(disposedEvent, value); }
        }

        /// <summary>
        /// Gets the <see cref="T:System.ComponentModel.ISite"/> associated with the <see cref="T:System.ComponentModel.IComponent"/>.
        /// </summary>
        /// <returns>
        /// The <see cref="T:System.ComponentModel.ISite"/> object associated with the component; or null, if the component does not have a site.
        /// </returns>
        ISite IComponent.Site { get; set; }

        #endregion

        /// <summary>
        /// Finalizes an instance of the <see cref="DeviceNotificationAdapter"/> class.
        /// </summary>
        ~DeviceNotificationAdapter()
        {
            Dispose(false);
            GC.SuppressFinalize(this);
        }

        protected bool Disposed { get; private set; }

        #region Implementation of IDisposable

        void IDisposable.Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposes of the resources, other than memory, used by the <see cref="T:System.ComponentModel.Component"/>.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to
        /// release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Only an explicit Dispose sets Disposed. The finalizer passes false and returns at
            // once.
            if (Disposed || !disposing) return;

            Disposed = true;
        }

        #endregion
    }
}
