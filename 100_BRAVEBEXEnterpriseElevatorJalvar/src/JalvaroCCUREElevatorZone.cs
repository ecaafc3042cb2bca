/*
 * Exposes an elevator zone's index, name and object ID, all held in the base object's keyed
 * property store and read back through its string indexer. Each getter substitutes a default when
 * nothing is stored: Int32.MinValue for the integers and an empty string for the name. The
 * attributes make the properties user-selectable, attach tooltip resources and text box controls,
 * and leave them out of event audit detail. ObjectID has only a getter here, so it cannot be
 * assigned through this type.
 */
using System;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;

using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects
{
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroZoneObject"), UserSelectable]
    public class JalvaroCCUREElevatorZone : JalvaroZoneObject
    {
        [UserSelectable]
        [ToolTipText(typeof(JalvaroCCUREElevatorZone), "SchClearanceLandingMatrixClearanceIDToolTipText")]
        [UserInterfaceProperty(QuickSearch = false, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.Event)]
        public override int ZoneIndex
        {
            // A null slot comes back as Int32.MinValue, so an unset index can be told apart from a
            // stored index such as 0.
            get { object value = this["ZoneIndex"]; return value == null ? Int32.MinValue : (int)value; }
            set { this["ZoneIndex"] = value; }
        }

        [UserSelectable]
        [ToolTipText(typeof(JalvaroCCUREElevatorZone), "SchClearanceLandingMatrixNameToolTipText")]
        [UserInterfaceProperty(QuickSearch = false, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.Event)]
        public override string ZoneName
        {
            // Callers never receive null from this getter; an unset name reads as an empty string.
            get { object value = this["ZoneName"]; return value == null ? string.Empty : (string)value; }
            set { this["ZoneName"] = value; }
        }

        [UserSelectable(UserSelectableParams.DefinedAsChild)]
        [ToolTipText(typeof(JalvaroCCUREElevatorZone), "SchClearanceLandingMatrixClearanceIDToolTipText")]
        [UserInterfaceProperty(QuickSearch = false, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.Event)]
        public override int ObjectID
        {
            // Like the other getters, this returns Int32.MinValue when ObjectID
            // has not been stored.
            get { object value = this["ObjectID"]; return value == null ? Int32.MinValue : (int)value; } 
        }
    }
}
