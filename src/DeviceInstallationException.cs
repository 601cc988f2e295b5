/*
 * A serializable exception that adds no members: each constructor hands its message, inner
 * exception or serialization data unchanged to Exception, and the protected one serves
 * deserialization.
 */
namespace DeviceManagement {
    using System;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    [Serializable]
    public class DeviceInstallationException : Exception {
        public DeviceInstallationException() {
        }

        public DeviceInstallationException(string message) : base(message) {
        }

        public DeviceInstallationException(string message, Exception inner) : base(message, inner) {
        }

        protected DeviceInstallationException(SerializationInfo info, StreamingContext context) : base(info, context) {
        }
    }
}
