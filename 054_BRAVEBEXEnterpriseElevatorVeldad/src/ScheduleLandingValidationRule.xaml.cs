/*
 * Validates one grid row as a WPF ValidationRule. It takes a BindingGroup and reads its first item
 * as an ElevatorDirectDoorMapLite. It rejects a missing door, a floor outside 1 to 64, or a door
 * already used on a COP. The checks run in order and the first failure returns its resource
 * message, so the server lookups in ValidateCopDoorID are made only for rows that pass the local
 * checks.
 */
using System.Globalization;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.DirectElevatorAddin
{
    public class ScheduleLandingValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var bindingGroup = value as System.Windows.Data.BindingGroup;
            // A value that is not a BindingGroup, such as a single cell's value, passes without
            // any checks.
            if (bindingGroup == null)
            {
                return ValidationResult.ValidResult;
            }
            // Only the first item of the group is checked.
            var doorObj = bindingGroup.Items[0] as ElevatorDirectDoorMapLite;
            if (doorObj == null)
            {
                return ValidationResult.ValidResult;
            }
            // A DoorID of zero or below counts as no door chosen.
            if (doorObj.DoorID <= 0)
            {
                return new ValidationResult(false, ManagedResources.FindResourceString("DirectAccess_Empty"));
            }
            // Floors 1 to 64 pass; for example, 0 or 65 returns the DirectAccess_Floor message.
            if (doorObj.FloorID > 64 || doorObj.FloorID < 1)
            {
                return new ValidationResult(false, ManagedResources.FindResourceString("DirectAccess_Floor"));
            }
            if (string.IsNullOrEmpty(doorObj.FloorID.ToString()))
            {
                return new ValidationResult(false, ManagedResources.FindResourceString("DirectAccess_Empty"));
            }
            if (string.IsNullOrEmpty(doorObj.TerminalID.ToString()))
            {
                return new ValidationResult(false, ManagedResources.FindResourceString("DirectAccess_Empty"));
            }

            // This is the last check, so a row with a bad door or floor never causes a server
            // call.
            if (!ValidateCopDoorID(doorObj.DoorID))
            {
                return new ValidationResult(false,ManagedResources.FindResourceString("DoorNotUnique") );
            }

            return ValidationResult.ValidResult;
        }
        /// <summary>
        /// It runs the same two COP lookups as DirectElevatorDoorMap.ValidateCopDoorID but shows no
        /// message box; Validate turns false into the DoorNotUnique result.
        /// </summary>
        public bool ValidateCopDoorID(int doorID)
        {
            // 0 and int.MinValue skip both lookups and return true; Validate has already rejected
            // both through its DoorID <= 0 check.
            if (doorID != int.MinValue && doorID != 0 && !string.IsNullOrWhiteSpace(doorID.ToString()))
            {
                var arguments = new object[] { doorID };
                var criteria = new CollectionCriteria();
                criteria.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(CopLite));
                criteria.WhereClause = "FrontDoorID = ?";
                criteria.Arguments = arguments;
                // All matching COPs come back in one page, and only whether the count is above
                // zero matters.
                criteria.PageSize = int.MaxValue;
                criteria.PageNumber = 1;
                criteria.RemoteProxyOption = RemoteProxyOption.None;

                var resultFrontDoor = ClientServerConnection.Instance.FindObservableCollection(criteria, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
                if (resultFrontDoor != null && resultFrontDoor.Count > 0)
                {
                    return false;
                }

                // Runs only when no COP uses the door as its front door; a match as a rear door
                // also returns false.
                var copargs = new object[] { doorID };
                var criteriaCop = new CollectionCriteria();
                criteriaCop.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(CopLite));
                criteriaCop.WhereClause = "RearDoorID = ?";
                criteriaCop.Arguments = copargs;
                criteriaCop.PageSize = int.MaxValue;
                criteriaCop.PageNumber = 1;
                criteriaCop.RemoteProxyOption = RemoteProxyOption.None;

                var resultRearDoor = ClientServerConnection.Instance.FindObservableCollection(criteriaCop, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
                if (resultRearDoor != null && resultRearDoor.Count > 0)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
