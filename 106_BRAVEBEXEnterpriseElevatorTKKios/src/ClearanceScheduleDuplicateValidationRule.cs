/*
 * Rejects a row whose schedule and clearance pair already appears on another row of the collection
 * behind CurrentCollection. The edited row's item comes from the binding group. Every item in the
 * source is compared with it, and a match on both IDs makes the row invalid. For example, a second
 * row set to schedule 5 and clearance 7 fails if any other row already holds 5 and 7. A row with
 * only one matching ID passes.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using JALBERIO.Unified.Client.Framework;
using System.Collections.ObjectModel;

namespace BRAVEBEX.Enterprise.Elevator.TK.KioskAddin
{
    public class ClearanceScheduleDuplicateValidationRule : ValidationRule
    {
        /// <summary>
        /// Must be set before validation runs with a non-null value, because its Source is cast
        /// straight to the observable collection of clearance maps.
        /// </summary>
        public CollectionViewSource CurrentCollection
        {
            get;
            set;
        }

        public override ValidationResult Validate(Object value, System.Globalization.CultureInfo cultureInfo)
        {
            if (value != null)
            {
                var currentCollectionForValidation = (ObservableCollection<BelreRenDecClearanceMapLite>)CurrentCollection.Source;

                var errorMessage = ManagedResources.FindResourceString("TkClearanceScheduleError");

                System.Windows.Data.BindingGroup group = value as System.Windows.Data.BindingGroup;
                if (group == null) return ValidationResult.ValidResult;

                BelreRenDecClearanceMapLite currentDecClearanceMapLite = group.Items[0] as BelreRenDecClearanceMapLite;
               
                foreach (BelreRenDecClearanceMapLite existingDecClearanceMapLite in currentCollectionForValidation)
                {
                    // Hash codes are used to tell the edited item apart from the other rows, so
                    // the row is not reported as a duplicate of itself.
                    if (currentDecClearanceMapLite.GetHashCode() != existingDecClearanceMapLite.GetHashCode())
                    {
                        if (currentDecClearanceMapLite.ScheduleID == existingDecClearanceMapLite.ScheduleID && currentDecClearanceMapLite.ClearanceObjectID == existingDecClearanceMapLite.ClearanceObjectID)
                        {
                            return new ValidationResult(false, errorMessage);
                        }
                    }
                }
            }

            // A null value, and a scan that finds no match, both end here as valid.
            return new ValidationResult(true, null);
        }
    }
}
