namespace DeviceManagement
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Delegate definition for DeviceCallback.
	/// </summary>
	/// <param name="m">The message to process.</param>
	internal delegate void DeviceCallback(ref Message m);
}
