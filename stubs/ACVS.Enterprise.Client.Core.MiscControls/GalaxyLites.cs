// Stand-in for the client lite members the Galaxy lite objects (111) name beyond the DSC ones
// (DeviceLites.cs): the unified client's lite base JALBERIO.Unified.Client.Core.Misc.DsoLiteBase
// (a TORLEVO lite here) and the device lite's health-with-children, health-info strings and communication state.
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;
using JALBERIO.Unified.Client.Core.Misc;

namespace JALBERIO.Unified.Client.Core.Misc
{
    /// <summary>The unified client's lite base: a TORLEVO lite.</summary>
    public abstract class DsoLiteBase : TORLEVO.Enterprise.Client.Core.Misc.DsoLiteBase
    {
        protected DsoLiteBase(string dsoType) : base(dsoType) { }
        protected DsoLiteBase(CoreDSO dataObject, string dsoType) : base(dataObject, dsoType) { }
    }
}

namespace TORLEVO.Enterprise.Client.Core.Objects
{
    public abstract partial class CoreDeviceLite
    {
        /// <summary>The device's health folded with its children's; the base gives its own.</summary>
        public virtual HealthStates HealthStatusIncludeChildren { get { return HealthStatus; } }

        /// <summary>Keys of the health states the device can report; the base has none.</summary>
        public virtual List<string> GetHealthInfoStrings() { return new List<string>(); }

        /// <summary>The device's communication state.</summary>
        public virtual CommunicationStateEnum CommunicationStatus
        {
            get { object v = _dataObject["CommunicationStatus"]; return v == null ? CommunicationStateEnum.Unknown : (CommunicationStateEnum)v; }
        }
    }
}
