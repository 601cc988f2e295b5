/*
 * Defines the exception type for device management failures, with the standard constructors for a
 * message, an inner exception and serialization.
 */
namespace DeviceManagement {
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class DeviceManagementException : Exception {
        public DeviceManagementException() {
        }

        public DeviceManagementException(string message)
            : base(message) {
        }

        public DeviceManagementException(string message, Exception inner)
            : base(message, inner) {
        }

        /// <summary>
        /// Used when a serialized instance is read back.
        /// </summary>
        protected DeviceManagementException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }
    }
}
