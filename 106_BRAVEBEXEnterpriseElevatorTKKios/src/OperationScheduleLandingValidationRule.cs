using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using ManagedResources = JALBERIO.Unified.Client.Framework.ManagedResources;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;

namespace BRAVEBEX.Enterprise.Elevator.TK.KioskAddin
{
    /// <summary>
    /// Row rule run after the edited values are written back (UpdatedValue). Items[0] is the row's
    /// map object.
    /// </summary>
    public class OperationScheduleLandingValidationRule : ValidationRule
    {
        //Default Validation Rule will be used when the rule property is set to default and validate method gets called
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var bGroup = value as BindingGroup;

            // Never proced if the BindingGroup is null
            if (bGroup == null)
                return ValidationResult.ValidResult;

            var scheduleMatrix = bGroup.Items[0] as BelreRenEsDecOperationModeScheduleMapLite;

            // Never proced if the schedule map is null
            if (scheduleMatrix == null)
                return ValidationResult.ValidResult;

            // Operation mode value validation
            if (scheduleMatrix.OperationModeID < 0)
                return new ValidationResult(false, ManagedResources.FindResourceString("TkKioskAddin_OperationName"));

            // Schedule value validation
            if (scheduleMatrix.ScheduleID <= 0)
                return new ValidationResult(false, ManagedResources.FindResourceString("TkKioskAddin_SchName"));
            
            return ValidationResult.ValidResult;
        }
    }

    /// <summary>
    /// Fails when any row, this one included, has no schedule, or when two rows share a schedule
    /// ID. CurrentCollection must be set and its Source must be the grid's ObservableCollection
    /// before validation runs.
    /// </summary>
    public class OperationScheduleDuplicateValidationRule : ValidationRule
    {
        //Default Validation Rule will be used when the rule property is set to default and validate method gets called
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {

            // Schedule validations
            if (value != null)
            {
                var lMatrix = (ObservableCollection<BelreRenEsDecOperationModeScheduleMapLite>)CurrentCollection.Source;
                var bGroup = value as BindingGroup;
                // Never proced if the BindingGroup is null
                if (bGroup == null)
                    return ValidationResult.ValidResult;

                var scheduleMatrix = bGroup.Items[0] as BelreRenEsDecOperationModeScheduleMapLite;

                if (lMatrix != null)
                {

                    foreach (BelreRenEsDecOperationModeScheduleMapLite match in lMatrix)
                    {
                        // Every row, the edited one included, must have a schedule
                        if (match.ScheduleID == 0)
                        {
                            return new ValidationResult(false, ManagedResources.FindResourceString("TkUserTypeScheduleError"));
                        }

                        // Rows with the same hash code as the edited row are skipped, so the row
                        // is not compared with itself.
                        if (scheduleMatrix.GetHashCode() != match.GetHashCode())
                        {

                            // Schedule Validation
                            if (scheduleMatrix.ScheduleID == 0)
                            {
                                return new ValidationResult(false, ManagedResources.FindResourceString("TkUserTypeScheduleError"));
                            }
                            else if (scheduleMatrix.ScheduleID.ToString(CultureInfo.InvariantCulture) == match.ScheduleID.ToString(CultureInfo.InvariantCulture))
                            {
                                return new ValidationResult(false, ManagedResources.FindResourceString("TkUserTypeScheduleError"));
                            }
                        }
                    }
                }

            }
            return new ValidationResult(true, null);
        }
        public CollectionViewSource CurrentCollection { get; set; }
    }
}
