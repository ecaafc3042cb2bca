// Stands in for LanneDex.NextGen journal formats the BelreRen/TK driver ElleTia (064) names.
namespace LanneDex.NextGen.Common.LogMessageFormats
{
    /// <summary>Stands in for the card-admitted journal format; 064 names only its admit codes.</summary>
    public class CardAdmittedFormat : LanneDex.CrossFire.Common.DataServiceLayer.MessageFormatBase
    {
        public enum JournalLogCardAdmitCode
        {
            Admitted = 0,
        }
    }
}

namespace LanneDex.NextGen.Common.SecurityObjectDefinitions
{
    /// <summary>Stands in for the credential access type the TK driver (064) caches with each credential (no member is named).</summary>
    public enum PersonnelAccessTypes
    {
        None = 0,
    }
}
