namespace DeviceManagement
{
    /// <summary>
    /// Represents a volume in a device notification event.
    /// </summary>
    public class Volume
    {
        /// <summary>
        /// Fixed at construction, and every member only reads it.
        /// </summary>
        private readonly DEV_BROADCAST_VOLUME _volume;

        internal Volume(DEV_BROADCAST_VOLUME v)
        {
            _volume = v;
        }

        /// <summary>
        /// Gets the drive letter with the colon character (e.g. E:).
        /// </summary>
        public string DriveLetter {
            get { return _volume.GetDriveLetter(); }
        }

        public bool IsPhysicalDeviceOrDrive()
        {
            return _volume.IsPhysicalDeviceOrDrive();
        }

        public bool IsNetworkVolume()
        {
            return _volume.IsNetworkVolume();
        }

        public bool IsMedia()
        {
            return _volume.IsMedia();
        }
    }
}
