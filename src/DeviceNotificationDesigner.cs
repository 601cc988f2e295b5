/*
 * Designer for the adapter that offers an empty verb list, so the component shows no extra
 * designer commands.
 */
namespace DeviceManagement {
    using System.ComponentModel.Design;

    public class DeviceNotificationDesigner : ComponentDesigner {
        public override DesignerVerbCollection Verbs {
            get {
                return new DesignerVerbCollection();
            }
        }
    }
}
