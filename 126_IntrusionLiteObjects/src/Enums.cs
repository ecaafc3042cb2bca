using System;
using System.Security.AccessControl;
using JALBERIO.Unified.Client.Core.Misc;
namespace IntrusionLiteObjects
{
    #region Object Action Enum - should be consistency with IntrusionObjects.cs to map properly with server actions
    /// <summary>
    /// Itv2 Panel actions enum
    /// </summary>
    public enum ITV2PanelActions
    {
        Synchronize = 0
    }

    /// <summary>
    /// Itv2 Partition actions enum
    /// </summary>
    public enum ITV2PartitionActions
    {
        /// <summary>
        /// The numeric values are what reach the server, so they must stay in step with the
        /// server's partition action codes.
        /// </summary>
        StayArm = 0,
        AwayArm = 1,
        Disarm = 2
    }

    /// <summary>
    /// Itv2 Zone actions enum
    /// </summary>
    public enum ITV2ZoneActions
    {
        /// <summary>
        /// Bypass and Reset are sent by value, so reordering or renumbering these breaks the
        /// mapping to the server's zone actions.
        /// </summary>
        Bypass = 0,
        Reset = 1
    }

    /// <summary>
    /// Itv2 Output actions enum
    /// </summary>
    public enum ITV2OutputActions
    {
        Active = 0,
        Inactive = 1
    }
    #endregion

}
