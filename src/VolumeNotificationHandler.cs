/*
 * Extends the base device notification handler with volume-specific events. The arrival and
 * remove-complete overrides first run the base handling for the general notification. They then
 * raise the matching volume event only when the event data describes a volume. Subscribers are
 * kept in the inherited Events list under private static keys and raised through the inherited
 * InvokeEvent.
 */
using System;
using System.Windows.Forms;

namespace DeviceManagement
{
	/// <summary>
	/// Provides the interface for handling device notification for logical volumes.
	/// </summary>
	public class VolumeNotificationHandler : DeviceNotificationHandler
	{
		/// <summary>
		/// These objects serve only as lookup keys in the handler list. Being static, every
		/// instance looks up its handlers with the same keys.
		/// </summary>
		private static readonly object VolumeArrivalEvent = new object();
		private static readonly object VolumeRemoveCompleteEvent = new object();

		/// <summary>
		/// Initializes a new instance of the <see cref="VolumeNotificationHandler"/> class.
		/// </summary>
		public VolumeNotificationHandler()
		{
		}

		/// <summary>Occurs when a device or piece of media has been inserted.</summary>
		public event EventHandler<DeviceNotificationEventArgs> VolumeArrival
		{
			add { Events.AddHandler(VolumeArrivalEvent, value); }
			remove { Events.RemoveHandler(VolumeArrivalEvent, value); }
		}

		/// <summary>
		/// Occurs when a device or piece of media has been removed.
		/// </summary>
		public event EventHandler<DeviceNotificationEventArgs> VolumeRemoveComplete
		{
			add { Events.AddHandler(VolumeRemoveCompleteEvent, value); }
			remove { Events.RemoveHandler(VolumeRemoveCompleteEvent, value); }
		}

		/// <summary>
		/// Raises the <see cref="VolumeArrival"/> event.
		/// </summary>
		/// <param name="e">An <see cref="DeviceNotificationEventArgs"/> that contains the event data.</param>
		protected override void OnDeviceArrival(DeviceNotificationEventArgs e)
		{
			// The base handling runs first, so general arrival processing happens before any
			// VolumeArrival subscriber is called.
			base.OnDeviceArrival(e);

			// Non-volume arrivals stop here, so VolumeArrival subscribers see only volume events.
			if (e.IsVolume())
			{
				OnVolumeArrival(e);
			}
		}

		/// <summary>
		/// Raises the DeviceRemoveComplete event and OnVolumeRemoveComplete method.
		/// </summary>
		/// <param name="e">An <see cref="DeviceNotificationEventArgs"/> that contains the event data.</param>
		protected override void OnDeviceRemoveComplete(DeviceNotificationEventArgs e)
		{
			base.OnDeviceRemoveComplete(e);

			// The same volume filter as arrival applies, so removals of other device types raise
			// only the base notification.
			if (e.IsVolume())
			{
				OnVolumeRemoveComplete(e);
			}
		}

		/// <summary>
		/// Raises the <see cref="VolumeArrival"/> event.
		/// </summary>
		/// <param name="e">An <see cref="DeviceNotificationEventArgs"/> that contains the event data.</param>
		protected virtual void OnVolumeArrival(DeviceNotificationEventArgs e)
		{
			// A subclass that overrides this without calling base stops the VolumeArrival event
			// from being raised.
			InvokeEvent(VolumeArrivalEvent, e);
		}

		/// <summary>
		/// Raises the VolumeRemoveComplete event.
		/// </summary>
		/// <param name="e">An <see cref="DeviceNotificationEventArgs"/> that contains the event data.</param>
		protected virtual void OnVolumeRemoveComplete(DeviceNotificationEventArgs e)
		{
			InvokeEvent(VolumeRemoveCompleteEvent, e);
		}
	}
}
