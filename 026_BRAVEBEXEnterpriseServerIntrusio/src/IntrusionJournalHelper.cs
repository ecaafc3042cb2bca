/*
 * Turns state changes of intrusion panels, partitions, zones and outputs into journal messages and
 * hands each one to a shared server component. Each public activity method casts its one or two
 * incoming objects to DataServiceObject and builds a JournalHelper. The helper carries a format
 * key, the message type, the affected objects and a dictionary of named format parameters. The
 * method passes the helper through JournalMessage to IntrusionServerComponent.JournalMessage, then
 * empties the dictionary. Callers get the single shared instance from Instance, and the first call
 * fixes its server component. Any failure inside an activity method is caught and written to the
 * trace output, so the caller sees no exception.
 */
namespace BRAVEBEX.Enterprise.Server.IntrusionServerComponent
{
    #region NameSpaces
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using BRAVEBEX.Enterprise.Common.IntrusionObjects;
    using BRAVEBEX.Intrusion.Common.JournalMessageContract;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using BRAVEBEX.Intrusion.Common.IjournalProxy;
    #endregion // NameSpaces

    /// <summary>
    /// Keeps one IntrusionServerComponent and offers one method per kind of state change. Every
    /// dictionary uses the same key names: PrimaryDsoObjectName, PrimaryObject, NewStateChange,
    /// MessageTime and MessageUtc, and the two-object methods add SecondaryDsoObjectName,
    /// SecondaryObject and, where present, PersistOption. Renaming a key changes what the consumer
    /// of the dictionary finds under that name.
    /// </summary>
    public class IntrusionJournalHelper
    {
        /// <summary>
        /// This is the target of every journal message. Only the private constructor assigns it and
        /// nothing here reassigns it, so all messages go to the component passed on the first
        /// Instance call.
        /// </summary>
        private IntrusionServerComponent _serverComponent;
        /// <summary>
        /// Holds the lazily created shared helper. It is static, so every caller of Instance in the
        /// process gets this same object once it exists.
        /// </summary>
        private static IntrusionJournalHelper _instance;

        /// <summary>
        /// The constructor is private, so the only way to get a helper is through Instance.
        /// </summary>
        private IntrusionJournalHelper( IntrusionServerComponent serverComponent )
        {
            this._serverComponent = serverComponent;
        }

        /// <summary>
        /// Returns the shared helper and creates it on the first call. The serverComponent argument
        /// matters only on that first call; later calls return the existing helper even when they
        /// pass another component. For example, Instance(a) followed by Instance(b) returns a
        /// helper that still journals through a.
        /// </summary>
        public static IntrusionJournalHelper Instance( IntrusionServerComponent serverComponent )
        {
            if ( _instance == null )
                _instance = new IntrusionJournalHelper( serverComponent );
            return _instance;
        }

        #region Panel Journal

        /// <summary>
        ///  Journal when a panel state changed.
        /// </summary>
        public void JournalPanelSynchronizationStatusActivity( object primaryDsoObject, PanelSynchronizeStatus state )
        {
            try
            {
                // The direct cast throws InvalidCastException for an argument that is not a
                // DataServiceObject, before any message is built, and the catch below traces it. A
                // null argument passes the cast but fails on the Name lookup when the dictionary
                // is built, and that failure is caught the same way.
                DataServiceObject sourceObject = ( DataServiceObject ) primaryDsoObject;

                // DSO and the single MessageObjects entry both refer to the panel object. The
                // dictionary holds that object's Name value, the object itself, the new state, and
                // local and UTC times. These come from two separate clock reads, so they can
                // differ by a tick.
                var helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalIntrusionMessageFormatString1001",
                        MessageTypeProperty = "JournalIntrusionMessage",
                        MsgPersistOption = PersistMessage.DoNotPersist,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier>{primaryDsoObject as DataServiceObject },
                        MsgFormatParameterDictionary = new Dictionary<string, object>{{"PrimaryDsoObjectName", sourceObject[ "Name" ]}, {"PrimaryObject", sourceObject}, {"NewStateChange", state}, {"MessageTime", DateTime.Now}, {"MessageUtc", DateTime.UtcNow}}
                    };
                // The call goes through this instance's JournalMessage rather than straight to the
                // server component, so every activity method shares one delivery point.
                this.JournalMessage(helper);
                // This runs only if JournalMessage returns normally; if it throws, control jumps
                // to the catch and the dictionary keeps its entries. After the clear, anything
                // still holding this same dictionary finds it empty.
                helper.MsgFormatParameterDictionary.Clear();
            }
            catch (Exception ex)
            {
                // Only the exception message is traced; the type and stack trace are not. The
                // method then returns normally, so a caller cannot tell that no message was
                // journaled.
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        ///  Journal when a panel is in sync with the hardware state.
        /// </summary>
        public void JournalSynchronizationToPanelStatusActivity(object primaryDsoObject)
        {
            try
            {
                // The cast and null rules are the same as in the method above. This method takes
                // no state, so the dictionary below has no NewStateChange entry, and it uses its
                // own format key.
                DataServiceObject sourceObject = (DataServiceObject)primaryDsoObject;

                // There are four format parameters: the panel's Name value, the panel object, and
                // the local and UTC times.
                var helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalIntrusionMessageFormatString1015",
                    MessageTypeProperty = "JournalIntrusionMessage",
                    MsgPersistOption = PersistMessage.DoNotPersist,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { primaryDsoObject as DataServiceObject },
                    MsgFormatParameterDictionary = new Dictionary<string, object> { { "PrimaryDsoObjectName", sourceObject["Name"] }, {"PrimaryObject", sourceObject}, {"MessageTime", DateTime.Now}, {"MessageUtc", DateTime.UtcNow }}
                };
                this.JournalMessage(helper);
                helper.MsgFormatParameterDictionary.Clear();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Journal when a panel firmware state changed.
        /// </summary>
        public void JournalPanelFirmwareDownloadStatusActivity(object primaryDsoObject, PanelFirmwareDownloadStatus state)
        {
            try
            {
                // This builds the same five-entry dictionary under the same format key as the
                // synchronization-status method. Only the enum type stored under NewStateChange
                // differs, so the message can tell the kinds of change apart only through that
                // value.
                DataServiceObject sourceObject = (DataServiceObject)primaryDsoObject;

                // The panel object serves both as DSO and as the only entry in MessageObjects.
                var helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalIntrusionMessageFormatString1001",
                    MessageTypeProperty = "JournalIntrusionMessage",
                    MsgPersistOption = PersistMessage.DoNotPersist,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { primaryDsoObject as DataServiceObject },
                    MsgFormatParameterDictionary = new Dictionary<string, object> { { "PrimaryDsoObjectName", sourceObject["Name"] }, { "PrimaryObject", sourceObject }, { "NewStateChange", state }, { "MessageTime", DateTime.Now }, { "MessageUtc", DateTime.UtcNow } }
                };
                // Delivery and clearing follow the same order as in the other methods: the
                // dictionary is cleared only after JournalMessage returns.
                this.JournalMessage(helper);
                helper.MsgFormatParameterDictionary.Clear();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Journal when a trouble state status changed
        /// </summary>
        public void JournalPanelTroubleStatuActivity(object primaryDsoObject, PanelTroubleStatusEnum state)
        {
            try
            {
                // A wrong-typed argument throws at this cast, and a null one throws at the Name
                // lookup below. Both end in the catch, which traces the message.
                DataServiceObject sourceObject = (DataServiceObject)primaryDsoObject;

                // This uses the same format key as the other panel state methods, with the
                // PanelTroubleStatusEnum value stored under NewStateChange.
                var helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalIntrusionMessageFormatString1001",
                    MessageTypeProperty = "JournalIntrusionMessage",
                    MsgPersistOption = PersistMessage.DoNotPersist,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { primaryDsoObject as DataServiceObject },
                    MsgFormatParameterDictionary = new Dictionary<string, object> { { "PrimaryDsoObjectName", sourceObject["Name"] }, { "PrimaryObject", sourceObject }, { "NewStateChange", state }, { "MessageTime", DateTime.Now }, { "MessageUtc", DateTime.UtcNow } }
                };
                // Hands the finished helper to the server component through the shared
                // JournalMessage.
                this.JournalMessage(helper);
                helper.MsgFormatParameterDictionary.Clear();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Journal when a tamper state status changed
        /// </summary>
        public void JournalPanelTamperStatuActivity(object primaryDsoObject, PanelTamperStatusEnum state)
        {
            try
            {
                // The same cast rules apply here as in the other panel methods.
                DataServiceObject sourceObject = (DataServiceObject)primaryDsoObject;

                // This uses the same format key and dictionary layout as the other panel state
                // methods, with the PanelTamperStatusEnum value under NewStateChange.
                var helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalIntrusionMessageFormatString1001",
                    MessageTypeProperty = "JournalIntrusionMessage",
                    MsgPersistOption = PersistMessage.DoNotPersist,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { primaryDsoObject as DataServiceObject },
                    MsgFormatParameterDictionary = new Dictionary<string, object> { { "PrimaryDsoObjectName", sourceObject["Name"] }, { "PrimaryObject", sourceObject }, { "NewStateChange", state }, { "MessageTime", DateTime.Now }, { "MessageUtc", DateTime.UtcNow } }
                };
                this.JournalMessage(helper);
                helper.MsgFormatParameterDictionary.Clear();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Journal when the panel Communication status changed.
        /// </summary>
        public void JournalPanelCommunicationStatusActivity(object primaryDsoObject, ChannelStatusEnum state)
        {
            try
            {
                // A wrong-typed or null panel object ends in the catch below, so no message is
                // sent.
                DataServiceObject sourceObject = (DataServiceObject)primaryDsoObject;

                // The ChannelStatusEnum value goes under NewStateChange, with the same format key
                // as the other panel state methods.
                var helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalIntrusionMessageFormatString1001",
                    MessageTypeProperty = "JournalIntrusionMessage",
                    MsgPersistOption = PersistMessage.DoNotPersist,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { primaryDsoObject as DataServiceObject },
                    MsgFormatParameterDictionary = new Dictionary<string, object> { { "PrimaryDsoObjectName", sourceObject["Name"] }, { "PrimaryObject", sourceObject }, { "NewStateChange", state }, { "MessageTime", DateTime.Now }, { "MessageUtc", DateTime.UtcNow } }
                };
                // Nothing here depends on the server component's reply; the method has no result
                // to give back.
                this.JournalMessage(helper);
                helper.MsgFormatParameterDictionary.Clear();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        #endregion // Panel Journal

        #region Partition Journal

        /// <summary>
        /// Journal when a partition ready state changed.
        /// </summary>
        public void JournalPartitionReadyStateActivity(object primaryDsoObject, object secondaryDsoObject, PartitionReadyStateEnum state, PersistMessage journalOptions = PersistMessage.DoNotPersist)
        {
            try
            {
                // Both objects are cast before anything else. Here the primary object fills DSO
                // and the secondary sits beside it in MessageObjects.
                DataServiceObject sourceObjectPrimary = (DataServiceObject)primaryDsoObject;
                // A secondary that is not a DataServiceObject throws here. A null secondary passes
                // the cast but fails at its Name lookup below, and either way no message is sent.
                DataServiceObject sourceObjectSecondary = (DataServiceObject)secondaryDsoObject;

                // MessageObjects lists the primary object first and the secondary second.
                // journalOptions, which defaults to DoNotPersist, travels as the PersistOption
                // format parameter, while MsgPersistOption on the helper is set to DoNotPersist.
                var helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalIntrusionMessageFormatString1002",
                    MessageTypeProperty = "JournalIntrusionMessage",
                    MsgPersistOption = PersistMessage.DoNotPersist,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { primaryDsoObject as DataServiceObject, secondaryDsoObject as DataServiceObject },
                    MsgFormatParameterDictionary = new Dictionary<string, object> {  { "PrimaryDsoObjectName", sourceObjectPrimary[ "Name" ] }, { "SecondaryDsoObjectName", sourceObjectSecondary[ "Name" ] }, { "PrimaryObject", sourceObjectPrimary }, {"SecondaryObject", sourceObjectSecondary }, {"NewStateChange", state }, { "MessageTime", DateTime.Now }, {"MessageUtc", DateTime.UtcNow }, {"PersistOption", journalOptions }}
                };
                // Delivery goes through JournalMessage, the same path the panel methods use.
                this.JournalMessage(helper);
                // The clear runs only after a normal return; if delivery throws, the catch skips
                // it.
                helper.MsgFormatParameterDictionary.Clear();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Journal when the partition alarm in memory status changed
        /// </summary>
        public void JournalPartitionAlarmInMemoryStatusActivity(object primaryDsoObject, object secondaryDsoObject, PartitionAlarmInMemoryStatusEnum state, PersistMessage journalOptions = PersistMessage.DoNotPersist)
        {
            try
            {
                // The same two-object cast order applies as in the ready-state method.
                DataServiceObject sourceObjectPrimary = (DataServiceObject)primaryDsoObject;
                DataServiceObject sourceObjectSecondary = (DataServiceObject)secondaryDsoObject;

                // This has the same format key and eight-entry dictionary as the other partition
                // state methods. The PartitionAlarmInMemoryStatusEnum value goes under
                // NewStateChange and journalOptions under PersistOption.
                var helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalIntrusionMessageFormatString1002",
                    MessageTypeProperty = "JournalIntrusionMessage",
                    MsgPersistOption = PersistMessage.DoNotPersist,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { primaryDsoObject as DataServiceObject, secondaryDsoObject as DataServiceObject },
                    MsgFormatParameterDictionary = new Dictionary<string, object> {  { "PrimaryDsoObjectName", sourceObjectPrimary[ "Name" ] }, { "SecondaryDsoObjectName", sourceObjectSecondary[ "Name" ] }, { "PrimaryObject", sourceObjectPrimary }, {"SecondaryObject", sourceObjectSecondary }, {"NewStateChange", state }, { "MessageTime", DateTime.Now }, {"MessageUtc", DateTime.UtcNow }, {"PersistOption", journalOptions }}
                };
                this.JournalMessage(helper);
                helper.MsgFormatParameterDictionary.Clear();
            }
            catch (Exception ex)
            {
                // Only the message text is traced, and the exception does not reach the caller.
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Journal when the partition bypass satatus changed
        /// </summary>
        public void JournalPartitionZonesBypassedStatusActivity(object primaryDsoObject, object secondaryDsoObject, PartitionZoneBypassStatusEnum state, PersistMessage journalOptions = PersistMessage.DoNotPersist)
        {
            try
            {
                // A null or wrong-typed primary or secondary object ends in the catch, so no
                // partial message is sent.
                DataServiceObject sourceObjectPrimary = (DataServiceObject)primaryDsoObject;
                DataServiceObject sourceObjectSecondary = (DataServiceObject)secondaryDsoObject;

                // The layout matches the other partition state methods. The
                // PartitionZoneBypassStatusEnum value goes under NewStateChange.
                var helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalIntrusionMessageFormatString1002",
                    MessageTypeProperty = "JournalIntrusionMessage",
                    MsgPersistOption = PersistMessage.DoNotPersist,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { primaryDsoObject as DataServiceObject, secondaryDsoObject as DataServiceObject },
                    MsgFormatParameterDictionary = new Dictionary<string, object> {  { "PrimaryDsoObjectName", sourceObjectPrimary[ "Name" ] }, { "SecondaryDsoObjectName", sourceObjectSecondary[ "Name" ] }, { "PrimaryObject", sourceObjectPrimary }, {"SecondaryObject", sourceObjectSecondary }, {"NewStateChange", state }, { "MessageTime", DateTime.Now }, {"MessageUtc", DateTime.UtcNow }, {"PersistOption", journalOptions }}
                };
                this.JournalMessage(helper);
                helper.MsgFormatParameterDictionary.Clear();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Journals a partition trouble change. It follows the same shape as the other partition
        /// state methods: a primary and a secondary object, the new state, and journalOptions
        /// defaulting to DoNotPersist, all under the shared partition format key.
        /// </summary>
        public void JournalPartitionTroubleStatusActivity(object primaryDsoObject, object secondaryDsoObject, PartitionTroubleStatusEnum state, PersistMessage journalOptions = PersistMessage.DoNotPersist)
        {
            try
            {
                DataServiceObject sourceObjectPrimary = (DataServiceObject)primaryDsoObject;
                DataServiceObject sourceObjectSecondary = (DataServiceObject)secondaryDsoObject;

                // The dictionary has the same eight entries as the other partition state methods,
                // with the PartitionTroubleStatusEnum value under NewStateChange.
                var helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalIntrusionMessageFormatString1002",
			            MessageTypeProperty = "JournalIntrusionMessage",
                        MsgPersistOption = PersistMessage.DoNotPersist,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { primaryDsoObject as DataServiceObject, secondaryDsoObject as DataServiceObject },
                        MsgFormatParameterDictionary = new Dictionary<string, object> {  { "PrimaryDsoObjectName", sourceObjectPrimary[ "Name" ] }, { "SecondaryDsoObjectName", sourceObjectSecondary[ "Name" ] }, { "PrimaryObject", sourceObjectPrimary }, {"SecondaryObject", sourceObjectSecondary }, {"NewStateChange", state }, { "MessageTime", DateTime.Now }, {"MessageUtc", DateTime.UtcNow }, {"PersistOption", journalOptions }}
                    };
                this.JournalMessage(helper);
                helper.MsgFormatParameterDictionary.Clear();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Journals a partition alarm state change. Unlike the partition methods before it, this
        /// one takes no journalOptions, so its dictionary has no PersistOption entry.
        /// </summary>
        public void JournalPartitionAlarmStateActivity(object primaryDsoObject, object secondaryDsoObject, PartitionAlarmStateEnum state)
        {
            try
            {
                DataServiceObject sourceObjectPrimary = (DataServiceObject)primaryDsoObject;
                DataServiceObject sourceObjectSecondary = (DataServiceObject)secondaryDsoObject;

                // There are seven format parameters: both Name values, both objects, the state,
                // and local and UTC times.
                var helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalIntrusionMessageFormatString1002",
                    MessageTypeProperty = "JournalIntrusionMessage",
                    MsgPersistOption = PersistMessage.DoNotPersist,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { primaryDsoObject as DataServiceObject, secondaryDsoObject as DataServiceObject },
                    MsgFormatParameterDictionary = new Dictionary<string, object> {  { "PrimaryDsoObjectName", sourceObjectPrimary[ "Name" ] }, { "SecondaryDsoObjectName", sourceObjectSecondary[ "Name" ] }, { "PrimaryObject", sourceObjectPrimary }, {"SecondaryObject", sourceObjectSecondary }, {"NewStateChange", state }, { "MessageTime", DateTime.Now }, {"MessageUtc", DateTime.UtcNow } }
                };
                this.JournalMessage(helper);
                helper.MsgFormatParameterDictionary.Clear();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Journals a partition system activity. There is no state argument, so the dictionary has
        /// no NewStateChange entry and the method uses its own format key; journalOptions still
        /// goes in as PersistOption.
        /// </summary>
        public void JournalPartitionSystemActivity(object primaryDsoObject, object secondaryDsoObject, PersistMessage journalOptions = PersistMessage.DoNotPersist)
        {
            try
            {
                DataServiceObject sourceObjectPrimary = (DataServiceObject)primaryDsoObject;
                DataServiceObject sourceObjectSecondary = (DataServiceObject)secondaryDsoObject;

                // MessageObjects again lists the primary object first and the secondary second,
                // and DSO is the primary.
                var helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalIntrusionMessageFormatString1013",
                    MessageTypeProperty = "JournalIntrusionMessage",
                    MsgPersistOption = PersistMessage.DoNotPersist,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { primaryDsoObject as DataServiceObject, secondaryDsoObject as DataServiceObject },
                    MsgFormatParameterDictionary = new Dictionary<string, object> {  { "PrimaryDsoObjectName", sourceObjectPrimary[ "Name" ] }, { "SecondaryDsoObjectName", sourceObjectSecondary[ "Name" ] }, { "PrimaryObject", sourceObjectPrimary }, {"SecondaryObject", sourceObjectSecondary }, { "MessageTime", DateTime.Now }, {"MessageUtc", DateTime.UtcNow }, {"PersistOption", journalOptions }}
                };
                this.JournalMessage(helper);
                helper.MsgFormatParameterDictionary.Clear();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Journals a partition silence-trouble activity. It takes neither a state nor
        /// journalOptions, so its dictionary holds only the two Name values, the two objects and
        /// the two timestamps, under its own format key.
        /// </summary>
        public void JournalPartitionSilenceTroubleActivity(object primaryDsoObject, object secondaryDsoObject)
        {
            try
            {
                DataServiceObject sourceObjectPrimary = (DataServiceObject)primaryDsoObject;
                DataServiceObject sourceObjectSecondary = (DataServiceObject)secondaryDsoObject;

                // Without NewStateChange or PersistOption, this method's format key can only draw
                // on names, objects and times.
                var helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalIntrusionMessageFormatString1014",
		            MessageTypeProperty = "JournalIntrusionMessage",
                    MsgPersistOption = PersistMessage.DoNotPersist,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { primaryDsoObject as DataServiceObject, secondaryDsoObject as DataServiceObject },
                    MsgFormatParameterDictionary = new Dictionary<string, object> {  { "PrimaryDsoObjectName", sourceObjectPrimary[ "Name" ] }, { "SecondaryDsoObjectName", sourceObjectSecondary[ "Name" ] }, { "PrimaryObject", sourceObjectPrimary }, {"SecondaryObject", sourceObjectSecondary }, { "MessageTime", DateTime.Now }, {"MessageUtc", DateTime.UtcNow } }
                };
                this.JournalMessage(helper);
                // The dictionary is cleared only if delivery returned normally.
                helper.MsgFormatParameterDictionary.Clear();
                
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        #endregion // Partition Journal

        #region Zone Journal

        /// <summary>
        /// Journal when the Zone Bypass state staus changed
        /// </summary>
        public void JournalZoneBypassStatusActivity(object primaryDsoObject, object secondaryDsoObject, ZoneBypassStatusEnum state, PersistMessage journalOptions = PersistMessage.DoNotPersist)
        {
            // Zone methods share one format key and take two objects: DSO and the first
            // MessageObjects entry are the primary object, and the second is the secondary.
            try
            {
                DataServiceObject sourceObjectPrimary = (DataServiceObject)primaryDsoObject;
                DataServiceObject sourceObjectSecondary = (DataServiceObject)secondaryDsoObject;

                // This is the only method here whose MsgPersistOption follows journalOptions; the
                // same value also goes into the dictionary as PersistOption. A caller that leaves
                // the default gets DoNotPersist, as the other methods do.
                var helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalIntrusionMessageFormatString1007",
                    MessageTypeProperty = "JournalIntrusionMessage",
                    MsgPersistOption = journalOptions,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { primaryDsoObject as DataServiceObject, secondaryDsoObject as DataServiceObject },
                    MsgFormatParameterDictionary = new Dictionary<string, object> {  { "PrimaryDsoObjectName", sourceObjectPrimary[ "Name" ] }, { "SecondaryDsoObjectName", sourceObjectSecondary[ "Name" ] }, { "PrimaryObject", sourceObjectPrimary }, {"SecondaryObject", sourceObjectSecondary }, {"NewStateChange", state }, { "MessageTime", DateTime.Now }, {"MessageUtc", DateTime.UtcNow }, {"PersistOption", journalOptions }}
                };
                this.JournalMessage(helper);
                helper.MsgFormatParameterDictionary.Clear();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Journal when the Zone tamper state staus changed
        /// </summary>
        public void JournalZoneTamperStatusActivity(object primaryDsoObject, object secondaryDsoObject, ZoneTamperStatusEnum state, PersistMessage journalOptions = PersistMessage.DoNotPersist)
        {
            try
            {
                // A wrong-typed object throws at these casts, and a null one at the Name lookups
                // below. Both end in the catch.
                DataServiceObject sourceObjectPrimary = (DataServiceObject)primaryDsoObject;
                DataServiceObject sourceObjectSecondary = (DataServiceObject)secondaryDsoObject;

                // This uses the shared zone format key, with the ZoneTamperStatusEnum value under
                // NewStateChange and journalOptions under PersistOption.
                var helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalIntrusionMessageFormatString1007",
                    MessageTypeProperty = "JournalIntrusionMessage",
                    MsgPersistOption = PersistMessage.DoNotPersist,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { primaryDsoObject as DataServiceObject, secondaryDsoObject as DataServiceObject },
                    MsgFormatParameterDictionary = new Dictionary<string, object> {  { "PrimaryDsoObjectName", sourceObjectPrimary[ "Name" ] }, { "SecondaryDsoObjectName", sourceObjectSecondary[ "Name" ] }, { "PrimaryObject", sourceObjectPrimary }, {"SecondaryObject", sourceObjectSecondary }, {"NewStateChange", state }, { "MessageTime", DateTime.Now }, {"MessageUtc", DateTime.UtcNow }, {"PersistOption", journalOptions }}
                };
                this.JournalMessage(helper);
                helper.MsgFormatParameterDictionary.Clear();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Journal when the zone fault status changes
        /// </summary>
        public void JournalZoneFaultStatusActivity(object primaryDsoObject, object secondaryDsoObject, ZoneFaultStatusEnum state, PersistMessage journalOptions = PersistMessage.DoNotPersist)
        {
            try
            {
                DataServiceObject sourceObjectPrimary = (DataServiceObject)primaryDsoObject;
                DataServiceObject sourceObjectSecondary = (DataServiceObject)secondaryDsoObject;

                // The dictionary has the same eight entries as the other zone methods, with the
                // ZoneFaultStatusEnum value under NewStateChange.
                var helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalIntrusionMessageFormatString1007",
                    MessageTypeProperty = "JournalIntrusionMessage",
                    MsgPersistOption = PersistMessage.DoNotPersist,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { primaryDsoObject as DataServiceObject, secondaryDsoObject as DataServiceObject },
                    MsgFormatParameterDictionary = new Dictionary<string, object> {  { "PrimaryDsoObjectName", sourceObjectPrimary[ "Name" ] }, { "SecondaryDsoObjectName", sourceObjectSecondary[ "Name" ] }, { "PrimaryObject", sourceObjectPrimary }, {"SecondaryObject", sourceObjectSecondary }, {"NewStateChange", state }, { "MessageTime", DateTime.Now }, {"MessageUtc", DateTime.UtcNow }, {"PersistOption", journalOptions }}
                };
                // Delivery and the clear that follows keep the same order as in every other
                // activity method.
                this.JournalMessage(helper);
                helper.MsgFormatParameterDictionary.Clear();
           }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Journal when the zone has a Open Close Status
        /// </summary>
        public void JournalZoneOpenCloseStatusActivity(object primaryDsoObject, object secondaryDsoObject, ZoneOpenCloseStatus state, PersistMessage journalOptions )
        {
            // journalOptions has no default in this method, so every caller must pass it
            // explicitly, unlike the other zone methods.
            try
            {
                DataServiceObject sourceObjectPrimary = (DataServiceObject)primaryDsoObject;
                DataServiceObject sourceObjectSecondary = (DataServiceObject)secondaryDsoObject;

                // The ZoneOpenCloseStatus value goes under NewStateChange, with the same zone
                // format key and dictionary layout.
                var helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalIntrusionMessageFormatString1007",
                    MessageTypeProperty = "JournalIntrusionMessage",
                    MsgPersistOption = PersistMessage.DoNotPersist,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { primaryDsoObject as DataServiceObject, secondaryDsoObject as DataServiceObject },
                    MsgFormatParameterDictionary = new Dictionary<string, object> {  { "PrimaryDsoObjectName", sourceObjectPrimary[ "Name" ] }, { "SecondaryDsoObjectName", sourceObjectSecondary[ "Name" ] }, { "PrimaryObject", sourceObjectPrimary }, {"SecondaryObject", sourceObjectSecondary }, {"NewStateChange", state }, { "MessageTime", DateTime.Now }, {"MessageUtc", DateTime.UtcNow }, {"PersistOption", journalOptions }}
                };
                // The helper is handed to the server component through JournalMessage, and the
                // dictionary is emptied after a normal return.
                this.JournalMessage(helper);
                helper.MsgFormatParameterDictionary.Clear();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Journal when the Zone has a alarm
        /// </summary>
        public void JournalZoneAlarmStatusActivity(object primaryDsoObject, object secondaryDsoObject, ZoneAlarmStatus state, PersistMessage journalOptions = PersistMessage.DoNotPersist)
        {
            try
            {
                // The same cast rules apply as in the other two-object methods: a failure here
                // ends in the catch and nothing is journaled.
                DataServiceObject sourceObjectPrimary = (DataServiceObject)primaryDsoObject;
                DataServiceObject sourceObjectSecondary = (DataServiceObject)secondaryDsoObject;

                // The ZoneAlarmStatus value goes under NewStateChange. The other entries and the
                // format key match the rest of the zone methods.
                var helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalIntrusionMessageFormatString1007",
                    MessageTypeProperty = "JournalIntrusionMessage",
                    MsgPersistOption = PersistMessage.DoNotPersist,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { primaryDsoObject as DataServiceObject, secondaryDsoObject as DataServiceObject },
                    MsgFormatParameterDictionary = new Dictionary<string, object> {  { "PrimaryDsoObjectName", sourceObjectPrimary[ "Name" ] }, { "SecondaryDsoObjectName", sourceObjectSecondary[ "Name" ] }, { "PrimaryObject", sourceObjectPrimary }, {"SecondaryObject", sourceObjectSecondary }, {"NewStateChange", state }, { "MessageTime", DateTime.Now }, {"MessageUtc", DateTime.UtcNow }, {"PersistOption", journalOptions }}
                };
                this.JournalMessage(helper);
                helper.MsgFormatParameterDictionary.Clear();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }


        #endregion // Zone Journal
        
        #region Output Journal

        /// <summary>
        /// Journal when the output Active Inactive Activity changed
        /// </summary>
        public void JournalOutputActiveInactiveActivity(object primaryDsoObject, object secondaryDsoObject, OutputActiveStatusEnum state, PersistMessage journalOptions = PersistMessage.DoNotPersist)
        {
            try
            {
                // A primary or secondary object that is not a DataServiceObject throws here, and
                // the catch traces only its message.
                DataServiceObject sourceObjectPrimary = (DataServiceObject)primaryDsoObject;
                DataServiceObject sourceObjectSecondary = (DataServiceObject)secondaryDsoObject;

                // The output message has its own format key. Otherwise it follows the two-object
                // layout: both Name values, both objects, the OutputActiveStatusEnum value, the
                // two timestamps, and journalOptions under PersistOption.
                var helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalIntrusionMessageFormatString1011",
                    MessageTypeProperty = "JournalIntrusionMessage",
                    MsgPersistOption = PersistMessage.DoNotPersist,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { primaryDsoObject as DataServiceObject, secondaryDsoObject as DataServiceObject },
                    MsgFormatParameterDictionary = new Dictionary<string, object> {  { "PrimaryDsoObjectName", sourceObjectPrimary[ "Name" ] }, { "SecondaryDsoObjectName", sourceObjectSecondary[ "Name" ] }, { "PrimaryObject", sourceObjectPrimary }, {"SecondaryObject", sourceObjectSecondary }, {"NewStateChange", state }, { "MessageTime", DateTime.Now }, {"MessageUtc", DateTime.UtcNow }, {"PersistOption", journalOptions }}
                };
                // Delivery goes through the shared JournalMessage, as in every activity method.
                this.JournalMessage(helper);
                helper.MsgFormatParameterDictionary.Clear();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        #endregion // Output Journal

        /// <summary>
        /// This is the single delivery point for every activity method. It is public, so other code
        /// can also submit its own IJournalHelper. It catches nothing: exceptions from the server
        /// component reach its caller directly, while inside the activity methods they land in
        /// their catch blocks.
        /// </summary>
        public void JournalMessage(IJournalHelper helper)
        {
            // Uses the component captured when the shared instance was created, which comes from
            // the first Instance call.
            this._serverComponent.JournalMessage(helper);
        }

    }
}
