// Stand-in for the LanneDex NextGen security-object definitions as the ITV2 client parts (124, 052) use
// them: the personnel contract (IPersonnel) their PIN checks take.
namespace LanneDex.NextGen.Common.SecurityObjectDefinitions
{
    /// <summary>A personnel record as the PIN checks read it.</summary>
    public interface IPersonnel
    {
        int DecodedPIN { get; }
        bool Disabled { get; }
        string FirstName { get; set; }
        string LastName { get; set; }
        System.Guid GUID { get; set; }
    }
}
