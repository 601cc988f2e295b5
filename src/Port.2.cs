/*
 * Wraps a DEV_BROADCAST_PORT structure and exposes its dbcp_name field as the read-only Name.
 */
namespace DeviceManagement {
    public class Port {
        private readonly DEV_BROADCAST_PORT _port;
        internal Port(DEV_BROADCAST_PORT port) {
            this._port = port;

        }

        public string Name {
            get { return this._port.dbcp_name; }
        }
    }
}
