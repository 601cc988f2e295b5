namespace DeviceManagement
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// The base exception class for all device management exceptions.
	/// </summary>
	[Serializable]
	public class DeviceManagementException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DeviceManagementException"/> class.
		/// </summary>
		public DeviceManagementException()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DeviceManagementException"/> class
		/// with a specified message that describes the current exception.
		/// </summary>
		/// <param name="message">A <c>string</c> that describes the current exception.</param>
		public DeviceManagementException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DeviceManagementException"/> class
		/// with a specified error message and the reference to the inner exception that is
		/// the cause of this exception.
		/// </summary>
		/// <param name="message">A <c>string</c> that describes the current exception.</param>
		/// <param name="inner">The inner exception that is the cause of this exception.</param>
		public DeviceManagementException(string message, Exception inner)
			: base(message, inner)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DeviceManagementException"/> class from
		/// serialized data.
		/// </summary>
		/// <param name="info">
		/// The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.
		/// </param>
		/// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
		protected DeviceManagementException(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
		}
	}
}
