using System;

namespace DeviceManagement
{
	/// <summary>
	/// A callback function used to process Windows messages.
	/// </summary>
	/// <param name="hWnd">A handle to the window.</param>
	/// <param name="msg">The message to process.</param>
	/// <param name="wParam">A WPARAM value.</param>
	/// <param name="lParam">An LPARAM value.</param>
	/// <returns>The return value is the result of the message processing and depends on the message.</returns>
	internal delegate IntPtr WndProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
}
