/*
 * Turns a state change reported for one or more DataServiceObject instances into a journal message
 * and hands it to the server component held by a single shared instance. Each event method follows
 * the same path. It casts its arguments to DataServiceObject, fills a JournalHelper with a fixed
 * format key and the message type "JournalITV2Message", and builds a parameter dictionary under
 * fixed key names. It then passes the helper to JournalMessage and clears the dictionary
 * afterwards. Every method that accepts a PersistMessage does nothing when it equals
 * NoWriteNoBroadcast, and otherwise records it only as the "PersistOption" entry. Exceptions
 * raised inside an event method are written to the trace output and never reach the caller.
 */
using System;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
using BRAVEBEX.Intrusion.Common.IjournalProxy;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent
{
    /// <summary>
    /// Holds no per-message state: every event method creates its own helper and dictionary, so the
    /// only state shared between calls is the static instance and the server component reference it
    /// carries.
    /// </summary>
    public class ITV2JournalHelper
    {
        /// <summary>
        /// Receiver of every journal message built here; assigned once in the constructor and never
        /// changed afterwards, so all messages from the shared instance go to the same component.
        /// </summary>
        private Itv2ServerComponent _serverComponent;
        /// <summary>
        /// Shared instance handed out by Instance; stays null until the first call to Instance and
        /// is never reset by this class.
        /// </summary>
        private static ITV2JournalHelper _instance;

        /// <summary>
        /// Private so that Instance is the only way to obtain a helper, which keeps every caller on
        /// the same server component.
        /// </summary>
        private ITV2JournalHelper(Itv2ServerComponent serverComponent)
        {
            _serverComponent = serverComponent;
        }

        /// <summary>
        /// Creates the shared helper on the first call and returns that same object on every later
        /// call. The argument matters only the first time: a later call passing a different
        /// component still receives the helper bound to the first one. If the first call passes
        /// null, that null is stored, and every later journal attempt throws inside JournalMessage;
        /// the event methods trace and swallow that exception.
        /// </summary>
        public static ITV2JournalHelper Instance(Itv2ServerComponent serverComponent)
        {
            if (_instance == null)
            {
                _instance = new ITV2JournalHelper(serverComponent);
            }

            // Returns the stored instance whether it was created just now or on an earlier call.
            return _instance;
        }

        #region Journal Utility Functions
        /// <summary>
        /// Single exit point for messages; every event method below ends here. It has no try block
        /// of its own, so an exception thrown by the server component propagates to whoever called
        /// it directly, while the event methods catch it in their own handlers.
        /// </summary>
        public void JournalMessage(IJournalHelper helper)
        {
            // The helper object is passed by reference, so the receiver sees the dictionary that
            // the calling method will clear as soon as this call returns.
            _serverComponent.JournalMessage(helper);
        }

        /// <summary>
        /// Journals an online-status change for one object using format 1001. It takes no
        /// PersistMessage, so it journals on every call and its dictionary has no PersistOption
        /// entry. The single object serves as the helper's DSO and as the only entry in
        /// MessageObjects.
        /// </summary>
        public void JournalPanelOnlineStatusActivity(object primaryDsoObject, OnlineStatusEnum state)
        {
            try
            {
                // A direct cast: an argument of another type throws InvalidCastException, which
                // the catch below traces, and nothing is journaled. A null argument passes the
                // cast and then fails when its Name is read in the dictionary initializer.
                var primaryDso = (DataServiceObject)primaryDsoObject;
                // MsgPersistOption is set to Write on the helper. The DSO comes from an as-cast of
                // the same argument, so it is the same reference as primaryDso once the direct
                // cast above has succeeded.
                JournalHelper helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalITV2MessageFormatString1001",
                    MessageTypeProperty = "JournalITV2Message",
                    MsgPersistOption = PersistMessage.Write,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                };

                // The key strings must match whatever reads MsgFormatParameterDictionary after
                // JournalMessage, because this class never reads them back itself. MessageTime and
                // MessageUtc come from two separate clock reads, so they can differ by a few
                // ticks. Reading primaryDso["Name"] is the first step that dereferences the
                // object.
                var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow}
                };
                helper.MsgFormatParameterDictionary = dic;
                // Called only after the dictionary is attached, so the receiver gets the helper
                // with all parameters in place.
                JournalMessage(helper);
                // Empties the same dictionary the helper still refers to, so the receiver must
                // have finished with its contents by the time JournalMessage returns. If
                // JournalMessage throws, this line is skipped and control goes straight to the
                // catch.
                helper.MsgFormatParameterDictionary.Clear();
            }
            catch (Exception exception)
            {
                // Only the exception message is traced, not its stack. The exception is not
                // rethrown, so the caller cannot tell a journaled event from a failed one.
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Builds exactly what the online-status method builds: format 1001, one object, no gate
        /// and no PersistOption entry. Only the enum type of the state differs, so the two kinds of
        /// message have the same shape and differ only in the value stored under NewStateChange.
        /// </summary>
        public void JournalPanelImportStatusActivity(object primaryDsoObject, ImportStatusEnum state)
        {
            try
            {
                // As in the other event methods, a wrong type or null here ends the call in the
                // catch before any message is built.
                var primaryDso = (DataServiceObject)primaryDsoObject;
                JournalHelper helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalITV2MessageFormatString1001",
                    MessageTypeProperty = "JournalITV2Message",
                    MsgPersistOption = PersistMessage.Write,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                };

                var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow}
                };
                // The dictionary holds five entries: the name, the object, the state and the two
                // timestamps.
                helper.MsgFormatParameterDictionary = dic;
                JournalMessage(helper);
                helper.MsgFormatParameterDictionary.Clear();
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Journals a two-object state change with format 1002. Both objects go into
        /// MessageObjects, in primary then secondary order, and into the dictionary both by name
        /// and by reference. Example: a call with journalOptions set to NoWriteNoBroadcast returns
        /// without casting either argument, so even arguments of the wrong type raise nothing and
        /// nothing is traced.
        /// </summary>
        public void JournalPartitionArmDisarmActivity(object primaryDsoObject, object secondaryDsoObject, PartitionArmedStateEnum state, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    // Both casts run before any message is built, so a wrong type in either
                    // argument drops the whole message.
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    // A null secondary object passes this cast but throws when its Name is read in
                    // the initializer below, so the secondary object is effectively required.
                    var secondaryDso = (DataServiceObject)secondaryDsoObject;
                    // The helper's own persist setting stays Write whatever the caller passed; the
                    // caller's choice reaches the receiver only through the PersistOption entry
                    // further down.
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1002",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject, (DataServiceObject)secondaryDsoObject }

                    };

                    // Eight entries: two names, two objects, the state, two timestamps and
                    // PersistOption, which holds the caller's journalOptions value as passed.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"SecondaryDsoObjectName", secondaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"SecondaryObject", secondaryDso},
                    {"NewStateChange", state},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    // Attached after the dictionary is fully built, then sent and cleared in that
                    // order, as in every other method here.
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                // Catches the cast failures and null dereferences described above as well as
                // anything thrown by JournalMessage.
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Extends the two-object arm/disarm message with a user name and two further objects,
        /// using format 1003. The third and fourth objects may be null. The user name is stored as
        /// given, null included, and is not checked against anything.
        /// </summary>
        public void JournalPartitionArmDisarmActivityByUser(object primaryDsoObject, object secondaryDsoObject, object type3DsoObject, object type4DsoObject, PartitionArmedStateEnum state, string userName, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    // The first two objects are still required: their Name values are read below,
                    // so a null in either ends in the catch.
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    var secondaryDso = (DataServiceObject)secondaryDsoObject;
                    // Casting null to a reference type succeeds, which is what lets the third and
                    // fourth arguments be omitted by passing null.
                    var thirdDso = (DataServiceObject)type3DsoObject;
                    var fourthDso = (DataServiceObject)type4DsoObject;
                    // MessageObjects always gets four entries in the order primary, secondary,
                    // third, fourth, even when the last two are null, so receivers that index into
                    // it see a fixed position for each.
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1003",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject, (DataServiceObject)secondaryDsoObject, (DataServiceObject)type3DsoObject, (DataServiceObject)type4DsoObject }

                    };

                    // Names are read only for the first two objects. The optional objects are
                    // never dereferenced, so passing null for them cannot throw.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"SecondaryDsoObjectName", secondaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"SecondaryObject", secondaryDso},
                    {"NewStateChange", state},
                    {"UserName", userName},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
					//Updating because thirdDso and fourthDso could be null
					if (thirdDso != null && dic != null)
					{
						// Example: with thirdDso set and fourthDso null, the dictionary ends with
						// ten entries, the nine fixed ones plus ThirdObject, and FourthObject is
						// absent rather than mapped to null.
						dic.Add("ThirdObject", thirdDso);
					}
					if (fourthDso != null && dic != null)
					{
						// Neither optional key appears among the fixed keys, so these Add calls
						// cannot throw for a duplicate.
						dic.Add("FourthObject", fourthDso);
					}
                    helper.MsgFormatParameterDictionary = dic;
                    // The receiver sees the optional entries because they were added to the same
                    // dictionary object before this call.
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Journals the start of an exit delay with format 1004. The duration arrives as an object
        /// and is stored unchanged under Duration, with no conversion or range check, so its type
        /// and units are whatever the caller supplies, and null is accepted. The same
        /// NoWriteNoBroadcast gate and two-object requirements apply as in the arm/disarm method.
        /// </summary>
        public void ExitDelayWithDuration(object primaryDsoObject, object secondaryDsoObject, object duration, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    // Only these two arguments are cast; duration is never cast or inspected.
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    var secondaryDso = (DataServiceObject)secondaryDsoObject;

                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1004",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject, (DataServiceObject)secondaryDsoObject }

                    };

                    // There is no NewStateChange entry: apart from Duration, these keys match the
                    // ones ExitDelayStopped builds, so receivers must handle a message whose state
                    // is implied by the format rather than carried as a value.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"SecondaryDsoObjectName", secondaryDso["Name"]},
                    {"Duration", duration},
                    {"PrimaryObject", primaryDso},
                    {"SecondaryObject", secondaryDso},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    // The dictionary holds eight entries here, including Duration, before it is
                    // sent.
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Exit-delay stop message with format 1005. It takes the same objects and gate as
        /// ExitDelayWithDuration and has no duration, so its dictionary has seven entries.
        /// </summary>
        public void ExitDelayStopped(object primaryDsoObject, object secondaryDsoObject, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
                //Updating the journal message based on configuration selection
                if (journalOptions != PersistMessage.NoWriteNoBroadcast)
                {
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    var secondaryDso = (DataServiceObject)secondaryDsoObject;

                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1005",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject, (DataServiceObject)secondaryDsoObject }

                    };

                    // No state value is passed in, so the format key is the only thing that tells
                    // this message apart from the entry-delay stop message.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"SecondaryDsoObjectName", secondaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"SecondaryObject", secondaryDso},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Entry-delay start message with format 1006. Its body matches ExitDelayWithDuration
        /// except for the format key, so a change to the keys or the gate in one needs the same
        /// change in the other to keep the two messages parallel.
        /// </summary>
        public void EntryDelayWithDuration(object primaryDsoObject, object secondaryDsoObject, object duration, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
                //Updating the journal message based on configuration selection
                if (journalOptions != PersistMessage.NoWriteNoBroadcast)
                {
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    var secondaryDso = (DataServiceObject)secondaryDsoObject;

                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1006",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject, (DataServiceObject)secondaryDsoObject }

                    };

                    // Duration is passed through untouched here as well; a caller passing a number
                    // gets it as a boxed object rather than text.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"SecondaryDsoObjectName", secondaryDso["Name"]},
                    {"Duration", duration},
                    {"PrimaryObject", primaryDso},
                    {"SecondaryObject", secondaryDso},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Entry-delay stop message with format 1007, the same shape as ExitDelayStopped. Neither
        /// stop method takes a state, so neither dictionary has a NewStateChange entry.
        /// </summary>
        public void EntryDelayStopped(object primaryDsoObject, object secondaryDsoObject, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
                //Updating the journal message based on configuration selection
                if (journalOptions != PersistMessage.NoWriteNoBroadcast)
                {
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    var secondaryDso = (DataServiceObject)secondaryDsoObject;

                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1007",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject, (DataServiceObject)secondaryDsoObject }

                    };

                    // Seven entries: two names, two objects, two timestamps and PersistOption.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"SecondaryDsoObjectName", secondaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"SecondaryObject", secondaryDso},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Journals a log-only event for one object with format 1008. Most single-object methods
        /// that take a PersistMessage and no number repeat this layout, which is one object, the
        /// state under NewStateChange, and the caller's option under PersistOption. Without an
        /// explicit journalOptions the message is journaled with PersistOption = Write.
        /// </summary>
        public void JournalLogOnlyEventNotificationActivity(object primaryDsoObject, LogOnlyEventJournalEnum state, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
                //Updating the journal message based on configuration selection
                if (journalOptions != PersistMessage.NoWriteNoBroadcast)
                {
                    // The only cast in this method; a wrong type or null here means no message and
                    // one trace line.
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1008",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // Six entries for the unnumbered single-object layout; the numbered overload
                    // below adds one more.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Overload that adds an integer under Number and switches to format 1009. Each method in
        /// this class that takes a number pairs it with format 1009, while a sibling without a
        /// number, where one exists, uses 1008. A literal 0 passed as the third argument binds here
        /// as Number, because int is an exact match, rather than to the shorter overload as a
        /// PersistMessage.
        /// </summary>
        public void JournalLogOnlyEventNotificationActivity(object primaryDsoObject, LogOnlyEventJournalEnum state, int number, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1009",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // Number is stored as a boxed int exactly as received, with no range check, so
                    // zero and negative values are journaled as given. Example: number 3 gives the
                    // shorter overload's six entries plus Number = 3.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"Number", number},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Restore counterpart of the log-only method. It reuses format 1008 and the same keys, so
        /// the two messages differ only in the enum type and value stored under NewStateChange.
        /// </summary>
        public void JournalLogOnlyEventRestoreNotificationActivity(object primaryDsoObject, LogOnlyEventRestoreJournalEnum state, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1008",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // Same key set as the unnumbered log-only method; a receiver that needs to
                    // separate them can only do so through the type of the NewStateChange value.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Numbered restore overload with format 1009. Apart from the enum type it builds exactly
        /// what the numbered log-only overload builds.
        /// </summary>
        public void JournalLogOnlyEventRestoreNotificationActivity(object primaryDsoObject, LogOnlyEventRestoreJournalEnum state, int number, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1009",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // Seven entries, Number included; as in every numbered method, the number sits
                    // between the state and the timestamps.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"Number", number},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Alarm event with format 1008. Unlike most siblings, journalOptions has no default here,
        /// so every caller must state it explicitly. NoWriteNoBroadcast still suppresses the whole
        /// message.
        /// </summary>
        public void JournalAlarmEventNotificationActivity(object primaryDsoObject, AlarmsJournalEnum state, PersistMessage journalOptions)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    // Cast failures are caught and traced here as in the methods above, so an
                    // alarm with a bad object argument is lost without an error reaching the
                    // caller.
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1008",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Numbered alarm overload with format 1009, where journalOptions is again required.
        /// Because both alarm overloads have fixed argument counts, three arguments select the
        /// unnumbered method and four select this one; a bare number cannot be left out by
        /// accident.
        /// </summary>
        public void JournalAlarmEventNotificationActivity(object primaryDsoObject, AlarmsJournalEnum state, int number, PersistMessage journalOptions)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1009",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // Same seven keys as every numbered method; only the enum type under
                    // NewStateChange marks it as an alarm.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"Number", number},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }


        /// <summary>
        /// Alarm-restoral message with format 1008. journalOptions is required, as for alarms, and
        /// the keys match the unnumbered alarm method.
        /// </summary>
        public void JournalAlarmRestoralEventNotificationActivity(object primaryDsoObject, AlarmRestoralsJournalEnum state, PersistMessage journalOptions)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1008",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // As in every gated method, PersistOption mirrors the caller's argument while
                    // the helper keeps MsgPersistOption at Write.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Numbered alarm-restoral overload with format 1009, and the last method with a required
        /// journalOptions argument.
        /// </summary>
        public void JournalAlarmRestoralEventNotificationActivity(object primaryDsoObject, AlarmRestoralsJournalEnum state, int number, PersistMessage journalOptions)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1009",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // Number is added between the state and the timestamps, giving seven entries.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"Number", number},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Tamper-occurrence message with format 1008. Calling it with two arguments journals with
        /// PersistOption = Write, because the default applies.
        /// </summary>
        public void JournalTamperOccuredEventNotificationActivity(object primaryDsoObject, TamperJournalEnum state, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1008",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // Six entries in the unnumbered layout; nothing tamper-specific is added
                    // beyond the enum value.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Numbered tamper-occurrence overload with format 1009.
        /// </summary>
        public void JournalTamperOccuredEventNotificationActivity(object primaryDsoObject, TamperJournalEnum state, int number, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1009",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // The number is boxed and stored as received; the method neither validates it
                    // nor relates it to the object.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"Number", number},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Tamper-restored message with format 1008. It has the same layout as the occurrence
        /// method, with a different enum type for the state.
        /// </summary>
        public void JournalTamperRestoredEventNotificationActivity(object primaryDsoObject, TamperRestoralJournalEnum state, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1008",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // Only the NewStateChange value differs from the tamper-occurrence dictionary.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Numbered tamper-restored overload with format 1009.
        /// </summary>
        public void JournalTamperRestoredEventNotificationActivity(object primaryDsoObject, TamperRestoralJournalEnum state, int number, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1009",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // Seven entries with Number, the same as the numbered tamper-occurrence
                    // message.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"Number", number},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Fault occurrence exists only in the numbered form, so this message always uses format
        /// 1009 and always carries a Number entry. Callers with no meaningful number still have to
        /// pass one.
        /// </summary>
        public void JournalFaultOccuredEventNotificationActivity(object primaryDsoObject, FaultJournalEnum state, int number, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1009",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // The numbered seven-entry layout, unchanged.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"Number", number},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Fault-restored message, also offered only in the numbered form with format 1009.
        /// </summary>
        public void JournalFaultRestoredEventNotificationActivity(object primaryDsoObject, FaultRestoredJournalEnum state, int number, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1009",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // Matches the fault-occurrence dictionary except for the enum type stored
                    // under NewStateChange.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"Number", number},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Low-battery message, numbered form only, with format 1009. The gate, casts and error
        /// handling are the same as in every other numbered method.
        /// </summary>
        public void JournalDeviceLowBatteryEventNotificationActivity(object primaryDsoObject, DeviceLowBatteryJournalEnum state, int number, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1009",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // Number is stored as received alongside the state.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"Number", number},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Low-battery restore message, numbered form only, with format 1009.
        /// </summary>
        public void JournalDeviceLowBatteryRestoreEventNotificationActivity(object primaryDsoObject, DeviceLowBatteryRestoreJournalEnum state, int number, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1009",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // Same seven keys as the low-battery message.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"Number", number},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Panel-trouble message with format 1008 in the unnumbered layout, gated by
        /// journalOptions.
        /// </summary>
        public void JournalPanelTroublesEventNotificationActivity(object primaryDsoObject, PanelTroublesJournalEnum state, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1008",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // Six entries, with PersistOption last.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Numbered panel-trouble overload with format 1009; a literal 0 as third argument binds
        /// here, as described for the log-only overloads.
        /// </summary>
        public void JournalPanelTroublesEventNotificationActivity(object primaryDsoObject, PanelTroublesJournalEnum state, int number, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1009",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // Number is boxed as received; zero is journaled like any other value.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"Number", number},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Panel trouble-restore message with format 1008, the same layout as the panel-trouble
        /// method.
        /// </summary>
        public void JournalPanelTroubleRestoresEventNotificationActivity(object primaryDsoObject, PanelTroubleRestoresJournalEnum state, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1008",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // Only the enum type under NewStateChange distinguishes this from a
                    // panel-trouble message.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Numbered panel trouble-restore overload with format 1009.
        /// </summary>
        public void JournalPanelTroubleRestoresEventNotificationActivity(object primaryDsoObject, PanelTroubleRestoresJournalEnum state, int number, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1009",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // The seven-entry numbered layout.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"Number", number},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Module-trouble message with format 1008, gated by journalOptions, which defaults to
        /// Write.
        /// </summary>
        public void JournalModuleTroublesEventNotificationActivity(object primaryDsoObject, ModuleTroublesJournalEnum state, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1008",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // Six entries in the unnumbered layout.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Numbered module-trouble overload with format 1009.
        /// </summary>
        public void JournalModuleTroublesEventNotificationActivity(object primaryDsoObject, ModuleTroublesJournalEnum state, int number, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1009",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // Number joins the six unnumbered entries, giving seven.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"Number", number},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Module trouble-restore message with format 1008.
        /// </summary>
        public void JournalModuleTroublesRestoreEventNotificationActivity(object primaryDsoObject, ModuleTroublesRestoreJournalEnum state, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1008",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // Same keys as the module-trouble message; only the enum differs.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Numbered module trouble-restore overload with format 1009, the last numbered method in
        /// the class.
        /// </summary>
        public void JournalModuleTroublesRestoreEventNotificationActivity(object primaryDsoObject, ModuleTroublesRestoreJournalEnum state, int number, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1009",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // The seven-entry numbered layout, unchanged from the other numbered methods.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"Number", number},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Journals a command response with format 1008. Unlike the gated users of that format, it
        /// takes no PersistMessage, so it journals on every call and its dictionary lacks
        /// PersistOption. A receiver using format 1008 must therefore cope with PersistOption being
        /// absent.
        /// </summary>
        public void JournalPanelCommandResponseActivity(object primaryDsoObject, CommandesponseJournalEnum state)
        {
            try
            {
                var primaryDso = (DataServiceObject)primaryDsoObject;
                JournalHelper helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalITV2MessageFormatString1008",
                    MessageTypeProperty = "JournalITV2Message",
                    MsgPersistOption = PersistMessage.Write,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject}

                };

                // Five entries: no PersistOption, since there is no option to record.
                var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow}
                };
                helper.MsgFormatParameterDictionary = dic;
                JournalMessage(helper);
                // Cleared right after sending, as in every method, so the receiver sees the five
                // entries only during the JournalMessage call.
                helper.MsgFormatParameterDictionary.Clear();

            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Command-error message with the same shape as the command-response method: format 1008,
        /// no gate and five entries. Only the enum type of the state differs.
        /// </summary>
        public void JournalPanelCommandErrorActivity(object primaryDsoObject, CommandErrorJournalEnum state)
        {
            try
            {
                var primaryDso = (DataServiceObject)primaryDsoObject;
                JournalHelper helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalITV2MessageFormatString1008",
                    MessageTypeProperty = "JournalITV2Message",
                    MsgPersistOption = PersistMessage.Write,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject}

                };

                // Identical keys to the command-response dictionary.
                var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow}
                };
                helper.MsgFormatParameterDictionary = dic;
                JournalMessage(helper);
                helper.MsgFormatParameterDictionary.Clear();

            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Test-event message with format 1008, gated by journalOptions and carrying PersistOption,
        /// so it follows the gated single-object layout rather than the ungated one just above.
        /// </summary>
        public void JournalTestEventNotificationActivity(object primaryDsoObject, TestEventJournalEnum state, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1008",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // Six entries including PersistOption.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// The first of four methods that take TroubleTypesEnum and share an identical body: format
        /// 1008, no gate and no PersistOption. For the same object and state, all four send the
        /// same message, whichever is called.
        /// </summary>
        public void JournalPanelSystemTroubleActivity(object primaryDsoObject, TroubleTypesEnum state)
        {
            try
            {
                var primaryDso = (DataServiceObject)primaryDsoObject;
                JournalHelper helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalITV2MessageFormatString1008",
                    MessageTypeProperty = "JournalITV2Message",
                    MsgPersistOption = PersistMessage.Write,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                };

                // Five entries; the trouble value is stored under NewStateChange as given.
                var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow}
                };
                helper.MsgFormatParameterDictionary = dic;
                JournalMessage(helper);
                helper.MsgFormatParameterDictionary.Clear();

            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Same body as the system-trouble method; only the method name differs.
        /// </summary>
        public void JournalPanelCommunicationTroubleActivity(object primaryDsoObject, TroubleTypesEnum state)
        {
            try
            {
                var primaryDso = (DataServiceObject)primaryDsoObject;
                JournalHelper helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalITV2MessageFormatString1008",
                    MessageTypeProperty = "JournalITV2Message",
                    MsgPersistOption = PersistMessage.Write,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                };

                var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow}
                };
                helper.MsgFormatParameterDictionary = dic;
                JournalMessage(helper);
                helper.MsgFormatParameterDictionary.Clear();

            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Same body again: format 1008, five entries and no gate.
        /// </summary>
        public void JournalPanelSensorTroubleActivity(object primaryDsoObject, TroubleTypesEnum state)
        {
            try
            {
                var primaryDso = (DataServiceObject)primaryDsoObject;
                JournalHelper helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalITV2MessageFormatString1008",
                    MessageTypeProperty = "JournalITV2Message",
                    MsgPersistOption = PersistMessage.Write,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                };

                var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow}
                };
                helper.MsgFormatParameterDictionary = dic;
                JournalMessage(helper);
                helper.MsgFormatParameterDictionary.Clear();

            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// The last of the four identical TroubleTypesEnum methods.
        /// </summary>
        public void JournalPanelSystemPeripheralTroubleActivity(object primaryDsoObject, TroubleTypesEnum state)
        {
            try
            {
                var primaryDso = (DataServiceObject)primaryDsoObject;
                JournalHelper helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalITV2MessageFormatString1008",
                    MessageTypeProperty = "JournalITV2Message",
                    MsgPersistOption = PersistMessage.Write,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                };

                var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"NewStateChange", state},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow}
                };
                helper.MsgFormatParameterDictionary = dic;
                JournalMessage(helper);
                helper.MsgFormatParameterDictionary.Clear();

            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Firmware download status with format 1010. The message argument is stored unchanged
        /// under ITV2FirmwareMessage and is never cast or inspected, so any type, including null,
        /// is accepted. There is no state, gate or PersistOption.
        /// </summary>
        public void JournalRemoteFirmwareDownloadStatus(object primaryDsoObject, object message)
        {
            try
            {
                var primaryDso = (DataServiceObject)primaryDsoObject;
                JournalHelper helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalITV2MessageFormatString1010",
                    MessageTypeProperty = "JournalITV2Message",
                    MsgPersistOption = PersistMessage.Write,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                };

                // ITV2FirmwareMessage takes the place of NewStateChange; the other four keys are
                // the usual name, object and timestamps.
                var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"ITV2FirmwareMessage", message},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow}
                };
                helper.MsgFormatParameterDictionary = dic;
                JournalMessage(helper);
                helper.MsgFormatParameterDictionary.Clear();

            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Queue-processor failure message with format 1011. The command argument is stored as
        /// given under ITV2CommandName, and the method always journals, because it takes no
        /// PersistMessage.
        /// </summary>
        public void JournalQueueProcessorOperationFailed(object primaryDsoObject, object command)
        {
            try
            {
                var primaryDso = (DataServiceObject)primaryDsoObject;
                JournalHelper helper = new JournalHelper
                {
                    MessageFormatProperty = "JournalITV2MessageFormatString1011",
                    MessageTypeProperty = "JournalITV2Message",
                    MsgPersistOption = PersistMessage.Write,
                    DSO = primaryDsoObject as DataServiceObject,
                    MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                };

                // Five entries; the command is never cast, so only a bad primary object can make
                // this method fail before sending.
                var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"ITV2CommandName", command},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow}
                };
                helper.MsgFormatParameterDictionary = dic;
                JournalMessage(helper);
                helper.MsgFormatParameterDictionary.Clear();

            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Access-code failure message with format 1012. It uses the same ITV2CommandName key as
        /// the queue-processor message, but it is gated by journalOptions and records
        /// PersistOption.
        /// </summary>
        public void JournalAccessCodeOperationFailed(object primaryDsoObject, object command, PersistMessage journalOptions = PersistMessage.Write)
        {
            try
            {
				//Updating the journal message based on configuration selection
				if (journalOptions != PersistMessage.NoWriteNoBroadcast)
				{
                    var primaryDso = (DataServiceObject)primaryDsoObject;
                    JournalHelper helper = new JournalHelper
                    {
                        MessageFormatProperty = "JournalITV2MessageFormatString1012",
                        MessageTypeProperty = "JournalITV2Message",
                        MsgPersistOption = PersistMessage.Write,
                        DSO = primaryDsoObject as DataServiceObject,
                        MessageObjects = new List<LanneDex.CrossFire.Common.Core.INotifier> { (DataServiceObject)primaryDsoObject }

                    };

                    // Six entries: the five of the queue-processor message plus PersistOption.
                    var dic = new Dictionary<string, object>
                {
                    {"PrimaryDsoObjectName", primaryDso["Name"]},
                    {"PrimaryObject", primaryDso},
                    {"ITV2CommandName", command},
                    {"MessageTime", DateTime.Now},
                    {"MessageUtc", DateTime.UtcNow},
                    {"PersistOption", journalOptions}
                };
                    helper.MsgFormatParameterDictionary = dic;
                    JournalMessage(helper);
                    // Cleared after sending, as everywhere else, so nothing from this message
                    // stays attached to the helper once the call returns.
                    helper.MsgFormatParameterDictionary.Clear();
                }
            }
            catch (Exception exception)
            {
                // Same trace-and-continue handling as every event method: the caller gets no
                // indication that the failure was not journaled.
                System.Diagnostics.Trace.WriteLine(exception.Message);
            }
        }


        #endregion Journal Utility Functions
    }
}
