// Stand-in for the TORLEVO client's schedule lite (LanneDex.CrossFire.Common.Objects.TimeSpecLite) that the
// elevator add-ins' schedule grids (018, 106) offer in their object selectors: it wraps a TimeSpec.
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace LanneDex.CrossFire.Common.Objects
{
    public class TimeSpecLite : TORLEVO.Enterprise.Client.Core.Misc.DsoLiteBase
    {
        public TimeSpecLite() : base(typeof(TimeSpec).FullName) { }
        public TimeSpecLite(CoreDSO dataObject) : base(dataObject, typeof(TimeSpec).FullName) { }

        public string Name { get { return _dataObject["Name"] as string ?? string.Empty; } set { _dataObject["Name"] = value; } }
    }
}

namespace LanneDex.NextGen.Common.SecurityObjects
{
    /// <summary>A clearance, as the TK clearance landing matrix add-in (103) offers it in its object selector.</summary>
    public class ClearanceLite : JALBERIO.Unified.Client.Core.Misc.DsoLiteBase
    {
        public ClearanceLite() : base(ClearanceBaseLite.ClearanceDsoType) { }
        public ClearanceLite(CoreDSO dataObject) : base(dataObject, ClearanceBaseLite.ClearanceDsoType) { }
    }
}
