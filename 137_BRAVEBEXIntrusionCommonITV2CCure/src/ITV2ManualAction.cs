/*
 * Defines four manual actions as SetProperty subclasses: three set a partition's armed state and
 * one sets a zone's bypass status. Each Itv2 base class fixes the property name and the integer
 * value to write, and takes its configuration type from the caller. Each Command subclass has a
 * parameterless constructor that passes one fixed configuration type string to its base.
 */
using System;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using LanneDex.CrossFire.Common.Interfaces;
using System.Globalization;
using LanneDex.CrossFire.Common.Actions;

namespace BRAVEBEX.Intrusion.Common.ITV2CCureObjects
{
    [Serializable]
    public class PartitionStayArmCommand : Itv2PartitionStayArmManualAction
    {
        /// <summary>
        /// The string passed here becomes ConfigurationType, so this class is set apart from other
        /// users of the base class only by this value.
        /// </summary>
        public PartitionStayArmCommand()
            : base("BRAVEBEX.Intrusion.Client.ITV2CCureClient.PartitionStayArmAction")
        {
        }
    }

    [Serializable]
    public class Itv2PartitionStayArmManualAction : SetProperty, ICauseListAction, ITargetAction, IActionExecutor
    {
        /// <summary>
        /// The configurationtype argument is stored unchanged, and no check for null or empty is
        /// made.
        /// </summary>
        public Itv2PartitionStayArmManualAction(string configurationtype)
        {
            Property = "PartitionArmedState";
            // The enum member is turned into its name, parsed back into the same member, and
            // converted to its underlying integer with the invariant culture, so Value ends up
            // holding StayArm's numeric value.
            Value = System.Convert.ToInt32(System.Enum.Parse(typeof(PartitionArmedStateEnum), PartitionArmedStateEnum.StayArm.ToString()), System.Globalization.CultureInfo.InvariantCulture);
            ConfigurationType = configurationtype;
        }
    }

    [Serializable]
    public class PartitionAwayArmCommand : Itv2PartitionAwayArmManualAction
    {
        public PartitionAwayArmCommand()
            : base("BRAVEBEX.Intrusion.Client.ITV2CCureClient.PartitionAwayArmAction")
        {
        }
    }

    [Serializable]
    public class Itv2PartitionAwayArmManualAction : SetProperty, ICauseListAction, ITargetAction, IActionExecutor
    {
        public Itv2PartitionAwayArmManualAction(string configurationtype)
        {
            Property = "PartitionArmedState";
            // AwayArm goes through the same name round trip, so only the enum member differs from
            // the stay-arm action.
            Value = System.Convert.ToInt32(System.Enum.Parse(typeof(PartitionArmedStateEnum), PartitionArmedStateEnum.AwayArm.ToString()), System.Globalization.CultureInfo.InvariantCulture);
            ConfigurationType = configurationtype;
        }
    }

    [Serializable]
    public class PartitionDisarmCommand : Itv2PartitionDisarmManualAction
    {
        public PartitionDisarmCommand()
            : base("BRAVEBEX.Intrusion.Client.ITV2CCureClient.PartitionDisarmAction")
        {
        }
    }

    [Serializable]
    public class Itv2PartitionDisarmManualAction : SetProperty, ICauseListAction, ITargetAction, IActionExecutor
    {
        public Itv2PartitionDisarmManualAction(string configurationtype)
        {
            Property = "PartitionArmedState";
            // Disarm writes its own value to the same PartitionArmedState property that the arm
            // actions use.
            Value = System.Convert.ToInt32(System.Enum.Parse(typeof(PartitionArmedStateEnum), PartitionArmedStateEnum.Disarm.ToString()), System.Globalization.CultureInfo.InvariantCulture);
            ConfigurationType = configurationtype;
        }
    }

    [Serializable]
    public class BypassZoneCommand : Itv2BypassZoneManualAction
    {
        public BypassZoneCommand()
            : base("BRAVEBEX.Intrusion.Client.ITV2CCureClient.BypassZoneAction")
        {
        }
    }

    [Serializable]
    public class Itv2BypassZoneManualAction : SetProperty, ICauseListAction, ITargetAction, IActionExecutor
    {
        public Itv2BypassZoneManualAction(string configurationtype)
        {
            Property = "BypassStatus";
            // This uses the zone bypass enum from a different namespace, and the target property
            // is BypassStatus, not the partition armed state.
            Value = System.Convert.ToInt32(System.Enum.Parse(typeof(BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneBypassStatusEnum), BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneBypassStatusEnum.Bypassed.ToString()), System.Globalization.CultureInfo.InvariantCulture);
            ConfigurationType = configurationtype;
        }
    }
}
