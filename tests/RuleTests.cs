/*
 * The rules, branches and error paths the jobs rest on, grouped by the part that holds them.
 */
namespace DeviceManagement.Tests {
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using NUnit.Framework;

    [TestFixture]
    public class RuleTests {
        [Test]
        public void EnumerationEndsOnNoMoreItemsWithoutThrowing() {
            using (DeviceInfoSet cdroms = JobTests.GetCdRoms()) {
                DeviceInfo cdrom = cdroms.GetDevices().Single();
                Assert.AreEqual((uint) Win32Error.NoMoreItems, Kernel32.GetLastError());
                Assert.AreEqual(1, cdroms.GetDeviceInterfaceData(cdrom).Count());
                Assert.AreEqual((uint) Win32Error.NoMoreItems, Kernel32.GetLastError());
            }
        }

        [Test]
        public void DeviceInfoSetChecksItsArgumentsAndItsHandle() {
            DeviceInfoSet cdroms = JobTests.GetCdRoms();
            DeviceInfo cdrom = cdroms.GetDevices().First();
            Assert.Throws<ArgumentNullException>(() => cdroms.GetDeviceInterfaceData(null));
            using (DeviceInfoSet present = DeviceInfoSet.GetAllClassesPresent()) {
                CollectionAssert.IsEmpty(present.GetDeviceInterfaceData(present.GetDevices().First()));
            }
            cdroms.Dispose();
            Assert.AreEqual("The handle is invalid.", Assert.Throws<DeviceInstallationException>(() => cdroms.GetDevices()).Message);
            Assert.AreEqual("The handle is invalid.", Assert.Throws<DeviceInstallationException>(() => cdroms.GetDeviceInterfaceData(cdrom)).Message);
            // A second Dispose destroys nothing, not even a newer set that was given the same handle.
            using (DeviceInfoSet again = JobTests.GetCdRoms()) {
                cdroms.Dispose();
                Assert.AreEqual(1, again.GetDevices().Count());
            }
        }

        [Test]
        public void FailuresCarryTheSystemMessageOfTheLastError() {
            Assert.IsNull(DeviceInfoSet.GetClassName(StubDevices.UnknownClass));
            Assert.AreEqual("The class is invalid.", Kernel32.GetLastErrorMessage());
            Assert.IsNull(DeviceInfoSet.GetClassDescription(StubDevices.UnknownClass));
            Assert.IsNull(DeviceInstallation.GetClassPropertyKeys(new DeviceInterface(StubDevices.UnknownClass)));
            Assert.AreEqual("The class is invalid.", Kernel32.GetLastErrorMessage());

            using (var ports = new DeviceInterface(DeviceInterfacesClasses.GUID_DEVINTERFACE_COMPORT).GetDeviceInfoSet()) {
                var e = Assert.Throws<DeviceManagementException>(() => CdRom.IsDigitalPlaybackEnabled(ports, ports.GetDevices().First()));
                Assert.AreEqual("The parameter is incorrect.", e.Message);
            }

            using (var unknown = new DeviceIOControlHandle(@"\\?\no#such#device", DeviceAccess.Receive)) {
                Assert.IsTrue(unknown.IsInvalid);
                Assert.AreEqual("The system cannot find the file specified.", Kernel32.GetLastErrorMessage());
            }
        }

        [Test]
        public void MakeControlCodePacksTypeAccessFunctionAndMethod() {
            Assert.AreEqual(0x90018u, DeviceIOControl.FSCTL_LOCK_VOLUME);
            Assert.AreEqual(0x24048u, DeviceIOControl.MakeControlCode(DeviceIOControl.FILE_DEVICE_CD_ROM, 0x12, DeviceIOControl.METHOD_BUFFERED, DeviceIOControl.FILE_READ_ACCESS));
            Assert.AreEqual(0x7C007u, DeviceIOControl.MakeControlCode(DeviceIOControl.FILE_DEVICE_DISK, 1, DeviceIOControl.METHOD_NEITHER,
                                                                      DeviceIOControl.FILE_READ_ACCESS | DeviceIOControl.FILE_WRITE_ACCESS));
        }

        [Test]
        public void ParseStringListSplitsOnNulAndDropsTheTerminators() {
            const string multiSz = "first\0second\0\0";
            byte[] bytes = (Marshal.SystemDefaultCharSize == 2 ? Encoding.Unicode : Encoding.UTF8).GetBytes(multiSz);
            IntPtr buffer = Marshal.AllocHGlobal(bytes.Length);
            try {
                Marshal.Copy(bytes, 0, buffer, bytes.Length);
                CollectionAssert.AreEqual(new[] {"first", "second"}, DevicePropertyHandlers.ParseStringList(buffer, (uint) bytes.Length));
            } finally {
                Marshal.FreeHGlobal(buffer);
            }
        }

        [Test]
        public void BroadcastStructuresTellTheirTypeAndDrive() {
            var header = new DEV_BROADCAST_HDR {dbch_devicetype = (uint) DeviceType.PortDevice};
            Assert.IsTrue(header.IsPort());
            Assert.IsFalse(header.IsInterface() || header.IsHandle() || header.IsVolume());

            var volume = new DEV_BROADCAST_VOLUME {dbcv_unitmask = 0x0C};
            Assert.AreEqual("C", volume.GetDriveLetter());
            Assert.IsTrue(volume.IsPhysicalDeviceOrDrive());
            Assert.IsFalse(volume.IsMedia() || volume.IsNetworkVolume());
            volume.dbcv_unitmask = 0;
            Assert.IsNull(volume.GetDriveLetter());

            // The native DEV_BROADCAST_HANDLE's size: its name offset is a 32-bit LONG.
            Assert.AreEqual(IntPtr.Size == 8 ? 56 : 44, Marshal.SizeOf(typeof(DEV_BROADCAST_HANDLE)));
        }

        [Test]
        public void QueryRemoveVetoReachesTheSender() {
            using (var notification = new DeviceNotification()) {
                var handler = new DeviceNotificationHandler();
                notification.NotificationHandler = handler;
                bool veto = false;
                handler.DeviceQueryRemove += (sender, e) => ((DeviceNotificationCancelEventArgs) e).Cancel = veto;
                notification.Register(DeviceType.Interface);

                Assert.AreEqual(new IntPtr(1), StubDevices.DeviceChange(DBT_Event.DBT_DEVICEQUERYREMOVE, StubDevices.CdRomPath, DeviceType.Interface));
                veto = true;
                Assert.AreEqual(new IntPtr(0x424D5144), StubDevices.DeviceChange(DBT_Event.DBT_DEVICEQUERYREMOVE, StubDevices.CdRomPath, DeviceType.Interface));
            }
        }
    }
}
