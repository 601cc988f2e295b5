/*
 * Managed layout of the native handle broadcast structure. With no StructLayout attribute, C#'s
 * default sequential layout for structs keeps the fields in declaration order.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DeviceManagement
{
	internal struct DEV_BROADCAST_HANDLE
	{
		public uint dbch_size;
		public uint dbch_devicetype;
		public uint dbch_reserved;
		public IntPtr dbch_handle;
		public IntPtr dbch_hdevnotify;
		public Guid dbch_eventguid;
		public int dbch_nameoffset;
		public byte dbch_data1;
		public byte dbch_data2;
	}
}
