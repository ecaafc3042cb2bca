// Stand-in for the client lite records of the LanneDex NextGen security objects the Telmerio add-ins
// pick in object selectors (LanneDex.NextGen.Common.SecurityObjects: DoorLite, ClearanceBaseLite).
// Each wraps its data-service type by full name; kept with the other lites.
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace LanneDex.NextGen.Common.SecurityObjects
{
    /// <summary>A person (personnel record).</summary>
    public class PersonnelLite : JALBERIO.Unified.Client.Core.Misc.DsoLiteBase
    {
        public const string PersonnelDsoType = "LanneDex.NextGen.Common.SecurityObjects.Personnel";

        public PersonnelLite() : base(PersonnelDsoType) { }
        public PersonnelLite(CoreDSO dataObject) : base(dataObject, PersonnelDsoType) { }
    }

    /// <summary>A door.</summary>
    public class DoorLite : JALBERIO.Unified.Client.Core.Misc.DsoLiteBase
    {
        public const string DoorDsoType = "LanneDex.NextGen.Common.SecurityObjects.Door";

        public DoorLite() : base(DoorDsoType) { }
        public DoorLite(CoreDSO dataObject) : base(dataObject, DoorDsoType) { }
    }

    /// <summary>A clearance (the base of the clearance kinds).</summary>
    public class ClearanceBaseLite : JALBERIO.Unified.Client.Core.Misc.DsoLiteBase
    {
        public const string ClearanceDsoType = "LanneDex.NextGen.Common.SecurityObjects.Clearance";

        public ClearanceBaseLite() : base(ClearanceDsoType) { }
        public ClearanceBaseLite(CoreDSO dataObject) : base(dataObject, ClearanceDsoType) { }
    }
}
