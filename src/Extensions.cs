/*
 * Extension methods that read a window message's LParam as a structure of the requested type. They
 * return the type's default without reading anything when LParam is zero.
 */
using System;
using System.Windows.Forms;

namespace DeviceManagement
{
	internal static class Extensions
	{
		public static DEV_BROADCAST_HDR GetBroadcastHeader(this Message m)
		{
			return m.GetLParam<DEV_BROADCAST_HDR>();
		}

		public static T GetLParam<T>(this Message m)
		{
			if (m.LParam != IntPtr.Zero)
			{
				return (T)m.GetLParam(typeof(T));
			}
			else
			{
				return default(T);
			}
		}
	}
}
