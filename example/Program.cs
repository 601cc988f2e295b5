/*
 * Example program: runs each job of the library once against the stand-ins of stubs/ and prints
 * what it returns. Run under Mono with an X display (Xvfb) for the Windows Forms parts.
 */
namespace DeviceManagement.Example {
    using System;
    using System.Linq;
    using System.Windows.Forms;

    internal static class Program {

        [STAThread]
        private static void Main() {
            Console.WriteLine("1. Device information sets");
            using (var all = DeviceInfoSet.GetAllClasses())
            using (var present = DeviceInfoSet.GetAllClassesPresent())
            using (var cdroms = new DeviceInterface(DeviceInterfacesClasses.GUID_DEVINTERFACE_CDROM).GetDeviceInfoSet()) {
                Console.WriteLine("   all classes: {0} devices, present: {1}, present CD-ROMs: {2}, HasInterface: {3}/{4}",
                                  all.GetDevices().Count(), present.GetDevices().Count(), cdroms.GetDevices().Count(),
                                  present.HasInterface(), cdroms.HasInterface());

                Console.WriteLine("2. Device interfaces");
                foreach (DeviceInterfaceData data in cdroms.GetDeviceInterfaceData(cdroms.GetDevices().First())) {
                    Console.WriteLine("   {0} {1} {2}", data.InterfaceClassGuid, data.Flags, data.DevicePath);
                }

                Console.WriteLine("3. Setup classes");
                foreach (Guid classGuid in new[] {DeviceClasses.GUID_DEVCLASS_CDROM, DeviceClasses.GUID_DEVCLASS_VOLUME, DeviceClasses.GUID_DEVCLASS_PORTS}) {
                    Console.WriteLine("   {0}: {1}, icon {2}", DeviceInfoSet.GetClassName(classGuid),
                                      DeviceInfoSet.GetClassDescription(classGuid), DeviceInfoSet.GetClassIcon(classGuid) != IntPtr.Zero);
                }
                var keys = DeviceInstallation.GetClassPropertyKeys(new DeviceInterface(DeviceInterfacesClasses.GUID_DEVINTERFACE_CDROM));
                Console.WriteLine("   class property keys: {0}", keys == null ? "null" : string.Join(", ", keys));
                keys = DeviceInstallation.GetClassPropertyKeys(new DeviceInterface(StubDevices.UnknownClass));
                Console.WriteLine("   unknown interface class keys: {0}, {1}", keys == null ? "null" : string.Join(", ", keys), Kernel32.GetLastErrorMessage());
                Console.WriteLine("   unknown class: {0}, {1}", DeviceInfoSet.GetClassName(StubDevices.UnknownClass) ?? "null", Kernel32.GetLastErrorMessage());
                all.Dispose();
                try {
                    all.GetDevices();
                } catch (DeviceInstallationException e) {
                    Console.WriteLine("   disposed set: DeviceInstallationException: {0}", e.Message);
                }

                Console.WriteLine("4. DeviceImageList");
                var imageList = new ImageList();
                var deviceImages = new DeviceImageList(imageList);
                Console.WriteLine("   icon {0}x{1}, images CD-ROM {2}, Volume {3}, unknown {4}, list holds {5}",
                                  deviceImages.GetClassIcon(DeviceClasses.GUID_DEVCLASS_CDROM).Width, deviceImages.GetClassIcon(DeviceClasses.GUID_DEVCLASS_CDROM).Height,
                                  deviceImages.GetImage(DeviceClasses.GUID_DEVCLASS_CDROM), deviceImages.GetImage(DeviceClasses.GUID_DEVCLASS_VOLUME),
                                  deviceImages.GetImage(StubDevices.UnknownClass), imageList.Images.Count);

                Console.WriteLine("5. Device property values");
                DeviceInfo cdrom = cdroms.GetDevices().First();
                Console.WriteLine("   friendly name: {0}", PropertyReader.ReadProperty(cdroms, cdrom, 14, DevicePropertyHandlers.ParseString).Value);
                Console.WriteLine("   class GUID: {0}", PropertyReader.ReadProperty(cdroms, cdrom, 10, DevicePropertyHandlers.ParseGuid).Value);
                Console.WriteLine("   hardware IDs: {0}", string.Join(", ", (System.Collections.Generic.IEnumerable<string>) PropertyReader.ReadProperty(cdroms, cdrom, 3, DevicePropertyHandlers.ParseStringList).Value));
                Console.WriteLine("   capabilities: 0x{0:X}", PropertyReader.ReadProperty(cdroms, cdrom, 17, DevicePropertyHandlers.ParseUInt32).Value);

                Console.WriteLine("6. CD-ROM digital playback");
                Console.WriteLine("   enabled: {0}", CdRom.IsDigitalPlaybackEnabled(cdroms, cdrom));
                CdRom.EnableDigitalPlayback(cdroms, cdrom, true);
                Console.WriteLine("   after enable: {0}", CdRom.IsDigitalPlaybackEnabled(cdroms, cdrom));
                CdRom.EnableDigitalPlayback(cdroms, cdrom, false);
                Console.WriteLine("   after disable: {0}", CdRom.IsDigitalPlaybackEnabled(cdroms, cdrom));
                using (var ports = new DeviceInterface(DeviceInterfacesClasses.GUID_DEVINTERFACE_COMPORT).GetDeviceInfoSet()) {
                    try {
                        CdRom.IsDigitalPlaybackEnabled(ports, ports.GetDevices().First());
                    } catch (DeviceManagementException e) {
                        Console.WriteLine("   on a port: DeviceManagementException: {0}", e.Message);
                    }
                }
            }

            Console.WriteLine("7. Device I/O control");
            Console.WriteLine("   FSCTL_LOCK_VOLUME 0x{0:X}, MakeControlCode(FILE_DEVICE_CD_ROM, 0x12, 0, 1) 0x{1:X}", DeviceIOControl.FSCTL_LOCK_VOLUME,
                              DeviceIOControl.MakeControlCode(DeviceIOControl.FILE_DEVICE_CD_ROM, 0x12, 0, 1));
            using (var volume = new DeviceIOControlHandle(StubDevices.VolumeE, DeviceAccess.SendReceive)) {
                Console.WriteLine("   lock {0}, lock again {1}, dismount {2}, unlock {3}, unlock again {4}",
                                  volume.Send(DeviceIOControl.FSCTL_LOCK_VOLUME), volume.Send(DeviceIOControl.FSCTL_LOCK_VOLUME),
                                  volume.Send(DeviceIOControl.FSCTL_DISMOUNT_VOLUME), volume.Send(DeviceIOControl.FSCTL_UNLOCK_VOLUME),
                                  volume.Send(DeviceIOControl.FSCTL_UNLOCK_VOLUME));
            }
            using (var unknown = new DeviceIOControlHandle(@"\\?\no#such#device", DeviceAccess.Receive)) {
                Console.WriteLine("   unknown path: invalid {0}, {1}", unknown.IsInvalid, Kernel32.GetLastErrorMessage());
            }

            Console.WriteLine("8. Device-change notifications");
            using (var notification = new DeviceNotification()) {
                var handler = new DeviceNotificationHandler();
                notification.NotificationHandler = handler;
                bool veto = false;
                string eventName = null;
                EventHandler<DeviceNotificationEventArgs> print = (sender, e) =>
                    Console.WriteLine("   {5}: interface {0}, handle {1}, port {2}, volume {3}{4}", e.IsInterface(), e.IsHandle(), e.IsPort(), e.IsVolume(),
                                      e.IsInterface() ? " " + e.GetInterface().Name : e.IsPort() ? " " + e.GetPort().Name : "", eventName);
                handler.DeviceArrival += print;
                handler.DeviceRemoveComplete += print;
                handler.DeviceRemovePending += print;
                handler.DeviceQueryRemoveFailed += print;
                handler.DeviceSpecific += print;
                handler.DeviceNodesChanged += print;
                handler.DeviceConfigurationChanged += print;
                handler.QueryChangeConfiguration += print;
                handler.ConfigurationChangeCanceled += print;
                handler.DeviceQueryRemove += (sender, e) => ((DeviceNotificationCancelEventArgs) e).Cancel = veto;
                Func<DBT_Event, string, DeviceType, IntPtr> send = (deviceEvent, path, type) => {
                    eventName = deviceEvent.ToString();
                    return StubDevices.DeviceChange(deviceEvent, path, type);
                };
                notification.Register(DeviceType.Interface);
                send(DBT_Event.DBT_DEVICEARRIVAL, StubDevices.CdRomPath, DeviceType.Interface);
                send(DBT_Event.DBT_DEVICEARRIVAL, StubDevices.PortPath, DeviceType.PortDevice);
                foreach (var deviceEvent in new[] {DBT_Event.DBT_DEVICETYPESPECIFIC, DBT_Event.DBT_DEVNODES_CHANGED, DBT_Event.DBT_CONFIGCHANGED,
                                                   DBT_Event.DBT_QUERYCHANGECONFIG, DBT_Event.DBT_CONFIGCHANGECANCELED}) {
                    send(deviceEvent, StubDevices.CdRomPath, DeviceType.FileSystemHandle);
                }
                Console.WriteLine("   query-remove allowed: 0x{0:X}", send(DBT_Event.DBT_DEVICEQUERYREMOVE, StubDevices.CdRomPath, DeviceType.Interface).ToInt64());
                veto = true;
                Console.WriteLine("   query-remove vetoed: 0x{0:X}", send(DBT_Event.DBT_DEVICEQUERYREMOVE, StubDevices.CdRomPath, DeviceType.Interface).ToInt64());
                send(DBT_Event.DBT_DEVICEQUERYREMOVEFAILED, StubDevices.CdRomPath, DeviceType.Interface);
                send(DBT_Event.DBT_DEVICEREMOVEPENDING, StubDevices.CdRomPath, DeviceType.Interface);
                send(DBT_Event.DBT_DEVICEREMOVECOMPLETE, StubDevices.CdRomPath, DeviceType.Interface);
            }

            Console.WriteLine("9. Volume notifications");
            using (var notification = new DeviceNotification()) {
                var handler = new VolumeNotificationHandler();
                notification.NotificationHandler = handler;
                EventHandler<DeviceNotificationEventArgs> print = (sender, e) =>
                    Console.WriteLine("   volume {0}: media {1}, network {2}, physical {3}", e.GetVolume().DriveLetter, e.GetVolume().IsMedia(),
                                      e.GetVolume().IsNetworkVolume(), e.GetVolume().IsPhysicalDeviceOrDrive());
                handler.VolumeArrival += print;
                handler.VolumeRemoveComplete += print;
                notification.Register(DeviceType.LogicalVolume);
                StubDevices.DeviceChange(DBT_Event.DBT_DEVICEARRIVAL, StubDevices.VolumeE, DeviceType.LogicalVolume);
                StubDevices.DeviceChange(DBT_Event.DBT_DEVICEREMOVECOMPLETE, StubDevices.VolumeZ, DeviceType.LogicalVolume);
            }

            Console.WriteLine("10. WinForms extender");
            using (var form = new Form()) {
                var button = new Button();
                form.Controls.Add(button);
                var adapter = new DeviceNotificationAdapter();
                adapter.SetReceiveNotifications(button, true);
                Console.WriteLine("   before the handle: answer {0}", StubDevices.DeviceChange(DBT_Event.DBT_DEVICEARRIVAL, StubDevices.CdRomPath, DeviceType.Interface));
                Console.WriteLine("   receives notifications: {0}, handle {1}, answer {2}", adapter.GetReceiveNotifications(button), button.Handle != IntPtr.Zero,
                                  StubDevices.DeviceChange(DBT_Event.DBT_DEVICEARRIVAL, StubDevices.CdRomPath, DeviceType.Interface));
                Console.WriteLine("   designer verbs: {0}", new DeviceNotificationDesigner().Verbs.Count);
            }
        }
    }
}
