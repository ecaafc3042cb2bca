// Stands in for LanneDex.NextGen security-object types that the Veldadex parts (083, 112, 071) name.
namespace LanneDex.NextGen.Common.SecurityObjects
{
    /// <summary>Stands in for the access-control door object (looked up by COPs and direct-door maps).</summary>
    public class Door : LanneDex.CrossFire.Common.DataServiceLayer.DataServiceObject
    {
    }
}

namespace LanneDex.NextGen.Common.SecurityObjects
{
    /// <summary>Stands in for the personnel-clearance pair (which person holds which clearance), read by 063.</summary>
    public class PersonnelClearancePairBase : LanneDex.CrossFire.Common.DataServiceLayer.DataServiceObject
    {
        public int PersonnelID { get { return (this["PersonnelID"] as int?) ?? 0; } set { this["PersonnelID"] = value; } }
        public int ClearanceID { get { return (this["ClearanceID"] as int?) ?? 0; } set { this["ClearanceID"] = value; } }
    }
}
