// Journal helper contract (027 JournalHelper implements it; 079 and the
// journal message types read it).
using System;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Intrusion.Common.JournalMessageContract
{
    /// <summary>
    /// What a server component fills to journal one message: type and format keys, the objects the
    /// message is about, its format parameters and how it is persisted.
    /// </summary>
    public interface IJournalHelper
    {
        string MessageTypeProperty { get; set; }
        string MessageFormatProperty { get; set; }
        bool UseObjectListOnly { get; set; }
        List<object> MsgFormatParameters { get; set; }
        Dictionary<string, object> MsgFormatParameterDictionary { get; set; }
        List<INotifier> MessageObjects { get; set; }
        Dictionary<ContractType, List<INotifier>> ContractSpecificObjects { get; set; }
        DateTime MessageTime { get; set; }
        PersistMessage MsgPersistOption { get; set; }
        bool NoForward { get; set; }
        void JournalMessage();
    }
}
