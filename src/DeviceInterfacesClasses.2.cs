using System;

namespace DeviceManagement
{
    /// <summary>
    /// Contains a list of supported 
    /// <see href="http://msdn.microsoft.com/en-us/library/windows/hardware/ff569730.aspx">
    /// Setup Device Interface Classes</see>.
    /// </summary>
    /// <remarks>
    /// <para>If you supply a Guid that is not supported, that Guid will be 
    /// returned from the <see cref="E:DeviceManagement.DeviceInfoSet.GetDeviceInfoDetails"/>
    /// method.</para>
    /// </remarks>
    /// <seealso href="http://msdn.microsoft.com/en-us/library/windows/hardware/ff569730.aspx">SetupDiClassGuidsFromName</seealso>
    /// <seealso href="http://msdn.microsoft.com/en-us/library/windows/hardware/ff565851.aspx">Setup Device Classes</seealso>
    /// <seealso href="http://msdn.microsoft.com/en-us/library/ff553426.aspx">GUID_DEVINTERFACE list</seealso>
    /// <seealso href="http://msdn.microsoft.com/en-US/aa363196.aspx">Appendix: Device Class Information</seealso>
    public class DeviceInterfacesClasses
    {
        /// <summary>
        /// Device interface class for the system bus.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_SYSTEM = new Guid("4d36e97d-e325-11ce-bfc1-08002be10318");

        /// <summary>
        /// Device interface class for tape devices.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_TAPE = new Guid("53F5630B-B6BF-11D0-94F2-00A0C91EFB8B");

        /// <summary>
        /// Device interface class for disk partition devices.
        /// <para>
        /// This device interface is registered only if the disk partition has a volume
        /// manager device driver (volmgr.sys) as an upper filter.
        /// </para>
        /// <para>
        /// This device interface is enabled by the partition manager. If the partition
        /// type is not recognized as installable, this interface is disabled.
        /// If the partition type is recognized as installable, a file system can be
        /// loaded to the partition. This device interface is then
        /// enabled and the file system is responsible for enabling its
        /// child interface, GUID_DEVINTERFACE_VOLUME.
        /// </para>
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_VOLUME = new Guid("53F5630D-B6BF-11D0-94F2-00A0C91EFB8B");

        /// <summary>
        /// Device interface class for CD-ROM and DVD media players, such as DVD-ROM (digital optical disc)
        /// and DVD-R (digital optical disc recordable)drives, and CD burners.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_WRITEONCEDISK = new Guid("53F5630C-B6BF-11D0-94F2-00A0C91EFB8B");

        /// <summary>
        /// Device interface GUID value that is automatically set by the system.
        /// </summary>
        public static readonly Guid GUID_IO_VOLUME_DEVICE_INTERFACE = new Guid("53F5630D-B6BF-11D0-94F2-00A0C91EFB8B");

        /// <summary>
        /// Device interface class for storage ports.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_STORAGEPORT = new Guid("2ACCFE60-C130-11D2-B082-00A0C91EFB8B");

        /// <summary>
        /// Device interface class for disk partition devices.
        /// <para>
        /// This device interface is registered on a partition that is created by either the system
        /// or an external agent. It is unregistered when the partition is deleted. To access
        /// a device's contents, use the GUID_DEVINTERFACE_VOLUME interface.
        /// </para>
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_PARTITION = new Guid("53F5630A-B6BF-11D0-94F2-00A0C91EFB8B");

        /// <summary>
        /// Device interface class for SCSI media exchange (or changer) devices.
        /// <para>
        /// Additional GUID defintions that are based on older, obsolete types of removable media drives:
        /// GUID_DEVINTERFACE_FLOPPY, GUID_DEVINTERFACE_CDCHANGER, GUID_DEVINTERFACE_CDROM, and GUID_DEVINTERFACE_DISK.
        /// </para>
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_MEDIUMCHANGER = new Guid("53F56310-B6BF-11D0-94F2-00A0C91EFB8B");

        /// <summary>
        /// Device interface class for floppy disk drives.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_FLOPPY = new Guid("53F56311-B6BF-11D0-94F2-00A0C91EFB8B");

        /// <summary>
        /// Device interface class for disk drives. A disk drive can include storage media such as hard disk drives and
        /// flash adapters that expose a storage interface, such as ATA or SCSI, that might or might not be removable.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_DISK = new Guid("53F56307-B6BF-11D0-94F2-00A0C91EFB8B");

        /// <summary>
        /// Device interface class for CD-ROM and DVD media players, such as DVD-ROM (digital optical disc)
        /// and DVD-R (digital optical disc recordable) drives, and CD burners.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_CDROM = new Guid("53F56308-B6BF-11D0-94F2-00A0C91EFB8B");

        /// <summary>
        /// Device interface class for SCSI media exchange (or "changer") devices.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_CDCHANGER = new Guid("53F56312-B6BF-11D0-94F2-00A0C91EFB8B");

        /// <summary>
        /// Device interface class for Universal Serial Bus (USB) devices that are based
        /// on architecture defined in the Universal Serial Bus Specification, revision 1.1,
        /// and also for USB devices that meet any later revision of the specification.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_USB_DEVICE = new Guid("A5DCBF10-6530-11D2-901F-00C04FB951ED");

        /// <summary>
        /// Device interface class for USB host controllers whose drivers conform to the
        /// Enhanced Host Controller Interface (EHCI) specification.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_USB_HOST_CONTROLLER = new Guid("3ABF6F2D-71C4-462A-8A92-1E6861E6AF27");

        /// <summary>
        /// Device interface class for USB hubs.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_USB_HUB = new Guid("F18A0E88-C30C-11D0-8815-00A0C906BED8");

        /// <summary>
        /// Device interface class for Windows Portable Devices (WPD).
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_WPD = new Guid("6AC27878-A6FA-4155-BA85-F98F491D4F33");

        /// <summary>
        /// Device interface class for Windows Portable Devices (WPD) that are private devices.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_WPD_PRIVATE = new Guid("BA0C718F-4DED-49B7-BDD3-FABE28661211");

        /// <summary>
        /// Device interface class for serial ports.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_COMPORT = new Guid("86E0D1E0-8089-11D0-9CE4-08003E301F73");

        /// <summary>
        /// Device interface class for parallel ports.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_PARALLEL = new Guid("97F76EF0-F883-11D0-AF1F-0000F800845C");

        /// <summary>
        /// Device interface class for parallel port device drivers.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_PARCLASS = new Guid("811FC6A5-F728-11D0-A537-0000F8753ED1");

        /// <summary>
        /// Device interface class for serial-enumerated bus drivers, enumerations of various buses,
        /// such as the USB bus and the IEEE 1394 bus.
        /// <para>
        /// When a serial device is plugged into one of these buses, a device instance for that device
        /// is added to the device information set with this device interface class.
        /// </para>
        /// <para>
        /// The default system-supplied glue logic serial.sys bus driver implements this
        /// device interface class.
        /// </para>
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_SERENUM_BUS_ENUMERATOR = new Guid("4D36E978-E325-11CE-BFC1-08002BE10318");

        /// <summary>
        /// Device interface class for network devices.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_NET = new Guid("CAC88484-7515-4C03-82E6-71A87ABAC361");

        /// <summary>
        /// Device interface class for modem devices.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_MODEM = new Guid("2C7089AA-2E0E-11D1-B114-00C04FC2AAE4");

        /// <summary>
        /// Device interface class for the top-level collection(s) of a Human Interface Device (HID).
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_HID = new Guid("4D1E55B2-F16F-11CF-88CB-001111000030");

        /// <summary>
        /// Device interface class for keyboard devices.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_KEYBOARD = new Guid("884b96c3-56ef-11d1-bc8c-00a0c91405dd");

        /// <summary>
        /// Device interface class for mouse devices.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_MOUSE = new Guid("378DE44C-56EF-11D1-BC8C-00A0C91405DD");

        /// <summary>
        /// Device interface class for display device backlights.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_BRIGHTNESS = new Guid("FDE5BBA4-B3F9-46FB-BDAA-0728CE3100B4");

        /// <summary>
        /// Device interface class for display adapters.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_DISPLAY_ADAPTER = new Guid("5B45201D-F2F2-4F3B-85BB-30FF1F953599");

        /// <summary>
        /// Device interface for I2C buses. Be aware that in the Microsoft Windows XP operating system, that the  
        /// <c>I2C</c> spelling, instead of <c>I2c</c>, is used in the macro name.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_I2C = new Guid("2564AA4F-DDDB-4495-B497-6AD4A84163D7");

        /// <summary>
        /// Device interface class for image capture devices, such as scanners and cameras.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_IMAGE = new Guid("6BDD1FC6-810F-11D0-BEC7-08002BE2092F");

        /// <summary>
        /// Device interface class for monitor devices.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_MONITOR = new Guid("E6F07B5F-EE97-4a90-B076-33F57BF4EAA7");

        /// <summary>
        /// Device interface class for output content protection.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_OPM = new Guid("BF4672DE-6B4E-4BE4-A325-68A91EA49C09");

        /// <summary>
        /// Device interface class for video output arrival.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_VIDEO_OUTPUT_ARRIVAL = new Guid("1AD9E4F0-F88D-4360-BAB9-4C2D55E564CD");

        /// <summary>
        /// Device interface class for all display devices.
        /// </summary>
        public static readonly Guid GUID_DISPLAY_DEVICE_ARRIVAL = new Guid("1CA05180-A699-450A-9A0C-DE4FBE3DDD89");

        /// <summary>
        /// Device interface class for Bluetooth radios.
        /// </summary>
        public static readonly Guid GUID_BTHPORT_DEVICE_INTERFACE = new Guid("0850302A-B344-4fda-9BE9-90576B8D46F0");

        /// <summary>
        /// Device interface class for application-launch buttons.
        /// You can register to receive notifications from application-launch buttons,
        /// such as buttons on the keyboard that are assigned to application-launch programs like web browsers.
        /// </summary>
        public static readonly Guid GUID_DEVICE_APPLICATIONLAUNCH_BUTTON = new Guid("629758EE-986E-4D9E-8E47-DE27F8AB054D");

        /// <summary>
        /// Device interface class for smart batteries.
        /// When the user's computer has multiple smart batteries, the system plugs
        /// a device instance into this device interface class to represent each battery.
        /// </summary>
        public static readonly Guid GUID_DEVICE_BATTERY = new Guid("72631E54-78A4-11D0-BCF7-00AA00B7B32A");

        /// <summary>
        /// Device interface class for lids. Lid is the hinged flap on a portable
        /// computer that supports the computer's display.
        /// <para>
        /// All device instances of a particular device interface type (class) ship with
        /// a common set of I/O controls. In this case, three I/O controls that are associated
        /// with the device interface class: LID_GET_INFORMATION, LID_RESET_NOTIFY, and IOCTL_GET_PARAMETERS.
        /// </para>
        /// </summary>
        public static readonly Guid GUID_DEVICE_LID = new Guid("4AFA3D52-74A7-11d0-be5e-00A0C9062857");

        /// <summary>
        /// Device interface class for memory modules.
        /// </summary>
        public static readonly Guid GUID_DEVICE_MEMORY = new Guid("3FD0F03D-92E0-45FB-B75C-5ED8FFB01021");

        /// <summary>
        /// Device interface class for the message indicator device class.
        /// Most systems can have multiple message indicator devices. The system
        /// plugs a device instance into this device interface class to represent each indicator.
        /// </summary>
        public static readonly Guid GUID_DEVICE_MESSAGE_INDICATOR = new Guid("CD48A365-FA94-4CE2-A232-A1B764E5D8B4");

        /// <summary>
        /// Device interface class for processor devices such as a microprocessor.
        /// </summary>
        public static readonly Guid GUID_DEVICE_PROCESSOR = new Guid("97FADB10-4E33-40AE-359C-8BEF029DBDD0");

        /// <summary>
        /// Device interface class for the sleep button or power button on the computer.
        /// </summary>
        public static readonly Guid GUID_DEVICE_SYS_BUTTON = new Guid("4AFA3D53-74A7-11d0-be5e-00A0C9062857");

        /// <summary>
        /// The device interface class that represents thermal zones on a computer. A thermal zone
        /// represents a physically isolated area of the computer (such as the CPU and the chassis) for
        /// which software can retrieve temperature information from relevant device sensors.
        /// </summary>
        public static readonly Guid GUID_DEVICE_THERMAL_ZONE = new Guid("4AFA3D51-74A7-11d0-be5e-00A0C9062857");

        /// <summary>
        /// Device interface class for IEEE 1394 buses.
        /// </summary>
        public static readonly Guid BUS1394_CLASS_GUID = new Guid("6BDD1FC1-810F-11d0-BEC7-08002BE2092F");

        /// <summary>
        /// Device interface class for TL1394 devices.
        /// </summary>
        public static readonly Guid GUID_61883_CLASS = new Guid("7EBEFBC0-3200-11d2-B4C2-00A0C9697D07");
    }
}
