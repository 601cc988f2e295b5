namespace DeviceManagement
{
	using System.Windows.Forms;

	/// <summary>
	/// Provides the interface for sending notifications when a device event occurs.
	/// </summary>
	public interface IDeviceNotificationHandler
	{
		/// <summary>
		/// Notifies that a request to change the current configuration has been canceled.
		/// </summary>
		/// <param name="m">
		/// The DEV_BROADCAST_HDR structure header contains information about the device event.
		/// </param>
		void ConfigurationChangeCanceled(Message m);

		/// <summary>
		/// Notifies that a device or piece of media has been inserted and is now available.
		/// </summary>
		/// <param name="m">
		/// The DEV_BROADCAST_HDR structure header contains information about the device event.
		/// </param>
		void DeviceArrival(Message m);

		/// <summary>
		/// Notifies that the current configuration for the device has changed.
		/// </summary>
		/// <param name="m">
		/// The DEV_BROADCAST_HDR structure header contains information about the device event.
		/// </param>
		void DeviceConfigurationChanged(Message m);

		/// <summary>
		/// Notifies that the current configuration has changed due to the addition or removal of a device.
		/// </summary>
		/// <param name="m">
		/// The DEV_BROADCAST_HDR structure header contains information about the device event.
		/// </param>
		void DeviceNodesChanged(Message m);

		/// <summary>
		/// Requests permission to remove a device. It can also be sent to remove a logical volume
		/// that represents network resource. Clients can allow or deny the request.
		/// </summary>
		/// <param name="m">
		/// The DEV_BROADCAST_HDR structure header contains information about the device event.
		/// </param>
		void DeviceQueryRemove(ref Message m);

		/// <summary>
		/// Notifies that a request to remove a device or piece of media has failed
		/// and that the device is still available.
		/// </summary>
		/// <param name="m">
		/// The DEV_BROADCAST_HDR structure header contains information about the device event.
		/// </param>
		void DeviceQueryRemoveFailed(Message m);

		/// <summary>
		/// Notifies that a device or piece of media has been removed.
		/// </summary>
		/// <param name="m">
		/// The DEV_BROADCAST_HDR structure header contains information about the device event.
		/// </param>
		void DeviceRemoveComplete(Message m);

		/// <summary>
		/// Notifies that a device or piece of media is about to be removed.
		/// You cannot deny this request.
		/// </summary>
		/// <param name="m">
		/// The DEV_BROADCAST_HDR structure header contains information about the device event.
		/// </param>
		void DeviceRemovePending(Message m);

		/// <summary>
		/// Notifies that a device-specific event has occurred.
		/// </summary>
		/// <param name="m">
		/// The DEV_BROADCAST_HDR structure header contains information about the device event.
		/// </param>
		void DeviceSpecificEvent(Message m);

		/// <summary>
		/// Requests permission to change the current configuration.
		/// </summary>
		/// <param name="m">
		/// A relevant WM_DEVICECHANGE request.
		/// </param>
		void QueryChangeConfiguration(Message m);
	}
}
