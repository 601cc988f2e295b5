using System;
using System.Runtime.InteropServices;

namespace DeviceManagement
{
	/// <summary>
	/// Contains a handle to a device class image list. 
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SP_CLASSIMAGELIST_DATA
	{
		/// <summary>
		/// Specifies the size, in bytes, of the SP_CLASSIMAGELIST_DATA structure.
		/// </summary>
		public uint cbSize;

		/// <summary>
		/// Handle to a device setup class image list.
		/// </summary>
		public IntPtr ImageList;

		/// <summary>
		/// Reserved. Do not use.
		/// </summary>
		public UIntPtr Reserved;
	}
}
