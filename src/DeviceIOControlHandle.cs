/*
 * Opens a Win32 device path with CreateFile and wraps the resulting handle in a SafeHandle, so
 * CloseHandle runs when the object is disposed or finalized. The constructor checks the path and
 * opens it at once. Send then passes I/O control codes to the driver through DeviceIoControl,
 * synchronously, with buffers the caller supplies. A failed open does not throw: the handle holds
 * -1 and IsInvalid reports true, so callers check that before sending.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace DeviceManagement
{
    public class DeviceIOControlHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        #region Constants

        /// <summary>
        /// Share-mode bits for dwShareMode, combined with |; Open passes 0x1 | 0x2 = 0x3 so other
        /// handles may read and write the same device while this one is open.
        /// </summary>
        internal const uint FILE_SHARE_READ  = 0x00000001;
        internal const uint FILE_SHARE_WRITE = 0x00000002;
        private const uint FILE_SHARE_DELETE = 0x00000004;

        /// <summary>
        /// Access-right bits for dwDesiredAccess; they occupy the top four bits and may be OR'd
        /// together.
        /// </summary>
        private const uint GENERIC_READ    = 0x80000000;
        private const uint GENERIC_WRITE   = 0x40000000;
        private const uint GENERIC_EXECUTE = 0x20000000;
        private const uint GENERIC_ALL     = 0x10000000;

        /// <summary>
        /// Creation dispositions are ordinal values, not bit flags, so exactly one is passed per
        /// call.
        /// </summary>
        private const uint CREATE_ALWAYS   = 2;
        private const uint CREATE_NEW      = 1;
        private const uint OPEN_ALWAYS     = 4;
        private const uint OPEN_EXISTING   = 3;
        private const uint TRUNCATE_EXISTING = 5;

        /// <summary>
        /// Attribute bits share the single dwFlagsAndAttributes argument with the FILE_FLAG_ bits
        /// below, which use the high bits so the two sets do not collide.
        /// </summary>
        private const uint FILE_ATTRIBUTE_READONLY      = 0x00000001;
        private const uint FILE_ATTRIBUTE_HIDDEN        = 0x00000002;
        private const uint FILE_ATTRIBUTE_SYSTEM        = 0x00000004;
        private const uint FILE_ATTRIBUTE_DIRECTORY     = 0x00000010;
        private const uint FILE_ATTRIBUTE_ARCHIVE       = 0x00000020;
        private const uint FILE_ATTRIBUTE_DEVICE        = 0x00000040;
        private const uint FILE_ATTRIBUTE_NORMAL        = 0x00000080;
        private const uint FILE_ATTRIBUTE_TEMPORARY     = 0x00000100;
        private const uint FILE_ATTRIBUTE_SPARSE_FILE   = 0x00000200;
        private const uint FILE_ATTRIBUTE_REPARSE_POINT = 0x00000400;
        private const uint FILE_ATTRIBUTE_COMPRESSED    = 0x00000800;
        private const uint FILE_ATTRIBUTE_OFFLINE       = 0x00001000;
        private const uint FILE_ATTRIBUTE_NOT_CONTENT_INDEXED = 0x00002000;
        private const uint FILE_ATTRIBUTE_ENCRYPTED     = 0x00004000;
        private const uint FILE_ATTRIBUTE_VIRTUAL       = 0x00010000;

        private const uint FILE_FLAG_WRITE_THROUGH      = 0x80000000;
        private const uint FILE_FLAG_OVERLAPPED         = 0x40000000;
        private const uint FILE_FLAG_NO_BUFFERING       = 0x20000000;
        private const uint FILE_FLAG_RANDOM_ACCESS      = 0x10000000;
        private const uint FILE_FLAG_SEQUENTIAL_SCAN    = 0x08000000;
        private const uint FILE_FLAG_DELETE_ON_CLOSE    = 0x04000000;
        private const uint FILE_FLAG_BACKUP_SEMANTICS   = 0x02000000;
        private const uint FILE_FLAG_POSIX_SEMANTICS    = 0x01000000;
        private const uint FILE_FLAG_OPEN_REPARSE_POINT = 0x00200000;
        private const uint FILE_FLAG_OPEN_NO_RECALL     = 0x00100000;
        private const uint FILE_FLAG_FIRST_PIPE_INSTANCE = 0x00080000;

        #endregion

        #region Kernel32.dll

        [DllImport("Kernel32.dll", SetLastError=true, CharSet=CharSet.Auto)]
        private static extern bool DeviceIoControl(
            IntPtr hDevice, 
            uint dwIoControlCode,
            IntPtr lpInBuffer, 
            uint nInBufferSize,
            IntPtr lpOutBuffer, 
            uint nOutBufferSize,
            ref uint lpBytesReturned,
            IntPtr lpOverlapped
            );

        /// <summary>
        /// This overload passes a security descriptor by reference. The next one takes an IntPtr so
        /// a null pointer can be given, which is the overload Open uses.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError=true, CharSet=CharSet.Auto)]
        private static extern IntPtr CreateFile(
            [MarshalAs(UnmanagedType.LPTStr)] string lpFileName,
            uint dwDesiredAccess,
            uint dwShareMode,
            ref SECURITY_ATTRIBUTES lpSecurityAttributes,
            uint dwCreationDisposition,
            uint dwFlagsAndAttributes,
            IntPtr hTemplateFile
            );

        [DllImport("Kernel32.dll", SetLastError=true, CharSet=CharSet.Auto)]
        private static extern IntPtr CreateFile(
            [MarshalAs(UnmanagedType.LPTStr)] string lpFileName,
            uint dwDesiredAccess,
            uint dwShareMode,
            IntPtr lpSecurityAttributes,
            uint dwCreationDisposition,
            uint dwFlagsAndAttributes,
            IntPtr hTemplateFile
            );

        [DllImport("Kernel32.dll", SetLastError=true)]
        private static extern bool CloseHandle(IntPtr hObject);

        #endregion

        #region Fields

        private readonly string _devicePath;

        #endregion

        #region Constructors

        /// <summary>
        /// Passing true to the base marks the handle as owned, so ReleaseHandle closes it when the
        /// object is released.
        /// </summary>
        public DeviceIOControlHandle(string devicePath, DeviceAccess accessFlags)
            : base(true)
        {
            // An empty string is rejected as well as null, both with ArgumentNullException.
            if (string.IsNullOrEmpty(devicePath))
            {
                throw new ArgumentNullException("devicePath");
            }
            
            _devicePath = devicePath;

            Open(accessFlags);
        }

        #endregion

        #region Properties

        public string DevicePath
        {
            get { return _devicePath; }
        }
        
        #endregion

        #region Methods

        /// <summary>
        /// The numeric value of accessFlags is passed unchanged as dwDesiredAccess.
        /// </summary>
        private void Open(DeviceAccess accessFlags)
        {
            // CreateFile returns -1 on failure. Storing the raw result in the protected handle
            // field hands ownership to SafeHandle, which then sees -1 as invalid.
            // OPEN_EXISTING fails for a path that names no device instead of creating a file.
            handle = CreateFile(_devicePath,
                (uint) accessFlags,
                FILE_SHARE_READ | FILE_SHARE_WRITE,
                IntPtr.Zero,
                OPEN_EXISTING,
                FILE_ATTRIBUTE_NORMAL,
                IntPtr.Zero);
        }

        /// <summary>
        /// SafeHandle calls this at most once, and only while the handle is not -1 or 0.
        /// </summary>
        protected override bool ReleaseHandle()
        {
            CloseHandle(handle);
            return true;
        }

        /// <summary>
        /// Sends a control code directly to a specified device driver, causing
        /// the corresponding device to perform the corresponding operation.
        /// </summary>
        /// <param name="dwIoControlCode">Operation to perform.</param>
        public bool Send(uint dwIoControlCode)
        {
            uint bytesReturned = 0;
            // Zero-sized null buffers suit control codes that take no input and return no output;
            // the byte count is discarded.
            return Send(dwIoControlCode, IntPtr.Zero, 
                0, IntPtr.Zero, 0, ref bytesReturned);
        }

        /// <summary>
        /// Returns DeviceIoControl's result directly. Because the import sets SetLastError,
        /// Marshal.GetLastWin32Error gives the failure code after a false result. lpBytesReturned
        /// receives how many bytes the driver wrote to lpOutBuffer.
        /// </summary>
        public bool Send(uint dwIoControlCode, 
            IntPtr lpInBuffer, uint nInBufferSize,
            IntPtr lpOutBuffer, uint nOutBufferSize,
            ref uint lpBytesReturned)
        {
            return DeviceIoControl(handle, 
                dwIoControlCode,
                lpInBuffer, nInBufferSize,
                lpOutBuffer, nOutBufferSize, 
                ref lpBytesReturned,
                IntPtr.Zero    // Standard I/O method.
                );
        }

        #endregion


    }
}
