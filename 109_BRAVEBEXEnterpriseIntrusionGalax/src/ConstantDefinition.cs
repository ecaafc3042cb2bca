namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    /// <summary>
    /// This class is used to define the different XML actions for Galaxy server configuration file
    /// </summary>
    public class ConstantDefinition
    {
        #region Constants

        /// <summary>
        /// Constant string defining the Zone type
        /// </summary>
        public const string Zone = "Zone";

        /// <summary>
        /// Constant string defining the Bypass Status
        /// </summary>
        public const string BypassStatus = "BypassStatus";

        /// <summary>
        /// Constant string defining the Zone Assignment
        /// </summary>
        public const string ZoneAssignment = "ZoneAssignment";
        
        /// <summary>
        /// Constant string defining the Zone Definition
        /// </summary>
        public const string ZoneDefinition = "ZoneDefinition";

        /// <summary>
        /// Constant string defining the Zone Attribute
        /// </summary>
        public const string ZoneAttribute = "ZoneAttribute";

        /// <summary>
        /// Constant string defining the System Timer
        /// </summary>
        public const string SystemTimer = "SystemTimer";


        /// <summary>
        /// Constant string defining the Zone Label
        /// </summary>
        public const string ZoneLabel = "ZoneLabel";

        /// <summary>
        /// Constant string defining the Partition Label
        /// </summary>
        public const string PartitionLabel = "PartitionLabel";

        /// <summary>
        /// Constant string defining From Section
        /// </summary>
        public const string FromSection = "FromSection";

        /// <summary>
        /// Constant string defining To Section
        /// </summary>
        public const string ToSection = "ToSection";
        
        /// <summary>
        /// Constant string defining Sub Sections
        /// </summary>
        public const string SubSections = "SubSections";

        /// <summary>
        /// Constant string defining the Panel GUID
        /// </summary>
        public const string PanelGuid = "PanelGuid";

        /// <summary>
        /// Constant firmware file size to verify the validity of the firmware
        /// </summary>
        public const int FirmwareFileMinimumSize = 256;

        /// <summary>
        /// Constant defining the maximum number of users defined on the panel
        /// </summary>
        public const int MaxUserNumber = 16;
       
        /// <summary>
        /// Constant showing the future use of user access attribute 1
        /// </summary>
        public const int FutureUseUserAccessAttribute1 = 5;

        /// <summary>
        /// Constant showing the future use of user access attribute 2
        /// </summary>
        public const int FutureUseUserAccessAttribute2 = 6;
        
        /// <summary>
        /// Constant defining the total number of user access attributes
        /// </summary>
        public const int TotalNumberOfUserAccessAttributes = 6;

        #endregion 

        #region Actions

        /// <summary>
        /// Panel actions
        /// </summary>
        public static string GalaxyPanelActionTargetType = "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.GalaxyCCurePanel";

        /// <summary>
        /// Area actions
        /// </summary>
        public static string GalaxyPartitionActionTargetType = "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.GalaxyCCurePartition";

        /// <summary>
        /// Zone actions
        /// </summary>
        public static string GalaxyZoneActionTargetType = "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.GalaxyCCureZone";

        /// <summary>
        /// Output actions
        /// </summary>
        public static string GalaxyOutputActionTargetType = "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.GalaxyCCureOutput";

        #region Panel Actions

        /// <summary>
        /// Synchronize the panel, area and zone action
        /// </summary>
        public static string GalaxySynchronizationAction = "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.SyncCommand";

        #endregion

        #region Zone Actions

        /// <summary>
        /// Bypass zone action
        /// </summary>
        public static string GalaxyBypassZoneAction = "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.BypassZoneCommand";

        /// <summary>
        /// Reset zone action
        /// </summary>
        public static string GalaxyResetZoneAction = "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.ResetZoneCommand";
       
        #endregion

        #region Area Actions

        /// <summary>
        /// Arm area action
        /// </summary>
        public static string GalaxyArmAction = "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.ArmPartitionCommand";

        /// <summary>
        /// Disarm area action
        /// </summary>
        public static string GalaxyDisarmAction = "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.DisarmPartitionCommand";
 
        #endregion

        #region Output Actions

        /// <summary>
        /// Activate Output action
        /// </summary>
        public static string GalaxyOutputActiveAction = "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.ActivateOutputCommand";

        /// <summary>
        /// Deactivate the Output
        /// </summary>
        public static string GalaxyOutputInactiveAction = "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.DeactivateOutputCommand";

        #endregion

        #endregion
    }
}
