/*
 * Builds Windows I/O control codes from four fields: device type, function number, transfer method
 * and required access. MakeControlCode packs them into one 32-bit value, and the three volume
 * codes at the end are computed from it once, when the class is first used. The FILE_DEVICE_,
 * METHOD_ and access constants supply the field values.
 */
namespace DeviceManagement {
    public static class DeviceIOControl {

        /// <summary>
        /// Device type values; MakeControlCode shifts them into bits 16 and up, so a code's type
        /// can be read back as code &gt;&gt; 16.
        /// </summary>
        public const uint FILE_DEVICE_BEEP = 0x00000001;
        public const uint FILE_DEVICE_CD_ROM = 0x00000002;
        public const uint FILE_DEVICE_CD_ROM_FILE_SYSTEM = 0x00000003;
        public const uint FILE_DEVICE_CONTROLLER = 0x00000004;
        public const uint FILE_DEVICE_DATALINK = 0x00000005;
        public const uint FILE_DEVICE_DFS = 0x00000006;
        public const uint FILE_DEVICE_DISK = 0x00000007;
        public const uint FILE_DEVICE_DISK_FILE_SYSTEM = 0x00000008;
        public const uint FILE_DEVICE_FILE_SYSTEM = 0x00000009;
        public const uint FILE_DEVICE_INPORT_PORT = 0x0000000a;
        public const uint FILE_DEVICE_KEYBOARD = 0x0000000b;
        public const uint FILE_DEVICE_MAILSLOT = 0x0000000c;
        public const uint FILE_DEVICE_MIDI_IN = 0x0000000d;
        public const uint FILE_DEVICE_MIDI_OUT = 0x0000000e;
        public const uint FILE_DEVICE_MOUSE = 0x0000000f;
        public const uint FILE_DEVICE_MULTI_UNC_PROVIDER = 0x00000010;
        public const uint FILE_DEVICE_NAMED_PIPE = 0x00000011;
        public const uint FILE_DEVICE_NETWORK = 0x00000012;
        public const uint FILE_DEVICE_NETWORK_BROWSER = 0x00000013;
        public const uint FILE_DEVICE_NETWORK_FILE_SYSTEM = 0x00000014;
        public const uint FILE_DEVICE_NULL = 0x00000015;
        public const uint FILE_DEVICE_PARALLEL_PORT = 0x00000016;
        public const uint FILE_DEVICE_PHYSICAL_NETCARD = 0x00000017;
        public const uint FILE_DEVICE_PRINTER = 0x00000018;
        public const uint FILE_DEVICE_SCANNER = 0x00000019;
        public const uint FILE_DEVICE_SERIAL_MOUSE_PORT = 0x0000001a;
        public const uint FILE_DEVICE_SERIAL_PORT = 0x0000001b;
        public const uint FILE_DEVICE_SCREEN = 0x0000001c;
        public const uint FILE_DEVICE_SOUND = 0x0000001d;
        public const uint FILE_DEVICE_STREAMS = 0x0000001e;
        public const uint FILE_DEVICE_TAPE = 0x0000001f;
        public const uint FILE_DEVICE_TAPE_FILE_SYSTEM = 0x00000020;
        public const uint FILE_DEVICE_TRANSPORT = 0x00000021;
        public const uint FILE_DEVICE_UNKNOWN = 0x00000022;
        public const uint FILE_DEVICE_VIDEO = 0x00000023;
        public const uint FILE_DEVICE_VIRTUAL_DISK = 0x00000024;
        public const uint FILE_DEVICE_WAVE_IN = 0x00000025;
        public const uint FILE_DEVICE_WAVE_OUT = 0x00000026;
        public const uint FILE_DEVICE_8042_PORT = 0x00000027;
        public const uint FILE_DEVICE_NETWORK_REDIRECTOR = 0x00000028;
        public const uint FILE_DEVICE_BATTERY = 0x00000029;
        public const uint FILE_DEVICE_BUS_EXTENDER = 0x0000002a;
        public const uint FILE_DEVICE_MODEM = 0x0000002b;
        public const uint FILE_DEVICE_VDM = 0x0000002c;
        public const uint FILE_DEVICE_MASS_STORAGE = 0x0000002d;
        public const uint FILE_DEVICE_SMB = 0x0000002e;
        public const uint FILE_DEVICE_KS = 0x0000002f;
        public const uint FILE_DEVICE_CHANGER = 0x00000030;
        public const uint FILE_DEVICE_SMARTCARD = 0x00000031;
        public const uint FILE_DEVICE_ACPI = 0x00000032;
        public const uint FILE_DEVICE_DVD = 0x00000033;
        public const uint FILE_DEVICE_FULLSCREEN_VIDEO = 0x00000034;
        public const uint FILE_DEVICE_DFS_FILE_SYSTEM = 0x00000035;
        public const uint FILE_DEVICE_DFS_VOLUME = 0x00000036;
        public const uint FILE_DEVICE_SERENUM = 0x00000037;
        public const uint FILE_DEVICE_TERMSRV = 0x00000038;
        public const uint FILE_DEVICE_KSEC = 0x00000039;
        public const uint FILE_DEVICE_FIPS = 0x0000003A;
        public const uint FILE_DEVICE_INFINIBAND = 0x0000003B;
        public const uint FILE_DEVICE_VMBUS = 0x0000003e;
        public const uint FILE_DEVICE_CRYPT_PROVIDER = 0x0000003f;
        public const uint FILE_DEVICE_WPD = 0x00000040;
        public const uint FILE_DEVICE_BLUETOOTH = 0x00000041;
        public const uint FILE_DEVICE_MT_COMPOSITE = 0x00000042;
        public const uint FILE_DEVICE_MT_TRANSPORT = 0x00000043;
        public const uint FILE_DEVICE_BIOMETRIC = 0x00000044;
        public const uint FILE_DEVICE_PMI = 0x00000045;

        /// <summary>
        /// Transfer method for bits 0-1 of a code; each of these four values fits in the two bits.
        /// </summary>
        public const uint METHOD_BUFFERED = 0;
        public const uint METHOD_IN_DIRECT = 1;
        public const uint METHOD_OUT_DIRECT = 2;
        public const uint METHOD_NEITHER = 3;

        /// <summary>
        /// Access values for bits 14-15; FILE_SPECIAL_ACCESS equals FILE_ANY_ACCESS, so both leave
        /// those bits clear, while FILE_READ_ACCESS | FILE_WRITE_ACCESS = 3 sets both and adds
        /// 0xC000.
        /// </summary>
        public const uint FILE_ANY_ACCESS = 0;
        public const uint FILE_SPECIAL_ACCESS = FILE_ANY_ACCESS;
        public const uint FILE_READ_ACCESS = 0x0001;
        public const uint FILE_WRITE_ACCESS = 0x0002;

        /// <summary>
        /// ORs the shifted fields without masking, so callers must keep method and access within
        /// 0-3 and function within 0-4095 (12 bits). Larger values spill into the neighbouring
        /// field; for example, access 4 &lt;&lt; 14 = 0x10000 would change the device type bits.
        /// </summary>
        public static uint MakeControlCode(uint deviceType, uint function, uint method, uint access) {
            return (deviceType << 16) | (access << 14) | (function << 2) | method;
        }

        /// <summary>
        /// static readonly rather than const because the value comes from a method call run by the
        /// type initializer; worked out: (9 &lt;&lt; 16) | (0 &lt;&lt; 14) | (6 &lt;&lt; 2) | 0 =
        /// 0x90000 | 0x18 = 0x00090018.
        /// </summary>
        public static readonly uint FSCTL_LOCK_VOLUME = MakeControlCode(FILE_DEVICE_FILE_SYSTEM, 6, METHOD_BUFFERED, FILE_SPECIAL_ACCESS);
        /// <summary>
        /// The same fields with function 7: 0x90000 | 0x1C = 0x0009001C.
        /// </summary>
        public static readonly uint FSCTL_UNLOCK_VOLUME = MakeControlCode(FILE_DEVICE_FILE_SYSTEM, 7, METHOD_BUFFERED, FILE_SPECIAL_ACCESS);
        /// <summary>
        /// Function 8: 0x90000 | 0x20 = 0x00090020.
        /// </summary>
        public static readonly uint FSCTL_DISMOUNT_VOLUME = MakeControlCode(FILE_DEVICE_FILE_SYSTEM, 8, METHOD_BUFFERED, FILE_SPECIAL_ACCESS);
    }
}
