/*
 * One test per job of the library, through its public classes against the stand-ins of stubs/
 * and the fake device tree in stubs/devices.txt.
 */
namespace DeviceManagement.Tests {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using NUnit.Framework;

    [TestFixture]
    public class JobTests {

        internal static DeviceInfoSet GetCdRoms() {
            return new DeviceInterface(DeviceInterfacesClasses.GUID_DEVINTERFACE_CDROM).GetDeviceInfoSet();
        }

        [Test]
        public void DeviceInfoSetsListTheDevicesOfTheirFilter() {
            using (var all = DeviceInfoSet.GetAllClasses())
            using (var present = DeviceInfoSet.GetAllClassesPresent())
            using (var cdroms = DeviceInfoSet.GetPresent(new DeviceInterface(DeviceInterfacesClasses.GUID_DEVINTERFACE_CDROM))) {
                Assert.AreEqual(5, all.GetDevices().Count());
                Assert.AreEqual(4, present.GetDevices().Count());
                Assert.AreEqual(1, cdroms.GetDevices().Count());
                Assert.IsFalse(present.HasInterface());
                Assert.IsTrue(cdroms.HasInterface());
            }
        }

        [Test]
        public void DeviceInterfaceDataGivesTheDevicePath() {
            using (DeviceInfoSet cdroms = GetCdRoms()) {
                DeviceInterfaceData data = cdroms.GetDeviceInterfaceData(cdroms.GetDevices().First()).Single();
                Assert.AreEqual(DeviceInterfacesClasses.GUID_DEVINTERFACE_CDROM, data.InterfaceClassGuid);
                Assert.AreEqual(StubDevices.CdRomPath, data.DevicePath);
            }
        }

        [Test]
        public void SetupClassesGiveNameDescriptionAndIcon() {
            Assert.AreEqual("Ports", DeviceInfoSet.GetClassName(DeviceClasses.GUID_DEVCLASS_PORTS));
            Assert.AreEqual("DVD/CD-ROM drives", DeviceInfoSet.GetClassDescription(DeviceClasses.GUID_DEVCLASS_CDROM));
            Assert.AreNotEqual(IntPtr.Zero, DeviceInfoSet.GetClassIcon(DeviceClasses.GUID_DEVCLASS_VOLUME));
            CollectionAssert.AreEqual(Enumerable.Repeat(PropertyReader.DeviceCategory, 4),
                                      DeviceInstallation.GetClassPropertyKeys(new DeviceInterface(DeviceInterfacesClasses.GUID_DEVINTERFACE_CDROM)));
        }

        [Test]
        public void DeviceImageListAddsEachClassIconOnce() {
            var imageList = new ImageList();
            var deviceImages = new DeviceImageList(imageList);
            Assert.AreEqual(0, deviceImages.GetImage(DeviceClasses.GUID_DEVCLASS_CDROM));
            Assert.AreEqual(1, deviceImages.GetImage(DeviceClasses.GUID_DEVCLASS_VOLUME));
            Assert.AreEqual(0, deviceImages.GetImage(DeviceClasses.GUID_DEVCLASS_CDROM));
            Assert.AreEqual(2, imageList.Images.Count);
            Assert.AreEqual(16, deviceImages.GetClassIcon(DeviceClasses.GUID_DEVCLASS_PORTS).Width);
        }

        [Test]
        public void DevicePropertiesParseAsTheSetupApiReturnsThem() {
            using (DeviceInfoSet cdroms = GetCdRoms()) {
                DeviceInfo cdrom = cdroms.GetDevices().First();
                Assert.AreEqual("Stub DVD-RW Drive", PropertyReader.ReadProperty(cdroms, cdrom, 14, DevicePropertyHandlers.ParseString).Value);
                Assert.AreEqual(DeviceClasses.GUID_DEVCLASS_CDROM, PropertyReader.ReadProperty(cdroms, cdrom, 10, DevicePropertyHandlers.ParseGuid).Value);
                CollectionAssert.AreEqual(new[] {"CDROM", "cdrom"}, (IEnumerable<string>) PropertyReader.ReadProperty(cdroms, cdrom, 3, DevicePropertyHandlers.ParseStringList).Value);
                Assert.AreEqual(4u, PropertyReader.ReadProperty(cdroms, cdrom, 17, DevicePropertyHandlers.ParseUInt32).Value);
            }
        }

        [Test]
        public void CdRomDigitalPlaybackIsEnabledAndDisabled() {
            using (DeviceInfoSet cdroms = GetCdRoms()) {
                DeviceInfo cdrom = cdroms.GetDevices().First();
                CdRom.EnableDigitalPlayback(cdroms, cdrom, true);
                Assert.IsTrue(CdRom.IsDigitalPlaybackEnabled(cdroms, cdrom));
                CdRom.EnableDigitalPlayback(cdroms, cdrom, false);
                Assert.IsFalse(CdRom.IsDigitalPlaybackEnabled(cdroms, cdrom));
            }
            // The detached drive, second in the tree, keeps its playback on: the change fails and says so.
            using (var all = DeviceInfoSet.GetAllClasses()) {
                DeviceInfo detached = all.GetDevices().ElementAt(1);
                var e = Assert.Throws<DeviceManagementException>(() => CdRom.EnableDigitalPlayback(all, detached, false));
                Assert.AreEqual("The device is not ready.", e.Message);
                Assert.IsTrue(CdRom.IsDigitalPlaybackEnabled(all, detached));
            }
        }

        [Test]
        public void DeviceIOControlLocksAndUnlocksAVolume() {
            using (var volume = new DeviceIOControlHandle(StubDevices.VolumeE, DeviceAccess.SendReceive)) {
                Assert.IsTrue(volume.Send(DeviceIOControl.FSCTL_LOCK_VOLUME));
                Assert.IsFalse(volume.Send(DeviceIOControl.FSCTL_LOCK_VOLUME));
                Assert.IsTrue(volume.Send(DeviceIOControl.FSCTL_DISMOUNT_VOLUME));
                Assert.IsTrue(volume.Send(DeviceIOControl.FSCTL_UNLOCK_VOLUME));
                Assert.IsFalse(volume.Send(DeviceIOControl.FSCTL_UNLOCK_VOLUME));
            }
        }

        [Test]
        public void DeviceNotificationsReachTheHandlerEvents() {
            using (var notification = new DeviceNotification()) {
                var handler = new DeviceNotificationHandler();
                notification.NotificationHandler = handler;
                var received = new List<string>();
                handler.DeviceArrival += (sender, e) => received.Add(e.IsInterface() ? e.GetInterface().Name : e.GetPort().Name);
                handler.DeviceRemoveComplete += (sender, e) => received.Add("removed " + e.GetInterface().Name);
                handler.DeviceNodesChanged += (sender, e) => received.Add("nodes " + e.IsHandle());
                // A second Register replaces the first window and registration, so each event arrives once.
                notification.Register(DeviceType.Interface);
                notification.Register(DeviceType.Interface);

                StubDevices.DeviceChange(DBT_Event.DBT_DEVICEARRIVAL, StubDevices.CdRomPath, DeviceType.Interface);
                StubDevices.DeviceChange(DBT_Event.DBT_DEVICEARRIVAL, StubDevices.PortPath, DeviceType.PortDevice);
                StubDevices.DeviceChange(DBT_Event.DBT_DEVNODES_CHANGED, StubDevices.CdRomPath, DeviceType.FileSystemHandle);
                StubDevices.DeviceChange(DBT_Event.DBT_DEVICEREMOVECOMPLETE, StubDevices.CdRomPath, DeviceType.Interface);
                CollectionAssert.AreEqual(new[] {StubDevices.CdRomPath, "COM1", "nodes True", "removed " + StubDevices.CdRomPath}, received);
            }
        }

        [Test]
        public void VolumeNotificationsGiveTheDriveLetterAndFlags() {
            using (var notification = new DeviceNotification()) {
                var handler = new VolumeNotificationHandler();
                notification.NotificationHandler = handler;
                Volume arrived = null, removed = null;
                handler.VolumeArrival += (sender, e) => arrived = e.GetVolume();
                handler.VolumeRemoveComplete += (sender, e) => removed = e.GetVolume();
                notification.Register(DeviceType.LogicalVolume);

                StubDevices.DeviceChange(DBT_Event.DBT_DEVICEARRIVAL, StubDevices.VolumeE, DeviceType.LogicalVolume);
                StubDevices.DeviceChange(DBT_Event.DBT_DEVICEREMOVECOMPLETE, StubDevices.VolumeZ, DeviceType.LogicalVolume);
                Assert.AreEqual("E", arrived.DriveLetter);
                Assert.IsTrue(arrived.IsMedia());
                Assert.AreEqual("Z", removed.DriveLetter);
                Assert.IsTrue(removed.IsNetworkVolume());
            }
        }

        [Test]
        public void DeviceNotificationAdapterRegistersTheControl() {
            using (var form = new Form())
            using (var adapter = new DeviceNotificationAdapter()) {
                var button = new Button();
                var switchedOff = new Button();
                form.Controls.Add(button);
                form.Controls.Add(switchedOff);
                // The designer writes no setter call for the default, so it must be what an unset control reads.
                var defaultValue = (DefaultValueAttribute) typeof(DeviceNotificationAdapter).GetMethod("GetReceiveNotifications")
                                                                                             .GetCustomAttributes(typeof(DefaultValueAttribute), false)[0];
                Assert.AreEqual(adapter.GetReceiveNotifications(button), defaultValue.Value);
                adapter.SetReceiveNotifications(switchedOff, true);
                adapter.SetReceiveNotifications(switchedOff, false);
                Assert.AreNotEqual(IntPtr.Zero, switchedOff.Handle);
                adapter.SetReceiveNotifications(button, true);
                Assert.AreEqual(IntPtr.Zero, StubDevices.DeviceChange(DBT_Event.DBT_DEVICEARRIVAL, StubDevices.CdRomPath, DeviceType.Interface));
                Assert.AreNotEqual(IntPtr.Zero, button.Handle);
                Assert.IsTrue(adapter.GetReceiveNotifications(button));
                Assert.AreEqual(new IntPtr(1), StubDevices.DeviceChange(DBT_Event.DBT_DEVICEARRIVAL, StubDevices.CdRomPath, DeviceType.Interface));
            }
        }
    }
}
