/*
 * Declares Setup API constants and P/Invoke signatures for enumerating device information sets and
 * device interfaces, reading class names, descriptions, icons and device properties, and removing
 * devices. The usual flow opens a set with SetupDiGetClassDevs and walks it with
 * SetupDiEnumDeviceInfo or SetupDiEnumDeviceInterfaces at index 0, 1, 2 and so on until a call
 * returns false with ERROR_NO_MORE_ITEMS. It then queries details or properties for each entry and
 * finally releases the set with SetupDiDestroyDeviceInfoList. Several functions have two
 * overloads: one takes IntPtr so a zero pointer can be passed, the other takes a typed buffer or
 * struct.
 */
namespace DeviceManagement {
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Runtime.InteropServices;

    internal sealed class DeviceInstallation {
        /// <summary>
        /// All 64 bits set, the bit pattern of -1; SetupDiGetClassDevs reports failure with this
        /// handle value rather than with a zero pointer.
        /// </summary>
        internal const ulong INVALID_HANDLE_VALUE = 0xffffffffffffffff;

        internal const uint DICLASSPROP_INSTALLER = 0x00000001;
        internal const uint DICLASSPROP_INTERFACE = 0x00000002;

        /// <summary>
        /// Bit flags OR-ed into the flags argument of SetupDiGetClassDevs; for example
        /// DIGCF_PRESENT | DIGCF_DEVICEINTERFACE = 0x12 lists only present devices that expose the
        /// given interface class. With DIGCF_ALLCLASSES the class GUID is ignored, which is why an
        /// IntPtr overload exists to pass zero.
        /// </summary>
        internal const uint DIGCF_PRESENT = 0x00000002;
        internal const uint DIGCF_ALLCLASSES = 0x00000004;
        internal const uint DIGCF_DEVICEINTERFACE = 0x00000010;

        internal const uint APPLICATION_ERROR_MASK = 0x20000000;
        internal const uint ERROR_SEVERITY_ERROR = 0xC0000000;
        /// <summary>
        /// Worked out as 0xC0000000 | 0x20000000 | 0x0211 = 0xE0000211, the last-error value
        /// SetupDiGetSelectedDevice leaves when the set has no selected device.
        /// </summary>
        internal const uint ERROR_NO_DEVICE_SELECTED = ERROR_SEVERITY_ERROR | APPLICATION_ERROR_MASK | 0x0211;
        /// <summary>
        /// 0x103, the last-error value that ends an enumeration loop; a false return with any other
        /// error is a real failure.
        /// </summary>
        internal const uint ERROR_NO_MORE_ITEMS = 259;

        /// <summary>
        /// Bits of the Flags member of SP_DEVICE_INTERFACE_DATA; test each one with a bitwise AND
        /// because more than one can be set at once.
        /// </summary>
        internal const uint SPINT_ACTIVE = 0x00000001;
        internal const uint SPINT_DEFAULT = 0x00000002;
        internal const uint SPINT_REMOVED = 0x00000004;



        /// <summary>
        /// Modifiers OR-ed onto a base DEVPROP_TYPE value; masking the modifier off recovers the
        /// base type, e.g. 0x2012 &amp; ~0x2000 = 0x12.
        /// </summary>
        internal const uint DEVPROP_TYPEMOD_ARRAY = 0x00001000;           // array of fixed-sized data elements
        internal const uint DEVPROP_TYPEMOD_LIST = 0x00002000;           // list of variable-sized data elements

        internal const uint DEVPROP_TYPE_EMPTY = 0x00000000;           // nothing, no actual data
        internal const uint DEVPROP_TYPE_NULL = 0x00000001;           // null property data

        /// <summary>
        /// Single-bit capability flags; a capabilities word is tested with AND, e.g. capabilities
        /// &amp; CM_DEVCAP_REMOVABLE being nonzero.
        /// </summary>
        internal const uint CM_DEVCAP_LOCKSUPPORTED = 0x00000001;
        internal const uint CM_DEVCAP_EJECTSUPPORTED = 0x00000002;
        internal const uint CM_DEVCAP_REMOVABLE = 0x00000004;
        internal const uint CM_DEVCAP_DOCKDEVICE = 0x00000008;
        internal const uint CM_DEVCAP_UNIQUEID = 0x00000010;
        internal const uint CM_DEVCAP_SILENTINSTALL = 0x00000020;
        internal const uint CM_DEVCAP_RAWDEVICEOK = 0x00000040;
        internal const uint CM_DEVCAP_SURPRISEREMOVALOK = 0x00000080;
        internal const uint CM_DEVCAP_HARDWAREDISABLED = 0x00000100;
        internal const uint CM_DEVCAP_NONDYNAMIC = 0x00000200;
        internal const uint DEVPROP_TYPE_SBYTE = 0x00000002;           // 8-bit signed int (SBYTE)
        internal const uint DEVPROP_TYPE_BYTE = 0x00000003;           // 8-bit unsigned int (BYTE)
        internal const uint DEVPROP_TYPE_INT16 = 0x00000004;           // 16-bit signed int (SHORT)
        internal const uint DEVPROP_TYPE_UINT16 = 0x00000005;           // 16-bit unsigned int (USHORT)
        internal const uint DEVPROP_TYPE_INT32 = 0x00000006;           // 32-bit signed int (LONG)
        internal const uint DEVPROP_TYPE_UINT32 = 0x00000007;           // 32-bit unsigned int (ULONG)
        internal const uint DEVPROP_TYPE_INT64 = 0x00000008;           // 64-bit signed int (LONG64)
        internal const uint DEVPROP_TYPE_UINT64 = 0x00000009; 
        internal const uint DEVPROP_TYPE_FLOAT = 0x0000000A;           // 32-bit floating-point (FLOAT)
        internal const uint DEVPROP_TYPE_DOUBLE = 0x0000000B;           // 64-bit floating-point (DOUBLE)
        internal const uint DEVPROP_TYPE_DECIMAL = 0x0000000C;           // 128-bit data (DECIMAL)
        internal const uint DEVPROP_TYPE_GUID = 0x0000000D;           // 128-bit unique identifier (GUID)
        internal const uint DEVPROP_TYPE_CURRENCY = 0x0000000E;
        internal const uint DEVPROP_TYPE_DATE = 0x0000000F;           // date (DATE struct),  double type
        internal const uint DEVPROP_TYPE_FILETIME = 0x00000010;           // FILETIME struct
        internal const uint DEVPROP_TYPE_BOOLEAN = 0x00000011;           // 8-bit boolean (DEVPROP_BOOLEAN)
        internal const uint DEVPROP_TYPE_STRING = 0x00000012;           // null-terminated string
        /// <summary>
        /// 0x12 | 0x2000 = 0x2012, a list of strings rather than one string, as it can appear in
        /// the propertyType output of SetupDiGetDeviceProperty.
        /// </summary>
        internal const uint DEVPROP_TYPE_STRING_LIST = (DEVPROP_TYPE_STRING | DEVPROP_TYPEMOD_LIST);
        internal const uint DEVPROP_TYPE_SECURITY_DESCRIPTOR = 0x00000013;
        internal const uint DEVPROP_TYPE_SECURITY_DESCRIPTOR_STRING = 0x00000014;
        internal const uint DEVPROP_TYPE_DEVPROPKEY = 0x00000015;

        internal const uint DEVPROP_TYPE_DEVPROPTYPE = 0x00000016;

        /// <summary>
        /// 0x1000 | 0x3 = 0x1003, an array of bytes, which is raw binary property data.
        /// </summary>
        internal const uint DEVPROP_TYPE_BINARY = (DEVPROP_TYPEMOD_ARRAY | DEVPROP_TYPE_BYTE);



        internal const uint DEVPROP_TYPE_ERROR = 0x00000017;

        internal const uint DEVPROP_TYPE_NTSTATUS = 0x00000018;           // 32-bit NTSTATUS code
        internal const uint DEVPROP_TYPE_STRING_INDIRECT = 0x00000019;           // string resource (@[path]<dllname>,-<strId>)
        /// <summary>
        /// Install function code passed as the first argument of SetupDiCallClassInstaller to have
        /// the class installer remove the device.
        /// </summary>
        internal const uint DIF_REMOVE = 0x00000005;

        /// <summary>
        /// Buffer-pointer form: with a zero pointer and size 0 the call fails but stores the needed
        /// length in characters in requiredSize, so a caller can size a buffer and call again.
        /// CharSet.Auto binds to the Unicode entry point on NT-based Windows, as the StringBuilder
        /// overload does explicitly.
        /// </summary>
        [DllImport("Setupapi.dll", EntryPoint = "SetupDiClassNameFromGuid", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool SetupDiClassNameFromGuid(
            ref Guid classGuid,
            IntPtr className,
            uint classNameSize,
            ref uint requiredSize
        );

        [DllImport("Setupapi.dll", EntryPoint = "SetupDiClassNameFromGuid", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool SetupDiClassNameFromGuid(
            ref Guid classGuid,
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder className,
            uint classNameSize,
            ref uint requiredSize
        );

        /// <summary>
        /// Frees a set returned by either SetupDiGetClassDevs overload; each opened set needs one
        /// call, after the last use of any SP_DEVINFO_DATA taken from it.
        /// </summary>
        [DllImport("Setupapi.dll", EntryPoint = "SetupDiDestroyDeviceInfoList", SetLastError = true)]
        internal static extern bool SetupDiDestroyDeviceInfoList(IntPtr deviceInfoList);

        /// <summary>
        /// Fills deviceInfoData for the element at memberIndex; the struct's size member must
        /// already hold its size, or the Setup API rejects it.
        /// </summary>
        [DllImport("Setupapi.dll", EntryPoint = "SetupDiEnumDeviceInfo", SetLastError = true)]
        internal static extern bool SetupDiEnumDeviceInfo(
            IntPtr deviceInfoSet,
            uint memberIndex,
            ref SP_DEVINFO_DATA deviceInfoData
        );

        [DllImport("Setupapi.dll", EntryPoint = "SetupDiEnumDeviceInterfaces", SetLastError = true)]
        internal static extern bool SetupDiEnumDeviceInterfaces(
            IntPtr deviceInfoSet,
            ref SP_DEVINFO_DATA deviceInfoData,
            ref Guid interfaceClassGuid,
            uint memberIndex,
            ref SP_DEVICE_INTERFACE_DATA deviceInterfaceData
        );

        /// <summary>
        /// Pass IntPtr.Zero for deviceInfoData to walk the matching interfaces of every device in
        /// the set, the usual choice after opening the set with DIGCF_DEVICEINTERFACE.
        /// </summary>
        [DllImport("Setupapi.dll", EntryPoint = "SetupDiEnumDeviceInterfaces", SetLastError = true)]
        internal static extern bool SetupDiEnumDeviceInterfaces(
            IntPtr deviceInfoSet,
            IntPtr deviceInfoData,
            ref Guid interfaceClassGuid,
            uint memberIndex,
            ref SP_DEVICE_INTERFACE_DATA deviceInterfaceData
        );

        [DllImport("Setupapi.dll", EntryPoint = "SetupDiGetClassDescription", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool SetupDiGetClassDescription(
            ref Guid classGuid,
            IntPtr classDescription,
            uint classDescriptionSize,
            ref uint requiredSize
        );

        [DllImport("Setupapi.dll", EntryPoint = "SetupDiGetClassDescription", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool SetupDiGetClassDescription(
            ref Guid classGuid,
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder classDescription,
            uint classDescriptionSize,
            ref uint requiredSize
        );

        [DllImport("Setupapi.dll", EntryPoint = "SetupDiGetClassDevs", SetLastError = true)]
        internal static extern IntPtr SetupDiGetClassDevs(
            IntPtr classGuid,
            IntPtr enumerator,
            IntPtr hwnd,
            uint flags
        );

        /// <summary>
        /// Typed form for one class GUID, such as a GUID_DEVINTERFACE_ value combined with
        /// DIGCF_DEVICEINTERFACE; compare the result with INVALID_HANDLE_VALUE before using it.
        /// </summary>
        [DllImport("Setupapi.dll", EntryPoint = "SetupDiGetClassDevs", SetLastError = true)]
        internal static extern IntPtr SetupDiGetClassDevs(
            ref Guid classGuid,
            IntPtr enumerator,
            IntPtr hwnd,
            uint flags
        );

        /// <summary>
        /// Needs an image list already built by SetupDiGetClassImageList; imageIndex receives the
        /// position of the class icon in that list.
        /// </summary>
        [DllImport("Setupapi.dll", EntryPoint = "SetupDiGetClassImageIndex", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool SetupDiGetClassImageIndex(
            ref SP_CLASSIMAGELIST_DATA classImageListData,
            ref Guid classGuid,
            ref int imageIndex
        );

        [DllImport("Setupapi.dll", EntryPoint = "SetupDiGetClassImageList", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool SetupDiGetClassImageList(
            ref SP_CLASSIMAGELIST_DATA classImageListData
        );

        /// <summary>
        /// Size-query form: pass null and count 0, and the call fails while writing the number of
        /// keys into requiredPropertyKeyCount. Then call again with an array of that many keys.
        /// </summary>
        [DllImport("Setupapi.dll", SetLastError = true)]

        internal static extern bool SetupDiGetClassPropertyKeys(
            ref Guid classGuid,
            [Out] DEVPROPKEY[] pPropertyKeyArray,
            UInt32 propertyKeyCount,
            out UInt32 requiredPropertyKeyCount,
            UInt32 flags);

        /// <summary>
        /// Size-query form: pass IntPtr.Zero and size 0, and the call fails while writing the byte
        /// count needed for the detail record into requiredSize. Then call the struct overload with
        /// that size.
        /// </summary>
        [DllImport("Setupapi.dll", EntryPoint = "SetupDiGetDeviceInterfaceDetail", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool SetupDiGetDeviceInterfaceDetail(
            IntPtr deviceInfoSet,
            ref SP_DEVICE_INTERFACE_DATA deviceInterfaceData,
            IntPtr deviceInterfaceDetailData,
            uint deviceInterfaceDataDetailDataSize,
            ref uint requiredSize,
            ref SP_DEVINFO_DATA deviceInfoData
        );

        [DllImport("Setupapi.dll", EntryPoint = "SetupDiGetDeviceInterfaceDetail", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool SetupDiGetDeviceInterfaceDetail(
            IntPtr deviceInfoSet,
            ref SP_DEVICE_INTERFACE_DATA deviceInterfaceData,
            ref SP_DEVICE_INTERFACE_DETAIL_DATA deviceInterfaceDetailData,
            uint deviceInterfaceDataDetailDataSize,
            ref uint requiredSize,
            ref SP_DEVINFO_DATA deviceInfoData
        );

        /// <summary>
        /// propertyType receives a DEVPROP_TYPE_ value, possibly combined with a DEVPROP_TYPEMOD_
        /// bit, which tells how to read the bytes in propertyBuffer; a zero buffer with size 0
        /// returns only the required size.
        /// </summary>
        [DllImport("Setupapi.dll", EntryPoint = "SetupDiGetDeviceProperty", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool SetupDiGetDeviceProperty(
            IntPtr deviceInfoSet,
            ref SP_DEVINFO_DATA deviceInfoData,
            ref DEVPROPKEY propertyKey,
            ref uint propertyType,
            IntPtr propertyBuffer,
            uint propertyBufferSize,
            ref uint requiredSize,
            uint flags
        );

        [DllImport("Setupapi.dll", EntryPoint = "SetupDiGetSelectedDevice", SetLastError = true)]
        internal static extern bool SetupDiGetSelectedDevice(
            IntPtr deviceInfoSet,
            ref SP_DEVINFO_DATA deviceInfoData
        );

        [DllImport("Setupapi.dll", EntryPoint = "SetupDiLoadClassIcon", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool SetupDiLoadClassIcon(
            ref Guid classGuid,
            out IntPtr largeIcon,
            ref int miniIconIndex
        );

        [DllImport("Setupapi.dll", EntryPoint = "SetupDiRemoveDevice", SetLastError = true)]
        internal static extern bool SetupDiRemoveDevice(
            IntPtr deviceInfoSet,
            ref SP_DEVINFO_DATA deviceInfoData
        );

        /// <summary>
        /// Runs the class installer for installFunction, e.g. DIF_REMOVE, on deviceInfoData, which
        /// must come from the deviceInfoSet passed with it.
        /// </summary>
        [DllImport("Setupapi.dll", EntryPoint = "SetupDiCallClassInstaller", SetLastError = true)]
        internal static extern bool SetupDiCallClassInstaller(
            uint installFunction,
            IntPtr deviceInfoSet,
            ref SP_DEVINFO_DATA deviceInfoData
        );

        public static IEnumerable<Guid> GetClassPropertyKeys(DeviceInterface deviceInterface) {

            Guid classGuid = deviceInterface.ClassGuid;
            uint propertyKeyCount = 0;
            SetupDiGetClassPropertyKeys(ref classGuid, null, 0, out propertyKeyCount, DICLASSPROP_INTERFACE);
            DEVPROPKEY[] propertyKeyArray = new DEVPROPKEY[propertyKeyCount];
            bool bResult = SetupDiGetClassPropertyKeys(ref classGuid, propertyKeyArray, propertyKeyCount, out propertyKeyCount, DICLASSPROP_INTERFACE);

            return bResult ? Array.ConvertAll(propertyKeyArray, key => key.fmtid) : null;
        }
    }
}
