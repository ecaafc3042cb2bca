/*
 * Turns status changes of Galaxy panels, partitions, zones, outputs and secondary devices into
 * journal messages and hands each one to the server component. Every public method follows the
 * same path: cast the incoming object to DataServiceObject, pick a persistence option, look up a
 * localized object-type label from JournalType, fill a JournalHelper with a format name and a
 * parameter dictionary, forward it through JournalMessage, then empty the dictionary. The zone
 * methods and JournalOutputStatusActivity take the persistence option from the object's
 * send-to-journal and send-to-monitor-station flags, and they drop the message entirely when both
 * flags are off. The other methods always journal with Persist. Any exception is written to Trace
 * and swallowed, so callers get no failure signal, and one shared instance created by the first
 * Instance call holds the server component that receives every message.
 */
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Intrusion.Common.IjournalProxy;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    using System;
    using System.Diagnostics;
    using System.Collections.Generic;
    using System.Globalization;
    using LanneDex.CrossFire.Common.Core;

    /// <summary>
    /// Galaxy GalaxyJournalHelper used for messaging to Journal
    /// </summary>
    public class GalaxyJournalHelper
    {
        /// <summary>
        /// Server component that receives every finished JournalHelper through JournalMessage. It
        /// is set once, by the constructor, from the argument of the first Instance call.
        /// </summary>
        private GalaxyServerComponent serverComponent;

        /// <summary>
        /// Shared helper returned by Instance. It stays null until the first call and is never
        /// reset by this class, so the first helper is reused from then on.
        /// </summary>
        private static GalaxyJournalHelper instance;

        /// <summary>
        /// The constructor is private, so helpers can only come from Instance. That keeps a single
        /// helper bound to one server component.
        /// </summary>
        private GalaxyJournalHelper(GalaxyServerComponent galaxyServerComponent)
        {
            serverComponent = galaxyServerComponent;
        }

        /// <summary>
        /// Returns the shared helper and creates it on the first call. On every later call the
        /// serverComponent argument is ignored, so a different component passed afterwards still
        /// has its messages routed to the component given first.
        /// </summary>
        public static GalaxyJournalHelper Instance(GalaxyServerComponent serverComponent)
        {
            // The null-coalescing assignment builds the helper only while instance is null. Once
            // it is set, the existing object is returned unchanged.
            return instance ?? (instance = new GalaxyJournalHelper(serverComponent));
        }

        /// <summary>
        /// Single exit point for every method below. Each built JournalHelper is passed straight to
        /// the server component, so any change to how messages are delivered belongs here.
        /// </summary>
        public void JournalMessage(IJournalHelper helper)
        {
            serverComponent.JournalMessage(helper);
        }

        /// <summary>
        /// Journals a state given as free text with a fixed Persist option, whatever flags the
        /// object carries. The 9004 format is paired with the "Message" parameter key, as in the
        /// other string-state methods. Unlike those methods, this one maps
        /// JournalType.SecondaryDevice to a label and leaves PersistOption out of the parameters.
        /// </summary>
        public void JournalStatusActivity(object primaryDsoObject, string state, JournalType journalType)
        {
            try
            {
                // Hard cast: an object that is not a DataServiceObject throws InvalidCastException
                // here and ends in the catch block without journaling. A null passes the cast but
                // fails at dso["Name"] below, with the same result.
                DataServiceObject dso = (DataServiceObject)primaryDsoObject;
                // DSO and MessageObjects both refer to the same object as dso, because the hard
                // cast above has already succeeded. MessageObjects wraps that object in a
                // one-element list, which compiles only because a DataServiceObject can be used as
                // an INotifier.
                JournalHelper jh = new JournalHelper()
                {
                    MessageFormatProperty = "JournalGalaxyMessageFormatString9004",
                    MessageTypeProperty = "JournalGalaxyMessage",
                    MsgPersistOption = PersistMessage.Persist,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<INotifier>(new DataServiceObject[] { primaryDsoObject as DataServiceObject })
                };

                string message = null;
                // Maps the journal type to a localized label for the ObjectType parameter. There
                // is no default case, so any JournalType not listed leaves message null and
                // ObjectType is passed as null.
                switch (journalType)
                {
                    case JournalType.Partition: message = Properties.Resources.GalaxyPartition; break;
                    case JournalType.Output: message = Properties.Resources.GalaxyOutput; break;
                    case JournalType.Zone: message = Properties.Resources.GalaxyZone; break;
                    case JournalType.Panel: message = Properties.Resources.GalaxyPanel; break;
                    case JournalType.SecondaryDevice: message = Properties.Resources.GalaxySecondaryDevice; break;
                }
                

                // Parameters for the format string: the object name read through the DSO indexer,
                // the object itself, the type label, the state text, and the current time in both
                // local and UTC form. The two times come from two separate clock reads.
                var MessageFormatParameterDictonary = new Dictionary<string, object>()
                    {
                        { "PrimaryDsoObjectName", dso["Name"] },
                        { "PrimaryObject", dso },
                        { "ObjectType", message },
                        { "Message", state},
                        { "MessageTime", DateTime.Now },
                        { "MessageUtc", DateTime.UtcNow }
                    };

                jh.MsgFormatParameterDictionary = MessageFormatParameterDictonary;
                JournalMessage(jh);
                // Empties the dictionary once JournalMessage returns, so its entries exist only
                // for the duration of that call. Anything that keeps a reference to jh afterwards
                // sees an empty parameter set.
                jh.MsgFormatParameterDictionary.Clear();

            }
            catch (Exception ex)
            {
                // Only the exception message is traced; the exception type and stack are not kept.
                // The caller continues and cannot tell that nothing was journaled.
                Trace.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// String-state overload for zones. The persistence option comes from the zone's
        /// SendToJournal and SendToMonitorStation flags, and the message uses the 9004 format with
        /// a "Message" key plus PersistOption. Which JournalZoneStatusActivity overload runs
        /// depends on the compile-time type of the state argument.
        /// </summary>
        public void JournalZoneStatusActivity(object primaryDsoObject, string state, JournalType journalType)
        {
            try
            {
                DataServiceObject dso = (DataServiceObject)primaryDsoObject;
                // Starting value. It stays Persist only if none of the flag combinations below
                // matches.
                var persistMessage = PersistMessage.Persist;
                // Zone cast: an object that is not a Zone throws InvalidCastException here, before
                // any flags are read.
                Zone primaryObject = (Zone)primaryDsoObject;
                // A null object skips the flag checks, but the trace call below still reads
                // primaryObject.Name. So null input ends in the catch block without journaling.
                if (primaryObject != null)
                {
                    // Flag table. Journal and monitor station both on gives Persist; both off
                    // gives NoPersistNoMs, which suppresses the message; journal only gives
                    // NoProcessMs; monitor station only gives NoPersistMs. Example: SendToJournal
                    // true and SendToMonitorStation false yield NoProcessMs, and the message is
                    // still built and sent.
                    if (primaryObject.SendToJournal == true && primaryObject.SendToMonitorStation == true)
                    {
                        persistMessage = PersistMessage.Persist;
                    }
                    else if (primaryObject.SendToJournal == false && primaryObject.SendToMonitorStation == false)
                    {
                        // This is the only outcome that skips building and sending the message, as
                        // the check after the trace shows.
                        persistMessage = PersistMessage.NoPersistNoMs;
                    }
                    else if (primaryObject.SendToJournal == true && primaryObject.SendToMonitorStation == false)
                    {
                        persistMessage = PersistMessage.NoProcessMs;
                    }
                    else if (primaryObject.SendToJournal == false && primaryObject.SendToMonitorStation == true)
                    {
                        persistMessage = PersistMessage.NoPersistMs;
                    }
                }
                
                // The trace is written before the suppression check, so zones with both flags off
                // still leave a trace entry. The format arguments are placed as {1} name, {0}
                // persistence and {2} state.
                GalaxyServerHelper.WriteActionsTraceLog(string.Format(CultureInfo.InvariantCulture, "GalaxyJournalHelper.JournalZoneStatusActivity(): {1} Message Persistence : {0} Status: {2}", persistMessage.ToString(), primaryObject.Name, state.ToString()));
                // NoPersistNoMs stops here. Every other option is forwarded to the journal and is
                // also copied into the PersistOption parameter.
                if (persistMessage != PersistMessage.NoPersistNoMs)
                {
                    // Unlike JournalStatusActivity, MsgPersistOption carries the flag-derived
                    // option rather than a fixed Persist.
                    JournalHelper jh = new JournalHelper()
                    {
                        MessageFormatProperty = "JournalGalaxyMessageFormatString9004",
                        MessageTypeProperty = "JournalGalaxyMessage",
                        MsgPersistOption = persistMessage,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<INotifier>(new DataServiceObject[] { primaryDsoObject as DataServiceObject })
                    };

                    // This switch has no SecondaryDevice case, so that journal type leaves
                    // ObjectType null.
                    string message = null;
                    switch (journalType)
                    {
                        case JournalType.Partition: message = Properties.Resources.GalaxyPartition; break;
                        case JournalType.Output: message = Properties.Resources.GalaxyOutput; break;
                        case JournalType.Zone: message = Properties.Resources.GalaxyZone; break;
                        case JournalType.Panel: message = Properties.Resources.GalaxyPanel; break;
                    }


                    // Same parameter set as JournalStatusActivity, with PersistOption added.
                    var MessageFormatParameterDictonary = new Dictionary<string, object>()
                    {
                        { "PrimaryDsoObjectName", dso["Name"] },
                        { "PrimaryObject", dso },
                        { "ObjectType", message },
                        { "Message", state},
                        { "MessageTime", DateTime.Now },
                        { "MessageUtc", DateTime.UtcNow },
                        { "PersistOption", persistMessage }
                    };

                    jh.MsgFormatParameterDictionary = MessageFormatParameterDictonary;
                    JournalMessage(jh);
                    jh.MsgFormatParameterDictionary.Clear();

                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Journals a command on a panel using the 9004 format and the "Message" key. The
        /// persistence option never changes from Persist, so every call that gets past the casts
        /// sends a message.
        /// </summary>
        public void JournalGroupCommandActivity(object primaryDsoObject, string state, JournalType journalType)
        {
            try
            {
                DataServiceObject dso = (DataServiceObject)primaryDsoObject;
                // Fixed at Persist. No Panel flags are read in this method.
                var persistMessage = PersistMessage.Persist;
                // Panel cast: the object must be a Panel, so passing a zone or partition throws
                // here and is only traced. A null fails at primaryObject.Name in the trace call
                // below.
                Panel primaryObject = (Panel)primaryDsoObject;


                // The trace text names the method GroupCommandActivity, so that is the string to
                // search for in the actions log.
                GalaxyServerHelper.WriteActionsTraceLog(string.Format(CultureInfo.InvariantCulture, "GalaxyJournalHelper.GroupCommandActivity(): {1} Message Persistence : {0} Status: {2}", persistMessage.ToString(), primaryObject.Name, state.ToString()));
                // persistMessage cannot change above this line, so this condition is always true
                // here.
                if (persistMessage != PersistMessage.NoPersistNoMs)
                {
                    JournalHelper jh = new JournalHelper()
                    {
                        MessageFormatProperty = "JournalGalaxyMessageFormatString9004",
                        MessageTypeProperty = "JournalGalaxyMessage",
                        MsgPersistOption = persistMessage,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<INotifier>(new DataServiceObject[] { primaryDsoObject as DataServiceObject })
                    };

                    string message = null;
                    switch (journalType)
                    {
                        case JournalType.Partition: message = Properties.Resources.GalaxyPartition; break;
                        case JournalType.Output: message = Properties.Resources.GalaxyOutput; break;
                        case JournalType.Zone: message = Properties.Resources.GalaxyZone; break;
                        case JournalType.Panel: message = Properties.Resources.GalaxyPanel; break;
                    }

                    // PersistOption is included here and is always Persist for panel commands.
                    var MessageFormatParameterDictonary = new Dictionary<string, object>()
                    {
                        { "PrimaryDsoObjectName", dso["Name"] },
                        { "PrimaryObject", dso },
                        { "ObjectType", message },
                        { "Message", state},
                        { "MessageTime", DateTime.Now },
                        { "MessageUtc", DateTime.UtcNow },
                        { "PersistOption", persistMessage }
                    };

                    jh.MsgFormatParameterDictionary = MessageFormatParameterDictonary;
                    JournalMessage(jh);
                    jh.MsgFormatParameterDictionary.Clear();

                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Journals a Partition state given as text, using the 9004 format and the "Message" key.
        /// The message always uses Persist, and PersistOption is included in the parameters.
        /// </summary>
        public void JournalAreaStatusActivity(object primaryDsoObject, string state, JournalType journalType)
        {
            try
            {
                DataServiceObject dso = (DataServiceObject)primaryDsoObject;
                var persistMessage = PersistMessage.Persist;
                // Partition cast: an object that is not a Partition throws InvalidCastException
                // here and is only traced.
                Partition primaryObject = (Partition)primaryDsoObject;
                // Unlike the zone methods, a null object skips both the trace and the message
                // here, so nothing at all is logged or journaled for it.
                if (primaryObject != null)
                {
                    // persistMessage still holds its initial Persist value, so this trace always
                    // reports Persist and the check that follows always passes.
                    GalaxyServerHelper.WriteActionsTraceLog(string.Format(CultureInfo.InvariantCulture, "GalaxyJournalHelper.JournalAreaStatusActivity(): {1} Message Persistence : {0} Status: {2}", persistMessage.ToString(), primaryObject.Name, state.ToString()));
                    if (persistMessage != PersistMessage.NoPersistNoMs)
                    {
                        JournalHelper jh = new JournalHelper()
                        {
                            MessageFormatProperty = "JournalGalaxyMessageFormatString9004",
                            MessageTypeProperty = "JournalGalaxyMessage",
                            MsgPersistOption = persistMessage,
                            DSO = primaryDsoObject as DataServiceObject,
                            MessageObjects = new List<INotifier>(new DataServiceObject[] { primaryDsoObject as DataServiceObject })
                        };

                        string message = null;
                        switch (journalType)
                        {
                            case JournalType.Partition: message = Properties.Resources.GalaxyPartition; break;
                            case JournalType.Output: message = Properties.Resources.GalaxyOutput; break;
                            case JournalType.Zone: message = Properties.Resources.GalaxyZone; break;
                            case JournalType.Panel: message = Properties.Resources.GalaxyPanel; break;
                        }


                        var MessageFormatParameterDictonary = new Dictionary<string, object>()
                        {
                            { "PrimaryDsoObjectName", dso["Name"] },
                            { "PrimaryObject", dso },
                            { "ObjectType", message },
                            { "Message", state},
                            { "MessageTime", DateTime.Now },
                            { "MessageUtc", DateTime.UtcNow },
                            { "PersistOption", persistMessage }
                        };

                        jh.MsgFormatParameterDictionary = MessageFormatParameterDictonary;
                        JournalMessage(jh);
                        jh.MsgFormatParameterDictionary.Clear();

                    }
                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Journals an output failure state given as text, using the 9004 format and the "Message"
        /// key. It has the same shape as JournalAreaStatusActivity but casts to Output. It does not
        /// read the OpSendToJournal and OpSendToMonitorStation flags that
        /// JournalOutputStatusActivity uses.
        /// </summary>
        public void JournalOutputFailActivity(object primaryDsoObject, string state, JournalType journalType)
        {
            try
            {
                DataServiceObject dso = (DataServiceObject)primaryDsoObject;
                var persistMessage = PersistMessage.Persist;
                // Output cast: an object that is not an Output throws and is only traced, while a
                // null skips everything through the guard below.
                Output primaryObject = (Output)primaryDsoObject;
                if (primaryObject != null)
                {
                    // The trace text names JournalOutputStatusActivity, so output failure and
                    // output status entries share one prefix in the actions log.
                    GalaxyServerHelper.WriteActionsTraceLog(string.Format(CultureInfo.InvariantCulture, "GalaxyJournalHelper.JournalOutputStatusActivity(): {1} Message Persistence : {0} Status: {2}", persistMessage.ToString(), primaryObject.Name, state.ToString()));
                    if (persistMessage != PersistMessage.NoPersistNoMs)
                    {
                        JournalHelper jh = new JournalHelper()
                        {
                            MessageFormatProperty = "JournalGalaxyMessageFormatString9004",
                            MessageTypeProperty = "JournalGalaxyMessage",
                            MsgPersistOption = persistMessage,
                            DSO = primaryDsoObject as DataServiceObject,
                            MessageObjects = new List<INotifier>(new DataServiceObject[] { primaryDsoObject as DataServiceObject })
                        };

                        string message = null;
                        switch (journalType)
                        {
                            case JournalType.Partition: message = Properties.Resources.GalaxyPartition; break;
                            case JournalType.Output: message = Properties.Resources.GalaxyOutput; break;
                            case JournalType.Zone: message = Properties.Resources.GalaxyZone; break;
                            case JournalType.Panel: message = Properties.Resources.GalaxyPanel; break;
                        }


                        var MessageFormatParameterDictonary = new Dictionary<string, object>()
                        {
                            { "PrimaryDsoObjectName", dso["Name"] },
                            { "PrimaryObject", dso },
                            { "ObjectType", message },
                            { "Message", state},
                            { "MessageTime", DateTime.Now },
                            { "MessageUtc", DateTime.UtcNow },
                            { "PersistOption", persistMessage }
                        };

                        jh.MsgFormatParameterDictionary = MessageFormatParameterDictonary;
                        JournalMessage(jh);
                        jh.MsgFormatParameterDictionary.Clear();

                    }
                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Journals an output state enum using the 9003 format and the "NewStateChange" key. The
        /// persistence option comes from OpSendToJournal and OpSendToMonitorStation through the
        /// same table the zone methods use, and both flags off suppresses the message.
        /// </summary>
        public void JournalOutputStatusActivity(object primaryDsoObject, OutputActiveStatusEnum state, JournalType journalType)
        {
            try
            {
                var persistMessage = PersistMessage.Persist;
                Output primaryObject = (Output)primaryDsoObject;
                // A null output keeps Persist and passes the trace, because this trace does not
                // read the object. It then fails only at dso["Name"] inside the send branch and
                // lands in the catch block.
                if (primaryObject != null)
                {
                    // Same mapping as the zone methods, but read from the Op-prefixed flags.
                    // Example: OpSendToJournal false and OpSendToMonitorStation true yield
                    // NoPersistMs, which is still sent.
                    if (primaryObject.OpSendToJournal == true && primaryObject.OpSendToMonitorStation == true)
                    {
                        persistMessage = PersistMessage.Persist;
                    }
                    else if (primaryObject.OpSendToJournal == false && primaryObject.OpSendToMonitorStation == false)
                    {
                        persistMessage = PersistMessage.NoPersistNoMs;
                    }
                    else if (primaryObject.OpSendToJournal == true && primaryObject.OpSendToMonitorStation == false)
                    {
                        persistMessage = PersistMessage.NoProcessMs;
                    }
                    else if (primaryObject.OpSendToJournal == false && primaryObject.OpSendToMonitorStation == true)
                    {
                        persistMessage = PersistMessage.NoPersistMs;
                    }
                }
                // This trace records only the persistence option, not the output name or state.
                GalaxyServerHelper.WriteActionsTraceLog("GalaxyJournalHelper.JournalOutputStatusActivity(): Message Persistence : " + persistMessage.ToString());
                if (persistMessage != PersistMessage.NoPersistNoMs)
                {
                    // The DataServiceObject cast happens only once the message is known to be
                    // sent, so a suppressed output never reaches it.
                    DataServiceObject dso = (DataServiceObject)primaryDsoObject;
                    JournalHelper jh = new JournalHelper()
                    {
                        MessageFormatProperty = "JournalGalaxyMessageFormatString9003",
                        MessageTypeProperty = "JournalGalaxyMessage",
                        MsgPersistOption = persistMessage,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<INotifier>(new DataServiceObject[] { primaryDsoObject as DataServiceObject })
                    };

                    string message = null;
                    switch (journalType)
                    {
                        case JournalType.Partition: message = Properties.Resources.GalaxyPartition; break;
                        case JournalType.Output: message = Properties.Resources.GalaxyOutput; break;
                        case JournalType.Zone: message = Properties.Resources.GalaxyZone; break;
                        case JournalType.Panel: message = Properties.Resources.GalaxyPanel; break;
                    }


                    // The enum value itself goes under NewStateChange. No text conversion is done
                    // here, unlike the string state passed by the 9004 methods.
                    var MessageFormatParameterDictonary = new Dictionary<string, object>()
                    {
                        { "PrimaryDsoObjectName", dso["Name"] },
                        { "PrimaryObject", dso },
                        { "ObjectType", message },
                        { "NewStateChange", state},
                        { "MessageTime", DateTime.Now },
                        { "MessageUtc", DateTime.UtcNow },
                        { "PersistOption", persistMessage }
                    };

                    jh.MsgFormatParameterDictionary = MessageFormatParameterDictonary;
                    JournalMessage(jh);
                    jh.MsgFormatParameterDictionary.Clear();

                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Journals a partition mode state using the 9003 format, always with Persist and without
        /// PersistOption in the parameters. There are no flag checks and no null guard, so a null
        /// object fails at dso["Name"] in the trace call and is only written to Trace.
        /// </summary>
        public void JournalPartitionStatusActivity(object primaryDsoObject, GalaxyModeStatus state, JournalType journalType)
        {
            try
            {
                DataServiceObject dso = (DataServiceObject)primaryDsoObject;
                // Persist is fixed here. No flag lookup exists for partitions in this method.
                JournalHelper jh = new JournalHelper()
                {
                    MessageFormatProperty = "JournalGalaxyMessageFormatString9003",
                    MessageTypeProperty = "JournalGalaxyMessage",
                    MsgPersistOption = PersistMessage.Persist,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<INotifier>(new DataServiceObject[] { primaryDsoObject as DataServiceObject })
                };

                string message = null;
                switch (journalType)
                {
                    case JournalType.Partition: message = Properties.Resources.GalaxyPartition; break;
                    case JournalType.Output: message = Properties.Resources.GalaxyOutput; break;
                    case JournalType.Zone: message = Properties.Resources.GalaxyZone; break;
                    case JournalType.Panel: message = Properties.Resources.GalaxyPanel; break;
                }

                // Formats with the current culture, unlike the InvariantCulture traces elsewhere.
                // It runs after the JournalHelper is built but before the parameters exist.
                GalaxyServerHelper.WriteActionsTraceLog(String.Format("GalaxyJournalHelper.JournalPartitionStatusActivity(): {0} Status : {1}", dso["Name"], state.ToString()));

                var MessageFormatParameterDictonary = new Dictionary<string, object>()
                    {
                        { "PrimaryDsoObjectName", dso["Name"] },
                        { "PrimaryObject", dso },
                        { "ObjectType", message },
                        { "NewStateChange", state},
                        { "MessageTime", DateTime.Now },
                        { "MessageUtc", DateTime.UtcNow }
                    };

                jh.MsgFormatParameterDictionary = MessageFormatParameterDictonary;
                JournalMessage(jh);
                jh.MsgFormatParameterDictionary.Clear();

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }
        
        /// <summary>
        /// Input-state overload. It uses the same flag table and suppression as the string
        /// overload, but with the 9003 format and the enum value stored under NewStateChange.
        /// </summary>
        public void JournalZoneStatusActivity(object primaryDsoObject, InputStateStatusEnum state, JournalType journalType)
        {
            try
            {
                DataServiceObject dso = (DataServiceObject)primaryDsoObject;
                var persistMessage = PersistMessage.Persist;
                Zone primaryObject = (Zone)primaryDsoObject;
                if (primaryObject != null)
                {
                    if (primaryObject.SendToJournal == true && primaryObject.SendToMonitorStation == true)
                    {
                        persistMessage = PersistMessage.Persist;
                    }
                    else if (primaryObject.SendToJournal == false && primaryObject.SendToMonitorStation == false)
                    {
                        persistMessage = PersistMessage.NoPersistNoMs;
                    }
                    else if (primaryObject.SendToJournal == true && primaryObject.SendToMonitorStation == false)
                    {
                        persistMessage = PersistMessage.NoProcessMs;
                    }
                    else if (primaryObject.SendToJournal == false && primaryObject.SendToMonitorStation == true)
                    {
                        persistMessage = PersistMessage.NoPersistMs;
                    }
                }

                // Built by concatenation. The persistence value comes before the "Message
                // Persistence" label and the zone name after it, so this line reads differently
                // from the other zone traces. A null zone throws here.
                GalaxyServerHelper.WriteActionsTraceLog("GalaxyJournalHelper.JournalZoneStatusActivity(): " + persistMessage.ToString() + " Message Persistence : " + primaryObject.Name + " Status : " + state.ToString());
                // Zones with both flags off have been traced above but are skipped from here on.
                if (persistMessage != PersistMessage.NoPersistNoMs)
                {
                    JournalHelper jh = new JournalHelper()
                    {
                        MessageFormatProperty = "JournalGalaxyMessageFormatString9003",
                        MessageTypeProperty = "JournalGalaxyMessage",
                        MsgPersistOption = persistMessage,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<INotifier>(new DataServiceObject[] { primaryDsoObject as DataServiceObject })
                    };

                    string message = null;
                    switch (journalType)
                    {
                        case JournalType.Partition: message = Properties.Resources.GalaxyPartition; break;
                        case JournalType.Output: message = Properties.Resources.GalaxyOutput; break;
                        case JournalType.Zone: message = Properties.Resources.GalaxyZone; break;
                        case JournalType.Panel: message = Properties.Resources.GalaxyPanel; break;
                    }


                    var MessageFormatParameterDictonary = new Dictionary<string, object>()
                    {
                        { "PrimaryDsoObjectName", dso["Name"] },
                        { "PrimaryObject", dso },
                        { "ObjectType", message },
                        { "NewStateChange", state},
                        { "MessageTime", DateTime.Now },
                        { "MessageUtc", DateTime.UtcNow },
                        { "PersistOption", persistMessage }
                    };

                    jh.MsgFormatParameterDictionary = MessageFormatParameterDictonary;
                    JournalMessage(jh);
                    jh.MsgFormatParameterDictionary.Clear();

                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Hardware-status overload. It matches the input-state overload except for the enum type
        /// of state and the trace wording.
        /// </summary>
        public void JournalZoneStatusActivity(object primaryDsoObject, GalaxyInputHardwareStatusEnum state, JournalType journalType)
        {
            try
            {
                DataServiceObject dso = (DataServiceObject)primaryDsoObject;
                var persistMessage = PersistMessage.Persist;
                Zone primaryObject = (Zone)primaryDsoObject;
                if (primaryObject != null)
                {
                    if (primaryObject.SendToJournal == true && primaryObject.SendToMonitorStation == true)
                    {
                        persistMessage = PersistMessage.Persist;
                    }
                    else if (primaryObject.SendToJournal == false && primaryObject.SendToMonitorStation == false)
                    {
                        persistMessage = PersistMessage.NoPersistNoMs;
                    }
                    else if (primaryObject.SendToJournal == true && primaryObject.SendToMonitorStation == false)
                    {
                        persistMessage = PersistMessage.NoProcessMs;
                    }
                    else if (primaryObject.SendToJournal == false && primaryObject.SendToMonitorStation == true)
                    {
                        persistMessage = PersistMessage.NoPersistMs;
                    }
                }

                // Argument order matches the string overload's trace: {1} name, {0} persistence,
                // {2} state.
                GalaxyServerHelper.WriteActionsTraceLog(string.Format(CultureInfo.InvariantCulture ,"GalaxyJournalHelper.JournalZoneStatusActivity(): {1} Message Persistence : {0}: Status : {2}", persistMessage.ToString(), primaryObject.Name, state.ToString()));
                if (persistMessage != PersistMessage.NoPersistNoMs)
                {
                    JournalHelper jh = new JournalHelper()
                    {
                        MessageFormatProperty = "JournalGalaxyMessageFormatString9003",
                        MessageTypeProperty = "JournalGalaxyMessage",
                        MsgPersistOption = persistMessage,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<INotifier>(new DataServiceObject[] { primaryDsoObject as DataServiceObject })
                    };

                    string message = null;
                    switch (journalType)
                    {
                        case JournalType.Partition: message = Properties.Resources.GalaxyPartition; break;
                        case JournalType.Output: message = Properties.Resources.GalaxyOutput; break;
                        case JournalType.Zone: message = Properties.Resources.GalaxyZone; break;
                        case JournalType.Panel: message = Properties.Resources.GalaxyPanel; break;
                    }


                    var MessageFormatParameterDictonary = new Dictionary<string, object>()
                    {
                        { "PrimaryDsoObjectName", dso["Name"] },
                        { "PrimaryObject", dso },
                        { "ObjectType", message },
                        { "NewStateChange", state},
                        { "MessageTime", DateTime.Now },
                        { "MessageUtc", DateTime.UtcNow },
                        { "PersistOption", persistMessage }
                    };

                    jh.MsgFormatParameterDictionary = MessageFormatParameterDictonary;
                    JournalMessage(jh);
                    jh.MsgFormatParameterDictionary.Clear();

                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }
        
        /// <summary>
        /// Supervision-status overload. It follows the same flow as the hardware-status overload,
        /// including suppression when both zone flags are off.
        /// </summary>
        public void JournalZoneStatusActivity(object primaryDsoObject, GalaxyInputSupervisionStatusEnum state, JournalType journalType)
        {
            try
            {
                DataServiceObject dso = (DataServiceObject)primaryDsoObject;
                var persistMessage = PersistMessage.Persist;
                Zone primaryObject = (Zone)primaryDsoObject;
                if (primaryObject != null)
                {
                    if (primaryObject.SendToJournal == true && primaryObject.SendToMonitorStation == true)
                    {
                        persistMessage = PersistMessage.Persist;
                    }
                    else if (primaryObject.SendToJournal == false && primaryObject.SendToMonitorStation == false)
                    {
                        persistMessage = PersistMessage.NoPersistNoMs;
                    }
                    else if (primaryObject.SendToJournal == true && primaryObject.SendToMonitorStation == false)
                    {
                        persistMessage = PersistMessage.NoProcessMs;
                    }
                    else if (primaryObject.SendToJournal == false && primaryObject.SendToMonitorStation == true)
                    {
                        persistMessage = PersistMessage.NoPersistMs;
                    }
                }
                GalaxyServerHelper.WriteActionsTraceLog(string.Format(CultureInfo.InvariantCulture, "GalaxyJournalHelper.JournalZoneStatusActivity(): {1} Message Persistence : {0} Status: {2} ", persistMessage.ToString(), primaryObject.Name, state.ToString()));
                if (persistMessage != PersistMessage.NoPersistNoMs)
                {
                    JournalHelper jh = new JournalHelper()
                    {
                        MessageFormatProperty = "JournalGalaxyMessageFormatString9003",
                        MessageTypeProperty = "JournalGalaxyMessage",
                        MsgPersistOption = persistMessage,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<INotifier>(new DataServiceObject[] { primaryDsoObject as DataServiceObject })
                    };

                    string message = null;
                    switch (journalType)
                    {
                        case JournalType.Partition: message = Properties.Resources.GalaxyPartition; break;
                        case JournalType.Output: message = Properties.Resources.GalaxyOutput; break;
                        case JournalType.Zone: message = Properties.Resources.GalaxyZone; break;
                        case JournalType.Panel: message = Properties.Resources.GalaxyPanel; break;
                    }


                    var MessageFormatParameterDictonary = new Dictionary<string, object>()
                    {
                        { "PrimaryDsoObjectName", dso["Name"] },
                        { "PrimaryObject", dso },
                        { "ObjectType", message },
                        { "NewStateChange", state},
                        { "MessageTime", DateTime.Now },
                        { "MessageUtc", DateTime.UtcNow },
                        { "PersistOption", persistMessage }
                    };

                    jh.MsgFormatParameterDictionary = MessageFormatParameterDictonary;
                    JournalMessage(jh);
                    jh.MsgFormatParameterDictionary.Clear();

                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }
        
        /// <summary>
        /// Alarm-status overload. It follows the same flow as the other zone overloads, but its
        /// trace records the name and persistence option and not the state.
        /// </summary>
        public void JournalZoneStatusActivity(object primaryDsoObject, ZoneAlarmStatus state, JournalType journalType)
        {
            try
            {
                DataServiceObject dso = (DataServiceObject)primaryDsoObject;
                var persistMessage = PersistMessage.Persist;
                Zone primaryObject = (Zone)primaryDsoObject;
                if (primaryObject != null)
                {
                    if (primaryObject.SendToJournal == true && primaryObject.SendToMonitorStation == true)
                    {
                        persistMessage = PersistMessage.Persist;
                    }
                    else if (primaryObject.SendToJournal == false && primaryObject.SendToMonitorStation == false)
                    {
                        persistMessage = PersistMessage.NoPersistNoMs;
                    }
                    else if (primaryObject.SendToJournal == true && primaryObject.SendToMonitorStation == false)
                    {
                        persistMessage = PersistMessage.NoProcessMs;
                    }
                    else if (primaryObject.SendToJournal == false && primaryObject.SendToMonitorStation == true)
                    {
                        persistMessage = PersistMessage.NoPersistMs;
                    }
                }
                // No {2} placeholder is present, so the alarm state is not in the actions log; it
                // is only passed to the journal through NewStateChange.
                GalaxyServerHelper.WriteActionsTraceLog(string.Format(CultureInfo.InvariantCulture, "GalaxyJournalHelper.JournalZoneStatusActivity(): {1} Message Persistence : {0}", persistMessage.ToString(), primaryObject.Name));
                if (persistMessage != PersistMessage.NoPersistNoMs)
                {
                    JournalHelper jh = new JournalHelper()
                    {
                        MessageFormatProperty = "JournalGalaxyMessageFormatString9003",
                        MessageTypeProperty = "JournalGalaxyMessage",
                        MsgPersistOption = persistMessage,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<INotifier>(new DataServiceObject[] { primaryDsoObject as DataServiceObject })
                    };

                    string message = null;
                    switch (journalType)
                    {
                        case JournalType.Partition: message = Properties.Resources.GalaxyPartition; break;
                        case JournalType.Output: message = Properties.Resources.GalaxyOutput; break;
                        case JournalType.Zone: message = Properties.Resources.GalaxyZone; break;
                        case JournalType.Panel: message = Properties.Resources.GalaxyPanel; break;
                    }


                    var MessageFormatParameterDictonary = new Dictionary<string, object>()
                    {
                        { "PrimaryDsoObjectName", dso["Name"] },
                        { "PrimaryObject", dso },
                        { "ObjectType", message },
                        { "NewStateChange", state},
                        { "MessageTime", DateTime.Now },
                        { "MessageUtc", DateTime.UtcNow },
                        { "PersistOption", persistMessage }
                    };

                    jh.MsgFormatParameterDictionary = MessageFormatParameterDictonary;
                    JournalMessage(jh);
                    jh.MsgFormatParameterDictionary.Clear();

                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Journals a secondary-device module state using the 9003 format, always with Persist and
        /// without a PersistOption parameter. There is no null guard, so a null object fails at
        /// dso["Name"] and is only traced.
        /// </summary>
        public void JournalSecondaryDeviceStatusActivity(object primaryDsoObject, GalaxyDeviceModuleStatus state, JournalType journalType)
        {
            try
            {
                DataServiceObject dso = (DataServiceObject)primaryDsoObject;
                JournalHelper jh = new JournalHelper()
                {
                    MessageFormatProperty = "JournalGalaxyMessageFormatString9003",
                    MessageTypeProperty = "JournalGalaxyMessage",
                    MsgPersistOption = PersistMessage.Persist,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<INotifier>(new DataServiceObject[] { primaryDsoObject as DataServiceObject })
                };

                string message = null;
                switch (journalType)
                {
                    case JournalType.Partition: message = Properties.Resources.GalaxyPartition; break;
                    case JournalType.Output: message = Properties.Resources.GalaxyOutput; break;
                    case JournalType.Zone: message = Properties.Resources.GalaxyZone; break;
                    case JournalType.Panel: message = Properties.Resources.GalaxyPanel; break;
                    // This method and JournalStatusActivity are the only ones whose switch labels
                    // JournalType.SecondaryDevice. Everywhere else that type leaves ObjectType
                    // null.
                    case JournalType.SecondaryDevice: message = Properties.Resources.GalaxySecondaryDevice; break;
                }


                // No PersistOption entry is added, matching JournalStatusActivity and
                // JournalPartitionStatusActivity, whose options are also fixed.
                var MessageFormatParameterDictonary = new Dictionary<string, object>()
                    {
                        { "PrimaryDsoObjectName", dso["Name"] },
                        { "PrimaryObject", dso },
                        { "ObjectType", message },
                        { "NewStateChange", state},
                        { "MessageTime", DateTime.Now },
                        { "MessageUtc", DateTime.UtcNow }
                    };

                jh.MsgFormatParameterDictionary = MessageFormatParameterDictonary;
                JournalMessage(jh);
                jh.MsgFormatParameterDictionary.Clear();

            }
            catch (Exception ex)
            {
                // As in every method here, the failure is only traced, so a bad object or a
                // throwing server component never reaches the caller.
                Trace.WriteLine(ex.Message);
            }
        }
    }
}
