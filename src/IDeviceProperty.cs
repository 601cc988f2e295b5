namespace DeviceManagement
{
	/// <summary>
	/// Represents a device setup class property.
	/// </summary>
	public interface IDeviceProperty
	{
		/// <summary>
		/// Gets the key for the device property.
		/// </summary>
		DevicePropertyKey Key { get; }

		/// <summary>
		/// Gets the property value.
		/// </summary>
		object Value { get; }
	}
}
