// Stand-in for the JALBERIO unified client framework's add-in event vocabulary
// (namespace JALBERIO.Unified.Client.Framework.ACVSEvents) that the ITV2 intrusion add-ins (023) name:
// publication argument keys, button verbs, client action tokens, icon keys and host keywords.
// Added for the ITV2 intrusion add-ins (issue 11).
namespace JALBERIO.Unified.Client.Framework.ACVSEvents
{
    /// <summary>Names of the tables and arguments of an add-in's publication and method calls.</summary>
    public enum Publication
    {
        Events,
        Methods,
        AsyncMethods,
        AlertSourceType,
        JournalToAlertMap,
        DataObject,
        HealthInfo,
        Datatype,
        Context,
        Instance,
        ExecuteVerb,
        Verbs,
    }
}
