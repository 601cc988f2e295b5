namespace DeviceManagement
{
    using System;

    using System.Runtime.InteropServices;

    /// <summary>
    /// Defines values identifying predefined device setup classes.
    /// </summary>
    /// <remarks>
    /// <para>For more information about device setup classes and properties see <see href="http://msdn.microsoft.com/en-us/library/ms791036.aspx">Using Device Setup Classes</see>.</para>
    /// </remarks>
    public static class DeviceClasses
    {
        /// <summary>IEEE 1394 device setup class</summary>
        /// <example>IEEE 1394 bus host controllers, 1394 dynamic data-transfer devices</example>
        public static readonly Guid GUID_DEVCLASS_1394 = new Guid("6bdd1fc1-810f-11d0-bec7-08002be2092f");

        /// <summary>Device setup class for 1394 debug devices</summary>
        public static readonly Guid GUID_DEVCLASS_1394DEBUG = new Guid("66f250d6-7801-4a64-b139-eea80a450b24");

        /// <summary>Device setup class for 61883 devices</summary>
        public static readonly Guid GUID_DEVCLASS_61883 = new Guid("7ebefbc0-3200-11d2-b4c2-00a0c9697d07");

        /// <summary>Device setup class for network adapters that either are physically installed or use PCMCIA, USB, 1394 or other external buses</summary>
        public static readonly Guid GUID_DEVCLASS_ADAPTER = new Guid("4d36e964-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for advanced power management devices</summary>
        public static readonly Guid GUID_DEVCLASS_APMSUPPORT = new Guid("d45b1c18-c8fa-11d1-9f77-0000f805f530");

        /// <summary>Device setup class for AVC devices</summary>
        public static readonly Guid GUID_DEVCLASS_AVC = new Guid("c06ff265-ae09-48f0-812c-16753d7cba83");

        /// <summary>Device setup class for battery devices</summary>
        public static readonly Guid GUID_DEVCLASS_BATTERY = new Guid("72631e54-78a4-11d0-bcf7-00aa00b7b32a");

        /// <summary>Device setup class for biometric devices</summary>
        public static readonly Guid GUID_DEVCLASS_BIOMETRIC = new Guid("53D29EF7-377C-4D14-864B-EB3A85769359");

        /// <summary>Device setup class for Bluetooth devices</summary>
        public static readonly Guid GUID_DEVCLASS_BLUETOOTH = new Guid("e0cbf06c-cd8b-4647-bb8a-263b43f0f974");

        /// <summary>Device setup class for CDROM disk devices </summary>
        public static readonly Guid GUID_DEVCLASS_CDROM = new Guid("4d36e965-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for computer devices</summary>
        public static readonly Guid GUID_DEVCLASS_COMPUTER = new Guid("4d36e966-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for decoders</summary>
        public static readonly Guid GUID_DEVCLASS_DECODER = new Guid("6bdd1fc2-810f-11d0-bec7-08002be2092f");

        /// <summary>Device setup class for hard disk drives (including IDE hard drives)</summary>
        public static readonly Guid GUID_DEVCLASS_DISKDRIVE = new Guid("4d36e967-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for system display devices (Video card)</summary>
        public static readonly Guid GUID_DEVCLASS_DISPLAY = new Guid("4d36e968-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for IEEE1284.4 devices</summary>
        public static readonly Guid GUID_DEVCLASS_DOT4 = new Guid("48721b56-6795-11d2-b1a8-0080c72e74a2");

        /// <summary>Device setup class for 1284.4 print devices</summary>
        public static readonly Guid GUID_DEVCLASS_DOT4PRINT = new Guid("49ce6ac8-6f86-11d2-b1e5-0080c72e74a2");

        /// <summary>Device setup class for 1394 enumerators</summary>
        public static readonly Guid GUID_DEVCLASS_ENUM1394 = new Guid("c459df55-db08-11d1-b009-00a0c9081ff6");

        /// <summary>Device setup class for floppy controllers</summary>
        public static readonly Guid GUID_DEVCLASS_FDC = new Guid("4d36e969-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for floppy disk drives</summary>
        public static readonly Guid GUID_DEVCLASS_FLOPPYDISK = new Guid("4d36e980-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for 1394 GPS devices</summary>
        public static readonly Guid GUID_DEVCLASS_GPS = new Guid("6bdd1fc3-810f-11d0-bec7-08002be2092f");

        /// <summary>Device setup class for hard disk controllers</summary>
        public static readonly Guid GUID_DEVCLASS_HDC = new Guid("4d36e96a-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for human interface devices (HID)</summary>
        public static readonly Guid GUID_DEVCLASS_HIDCLASS = new Guid("745a17a0-74d3-11d0-b6fe-00a0c90f57da");

        /// <summary>Device setup class for still-image capture devices</summary>
        public static readonly Guid GUID_DEVCLASS_IMAGE = new Guid("6bdd1fc6-810f-11d0-bec7-08002be2092f");

        /// <summary>Device setup class for Infiniband</summary>
        public static readonly Guid GUID_DEVCLASS_INFINIBAND = new Guid("30ef7132-d858-4a0c-ac24-b9028a5cca3f");

        /// <summary>Device setup class for Infrared (IrDA) devices</summary>
        public static readonly Guid GUID_DEVCLASS_INFRARED = new Guid("6bdd1fc5-810f-11d0-bec7-08002be2092f");

        /// <summary>Device setup class for keyboards</summary>
        public static readonly Guid GUID_DEVCLASS_KEYBOARD = new Guid("4d36e96b-e325-11ce-bfc1-08002be10318");

        /// <summary>Not a plug and play device class (includes any PCI, PCMCIA, ISAPNP, or MicroChannel drivers that are not identified by HAL</summary>
        public static readonly Guid GUID_DEVCLASS_LEGACYDRIVER = new Guid("8ecc055d-047f-11d1-a537-0000f8753ed1");

        /// <summary>Device setup class for media devices</summary>
        /// <example>Sound, video, and game controllers</example>
        public static readonly Guid GUID_DEVCLASS_MEDIA = new Guid("4d36e96c-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for changers</summary>
        /// <example>jukeboxes, CD changers (not CD-ROM drives)</example>
        public static readonly Guid GUID_DEVCLASS_MEDIUM_CHANGER = new Guid("ce5939ae-ebde-11d0-b181-0000f8753ec4");

        /// <summary>Device setup class for modem devices</summary>
        public static readonly Guid GUID_DEVCLASS_MODEM = new Guid("4d36e96d-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for monitors</summary>
        public static readonly Guid GUID_DEVCLASS_MONITOR = new Guid("4d36e96e-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for mice and other pointing-device</summary>
        public static readonly Guid GUID_DEVCLASS_MOUSE = new Guid("4d36e96f-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for Memory Technology Devices (ie. Flash Memory)</summary>
        public static readonly Guid GUID_DEVCLASS_MTD = new Guid("4d36e970-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for multifunction adapters</summary>
        public static readonly Guid GUID_DEVCLASS_MULTIFUNCTION = new Guid("4d36e971-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for multiport serial device adapters that create additional COM ports</summary>
        public static readonly Guid GUID_DEVCLASS_MULTIPORTSERIAL = new Guid("50906cb8-ba12-11d1-bf5d-0000f805f530");

        /// <summary>Device setup class for Network service providers (systemwide filter drivers active before protocol stack is enabled)</summary>
        public static readonly Guid GUID_DEVCLASS_NET = new Guid("4d36e972-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for network protocols that have no transport layer, but are still networking specific, such as NWLink.</summary>
        public static readonly Guid GUID_DEVCLASS_NETCLIENT = new Guid("4d36e973-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for network servers implementing server side functionality, such as the file and print server.</summary>
        public static readonly Guid GUID_DEVCLASS_NETSERVICE = new Guid("4d36e974-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for network protocols that contain a transport layer. Note that TCP/IP is a transport, while NWLink is not</summary>
        public static readonly Guid GUID_DEVCLASS_NETTRANS = new Guid("4d36e975-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for devices with unknown drivers</summary>
        public static readonly Guid GUID_DEVCLASS_NODRIVER = new Guid("4d36e976-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for all PCMCIA bridges</summary>
        public static readonly Guid GUID_DEVCLASS_PCMCIA = new Guid("4d36e977-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for printers</summary>
        public static readonly Guid GUID_DEVCLASS_PNPPRINTERS = new Guid("4658ee7e-f050-11d1-b6bd-00c04fa372a7");

        /// <summary>Device setup class for communication ports</summary>
        /// <example>built-in serial and parallel ports, standard IRQ steering options</example>
        public static readonly Guid GUID_DEVCLASS_PORTS = new Guid("4d36e978-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for printer port</summary>
        public static readonly Guid GUID_DEVCLASS_PRINTER = new Guid("4d36e979-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for printer upgrades</summary>
        public static readonly Guid GUID_DEVCLASS_PRINTERUPGRADE = new Guid("4d36e97a-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for processors</summary>
        public static readonly Guid GUID_DEVCLASS_PROCESSOR = new Guid("50127dc3-0f36-415e-a6cc-4cb3be910b65");

        /// <summary>Device setup class for 1394 SBP2 devices</summary>
        public static readonly Guid GUID_DEVCLASS_SBP2 = new Guid("d48179be-ec20-11d1-b6b8-00c04fa372a7");

        /// <summary>Device setup class for SCSI adapters, including most Fibre Channel, Firewire, and USB-Mass storage adapters</summary>
        public static readonly Guid GUID_DEVCLASS_SCSIADAPTER = new Guid("4d36e97b-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for security accelerators</summary>
        public static readonly Guid GUID_DEVCLASS_SECURITYACCELERATOR = new Guid("268c95a1-edfe-11d3-95c3-0010dc4050a5");

        /// <summary>Device setup class for sensors</summary>
        public static readonly Guid GUID_DEVCLASS_SENSOR = new Guid("5175d334-c371-4806-b3ba-71fd53c9258d");

        /// <summary>Device setup class for side-show panels</summary>
        public static readonly Guid GUID_DEVCLASS_SIDESHOW = new Guid("997b5d8d-c442-4f2e-baf3-9c8e671e9e21");

        /// <summary>Device setup class for smart card readers</summary>
        public static readonly Guid GUID_DEVCLASS_SMARTCARDREADER = new Guid("50dd5230-ba8a-11d1-bf5d-0000f805f530");

        /// <summary>Device setup class for audio nodes</summary>
        public static readonly Guid GUID_DEVCLASS_SOUND = new Guid("4d36e97c-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for machine and chip set-specific device</summary>
        public static readonly Guid GUID_DEVCLASS_SYSTEM = new Guid("4d36e97d-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for tape drives, including Mini-DV</summary>
        public static readonly Guid GUID_DEVCLASS_TAPEDRIVE = new Guid("6d807884-7d21-11cf-801c-08002be10318");

        /// <summary>Device setup class for unknown device types</summary>
        public static readonly Guid GUID_DEVCLASS_UNKNOWN = new Guid("4d36e97e-e325-11ce-bfc1-08002be10318");

        /// <summary>Device setup class for universal serial bus</summary>
        /// <example>USB host controllers and hubs</example>
        public static readonly Guid GUID_DEVCLASS_USB = new Guid("36fc9e60-c465-11cf-8056-444553540000");

        /// <summary>Device setup class for storage volumes</summary>
        public static readonly Guid GUID_DEVCLASS_VOLUME = new Guid("71a27cdd-812a-11d0-bec7-08002be2092f");

        /// <summary>Device setup class for storage volume snapshots</summary>
        public static readonly Guid GUID_DEVCLASS_VOLUMESNAPSHOT = new Guid("533c5b84-ec70-11d2-9505-00c04f79deaf");

        /// <summary>Device setup class for ActiveSync USB driver</summary>
        public static readonly Guid GUID_DEVCLASS_WCEUSBS = new Guid("25dbce51-6c8f-4a72-8a6d-b54c2b4fc835");

        /// <summary>Device setup class Portable Devices (WPD)</summary>
        public static readonly Guid GUID_DEVCLASS_WPD = new Guid("eec5ad98-8080-425f-922a-dabf3de3f69a");

        /// <summary>Device setup class for the load order group FSFilter Activity Monitor</summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_ACTIVITYMONITOR = new Guid("b86dff51-a31e-4bac-b3cf-e8cfe75c9fc2");

        /// <summary>Device setup class for the load order group FSFilter Undelete</summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_UNDELETE = new Guid("fe8f1572-c67a-48c0-bbac-0b5c6d66cafb");

        /// <summary>Device setup class for the load order group FSFilter Anti-virus</summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_ANTIVIRUS = new Guid("b1d1a169-c54f-4379-81db-bee7d88d7454");

        /// <summary>Device setup class for the load order group FSFilter Replication</summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_REPLICATION = new Guid("48d3ebc4-4cf8-48ff-b869-9c68ad42eb9f");

        /// <summary>Device setup class for the load order group FSFilter Continuous Backup</summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_CONTINUOUSBACKUP = new Guid("71aa14f8-6fad-4622-ad77-92bb9d7e6947");

        /// <summary>Device setup class for the load order group FSFilter Content Screener</summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_CONTENTSCREENER = new Guid("3e3f0674-c83c-4558-bb26-9820e1eba5c5");

        /// <summary>Device setup class for the load order group FSFilter Quota Management</summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_QUOTAMANAGEMENT = new Guid("8503c911-a6c7-4919-8f79-5028f5866b0c");

        /// <summary>Device setup class for the load order group FSFilter System Recovery</summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_SYSTEMRECOVERY = new Guid("2db15374-706e-4131-a0c7-d7c78eb0289a");

        /// <summary>Device setup class for the load order group FSFilter Cluster File System Meta Data Server</summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_CFSMETADATASERVER = new Guid("cdcf0939-b75b-4630-bf76-80f7ba655884");

        /// <summary>Device setup class for the load order group FSFilter HSM</summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_HSM = new Guid("d546500a-2aeb-45f6-9482-f4b1799c3177");

        /// <summary>Device setup class for the load order group FSFilter Compression</summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_COMPRESSION = new Guid("f3586baf-b5aa-49b5-8d6c-0569284c639f");

        /// <summary>Device setup class for the load order group FSFilter Encryption</summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_ENCRYPTION = new Guid("a0a701c0-a511-42ff-aa6c-06dc0395576f");

        /// <summary>Device setup class for the load order group FSFilter Physical Quota Management</summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_PHYSICALQUOTAMANAGEMENT = new Guid("6a0a8e78-bba6-4fc4-a709-1e33cd09d67e");

        /// <summary>Device setup class for the load order group FSFilter Open File Backup</summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_OPENFILEBACKUP = new Guid("f8ecafa6-66d1-41a5-899b-66585d7216b7");

        /// <summary>Device setup class for the load order group FSFilter Security Enhancer</summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_SECURITYENHANCER = new Guid("d02bc3da-0c8e-4945-9bd5-f1883c226c8c");

        /// <summary>Device setup class for the load order group FSFilter Copy Protection</summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_COPYPROTECTION = new Guid("89786ff1-9c12-402f-9c9e-17753c7f4375");

        /// <summary>Device setup class for the load order group FSFilter System</summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_SYSTEM = new Guid("5d1b9aaa-01e2-46af-849f-272b3f324c46");

        /// <summary>Device setup class for the load order group FSFilter Infrastructure</summary>
        public static readonly Guid GUID_DEVCLASS_FSFILTER_INFRASTRUCTURE = new Guid("e55fa6f9-128c-4d04-abab-630c74b1453a");
    }
}
