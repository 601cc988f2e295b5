using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;

namespace DeviceManagement
{
	/// <summary>
	/// Provides interface to register for and handle device events.
	/// </summary>
	public class DeviceNotification : IComponent
	{
		// ---------------------------------------------------------------------
		private IntPtr _notificationHandle;
		private DeviceNotificationWindow _notificationWindow;

		/// <summary>
		/// IComponent implementation - event handler for disposed event.
		/// </summary>
		private static readonly object disposedEvent = new object();


		// ---------------------------------------------------------------------
		public DeviceNotification()
		{
			// A default handler is set before InitializeMessageHandlers runs, because that method
			// throws if no handler is set.
			NotificationHandler = new DeviceNotificationHandler();
			InitializeMessageHandlers();
		}


		// ---------------------------------------------------------------------
		public IDeviceNotificationHandler NotificationHandler
		{
			get; set;
		}


		// ---------------------------------------------------------------------
		/// <summary>
		/// Message handlers for Windows notification messages.
		/// </summary>
		private IDictionary<uint, Action<Message>> _messageHandlers = new Dictionary<uint, Action<Message>>();

		/// <summary>
		/// Private backing event implementation. Do not access directly.
		/// </summary>
		private readonly EventHandlerList _eventHandlers = new EventHandlerList();


		// ---------------------------------------------------------------------
		/// <summary>
		/// Initializes Windows message handlers and map them to actual delegates in the
		/// <see cref="IDeviceNotificationHandler"/> implementation.
		/// </summary>
		private void InitializeMessageHandlers()
		{
			if (NotificationHandler == null)
				throw new InvalidOperationException("The NotificationHandler-property is not set.");

			// Keys are the event codes carried in WParam, not window message ids. A code with no
			// entry here is ignored.
			_messageHandlers[0x0019]	= m => NotificationHandler.ConfigurationChangeCanceled(m);
			_messageHandlers[0x0018]	= m => NotificationHandler.DeviceConfigurationChanged(m);
			_messageHandlers[0x8000]	= m => NotificationHandler.DeviceArrival(m);
			_messageHandlers[0x8001]	= m => NotificationHandler.DeviceQueryRemove(m);
			_messageHandlers[0x8002]	= m => NotificationHandler.DeviceQueryRemoveFailed(m);
			_messageHandlers[0x8004]	= m => NotificationHandler.DeviceRemoveComplete(m);
			_messageHandlers[0x8003]	= m => NotificationHandler.DeviceRemovePending(m);
			_messageHandlers[0x8005]	= m => NotificationHandler.DeviceSpecificEvent(m);
			_messageHandlers[0x0007]	= m => NotificationHandler.DeviceNodesChanged(m);
			_messageHandlers[0x0017]	= m => NotificationHandler.QueryChangeConfiguration(m);
		}


		// ---------------------------------------------------------------------
		/// <summary>
		/// Registers for device events.
		/// NotificationHandler-property should be set prior calling this method.
		/// </summary>
		public void Register(DeviceType deviceType)
		{
			// The window and registration of an earlier call are released first. The window sends
			// each device change message to DeviceChange_Callback. The null test always passes,
			// because a constructor never yields null.
			Release();
			if ((_notificationWindow = new DeviceNotificationWindow(DeviceChange_Callback)) != null)
			{
				DEV_BROADCAST_DEVICEINTERFACE broadcastDeviceInterface = new DEV_BROADCAST_DEVICEINTERFACE();
				
				// dbcc_size must hold the marshalled size of the struct, not its managed size.
				int size = Marshal.SizeOf(typeof(DEV_BROADCAST_DEVICEINTERFACE));
				broadcastDeviceInterface.dbcc_size = (uint)size;
				broadcastDeviceInterface.dbcc_devicetype = (uint)deviceType;
				// The filter class is always the volume class, whatever deviceType is passed in.
				broadcastDeviceInterface.dbcc_classguid = DeviceBroadcast.GUID_DEVCLASS_VOLUME;
				broadcastDeviceInterface.dbcc_reserved = 0;

				// Flag 4 is passed to RegisterDeviceNotification alongside the window handle.
				const uint flags = 4;
				
				// The returned handle is kept so UnregisterNotification can release it. A zero
				// handle means nothing is registered.
				_notificationHandle = DeviceBroadcast.RegisterDeviceNotification(_notificationWindow.Handle,
					ref broadcastDeviceInterface, flags);
			}
		}


		// ---------------------------------------------------------------------
		public void UnregisterNotification()
		{
			// The handle is cleared after unregistering, so a second call does nothing.
			if (_notificationHandle != IntPtr.Zero)
			{
				DeviceBroadcast.UnregisterDeviceNotification(_notificationHandle);
				_notificationHandle = IntPtr.Zero;
			}
		}


		// ---------------------------------------------------------------------
		/// <summary>
		/// Handler for device events
		/// </summary>
		private void DeviceChange_Callback(ref Message m)
		{
			InvokeNotificationHandler(m);
		}


		// ---------------------------------------------------------------------
		private void InvokeNotificationHandler(Message m)
		{
			// The event code is taken from WParam. The message itself is passed whole to the
			// handler, which can read LParam for details.
			uint message = (uint) m.WParam.ToInt32();

			if (_messageHandlers.ContainsKey(message))
			{
				_messageHandlers[message].Invoke(m);
			}
		}


		// ---------------------------------------------------------------------
		// Dispose
		// ---------------------------------------------------------------------
		~DeviceNotification()
		{
			// Finalizer path: the window handle and the registration are released even if Dispose
			// was never called.
			Dispose(false);
			GC.SuppressFinalize(this);
		}


		/// <summary>
		/// Flag determined whether object has been disposed.
		/// </summary>
		protected bool Disposed { get; private set; }



		#region IDisposable Members

		/// <summary>
		/// <see cref="IDisposable"/> implementation.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// <see cref="IDisposable"/> implementation.
		/// </summary>
		/// <param name="disposing"><see langword="true"/> if disposing, <see langword="false"/> otherwise.</param>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing && !Disposed)
			{
				Disposed = true;
				var disposed = (EventHandler) _eventHandlers[disposedEvent];
				if (disposed != null)
				{
					disposed(this, EventArgs.Empty);
				}
			}

			// Release runs on every call, whether or not disposing is true and whether or not the
			// object was already disposed.
			Release();
		}

		#endregion

		private void Release()
		{
			UnregisterNotification();

			if (_notificationWindow != null)
			{
				// ReleaseHandle detaches the window from the handle, so no more messages reach
				// this object.
				_notificationWindow.ReleaseHandle();
				_notificationWindow = null;
			}
		}


		#region IComponent Members

		event EventHandler IComponent.Disposed
		{
			add { _eventHandlers.AddHandler(disposedEvent, value); }
			remove { _eventHandlers.RemoveHandler(disposedEvent, value); }
		}

		/// <summary>
		/// Implements the <see cref="IComponent"/> interface and returns the site with which
		/// the component is associated.
		/// </summary>
		ISite IComponent.Site { get; set; }

		#endregion
	}
}
