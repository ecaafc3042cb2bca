/*
 * Row-level validation for schedule/landing grid rows. Anything that is not a BindingGroup whose
 * first item is a LandingMatrixScheduleMapLite passes. Otherwise the row fails with a localized
 * message when LandingMatrixID, then ScheduleID, is not positive.
 */
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using JALBERIO.Unified.Client.Framework;
using BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.DopAddin
{
    /// <summary>
    /// General rules for the ScheduleLandingMatrix validation
    /// </summary>
    public class ScheduleLandingValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if((value is BindingGroup == false))
            {
                return ValidationResult.ValidResult;
            }
            var bindingGroup = value as BindingGroup;

            // Only the first item of the group is inspected, so the group must contain at least
            // one item.
            if ((bindingGroup.Items[0] is LandingMatrixScheduleMapLite == false)
                || (bindingGroup.Items[0] as LandingMatrixScheduleMapLite) == null)
            {
                return ValidationResult.ValidResult;
            }

            var propertyChange = bindingGroup.Items[0] as LandingMatrixScheduleMapLite;

            // The landing matrix is checked first, so a row with both IDs at 0 reports only the
            // DopAddin_SchLandingName message.
            if (propertyChange.LandingMatrixID <= 0)
            {
                return new ValidationResult(false, ManagedResources.FindResourceString("DopAddin_SchLandingName"));
            }

            if (propertyChange.ScheduleID <= 0)
            {
                return new ValidationResult(false, ManagedResources.FindResourceString("DopAddin_SchName"));
            }

            return ValidationResult.ValidResult;
        }
    }
}
