/*
 * Declares kernel32 entry points and uses them to turn the calling thread's last error code into
 * text or an exception. GetLastErrorMessage reads the code that the runtime saved after the last
 * call declared with SetLastError and asks the system message table for its text in the current
 * UI culture's language, freeing the buffer the system allocated. If no text comes back, it
 * returns a fixed fallback string. ThrowDeviceManagementExceptionFromLastError reads the code,
 * fetches its message, and throws only when the code is nonzero.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace DeviceManagement
{
	internal static class Kernel32
	{
		/// <summary>
		/// Declared as long while GetLastError returns uint, so the comparison widens the uint
		/// first.
		/// </summary>
		internal const long ERROR_SUCCESS = 0;
		/// <summary>
		/// FROM_SYSTEM looks the code up in the system message table. ALLOCATE_BUFFER has the
		/// function allocate the output buffer itself and return its address through lpBuffer,
		/// which is why nSize is passed as zero and the buffer is released with LocalFree.
		/// </summary>
		private const uint FORMAT_MESSAGE_FROM_SYSTEM = 0x00001000;
		private const uint FORMAT_MESSAGE_ALLOCATE_BUFFER = 0x00000100;

		/// <summary>
		/// Formats a message string. The function requires a message definition as input.
		/// The message definition can come from a buffer passed into the function.
		/// It can come from a message table resource in an already-loaded module.
		/// Or the caller can ask the function to search the system's message table resource(s)
		/// for the message definition.The function finds the message definition in
		/// a message table resource based on a message identifier and a language identifier.
		/// The function copies the formatted message text to an output buffer,
		/// processing any embedded insert sequences if requested.
		/// </summary>
		/// <param name="dwFlags">The formatting options, and how to interpret the lpSource parameter.</param>
		/// <param name="lpSource">The location of the message definition.</param>
		/// <param name="dwMessageId">The message identifier for the requested message.</param>
		/// <param name="dwLanguageId">The language identifier for the requested message.</param>
		/// <param name="lpBuffer">A pointer to a pointer to a buffer that receives the null-terminated string that specifies the formatted message.</param>
		/// <param name="nSize">If the FORMAT_MESSAGE_ALLOCATE_BUFFER flag is not set, this parameter specifies the maximum number of TCHARs that can be stored in the output buffer, including the terminating null character.</param>
		/// <param name="arguments">An array of values that are used as insert values in the formatted message.</param>
		/// <returns>If the function succeeds, the return value is the number of TCHARs stored in the output buffer, excluding the terminating null character.</returns>
		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		internal static extern uint FormatMessage(
			uint dwFlags,
			IntPtr lpSource,
			uint dwMessageId,
			uint dwLanguageId,
			out IntPtr lpBuffer,
			uint nSize,
			IntPtr arguments);

		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		internal static extern bool FreeLibrary(IntPtr hModule);

		/// <summary>
		/// Returns the calling thread's last-error code value.The Last-Error code is maintained on a per-thread basis.
		/// Multiple threads do not overwrite each other's Last-Error code.
		/// </summary>
		/// <returns>The return value is the calling thread's last-error code.</returns>
		[DllImport("kernel32.dll")]
		internal static extern uint GetLastError();

		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		internal static extern IntPtr GetModuleHandle([MarshalAs(UnmanagedType.LPTStr)] string moduleName);

		/// <summary>
		/// The procedure name is always marshaled as an ANSI string whatever CharSet says, matching
		/// GetProcAddress's single-byte name parameter.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		internal static extern IntPtr GetProcAddress(IntPtr hModule, [MarshalAs(UnmanagedType.LPStr)] string lpProcName);

		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		internal static extern IntPtr LoadLibrary([MarshalAs(UnmanagedType.LPTStr)] string lpFileName);

		[DllImport("kernel32.dll")]
		internal static extern IntPtr LocalFree(IntPtr hMem);

		/// <summary>
		/// Sets the calling thread's last error code, which Marshal.GetLastWin32Error then reads.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true)]
		internal static extern void SetLastError(uint dwErrCode);

		public static string GetLastErrorMessage()
		{
			var errorMessageID = (uint)Marshal.GetLastWin32Error();
			IntPtr messageBuffer;
			// The LCID of the current UI culture selects the language of the system message.
			uint languageId = (uint)CultureInfo.CurrentUICulture.LCID;

			uint dwChars = FormatMessage(
				FORMAT_MESSAGE_FROM_SYSTEM | FORMAT_MESSAGE_ALLOCATE_BUFFER, // Flags
				IntPtr.Zero,            // Lookup use lpSource
				errorMessageID,         // msg ID
				languageId,
				out messageBuffer,      // output buffer
				0,                      // size of msgbuf, buffer-allocated use 0
				IntPtr.Zero);           // ptr to array of message insert values

			// A zero character count means no text was produced, so the method falls through to
			// the fixed fallback string.
			if (dwChars > 0)
			{
				// Reads the null-terminated text at the address the system allocated, then frees it.
				string message = Marshal.PtrToStringAuto(messageBuffer);
				LocalFree(messageBuffer);
				return message;
			}

			return "Unknown error.";
		}

		public static void ThrowDeviceManagementExceptionFromLastError()
		{
			// The code is captured here for the zero test. GetLastErrorMessage reads the last
			// error again on its own to build the text, and the text is built even when nothing is
			// thrown.
			uint errorMessageID = (uint)Marshal.GetLastWin32Error();
			string message = GetLastErrorMessage();

			// A zero code means success, so the method returns quietly; any other value throws
			// with the formatted text.
			if (errorMessageID != ERROR_SUCCESS)
			{
				throw new DeviceManagementException(message);
			}
		}
	}
}
