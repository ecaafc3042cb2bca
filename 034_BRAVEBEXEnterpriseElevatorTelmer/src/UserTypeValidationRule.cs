/*
 * Checks a whole grid row at once: a door map entry with a DoorID of zero or less fails with a
 * localized message, and every other value passes.
 */
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.UserTypeAddin
{
    public class UserTypeValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var bindingGrp = value as BindingGroup;
            // The value is a BindingGroup only when the rule runs for a whole row, so any other
            // value passes unchecked.
            if (bindingGrp == null) return ValidationResult.ValidResult;
            
            var lite = bindingGrp.Items[0] as TelmerioEsElevatorDirectDoorMapLite;

            if (lite == null)
                return ValidationResult.ValidResult;

            // For example, DoorID 0 fails here while DoorID 5 passes.
            if (lite.DoorID <= 0)
                return new ValidationResult(false, ManagedResources.FindResourceString("TelmerioUserType_GroupName"));

            return ValidationResult.ValidResult;
        }
    }
}
