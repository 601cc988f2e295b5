/*
 * Wraps a native device property key: a category GUID plus an integer identifier. The pair is
 * built once in the constructor and stored in a sequential-layout struct whose fields follow the
 * native order, GUID first.
 */
using System;
using System.Runtime.InteropServices;

namespace DeviceManagement
{
	/// <summary>
	/// Defines the unique key for a device property.
	/// </summary>
	public sealed class DevicePropertyKey
	{
		/// <summary>
		/// Internal, so only this assembly sees the native struct. Readonly, so the key cannot
		/// change after construction.
		/// </summary>
		internal readonly DEVPROPKEY PropKey;

		/// <summary>
		/// Initializes a new instance of the <see cref="DevicePropertyKey"/> class.
		/// </summary>
		/// <param name="propertyCategory">The property category, such as DEVPKEY_Device_Numa_Proximity_Domain.</param>
		/// <param name="propertyId">The property identifier, unique within the property category.</param>
		public DevicePropertyKey(Guid propertyCategory, uint propertyId)
		{
			// Both parts come straight from the arguments, with no validation. For example, the
			// same GUID with identifiers 2 and 3 gives two distinct keys.
			this.PropKey = new DEVPROPKEY
			{
				fmtid = propertyCategory,
				pid = propertyId
			};
		}
	}

	/// <summary>
	/// A device property key is a combination of a GUID (property category) and a unique integer (property ID).
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct DEVPROPKEY
	{
		/// <summary>
		/// A unique GUID for the property category.
		/// </summary>
		public Guid fmtid;

		/// <summary>
		/// An integer that differentiates this property from other properties in the same property category.
		/// </summary>
		public uint pid;
	}
}
