/*
 * Registers a client component for JalvaroZoneFloorMapObject. Its attribute sets the default edit
 * verb and the Kiosk icon and image resources. The component exposes a JalvaroZoneFloorEditor as
 * its edit UI and registers no executors.
 */
using System.Windows.Forms;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using BRAVEBEX.Enterprise.Client.Jalvaro.Properties;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;


namespace BRAVEBEX.Enterprise.Client.Jalvaro
{
    [ClientComponent(typeof(JalvaroZoneFloorMapObject), DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", IconResourceName = "Kiosk", ImageResourceName = "Kiosk")]
    internal class JalvaroZoneFloorClientComponent : PlatformClientComponent
    {
        [ClientComponentEditUI]
        public Control ClientComponentEditUi => new JalvaroZoneFloorEditor();

        /// <summary>
        /// The body is empty, so this component adds no executors of its own.
        /// </summary>
        public override void RegisterExecutors()
        {
        }
    }
}
