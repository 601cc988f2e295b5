/*
 * Turns device setup class GUIDs into icons and ImageList indexes. Each icon is cached in a
 * dictionary and added to the caller's ImageList under the GUID's 32-digit key with no hyphens. A
 * class whose icon handle is zero is not cached, so every later request for it tries again.
 */
namespace DeviceManagement {
	using System;
	using System.Windows.Forms;
	using System.Collections.Generic;
	using System.Drawing;

	public sealed class DeviceImageList {
		private readonly ImageList imageList;
		private readonly IDictionary<Guid, Icon> icons = new Dictionary<Guid, Icon>();

		public DeviceImageList(ImageList imageList) {
			if (imageList == null) {
				throw new ArgumentNullException("imageList");
			}

			this.imageList = imageList;
		}

		/// <summary>
		/// The lock covers the cache lookup too, so concurrent first requests for a class add its
		/// icon once.
		/// </summary>
		public Icon GetClassIcon(Guid classGuid) {
			lock(this.imageList) {
				if (this.icons.ContainsKey(classGuid)) {
					return this.icons[classGuid];
				}

				IntPtr hIcon = DeviceInfoSet.GetClassIcon(classGuid);

				if (hIcon != IntPtr.Zero) {
					Icon icon = Icon.FromHandle(hIcon);
					this.icons[classGuid] = icon;
					this.imageList.Images.Add(classGuid.ToString("N"), icon);

					return icon;
				}
			}

			return null;
		}

		public int GetImage(Guid classGuid) {
			if (this.GetClassIcon(classGuid) == null) {
				return -1;
			}

			// Uses the same key format as Add, so the index found belongs to this class's icon.
			return this.imageList.Images.IndexOfKey(classGuid.ToString("N"));
		}
	}
}
