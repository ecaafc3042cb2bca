/*
 * Checks a grid row's edit group before it commits. It rejects the row when its clearance or
 * schedule ID is not positive. The clearance is checked first, so a new row with both IDs still at
 * 0 reports only the clearance message. Anything that is not a binding group, or whose first item
 * is not a clearance map, passes.
 */
using System;
using System.Windows.Controls;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using JALBERIO.Unified.Client.Framework;

namespace BRAVEBEX.Enterprise.Elevator.TK.KioskAddin
{
    public class ClearanceSchduleValidationRule : ValidationRule
    {
        public override ValidationResult Validate(Object value, System.Globalization.CultureInfo cultureInfo)
        {
           System.Windows.Data.BindingGroup group = value as System.Windows.Data.BindingGroup;
            if (group == null) return ValidationResult.ValidResult;

            // Only the first item of the group is examined, which is the row object being edited.
            BelreRenDecClearanceMapLite decClearanceMapLite = group.Items[0] as BelreRenDecClearanceMapLite;
            if (decClearanceMapLite == null) return ValidationResult.ValidResult;

            if (decClearanceMapLite.ClearanceObjectID <= 0)
            {
                return new ValidationResult(false, ManagedResources.FindResourceString("TkKioskAddin_ClearanceName"));
            }
            if (decClearanceMapLite.ScheduleID <= 0)
            {
                return new ValidationResult(false, ManagedResources.FindResourceString("TkKioskAddin_SchName"));
            }

            return ValidationResult.ValidResult;
        }
    }
}
