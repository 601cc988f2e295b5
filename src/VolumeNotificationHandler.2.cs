/*
 * Extends DeviceNotificationHandler so that arrival and remove-complete notifications first go to
 * the base handling and are then raised again as VolumeArrival or VolumeRemoveComplete when the
 * event arguments report a volume. Both events keep their handlers in the inherited events
 * collection, each under its own private static key object, and are raised through the inherited
 * InvokeEvent.
 */
namespace DeviceManagement
{
	using System;
	using System.Windows.Forms;

    public class VolumeNotificationHandler : DeviceNotificationHandler {
        #region () Constructors

        public VolumeNotificationHandler() {
        }
        #endregion ()

        protected override void OnDeviceArrival(DeviceNotificationEventArgs e) {
            base.OnDeviceArrival(e);

            // The base arrival handling runs before the volume check, so it happens for every
            // device; a non-volume arrival never reaches OnVolumeArrival.
            if(e.IsVolume()) {
                OnVolumeArrival(e);
            }
            

        }

        protected override void OnDeviceRemoveComplete(DeviceNotificationEventArgs e) {

            base.OnDeviceRemoveComplete(e);
            if(e.IsVolume()) {
                OnVolumeRemoveComplete(e);
            }
        }

        #region Events

        private static readonly object volumeArrivalEvent = new object();
        public event EventHandler<DeviceNotificationEventArgs> VolumeArrival {
            add { events.AddHandler(volumeArrivalEvent, value); }
            remove { events.RemoveHandler(volumeArrivalEvent, value); }
        }
        protected virtual void OnVolumeArrival(DeviceNotificationEventArgs e) {
            InvokeEvent(volumeArrivalEvent, e);
        }

        private static readonly object volumeRemoveCompleteEvent = new object();
        public event EventHandler<DeviceNotificationEventArgs> VolumeRemoveComplete
        {
            add { events.AddHandler(volumeRemoveCompleteEvent, value); }
            remove { events.RemoveHandler(volumeRemoveCompleteEvent, value); }
        }
        protected virtual void OnVolumeRemoveComplete(DeviceNotificationEventArgs e)
        {
            InvokeEvent(volumeRemoveCompleteEvent, e);
        }
        #endregion

    }

}
