using System;
using System.Runtime.InteropServices;

namespace DeviceManagement
{
	/// <summary>
	/// Represents a unique key for a device property.
	/// </summary>
	public sealed class DevicePropertyKey
	{
		internal readonly DEVPROPKEY _propKey;

		
		// ---------------------------------------------------------------------
		public DevicePropertyKey(Guid propertyCategory, uint propertyId)
		{
			// A property is identified by its category GUID together with its number inside that
			// category, so both are needed to name one property.
			_propKey = new DEVPROPKEY { fmtid = propertyCategory, pid = propertyId };
		}
	}
}
