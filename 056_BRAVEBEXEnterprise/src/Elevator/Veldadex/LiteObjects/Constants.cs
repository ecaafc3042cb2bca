using System;
using JALBERIO.Unified.Client.Framework;
using System.Linq;
using System.Text;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects
{
    /// <summary>
    /// This class contains all Const definitions
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// This is the ResourceName to make a Property of Veldadex Elevator as Sub-Node of Veldadex Mansion(Folder) in Tree-View.
        /// </summary>
        public const string ElevatorAddin = "ElevatorAddin";

        /// <summary>
        /// This is the ResourceName to make a Property of Veldadex Floor as Sub-Node of Veldadex Elevator in Tree-View.
        /// </summary>
        public const string FloorAddin = "FloorAddin";

        /// <summary>
        /// This is the ResourceName to make a Property of Veldadex DOP as Sub-Node of Veldadex Elevator in Tree-View.
        /// </summary>
        public const string DopAddin = "DopAddin";

        /// <summary>
        /// This is the ResourceName to make a Property of Veldadex COP as Sub-Node of Veldadex Elevator in Tree-View.
        /// </summary>
        public const string CopAddin = "CopAddin";

        /// <summary>
        /// This is the ResourceName of Default Landing Matrix Object,we all need to reference this const object.
        /// </summary>
        public const string DLMAddin = "VeldadexDefaultLandingMatrixAddin";

        /// <summary>
        /// This is the ResourceName of Global Landing Matrix Object,we all need to reference this const object.
        /// </summary>
        public const string GLMAddin = "VeldadexGlobalLandingMatrixAddin";

        /// <summary>
        /// This is the ResourceName of COP Clearance Landing Matrix Object,we all need to reference this const object.
        /// </summary>
        public const string CopClearanceAddin = "CopClearanceAddin";

        /// <summary>
        /// This is the ResourceName to make a Property of RCGIF.
        /// </summary>
        public const string DirectElevatorAddin = "DirectElevatorAddin";

        /// <summary>
        /// This is the ResourceName of DOP Clearance Landing Matrix Object,we all need to reference this const object.
        /// </summary>
        public const string DopClearanceAddin = "DopClearanceAddin";
        /// <summary>
        /// ChangeStatus journal Message Type Full Name
        /// </summary>
        public const string JournalStateChangeMessageFormat = "ACVS.Enterprise.Common.Journal.JournalStateChange";

        /// <summary>
        /// Journal Activity Message Type Full Name
        /// </summary>
        public const string JournalActivityMessageFormat = "BRAVEBEX.Enterprise.Elevator.Veldadex.Victor.JournalMessageTypes.JournalVeldadexMessage";
        /// <summary>
        /// This is the ResourceName of the Personal Group.
        /// </summary>
        public const string PersonalGroupAddin = "PersonalGroupAddin";
        /// <summary>
        /// Get the ObjectDefinition's Resource Name.
        ///  ex: ObjectDefinitionResourceName + " - " + ItemResourceName
        /// </summary>
        /// <param name="enumType">The Type of Enum that the convert object from</param>
        /// <param name="enumValue">The Value of Enum that the convert object from</param>
        /// <returns>ObjectDefinitionResourceName + " - " + ItemResourceName</returns>
        public static string GetObjectDefinitionResourceName(Type enumType, object enumValue)
        {
            // Non-enum or null input yields an empty string instead of throwing. Enum.GetName
            // would throw on a non-enum type.
            if (null == enumType || !enumType.IsEnum || enumValue == null)
            {
                return string.Empty;
            }

            // The enum type's full name itself is used as the resource key for the definition part
            // of the label.
            string enumName = ManagedResources.FindResourceString(enumType.FullName);

            // The item key is "<enum full name>_<member name>". For a nested enum such as
            // Definitions.FloorStatus.Secure, FullName uses '+', giving
            // "...LiteObjects.Definitions+FloorStatus_Secure".
            StringBuilder itemStr = new StringBuilder();
            itemStr.Append(enumType.FullName);
            itemStr.Append("_");
            // If enumValue is not a defined member, Enum.GetName returns null and the key ends in
            // "_".
            itemStr.Append(Enum.GetName(enumType, enumValue));

            // The result has the form "<definition text> - <item text>", matching the summary's
            // example.
            return enumName + " - " + ManagedResources.FindResourceString(itemStr.ToString());
        }
    }
}
