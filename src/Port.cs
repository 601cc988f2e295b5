/*
 * Wraps a native port broadcast structure and exposes only its name. The structure keeps its
 * fields in native order, and the name is an inline fixed-size character field rather than a
 * pointer.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DeviceManagement
{
	/// <summary>
	/// Windows Vista and later: Contains information about a local computer port device.
	/// </summary>

	public class Port
	{
		private readonly DEV_BROADCAST_PORT port;

		internal Port(DEV_BROADCAST_PORT port)
		{
			this.port = port;
		}

		/// <summary>Gets the name of the port, such as "COM1."</summary>
		public string Name
		{
			get { return port.dbcp_name; }
		}
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	internal struct DEV_BROADCAST_PORT
	{
		public uint dbcp_size;
		public uint dbcp_devicetype;
		public uint dbcp_reserved;

		/// <summary>
		/// ByValTStr with SizeConst 255 marshals the name as an inline array of up to 255
		/// characters in the platform character set.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
		public string dbcp_name;
	}
}
