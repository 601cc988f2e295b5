namespace DeviceManagement
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.InteropServices;

	using Microsoft.Win32;

	/// <summary>
	/// Implementation of <see cref="IDeviceProperty"/> for basic .NET value types (e.g. int, string, etc.).
	/// </summary>
	public class DeviceProperty : IDeviceProperty
	{
		private readonly object _value;

		/// <summary>
		/// Initializes a new instance of the <see cref="DeviceProperty"/> class.
		/// </summary>
		/// <param name="key">The key identifying this device property.</param>
		/// <param name="value">The value stored in this property.</param>
		/// <exception cref="ArgumentNullException">Thrown if the parameter <paramref name="key"/> is a null reference.</exception>
		public DeviceProperty(DevicePropertyKey key, object value)
		{
			if (key == null)
			{
				throw new ArgumentNullException("key");
			}

			Key = key;
			_value = value;
		}

		/// <summary>
		/// Gets the key identifying this device property.
		/// </summary>
		/// <value>The key identifying this device property.</value>
		public DevicePropertyKey Key
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the property's value.
		/// </summary>
		/// <value>The value contained in this property.</value>
		public virtual object Value
		{
			get
			{
				return _value;
			}
		}
	}

	/// <summary>
	/// Each parser takes a pointer to a property buffer and that buffer's size in bytes.
	/// </summary>
	internal static class DevicePropertyHandlers
	{
		#region Unsigned Int16 and Unsigned Int32
		public static uint ParseUInt32(IntPtr pBuffer, uint bufferLength)
		{
			// Reads four bytes whatever bufferLength says. The cast keeps the bit pattern, so
			// stored bits 0xFFFFFFFF come back as 4294967295 rather than -1.
			return (uint)Marshal.ReadInt32(pBuffer);
		}
		#endregion

		#region Unicode String
		public static string ParseString(IntPtr pBuffer, uint bufferLength)
		{
			return Marshal.PtrToStringAuto(pBuffer);
		}
		#endregion

		#region Unicode String List
		public static IEnumerable<string> ParseStringList(IntPtr pBuffer, uint propertyBufferSize)
		{
			// Converts the byte size into a UTF-16 character count. For example, a 24-byte buffer
			// gives 12 characters, and the embedded nulls are read as part of the string.
			int length = (int)propertyBufferSize / Marshal.SizeOf(typeof(Int16));
			string joinedString = Marshal.PtrToStringAuto(pBuffer, length);
			// Nulls separate the entries. RemoveEmptyEntries drops the empty pieces left by the
			// closing double null, so an empty list yields no entries.
			return joinedString.Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries).ToList().AsReadOnly();
		}
		#endregion

		#region GUID
		public static Guid ParseGuid(IntPtr pBuffer, uint bufferLength)
		{
			return (Guid)Marshal.PtrToStructure(pBuffer, typeof(Guid));
		}
		#endregion

		#region Boolean (DEVPROP_BOOLEAN)
		internal static bool ParseBoolean(IntPtr p, uint bufferLength)
		{
			// Only a one-byte buffer counts as a boolean, and any other length yields false.
			// Within that byte, any non-zero value is true.
			bool isValid = bufferLength == 1;

			if (isValid)
			{
				int value = Marshal.ReadByte(p);

				if (value == 0)
				{
					return false;
				}
				
				return true;
			}

			return false;
		}

		#endregion
	}
}
