// Stands in for LanneDex.NextGen journal formats the BelreRen/TK driver ElleTia (064) names.
namespace LanneDex.NextGen.Common.LogMessageFormats
{
    /// <summary>Stands in for the card-admitted journal format; 064 names only its admit codes.</summary>
    public class CardAdmittedFormat : LanneDex.CrossFire.Common.DataServiceLayer.MessageFormatBase
    {
        public enum JournalLogCardAdmitCode
        {
            Admitted = 0,
            [JournalLogCardAdmitCode(1)]
            Successful = 1,
            // members the OTIS driver (117) names
            [JournalLogCardAdmitCode(2)]
            JournalAdmitValidCredential = 2,
            [JournalLogCardAdmitCode(3)]
            Access = 3,
        }
    }

    /// <summary>Stands in for the card-admitted log type.</summary>
    public class CardAdmitted { }

    /// <summary>Stands in for the attribute that gives a card-admit code its journal format number.</summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class JournalLogCardAdmitCodeAttribute : System.Attribute
    {
        public JournalLogCardAdmitCodeAttribute(int format) { Format = format; }
        public int Format { get; private set; }
    }

    /// <summary>Stands in for the attribute that gives a card-reject code its journal format number.</summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class JournalLogCardRejectCodeAttribute : System.Attribute
    {
        public JournalLogCardRejectCodeAttribute(int format) { Format = format; }
        public int Format { get; private set; }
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
