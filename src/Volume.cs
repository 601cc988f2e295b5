/*
 * Public wrapper over a native volume broadcast structure. It forwards the drive letter and each
 * media, network and physical-drive query to methods on that stored structure, adding no logic of
 * its own.
 */
using System.Windows.Forms;

namespace DeviceManagement
{
	/// <summary>
	/// Contains information about a logical volume.
	/// </summary>
	public class Volume
	{
		/// <summary>
		/// Held by value and marked readonly, so the wrapped data cannot be reassigned after
		/// construction.
		/// </summary>
		private readonly DEV_BROADCAST_VOLUME volume;

		/// <summary>
		/// Internal, so only this assembly can create instances, from a structure it has already
		/// obtained.
		/// </summary>
		internal Volume(DEV_BROADCAST_VOLUME v)
		{
			this.volume = v;
		}

		/// <summary>Gets the drive letter.</summary>
		public string DriveLetter
		{
			// Recomputed by the structure on every access; nothing is cached here.
			get { return this.volume.GetDriveLetter(); }
		}

		/// <summary>
		/// Indicates whether the unit mask specifies physical media on which files can exist. If the flag is not set,
		/// the unit mask specifies a physical drive, such as a hard drive, removable drive, CD-ROM drive, or network drive.
		/// </summary>
		/// <returns>true if the unit mask specifies physical media; otherwise, false.</returns>
		public bool IsMedia()
		{
			// The media and physical-drive queries are forwarded separately, so each answer comes
			// from its own method on the structure.
			return this.volume.IsMedia();
		}

		/// <summary>Indicates whether the volume represents a network volume.</summary>
		/// <returns>true if the volume represents a network volume; otherwise, false.</returns>
		public bool IsNetworkVolume()
		{
			return this.volume.IsNetworkVolume();
		}

		/// <summary>
		/// Indicates whether the unit mask specifies a physical drive, such as a hard drive, removable drive, CD-ROM drive, or network drive.
		/// If the flag is not set, the unit mask specifies physical media on which files can exist.
		/// </summary>
		/// <returns>true if the unit mask specifies a physical device or drive; otherwise, false.</returns>
		public bool IsPhysicalDeviceOrDrive()
		{
			return this.volume.IsPhysicalDeviceOrDrive();
		}
	}
}
