/*
 * Static converters that turn a raw native property buffer and its byte length into managed
 * values. Only the string-list and Boolean converters look at the length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace DeviceManagement
{
	internal static class DevicePropertyHandlers
	{
		public static Guid ParseGuid(IntPtr pBuffer, uint bufferLength)
		{
			return (Guid)Marshal.PtrToStructure(pBuffer, typeof(Guid));
		}

		public static string ParseString(IntPtr pBuffer, uint bufferLength)
		{
			return Marshal.PtrToStringAuto(pBuffer);
		}

		public static IEnumerable<string> ParseStringList(IntPtr pBuffer, uint propertyBufferSize)
		{
			// The byte count divided by the size of the platform's char gives the character count.
			int length = (int)propertyBufferSize / Marshal.SystemDefaultCharSize;
			var multiSz = Marshal.PtrToStringAuto(pBuffer, length);
			// Splitting on NUL and dropping empty entries removes the separators and trailing
			// terminators, and the result is handed back as a read-only list.
			return multiSz.Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries).ToList().AsReadOnly();
		}

		public static uint ParseUInt32(IntPtr pBuffer, uint bufferLength)
		{
			return (uint)Marshal.ReadInt32(pBuffer);
		}

		internal static bool ParseBoolean(IntPtr p, uint bufferLength)
		{
			// Only a one-byte buffer is read: a zero byte gives false and any other byte gives
			// true. Any other buffer length gives false without reading.
			if (bufferLength == 1)
			{
				int val = Marshal.ReadByte(p);
				if (val == 0)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			else
			{
				return false;
			}
		}
	}
}
