// Stand-in for the JALBERIO unified client framework's add-in event vocabulary
// (namespace JALBERIO.Unified.Client.Framework.ACVSEvents) that the ITV2 intrusion add-ins (023) name:
// publication argument keys, button verbs, client action tokens, icon keys and host keywords.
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

namespace JALBERIO.Unified.Client.Framework.ACVSEvents
{
    /// <summary>The verbs an add-in maps to its GUI classes in UITypeNames.</summary>
    public enum ButtonVerb
    {
        Edit,
        ClassImage,
        ContextMenu,
    }

    /// <summary>Permission tokens a verb names (the full names of the host's core verbs).</summary>
    public static class ClientActionToken
    {
        public const string DenyRead = "LanneDex.CrossFire.Common.Core.DenyRead";
        public const string DenyUpdate = "LanneDex.CrossFire.Common.Core.DenyUpdate";
        public const string DenyFindInJournal = "DenyFindInJournal";
        public const string DenyFindInMap = "DenyFindInMap";
        public const string DenyExecuteClientAction = "DenyExecuteClientAction";
    }

    /// <summary>The client's icon library: resource keys of its icons.</summary>
    public static class IconsLib
    {
        public static class IconKeys
        {
            public const string Zone_ShowAll = "Zone_ShowAll";
            public const string Zone_Edit = "Zone_Edit";
            public const string Journal_Find_in_Journal_small = "Journal_Find_in_Journal_small";
            public const string Maps_FindInMap_small = "Maps_FindInMap_small";
            public const string _05_Actions_design = "_05_Actions_design";
        }
    }

    /// <summary>Names of the host and its services an add-in invokes methods on.</summary>
    public static class HostKeywords
    {
        public const string Host = "Host";
        public const string DataVisualizer = "DataVisualizer";
    }
}

namespace JALBERIO.Unified.Client.Framework
{
    /// <summary>The host's FindCoreDSO(type, where-clause, arguments) form, whose partialLoading
    /// argument defaults to false (the data-service stand-in asks for it explicitly).</summary>
    public static class IntrusionClientServerConnectionExtensions
    {
        public static object FindCoreDSO(this LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection connection, string typeFullName, string whereClause, object[] arguments)
        {
            return connection.FindCoreDSO(typeFullName, whereClause, arguments, false);
        }
    }
}

namespace JALBERIO.Unified.Client.Framework
{
    /// <summary>Verb names of the GUI classes an add-in registers in UITypeNames.</summary>
    public static class ClientInterfaceNames
    {
        public const string EditAction = "Edit";
        public const string ContextMenu = "ContextMenu";
        public const string HealthImage = "HealthImage";
    }

    /// <summary>Names of the arguments the host passes to GetVerbs.</summary>
    public static class ArgumentNames
    {
        public const string Datatype = "Datatype";
        public const string Context = "Context";
        public const string Instance = "Instance";
        public const string ExecuteVerb = "ExecuteVerb";
    }

    /// <summary>Field names and where-clauses of the stored objects.</summary>
    public static class ObjectConstants
    {
        public const string SqlObjectIdCondition = "ObjectID = ?";
        public const string EnabledFieldName = "Enabled";
    }

    /// <summary>Permission tokens of the read and update verbs.</summary>
    public static class ClientConstants
    {
        public const string DenyCompleteReadAccessOperationName = "LanneDex.CrossFire.Common.Core.DenyRead";
        public const string DenyCompleteUpdateAccessOperationName = "LanneDex.CrossFire.Common.Core.DenyUpdate";
    }

    /// <summary>Resource keys of the common verb names.</summary>
    public static class ClientNames
    {
        public const string ShowAllName = "ShowAll";
        public const string EditName = "Edit";
        public const string Find_in_JournalName = "DenyFindInJournal";
        public const string Find_in_MapName = "DenyFindInMap";
    }
}
