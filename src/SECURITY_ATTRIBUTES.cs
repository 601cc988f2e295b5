/*
 * Native security attributes layout in native field order; the bool field marshals by default as a
 * four-byte Windows BOOL.
 */
using System;
using System.Runtime.InteropServices;

namespace DeviceManagement
{
	[StructLayout(LayoutKind.Sequential)]
	internal struct SECURITY_ATTRIBUTES
	{
		public uint nLength;
		public IntPtr lpSecurityDescriptor;
		public bool bInheritHandle;
	}
}
