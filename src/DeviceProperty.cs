/*
 * Pairs a device property key with a value of any type. A null key is rejected when the object is
 * built, while a null value is accepted. The value is returned through a virtual getter that
 * derived types can override.
 */
using System;

namespace DeviceManagement
{
	/// <summary>
	/// Represents a device setup class property.
	/// </summary>
	public class DeviceProperty : IDeviceProperty
	{
		/// <summary>
		/// Set once in the constructor and never reassigned, so the base getter always returns the
		/// constructor argument.
		/// </summary>
		private readonly object value;

		/// <summary>
		/// Initializes a new instance of the <see cref="DeviceProperty"/> class.
		/// </summary>
		/// <param name="key">A device property key.</param>
		/// <param name="value">The property value.</param>
		public DeviceProperty(DevicePropertyKey key, object value)
		{
			if (key == null)
			{
				throw new ArgumentNullException("key");
			}

			Key = key;
			this.value = value;
		}

		/// <summary>
		/// Gets the device property key.
		/// </summary>
		public DevicePropertyKey Key { get; private set; }

		/// <summary>
		/// Gets the property value.
		/// </summary>
		public virtual object Value
		{
			get { return value; }
		}
	}
}
