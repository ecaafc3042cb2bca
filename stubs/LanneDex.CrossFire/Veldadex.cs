// Stands in for LanneDex.CrossFire host constants that the Veldadex objects (112) name.
namespace LanneDex.CrossFire.Common.Shared
{
    /// <summary>Stands in for the host's shared constants (the audit message type of a change).</summary>
    public static class Constants
    {
        public const string OBJECT_AUDIT_OBJECT_CHANGE = "ObjectChanged";
        // member the BelreRen driver (064) names
        public const int BITSPERBYTE = 8;
    }

    /// <summary>Stands in for the host's log message names (the audit message type of a change).</summary>
    public static class LogMessages
    {
        public const string ObjectChangedMessage = "ObjectChanged";
    }
}

namespace LanneDex.CrossFire.Common.LogMessageFormats
{
    /// <summary>Stands in for the host's audit message types.</summary>
    public static class ObjectAuditMessageTypes
    {
        public const string Changed = "ObjectChanged";
    }
}
