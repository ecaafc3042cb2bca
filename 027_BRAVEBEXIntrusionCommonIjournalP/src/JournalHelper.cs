/*
 * Carries the data for one journal entry and hands it to the shared journal proxy. Callers set the
 * type and format strings, the format parameters and message objects, then call JournalMessage.
 * JournalMessage checks these fields and passes the helper to the single JournalProxyBase
 * instance. While dispatching, the proxy may swap MessageObjects for a per-contract list and sets
 * NoForward. Exceptions are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Diagnostics;
using System.Linq;
using LanneDex.CrossFire.Common.Core;
namespace BRAVEBEX.Intrusion.Common.IjournalProxy
{
    public class JournalHelper : Common.JournalMessageContract.IJournalHelper
    {
        protected static LanneDex.CrossFire.Common.Core.ErrorLogger Log_error = new LanneDex.CrossFire.Common.Core.ErrorLogger("JournalHelper");
        public enum MessageType
        {
            JournalStateChange = 0,
            JournalSystemActivity = 1,
            JournalSystemError = 2,
            JournalDeviceActivity = 3,
            JournalManualAction = 4

        };

        public enum DeviceActivityMessageFormat
        {
            DeviceActivityFormatString_0 = 0,
            DeviceActivityFormatString_1 = 1,
            DeviceActivityFormatString_2 = 2,
            DeviceActivityFormatString_3 = 3
        };

        public enum StateChangeMessageFormat
        {
            JournalStateChangeFormatString_1 = 0,
            JournalStateChangeFormatString_2 = 1,
            JournalStateChangeFormatString_3 = 2
        };
        public enum ManualActionMessageFormat
        {
            JournalManualActionFormatString_1 = 0,
            JournalManualActionFormatString_2 = 1,
            JournalManualActionFormatString_3 = 2,
            JournalManualActionFormatString_4 = 3,
        };

        public string MessageTypeProperty { get; set; }
        public string MessageFormatProperty { get; set; }
        /// <summary>
        /// Returns the first MessageObjects entry cast to DataServiceObject, or null if the list is
        /// empty or that entry is another INotifier type. Setting appends instead of replacing, so
        /// after a second set the getter still returns the first object.
        /// </summary>
        public DataServiceObject DSO
        {
            get
            {
                return MessageObjects.FirstOrDefault() as DataServiceObject;
            }
            set
            {
                _messageObjects.Add((INotifier)value);
            }
        }
        public bool UseObjectListOnly { get; set; }
        public List<object> MsgFormatParameters { get; set; }
        /// <summary>
        /// Replacing this list also changes what DSO returns; the proxy swaps it per contract and
        /// puts the original back afterwards.
        /// </summary>
        public List<INotifier> MessageObjects { get { return _messageObjects; } set { _messageObjects = value; } }

        private string errorText = "JournalHelper";
        private List<INotifier> _messageObjects = new List<INotifier>();
        public Dictionary<string, object> MsgFormatParameterDictionary { get; set; }

        public Dictionary<JournalMessageContract.ContractType, List<INotifier>> ContractSpecificObjects { get; set; }

        /// <summary>
        /// Defaults to the moment the helper was created, not when JournalMessage runs.
        /// </summary>
        private DateTime msgTime = DateTime.Now;
        public DateTime MessageTime
        {
            get
            {
                return msgTime;
            }
            set
            {
                msgTime = value;
            }
        }
        private JournalMessageContract.PersistMessage msgPersist;

        public JournalMessageContract.PersistMessage MsgPersistOption
        {
            get { return msgPersist;}
            set { msgPersist = value; }

        }

        /// <summary>
        /// Set by the proxy before any contract runs.
        /// </summary>
        public bool NoForward { get; set; }
        public virtual void JournalMessage()
        {
            try
            {
                // These checks throw into the catch below, so a caller with bad input gets a log
                // entry instead of an exception.
                if (MessageTypeProperty == "")
                {
                    throw new InvalidOperationException("MessageProperty cannot be null");
                }

                if (MessageFormatProperty == "")
                {
                    throw new InvalidOperationException("MessageFormatProperty cannot be null");
                }
                if (DSO == null)
                {
                    throw new InvalidOperationException("Data Service Object cannot be null");
                }
                if (MsgFormatParameters == null)
                {
                    throw new InvalidOperationException("MsgFormatParameters cannot be null");
                }

                // Every helper goes through the same proxy instance, whose contract map was built
                // once.
                JournalProxyBase instance =  JournalProxyBase.GetJournalProxy;
                instance.JournalMessage(this);
            }
            catch (Exception ex)
            {
                Log_error.WriteLogEntry(errorText + ex.ToString(), EventLogEntryType.Error);
            }
        }
    }
}
