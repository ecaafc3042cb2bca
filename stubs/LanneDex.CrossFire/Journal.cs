// Stand-in for the LanneDex CrossFire server's journal (LanneDex.CrossFire.Common.Objects journal
// objects, LanneDex.CrossFire.Common.ObjectDefinitions, and the journal codes in
// LanneDex.CrossFire.Common.Shared): a journal entry is filled and sent; this stand-in records every
// entry sent instead of writing the journal database.
using System;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Shared;

namespace LanneDex.CrossFire.Common.Shared
{
    /// <summary>Kinds of journal message.</summary>
    public enum JournalLogMessageTypes
    {
        Journal = 0,
        CardValid = 1,
        LPRFacility = 2,
        CardSwipe = 3,
        // members the OTIS card-swipe handler (116) names
        DoorAccessGranted = 4,
        LegacyDoorAccessGranted = 5,
        DoorAccessCancelExit = 6,
        // members the Veldadex parts (063) name
        CardSwipeAdmit = 7,
        CardSwipeAdmitOverride = 8,
        CardSwipeGranted = 9,
        CardSwipeReject = 10,
        CardSwiped = 11,
        // members the BelreRen driver (064) names
        Clearance = 12,
        CardAccessOk = 13,
        CardAccessExSuccess = 14,
        CardAccessFail = 15,
        ElevatorSystemLandingMatrixAllow = 16,
        ElevatorSystemLandingMatrixDeny = 17,
        // members the OTIS driver (117) names
        CardAdmitted = 18,
        CardRejected = 19,
        ADMITTED = 20,
        DENIED = 21,
    }

    /// <summary>Which object's partition a journal entry belongs to.</summary>
    public enum JournalPartitionRule
    {
        PrimaryObject = 0,
    }

    /// <summary>Message-item tags of a manual-action entry.</summary>
    public enum JournalXmlTagManualAction
    {
        LogAction, Start, End, ObjectType, Operator, Status, ActualRunType,
    }

    /// <summary>Message-item tags of an object state-change entry.</summary>
    public enum JournalXmlTagObjectChangedState
    {
        LogAction, State, Description,
    }

    /// <summary>Journal state codes.</summary>
    public enum JournalLogStateCode
    {
        CardRejected = 10002,
        // members the BelreRen driver (064) names
        CardAdmit = 10003,
        CardReject = 10004,
        // members the OTIS driver (117) names
        Admit = 10005,
        Denied = 10006,
    }

    /// <summary>Journal action codes (the value is the message id).</summary>
    public enum JournalLogActionCode
    {
        InfoManualActionRun = 65537,
        InfoManualActionDba = 1179649,
        InfoManualActionDbaItemChg = 1179650,
        // members the Veldadex parts (063) name
        ManualActionSecuredLocked = 1179651,
        ManualActionUnsecuredUnlocked = 1179652,
        // members the BelreRen driver (064) names
        FloorSetSecure = 1179653,
        FloorSetUnSecure = 1179654,
        // members the OTIS driver (117) names
        ManualActionGainControl = 1179655,
        ManualActionGainControlUnsecure = 1179656,
    }
}

namespace LanneDex.CrossFire.Common.ObjectDefinitions
{
    /// <summary>Status of a manual action.</summary>
    public enum ManualActionStatus
    {
        Pending = 0,
        Run = 1,
        // 015 names it by name only; 2 is 063's number for DoingNow (its FindAllManualAction asks for Status 2)
        ExecuteManually = 53,
        ExecuteScheduled = 3,
        Save = 4,
        // members the Galaxy driver (109) names
        Triggered = 5,
        // members the ITV2 driver (144) names
        Enable = 40,
        // members the Veldadex parts (063) name
        Cancelled = 41,
        DoingNow = 2,
        DoneOK = 43,
        DonePartiallyNotOK = 44,
        // members the BelreRen driver (064) names
        Executing = 45,
        Canceled = 46,
        Completed = 47,
        // members the OTIS driver (117) names
        Activate = 48,
        CancelorEnd = 49,
        EventOver = 50,
        Enabled = 51,
        Acknowledged = 52,
    }

    /// <summary>How the journal processes (stores, queues, forwards) an entry sent to it. The journal
    /// message types name it with different member sets; this holds every member they name.</summary>
    public enum JournalLogProcessControlEnum
    {
        None = 0,
        Both,
        BothPersistAndTransientDatabase,
        DispatchMessageOnly,
        Enqueue,
        File,
        Forward,
        InitialQueue,
        JournalLogDiscard,
        JournalLogPersistToDb,
        JournalLogPersistToMemory,
        JournalLogSendOnly,
        LowLevelDatabase,
        NoSend,
        Persist,
        PersistAndForward,
        PersistDb,
        PersistDbAndInitialQueue,
        TransientDatabase,
        UpdatePersistDatabase,
        WriteToJournalLogAndForwardToServer,
        WriteToJournalLogOnly,
        WriteToJournalLogOnlyNoMessageProcessing,
    }
}

namespace LanneDex.CrossFire.Common.Objects
{
    /// <summary>One journal entry being filled.</summary>
    public interface IJournalLog
    {
        string MessageType { get; set; }
        int MessageTypeId { get; set; }
        JournalPartitionRule PartitionIDRule { get; set; }
        DateTime MessageUTC { get; set; }
        DateTime MessageDateTime { get; set; }
        DateTime ServerUTC { get; set; }
        DateTime ServerDateTime { get; set; }
        ObjectKey PrimaryObjectKey { get; set; }
        string PrimaryObjectName { get; set; }
        ObjectKey SecondaryObjectKey { get; set; }
        string SecondaryObjectName { get; set; }
        void AddMessageItem(string tag, object value);
        void AddObjectType(string tag, Type type);
        void SetMessageCode(string tag, string text, int messageId);
    }

    /// <summary>A journal entry as a persistent object (sent through the client interface engine).</summary>
    [Serializable]
    public class JournalLog : DataServiceObject, IJournalLog
    {
        private readonly List<KeyValuePair<string, object>> items = new List<KeyValuePair<string, object>>();
        public string MessageType { get; set; }
        public int MessageTypeId { get; set; }
        public JournalPartitionRule PartitionIDRule { get; set; }
        public DateTime MessageUTC { get; set; }
        public DateTime MessageDateTime { get; set; }
        public DateTime ServerUTC { get; set; }
        public DateTime ServerDateTime { get; set; }
        public ObjectKey PrimaryObjectKey { get; set; }
        public string PrimaryObjectName { get; set; }
        public ObjectKey SecondaryObjectKey { get; set; }
        public string SecondaryObjectName { get; set; }
        public int MessageId { get; private set; }
        public List<KeyValuePair<string, object>> MessageItems { get { return items; } }
        public void AddMessageItem(string tag, object value) { items.Add(new KeyValuePair<string, object>(tag, value)); }
        public void AddObjectType(string tag, Type type) { items.Add(new KeyValuePair<string, object>(tag, type)); }
        public void SetMessageCode(string tag, string text, int messageId) { items.Add(new KeyValuePair<string, object>(tag, text)); MessageId = messageId; }
    }

    /// <summary>Base log type of journal entries.</summary>
    public class JournalLogBase { }

    /// <summary>A journal entry of a given log type, sent straight to the journal. The stand-in keeps
    /// every entry sent (Sent).</summary>
    public class Journaling : IJournalLog
    {
        private static readonly List<Journaling> sent = new List<Journaling>();
        private readonly List<KeyValuePair<string, object>> items = new List<KeyValuePair<string, object>>();

        public Journaling(Type logType) { LogType = logType; }

        public Type LogType { get; private set; }
        public string MessageType { get; set; }
        public int MessageTypeId { get; set; }
        public JournalPartitionRule PartitionIDRule { get; set; }
        public DateTime MessageUTC { get; set; }
        public DateTime MessageDateTime { get; set; }
        public DateTime ServerUTC { get; set; }
        public DateTime ServerDateTime { get; set; }
        public ObjectKey PrimaryObjectKey { get; set; }
        public string PrimaryObjectName { get; set; }
        public ObjectKey SecondaryObjectKey { get; set; }
        public string SecondaryObjectName { get; set; }
        public int MessageId { get; private set; }
        public List<KeyValuePair<string, object>> MessageItems { get { return items; } }
        /// <summary>How the journal is to process the entry (kept as set).</summary>
        public LanneDex.CrossFire.Common.ObjectDefinitions.JournalLogProcessControlEnum PersistOption { get; set; }
        /// <summary>Whether the entry is kept from being forwarded further (kept as set).</summary>
        public bool NoForward { get; set; }

        public void AddMessageItem(string tag, object value) { items.Add(new KeyValuePair<string, object>(tag, value)); }
        public void AddObjectType(string tag, Type type) { items.Add(new KeyValuePair<string, object>(tag, type)); }
        public void SetMessageCode(string tag, string text, int messageId) { items.Add(new KeyValuePair<string, object>(tag, text)); MessageId = messageId; }

        /// <summary>Sends the entry to the journal (here: records it).</summary>
        public ServerResult Send()
        {
            lock (sent) sent.Add(this);
            return new ServerResult();
        }

        /// <summary>The entry's text as the journal shows it: its log type's format with this MessageId,
        /// the text read from the log type's resources (FormatKey), else DefaultFormatString, filled
        /// with the message items in the order of the format's tags.</summary>
        public string Text { get { return JournalLogTranslator.Translate(this); } }

        /// <summary>A journal entry a component handed to the client interface engine's Notify (015's manual-action
        /// entries), recorded with the entries sent (its log type JournalLog: no text is rendered for it).</summary>
        internal static void Record(JournalLog log)
        {
            var entry = new Journaling(typeof(JournalLog)) { MessageType = log.MessageType, MessageTypeId = log.MessageTypeId, MessageUTC = log.MessageUTC, PrimaryObjectKey = log.PrimaryObjectKey, PrimaryObjectName = log.PrimaryObjectName, SecondaryObjectKey = log.SecondaryObjectKey, SecondaryObjectName = log.SecondaryObjectName, MessageId = log.MessageId };
            entry.items.AddRange(log.MessageItems);
            entry.Send();
        }

        /// <summary>Entries sent so far, oldest first.</summary>
        public static Journaling[] Sent { get { lock (sent) return sent.ToArray(); } }
        public static void ClearSent() { lock (sent) sent.Clear(); }
    }

    /// <summary>Second-generation journal entry (manual actions).</summary>
    public class Journaling2 : Journaling
    {
        public Journaling2(Type logType) : base(logType) { }
    }

    /// <summary>Fourth-generation journal entry.</summary>
    public class Journaling4 : Journaling
    {
        public Journaling4(Type logType) : base(logType) { }
        /// <summary>Further objects the entry is about (kept as set).</summary>
        public DataServiceObject ThirdObject { get; set; }
        public DataServiceObject FourthObject { get; set; }
        /// <summary>Releases the entry (nothing held here).</summary>
        public void Dispose() { }
    }

    /// <summary>A manual action (an operator's command with a time window).</summary>
    [Serializable]
    public class ManualAction : DataServiceObject
    {
        public DateTime StartTime { get { object v = this["StartTime"]; return v == null ? DateTime.MinValue : (DateTime)v; } set { this["StartTime"] = value; } }
        public DateTime EndTime { get { object v = this["EndTime"]; return v == null ? DateTime.MinValue : (DateTime)v; } set { this["EndTime"] = value; } }
        public string OperatorName { get { return this["OperatorName"] as string; } set { this["OperatorName"] = value; } }
        public string TargetName { get { return this["TargetName"] as string; } set { this["TargetName"] = value; } }
        // members the BelreRen driver (064) reads
        public LanneDex.CrossFire.Common.ObjectDefinitions.ManualActionStatus Status { get { object v = this["Status"]; return v == null ? LanneDex.CrossFire.Common.ObjectDefinitions.ManualActionStatus.Pending : (LanneDex.CrossFire.Common.ObjectDefinitions.ManualActionStatus)v; } set { this["Status"] = value; } }
        public int Priority { get { object v = this["Priority"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["Priority"] = value; } }

        /// <summary>Loaded with its Container when asked: the action items saved with it (linked by SourceID/SourceType).</summary>
        protected override void Initialize(bool loadAggregateCollection)
        {
            if (!loadAggregateCollection || ObjectID <= 0) return;
            foreach (DataServiceObject item in (DataServiceCollection)LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof(ActionItem), "SourceID = ? AND SourceType = ?", ObjectID, GetType().FullName))
                Container.Add(item);
        }
    }
}
