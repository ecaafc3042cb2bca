/*
 * Builds serializable manual actions that change one status property on a Galaxy intrusion object:
 * outputs, partitions and zones. Each Galaxy...ManualAction class derives from SetProperty and, in
 * its constructor, fixes the property name and the integer value to write. The caller supplies
 * only a configuration type string. Each parameterless command class passes that string as a fully
 * qualified action name, so creating a command gives an action whose property, value and
 * configuration type are already set. The actions come in opposite pairs that write the same
 * property with different enum values.
 */
using System;
using System.Globalization;

using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.Interfaces;

using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects
{
    // Output
    [Serializable]
    public class ActivateOutputCommand : GalaxyActivateOutputManualAction
    {
        /// <summary>
        /// The string passed to the base becomes ConfigurationType. The property and value come
        /// from the base constructor, so this class adds only the action name.
        /// </summary>
        public ActivateOutputCommand()
            : base("BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient.ActivateOutputAction")
        {
        }
    }

    [Serializable]
    public class GalaxyActivateOutputManualAction : SetProperty, ICauseListAction, ITargetAction, IActionExecutor
    {
        /// <summary>
        /// Only the configuration type varies between instances, so every instance writes the same
        /// property and value.
        /// </summary>
        public GalaxyActivateOutputManualAction(string configurationtype) : base()
		{
			Property = "ActiveStatus";
            // Parsing the enum's own name gives back the same member, so Value ends up as the
            // integer behind OutputActiveStatusEnum.Active. Value holds that integer rather than the
            // enum member.
            Value = Convert.ToInt32(Enum.Parse(typeof(OutputActiveStatusEnum), OutputActiveStatusEnum.Active.ToString()), CultureInfo.InvariantCulture);
            ConfigurationType = configurationtype;
		}
    }

    [Serializable]
    public class DeactivateOutputCommand : GalaxyDeactivateOutputManualAction
    {
        /// <summary>
        /// Same pattern as the activate command, naming the deactivate action instead.
        /// </summary>
        public DeactivateOutputCommand()
            : base("BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient.DeactivateOutputAction")
        {
        }
    }

    [Serializable]
    public class GalaxyDeactivateOutputManualAction : SetProperty, ICauseListAction, ITargetAction, IActionExecutor
    {
        public GalaxyDeactivateOutputManualAction(string configurationtype) : base()
		{
			Property = "ActiveStatus";
            // This is the same property as the activate action, set to the integer of
            // OutputActiveStatusEnum.Inactive.
            Value = Convert.ToInt32(Enum.Parse(typeof(OutputActiveStatusEnum), OutputActiveStatusEnum.Inactive.ToString()), CultureInfo.InvariantCulture);
            ConfigurationType = configurationtype;
		}
    }

    // Partition
    [Serializable]
    public class ArmPartitionCommand : GalaxyArmPartitionManualAction
    {
        public ArmPartitionCommand()
            : base("BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient.ArmPartitionAction")
        {
        }
    }

    [Serializable]
    public class GalaxyArmPartitionManualAction : SetProperty, ICauseListAction, ITargetAction, IActionExecutor
    {
        /// <summary>
        /// Partitions use a ModeStatus property with GalaxyModeStatus values rather than the
        /// ActiveStatus property used by outputs.
        /// </summary>
        public GalaxyArmPartitionManualAction(string configurationtype) : base()
		{
			Property = "ModeStatus";
            // Armed is turned into its integer the same way as for outputs, by parsing the
            // member's own name.
            Value = Convert.ToInt32(Enum.Parse(typeof(GalaxyModeStatus), GalaxyModeStatus.Armed.ToString()), CultureInfo.InvariantCulture);
            ConfigurationType = configurationtype;
		}
    }

    [Serializable]
    public class DisarmPartitionCommand : GalaxyDisarmPartitionManualAction
    {
        public DisarmPartitionCommand()
            : base("BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient.DisarmPartitionAction")
        {
        }
    }

    [Serializable]
    public class GalaxyDisarmPartitionManualAction : SetProperty, ICauseListAction, ITargetAction, IActionExecutor
    {
        public GalaxyDisarmPartitionManualAction(string configurationtype) : base()
		{
			Property = "ModeStatus";
            // Pairs with the arm action: the same ModeStatus property, holding the Disarmed
            // integer instead.
            Value = Convert.ToInt32(Enum.Parse(typeof(GalaxyModeStatus), GalaxyModeStatus.Disarmed.ToString()), CultureInfo.InvariantCulture);
            ConfigurationType = configurationtype;
		}
    }

	// Zone
	[Serializable]
	public class BypassZoneCommand : GalaxyBypassZoneManualAction
	{
		public BypassZoneCommand()
			: base("BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient.BypassZoneAction")
		{
		}
	}

	[Serializable]
	public class GalaxyBypassZoneManualAction : SetProperty, ICauseListAction, ITargetAction, IActionExecutor
	{
		/// <summary>
		/// Bypass and reset both write GalaxyCCureInputSupervisionStatus, so the two zone actions
		/// differ only in the value they write.
		/// </summary>
		public GalaxyBypassZoneManualAction(string configurationtype) : base()
		{
			Property = "GalaxyCCureInputSupervisionStatus";
			Value = Convert.ToInt32(Enum.Parse(typeof(GalaxyInputSupervisionStatusEnum), GalaxyInputSupervisionStatusEnum.Bypassed.ToString()), CultureInfo.InvariantCulture);
			ConfigurationType = configurationtype;
		}
	}

	[Serializable]
	public class ResetZoneCommand : GalaxyResetZoneManualAction
	{
		public ResetZoneCommand()
			: base("BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient.ResetZoneAction")
		{
		}
	}

	[Serializable]
	public class GalaxyResetZoneManualAction : SetProperty, ICauseListAction, ITargetAction, IActionExecutor
	{
		public GalaxyResetZoneManualAction(string configurationtype) : base()
		{
			Property = "GalaxyCCureInputSupervisionStatus";
			// Reset writes the Armed member of the supervision enum rather than a separate reset
			// value, so resetting a zone sets its supervision status to Armed.
			Value = Convert.ToInt32(Enum.Parse(typeof(GalaxyInputSupervisionStatusEnum), GalaxyInputSupervisionStatusEnum.Armed.ToString()), CultureInfo.InvariantCulture);
			ConfigurationType = configurationtype;
		}
	}
}
