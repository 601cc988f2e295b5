using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SWF = System.Windows.Forms;


namespace DeviceManagement
{
	// =========================================================================
	public sealed class DeviceImageList
	{
		/// <summary>
		/// Shared lock object for looking up and adding icons, so concurrent first lookups do not
		/// add to the image list at the same time or add one class twice.
		/// </summary>
		private readonly ImageList _imageList;
		private readonly IDictionary<Guid, Icon> _icons = new Dictionary<Guid, Icon>();


		// ---------------------------------------------------------------------
		public DeviceImageList(ImageList imageList)
		{
			if (imageList == null)
			{
				throw new ArgumentNullException("imageList");
			}

			_imageList = imageList;
		}


		// ---------------------------------------------------------------------
		/// <summary>
		/// Gets icon for specified class GUID.
		/// </summary>
		/// <param name="classGuid">
		/// Class GUID.
		/// </param>
		/// <returns>
		/// Icon assigned to class or <C>null</C> if no icon assigned.
		/// </returns>
		public Icon GetClassIcon(Guid classGuid)
		{
			// A class seen once is served from the cache, so its icon is created and added to the
			// image list only once. The lock covers the lookup as well as the add.
			lock (_imageList)
			{
				if (_icons.ContainsKey(classGuid))
				{
					return _icons[classGuid];
				}

				IntPtr iconPtr = DeviceInfoSet.GetClassIcon(classGuid);
				if (iconPtr != IntPtr.Zero)
				{
					Icon icon;

					icon = Icon.FromHandle(iconPtr);
					_icons[classGuid] = icon;
					// The key is the GUID in "N" format (32 hex digits, no dashes), and GetImage
					// looks the image up by this same key.
					_imageList.Images.Add(classGuid.ToString("N"), icon);

					return icon;
				}
			}

			// No icon assigned
			return null;
		}


		// ---------------------------------------------------------------------
		public int GetImage(Guid classGuid)
		{
			// Going through GetClassIcon makes sure the image is added before its index is looked
			// up. A class with no icon gives -1.
			if (GetClassIcon(classGuid) != null)
			{
				return _imageList.Images.IndexOfKey(classGuid.ToString("N"));
			}
			
			return -1;
		}
	}
}
