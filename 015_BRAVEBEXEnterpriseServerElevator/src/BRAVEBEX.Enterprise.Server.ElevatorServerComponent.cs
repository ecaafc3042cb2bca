using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.NextGen.Common.LogMessageFormats;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
using BRAVEBEX.Intrusion.Common.IjournalProxy;
using BRAVEBEX.Enterprise.Elevator.Helper;




namespace BRAVEBEX.Enterprise.Server.ElevatorServerComponent {
	/// <summary>
	/// Every journal method here except JournalCardRejectedMessageUnknown catches all exceptions
	/// and only writes them to Trace. Callers never learn that a message failed, so a failed cast,
	/// a missing property or a send error silently drops that journal entry.
	/// </summary>
	public abstract class ElevatorServerComponent : BaseServerComponent {

		#region <--- Elevator Journal Message --->

		/// <summary>
		/// This function is used  to  journal elevator online message
		/// </summary>
		/// <param name="primaryDsoObject">Entity can be user , object,partition</param> 
		public void ElevatorOnline(Object primaryDsoObject)
		{
			try
			{
				// A hard cast, so a non-DataServiceObject argument throws InvalidCastException and
				// nothing is journalled. A null argument passes the cast, then fails on the
				// indexer below. Either way the catch block swallows it.
				DataServiceObject primaryObject = (DataServiceObject)primaryDsoObject;
				List<INotifier> messageObjects = new List<INotifier>();
				messageObjects.Add((DataServiceObject)primaryDsoObject);
				JournalHelper journalHelper = new JournalHelper
				{
					MessageFormatProperty = "JournalElevatorMessageFormatString_ElevatorOnline",	//--Journal Message Format is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MessageTypeProperty = "JournalElevatorMessageType",                             //--Journal Message Type is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MsgPersistOption = PersistMessage.CanInstantMessage,
					DSO = primaryDsoObject as DataServiceObject,            //--DSO of the object used on the Parameterized Journal Message Format.
					MessageObjects = messageObjects	                        //--Relation of the Object used on message.                
                };
                Dictionary<string, object> msgFormatParameterDictionary = new Dictionary<string, object>(); //--Dictionary to send the parameter value to the formatted message.
				// Dictionary.Add throws on a repeated key, so each parameter name may appear only
				// once per message. The names must match the placeholders in the format string the
				// MessageFormatProperty refers to.
				msgFormatParameterDictionary.Add("Object", primaryObject["Name"]);
				msgFormatParameterDictionary.Add("PrimaryObject", primaryObject);
				// The invariant culture keeps the text of MessageTime the same whatever the
				// server's regional settings.
				msgFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				// DateTime.Now is read again here, so MessageTime and MessageUtc can differ by the
				// few ticks between the two reads.
				msgFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
				msgFormatParameterDictionary.Add("NewStateChange", CommunicationStateEnum.Online);
				
				journalHelper.MsgFormatParameterDictionary = msgFormatParameterDictionary;
				JournalMessage(journalHelper);	//--Send journal message to Journal Log Client/message Server
				// The same dictionary instance was handed to the helper, so clearing it empties
				// the helper's copy too. Anything that keeps a reference to it after
				// JournalMessage returns sees no parameters.
				journalHelper.MsgFormatParameterDictionary.Clear();

			}
			catch (Exception ex)
			{
				// Only the message text is traced, so the stack and any inner exception are lost.
				Trace.WriteLine(ex.Message);
			}
		}

        /// <summary>
        /// This function is used  to  journal elevator offline message
        /// </summary>
        /// <param name="primaryDsoObject">Entity can be user , object,partition</param> 
        public void ElevatorOffline(Object primaryDsoObject)
        {
            try
            {
                DataServiceObject primaryObject = (DataServiceObject)primaryDsoObject;
                List<INotifier> messageObjects = new List<INotifier>();
                messageObjects.Add((DataServiceObject)primaryDsoObject);
                JournalHelper journalHelper = new JournalHelper
                {
                    MessageFormatProperty = "JournalElevatorMessageFormatString_ElevatorOffline",    //--Journal Message Format is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
                    MessageTypeProperty = "JournalElevatorMessageType",                             //--Journal Message Type is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
                    MsgPersistOption = PersistMessage.CanInstantMessage,
                    DSO = primaryDsoObject as DataServiceObject,            //--DSO of the object used on the Parameterized Journal Message Format.
                    MessageObjects = messageObjects                         //--Relation of the Object used on message.                
                };
                Dictionary<string, object> msgFormatParameterDictionary = new Dictionary<string, object>(); //--Dictionary to send the parameter value to the formatted message.
                msgFormatParameterDictionary.Add("Object", primaryObject["Name"]);
                msgFormatParameterDictionary.Add("PrimaryObject", primaryObject);
                msgFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
                msgFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
                msgFormatParameterDictionary.Add("NewStateChange", CommunicationStateEnum.Offline);

                journalHelper.MsgFormatParameterDictionary = msgFormatParameterDictionary;
                JournalMessage(journalHelper);	//--Send journal message to Journal Log Client/message Server
                journalHelper.MsgFormatParameterDictionary.Clear();

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// This function is used  to  journal elevator kiosk online message
        /// </summary>
        /// <param name="primaryDsoObject">Entity can be user , object,partition</param>
        /// <param name="secondaryDsoObject">Entity can be user , object,partition</param>
        public void KioskOnline(Object primaryDsoObject, Object secondaryDsoObject)
        {
            try
            {
                DataServiceObject primaryObject = (DataServiceObject)primaryDsoObject;
                DataServiceObject secondaryObject = (DataServiceObject)secondaryDsoObject;
                List<INotifier> messageObjects = new List<INotifier>();
                messageObjects.Add((DataServiceObject)primaryDsoObject);
                // Both objects become related to the message, and the order is primary first, then
                // secondary. A null secondary is still added to the list.
                messageObjects.Add((DataServiceObject)secondaryDsoObject);
                JournalHelper journalHelper = new JournalHelper
                {
                    MessageFormatProperty = "JournalElevatorMessageFormatString_KioskOnline",	//--Journal Message Format is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
                    MessageTypeProperty = "JournalElevatorMessageType",                             //--Journal Message Type is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
                    MsgPersistOption = PersistMessage.CanInstantMessage,
                    DSO = primaryDsoObject as DataServiceObject,            //--DSO of the object used on the Parameterized Journal Message Format.
                    MessageObjects = messageObjects	                        //--Relation of the Object used on message.                
                };
                Dictionary<string, object> msgFormatParameterDictionary = new Dictionary<string, object>(); //--Dictionary to send the parameter value to the formatted message.
                msgFormatParameterDictionary.Add("Object", primaryObject["Name"]);
                msgFormatParameterDictionary.Add("PrimaryObject", primaryObject);
                // The secondary object goes in whole so the format can reach its own properties.
                // "Object" still takes only the primary's Name.
                msgFormatParameterDictionary.Add("SecondaryObject", secondaryObject);
                msgFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				msgFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
                msgFormatParameterDictionary.Add("NewStateChange", CommunicationStateEnum.Online);

                journalHelper.MsgFormatParameterDictionary = msgFormatParameterDictionary;
                JournalMessage(journalHelper);	//--Send journal message to Journal Log Client/message Server
                journalHelper.MsgFormatParameterDictionary.Clear();

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// This function is used  to  journal elevator kiosk offline message
        /// </summary>
        /// <param name="primaryDsoObject">Entity can be user , object,partition</param>
        /// <param name="secondaryDsoObject">Entity can be user , object,partition</param>
        public void KioskOffline(Object primaryDsoObject, Object secondaryDsoObject)
        {
            try
            {
                DataServiceObject primaryObject = (DataServiceObject)primaryDsoObject;
                DataServiceObject secondaryObject = (DataServiceObject)secondaryDsoObject;
                List<INotifier> messageObjects = new List<INotifier>();
                messageObjects.Add((DataServiceObject)primaryDsoObject);
                messageObjects.Add((DataServiceObject)secondaryDsoObject);
                JournalHelper journalHelper = new JournalHelper
                {
                    MessageFormatProperty = "JournalElevatorMessageFormatString_KioskOffline",  //--Journal Message Format is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
                    MessageTypeProperty = "JournalElevatorMessageType",                             //--Journal Message Type is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
                    MsgPersistOption = PersistMessage.CanInstantMessage,
                    DSO = primaryDsoObject as DataServiceObject,            //--DSO of the object used on the Parameterized Journal Message Format.
                    MessageObjects = messageObjects                         //--Relation of the Object used on message.                
                };
                Dictionary<string, object> msgFormatParameterDictionary = new Dictionary<string, object>(); //--Dictionary to send the parameter value to the formatted message.
                msgFormatParameterDictionary.Add("Object", primaryObject["Name"]);
                msgFormatParameterDictionary.Add("PrimaryObject", primaryObject);
                msgFormatParameterDictionary.Add("SecondaryObject", secondaryObject);
                msgFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
                msgFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
                msgFormatParameterDictionary.Add("NewStateChange", CommunicationStateEnum.Offline);

                journalHelper.MsgFormatParameterDictionary = msgFormatParameterDictionary;
                JournalMessage(journalHelper);	//--Send journal message to Journal Log Client/message Server
                journalHelper.MsgFormatParameterDictionary.Clear();

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// This function is used  to  journal elevator landing selection with DSO objects
        /// </summary>
        /// <param name="primaryDsoObject">Entity can be user, object, partition</param>
        /// <param name="secondaryDsoObject">Entity can be user, object, partition</param>
        public void LandingSelection(Object primaryDsoObject, Object secondaryDsoObject, string LandingSide, string stateCode)
        {
            try
            {
                DataServiceObject primaryObject = (DataServiceObject)primaryDsoObject;
                DataServiceObject secondaryObject = (DataServiceObject)secondaryDsoObject;
                List<INotifier> messageObjects = new List<INotifier>();
                messageObjects.Add((DataServiceObject)primaryDsoObject);
                messageObjects.Add((DataServiceObject)secondaryDsoObject);
                JournalHelper journalHelper = new JournalHelper
                {
                    MessageFormatProperty = "JournalElevatorMessageFormatString_LandingSelection",	//--Journal Message Format is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
                    MessageTypeProperty = "JournalElevatorMessageType",                             //--Journal Message Type is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
                    MsgPersistOption = PersistMessage.CanInstantMessage,
                    DSO = primaryDsoObject as DataServiceObject,            //--DSO of the object used on the Parameterized Journal Message Format.
                    MessageObjects = messageObjects	                        //--Relation of the Object used on message.                
                };
                Dictionary<string, object> msgFormatParameterDictionary = new Dictionary<string, object>(); //--Dictionary to send the parameter value to the formatted message.
                // These landing methods key the name as "User", not "Object", so their format
                // strings must use that placeholder.
                msgFormatParameterDictionary.Add("User", primaryObject["Name"]);
                msgFormatParameterDictionary.Add("FloorSide", LandingSide);
                // The landing number comes from the secondary object's LandingIndex property, not
                // from a parameter. The secondary object must carry that property or the send is
                // skipped through the catch.
                msgFormatParameterDictionary.Add("LandingNumber", secondaryObject["LandingIndex"]);
                msgFormatParameterDictionary.Add("PrimaryObject", primaryObject);
                msgFormatParameterDictionary.Add("SecondaryObject", secondaryObject);
                // This call takes the server's current culture, so the text of MessageTime here
                // follows regional settings.
                msgFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString());
                msgFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
                // stateCode is passed through unchanged, and the format string decides how it
                // reads.
                msgFormatParameterDictionary.Add("stateCode", stateCode);
                
                journalHelper.MsgFormatParameterDictionary = msgFormatParameterDictionary;
                JournalMessage(journalHelper);	//--Send journal message to Journal Log Client/message Server
                journalHelper.MsgFormatParameterDictionary.Clear();

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// This function is used  to  journal elevator landing selection
        /// </summary>
        /// <param name="primaryDsoObject">Entity can be user, object, partition</param>
        /// <param name="LandingID">Selected landing on which the selection is made</param>
        /// <param name="LandingSide">Front-Back-Both side of selected landing on which the selection is made</param>
        /// <param name="stateCode">This can be allowed/denied which will be appended with formatted message accordingly</param>
        public void LandingSelectionMessage(Object primaryDsoObject, String LandingID, string LandingSide, string stateCode)
        {
            try
            {
                DataServiceObject primaryObject = (DataServiceObject)primaryDsoObject;
                List<INotifier> messageObjects = new List<INotifier>();
                messageObjects.Add((DataServiceObject)primaryDsoObject);
                JournalHelper journalHelper = new JournalHelper
                {
                    MessageFormatProperty = "JournalElevatorMessageFormatString_LandingSelectionMessage",	//--Journal Message Format is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
                    MessageTypeProperty = "JournalElevatorMessageType",                             //--Journal Message Type is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
                    MsgPersistOption = PersistMessage.CanInstantMessage,
                    DSO = primaryDsoObject as DataServiceObject,            //--DSO of the object used on the Parameterized Journal Message Format.
                    MessageObjects = messageObjects	                        //--Relation of the Object used on message.                
                };
                Dictionary<string, object> msgFormatParameterDictionary = new Dictionary<string, object>(); //--Dictionary to send the parameter value to the formatted message.
                msgFormatParameterDictionary.Add("User", primaryObject["Name"]);
                msgFormatParameterDictionary.Add("FloorSide", LandingSide);
                // Here the landing number is the caller's string as given, with no lookup on an
                // object.
                msgFormatParameterDictionary.Add("LandingNumber", LandingID);
                msgFormatParameterDictionary.Add("PrimaryObject", primaryObject);
                msgFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString());
                msgFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
                msgFormatParameterDictionary.Add("stateCode", stateCode);

                journalHelper.MsgFormatParameterDictionary = msgFormatParameterDictionary;
                JournalMessage(journalHelper);	//--Send journal message to Journal Log Client/message Server
                journalHelper.MsgFormatParameterDictionary.Clear();

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }
        
        /// <summary>
        /// This function is used  to  journal elevator landing selection
        /// </summary>
        /// <param name="primaryDsoObject">Entity can be user, object, partition</param>
        /// <param name="sourceFloorId">Source floor name</param>
        /// <param name="destinationFloorId">Destination floor name</param>
        /// <param name="LandingSide">Front-Back-Both side of selected landing on which the selection is made</param>
        /// <param name="stateCode">This can be allowed/denied which will be appended with formatted message accordingly</param>
        public void LandingSelectionMessageByFloorName(Object primaryDsoObject, String sourceFloorId, string destinationFloorId, string LandingSide, string stateCode)
		{
			try
			{
				DataServiceObject primaryObject = (DataServiceObject)primaryDsoObject;
				List<INotifier> messageObjects = new List<INotifier>();
				messageObjects.Add((DataServiceObject)primaryDsoObject);
				JournalHelper journalHelper = new JournalHelper
				{
					MessageFormatProperty = "JournalElevatorMessageFormatString_LandingSelectionMessageByFloorName",	//--Journal Message Format is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MessageTypeProperty = "JournalElevatorMessageType",                             //--Journal Message Type is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MsgPersistOption = PersistMessage.CanInstantMessage,
					DSO = primaryDsoObject as DataServiceObject,            //--DSO of the object used on the Parameterized Journal Message Format.
					MessageObjects = messageObjects	                        //--Relation of the Object used on message.                
                };
                Dictionary<string, object> msgFormatParameterDictionary = new Dictionary<string, object>(); //--Dictionary to send the parameter value to the formatted message.
				msgFormatParameterDictionary.Add("User", primaryObject["Name"]);
				// Source and destination are whatever strings the caller supplies. They are not
				// validated or looked up.
				msgFormatParameterDictionary.Add("SourceFloor", sourceFloorId);
				msgFormatParameterDictionary.Add("DestinationFloor", destinationFloorId);
				msgFormatParameterDictionary.Add("FloorSide", LandingSide);
				msgFormatParameterDictionary.Add("PrimaryObject", primaryObject);
				msgFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString());
				msgFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
				msgFormatParameterDictionary.Add("stateCode", stateCode);

				journalHelper.MsgFormatParameterDictionary = msgFormatParameterDictionary;
				JournalMessage(journalHelper);	//--Send journal message to Journal Log Client/message Server
				journalHelper.MsgFormatParameterDictionary.Clear();

			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}


		/// <summary>
		/// Builds and sends the journal entry for a manual action. It creates the log object
		/// directly instead of going through JournalHelper, so the message type, partition rule and
		/// codes are set by hand.
		/// </summary>
		public void ManualAction(LanneDex.CrossFire.Common.Objects.ManualAction manualAction, ObjectKey secondaryObjectKey, ManualActionStatus manualActionStatus, JournalLogActionCode journalLogActionCode, JounalLogActionSubCode journalLogActionSubCode, DateTime dateTime)
		{
			try
			{
				// This is the remapped code that chooses the message id. The caller's original
				// code is kept separately below.
				JournalLogActionCode joutJournalLogActionCode;
				// Captured before remapping, so the LogAction text always shows the caller's code
				// even when the numeric id comes from the remapped one.
				string strActionCodeRun = journalLogActionCode.ToString();

				// Manual and scheduled executions both map to the run code, a save maps to the DBA
				// code, and any other status keeps the caller's code.
				if (manualActionStatus == ManualActionStatus.ExecuteManually || manualActionStatus == ManualActionStatus.ExecuteScheduled)
				{
					joutJournalLogActionCode = JournalLogActionCode.InfoManualActionRun;
				}
				else if (manualActionStatus == ManualActionStatus.Save)
				{
					joutJournalLogActionCode = JournalLogActionCode.InfoManualActionDba;
				}

				else
				{
					joutJournalLogActionCode = journalLogActionCode;
				}

				// The "as" cast yields null if the created object is not an IJournalLog. In that
				// case no fields are set below.
				IJournalLog journalLog = ClientServerConnection.Instance.CreateObject(typeof(LanneDex.CrossFire.Common.Objects.JournalLog)) as IJournalLog;

				if (journalLog != null)
				{
					journalLog.MessageType = JournalLogMessageTypes.Journal.ToString();
					journalLog.MessageTypeId = (int)JournalLogMessageTypes.Journal;
					journalLog.PartitionIDRule = JournalPartitionRule.PrimaryObject;
					journalLog.MessageUTC = DateTime.UtcNow;
					journalLog.MessageDateTime = dateTime;
					journalLog.ServerUTC = DateTime.UtcNow;
					journalLog.ServerDateTime = DateTime.Now;
					// The manual action supplies the primary key and name. A null manualAction
					// throws here and the catch block swallows it.
					journalLog.PrimaryObjectKey = manualAction.ObjectKey;
					journalLog.PrimaryObjectName = manualAction.Name;
					journalLog.SecondaryObjectKey = secondaryObjectKey;
					// These raw numbers are compared directly against the remapped code. Only
					// those two codes get Start and End items.
					if ((int)joutJournalLogActionCode == 720897 || (int)joutJournalLogActionCode == 786433)
					{
						journalLog.AddMessageItem(JournalXmlTagManualAction.Start.ToString(), manualAction.StartTime);
						journalLog.AddMessageItem(JournalXmlTagManualAction.End.ToString(), manualAction.EndTime);

					}
					
					// Reading ClassType requires a non-null secondaryObjectKey. A null key ends
					// the method in the catch with nothing sent.
					journalLog.AddObjectType(JournalXmlTagManualAction.ObjectType.ToString(), secondaryObjectKey.ClassType);
					journalLog.AddMessageItem(JournalXmlTagManualAction.Operator.ToString(), manualAction.OperatorName);

					// The status is added as the enum value itself, whatever its text form becomes
					// in the message.
					journalLog.AddMessageItem(JournalXmlTagManualAction.Status.ToString(), manualActionStatus);

				}
				int msgId;
				// A Run status always uses this fixed id, whatever code the caller passed.
				if (manualActionStatus == ManualActionStatus.Run)
				{
					msgId = 65539;
				}
				else
				{
					msgId = (int)joutJournalLogActionCode;
				}
				// When the status mapped to the run code (manual or scheduled execution), this
				// method sends nothing. Only the other statuses reach Notify.
				if (joutJournalLogActionCode != JournalLogActionCode.InfoManualActionRun)
				{
					if (journalLog != null)
					{
						journalLog.SetMessageCode(JournalXmlTagManualAction.LogAction.ToString(), strActionCodeRun, msgId);
					}

                    // A fresh Guid and an empty string go into the event arguments on every call,
                    // so no two notifications share an id.
                    ObjectCreatedEventArgs objCreatedEventArgs = new ObjectCreatedEventArgs(typeof(ElevatorServerComponent), Guid.NewGuid(), "");
					// The log is delivered through the client interface engine's "Notify" service
					// by name. The target type name and method string must match what that service
					// exposes.
					ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { journalLog, objCreatedEventArgs, true });
				}

			}
			catch (Exception ex)
			{
				// Only InnerException is traced here, unlike the other methods, which trace
				// Message.
				Trace.WriteLine(ex.InnerException);
			}
		}

        /// <summary>
        /// manual action new method
        /// </summary>
        public void ManualAction2(LanneDex.CrossFire.Common.Objects.ManualAction manualAction, ObjectKey secondaryObjectKey, ManualActionStatus manualActionStatus, JournalLogActionCode journalLogActionCode, JounalLogActionSubCode journalLogActionSubCode, DateTime dateTime)
        {
            try
            {
                JournalLogActionCode msgJournalLogActionCode;
                // IsmanualActionStatusCheck stays true unless the status is a manual or scheduled
                // execution. It gates the Start and End items below.
                string logActionCode = string.Empty;Boolean IsmanualActionStatusCheck = true;

                
                // For Run, the caller's code text is recorded. The code itself still goes through
                // the mapping below, where Run falls to the final else.
                if (manualActionStatus == ManualActionStatus.Run)
                {

                    logActionCode = journalLogActionCode.ToString();
                  
                }

            if (manualActionStatus == ManualActionStatus.ExecuteManually || manualActionStatus == ManualActionStatus.ExecuteScheduled)
            {
                // Execution statuses log as a run but keep the caller's code text as the actual
                // run type.
                msgJournalLogActionCode = JournalLogActionCode.InfoManualActionRun;

                logActionCode = journalLogActionCode.ToString();
                    IsmanualActionStatusCheck = false;
                }
            else if (manualActionStatus == ManualActionStatus.Save)
            {

                // This save mapping differs from ManualAction, which maps Save to
                // InfoManualActionDba.
                msgJournalLogActionCode = JournalLogActionCode.InfoManualActionDbaItemChg;

                logActionCode = journalLogActionCode.ToString();
                }
                else
                {
                    // Statuses other than execute and save keep the caller's code. logActionCode
                    // is then empty unless the status was Run.
                    msgJournalLogActionCode = journalLogActionCode;
                }

                // Taken once in UTC and used only for the StartTime comparison below.
                DateTime currentTime = DateTime.Now.ToUniversalTime();
                // Constructed directly with new, so the null check that follows never fails.
                Journaling2 journalLog = new Journaling2(typeof(JournalLogBase));

                if (journalLog != null)
                {
                    journalLog.MessageType = JournalLogMessageTypes.Journal.ToString();
                    journalLog.MessageTypeId = (int)JournalLogMessageTypes.Journal;
                    journalLog.PartitionIDRule = JournalPartitionRule.PrimaryObject;
                    journalLog.MessageUTC = DateTime.UtcNow;
                    journalLog.MessageDateTime = dateTime;
                    journalLog.ServerUTC = DateTime.UtcNow;
                    journalLog.ServerDateTime = DateTime.Now;
                    journalLog.PrimaryObjectKey = manualAction.ObjectKey;
                    journalLog.PrimaryObjectName = manualAction.Name;
                    journalLog.SecondaryObjectKey = secondaryObjectKey;
                    // Only this method records the target name as the secondary object name.
                    journalLog.SecondaryObjectName = manualAction.TargetName;
                    // Run, item-change and DBA codes record the actual run type instead of the
                    // time window.
                    if (msgJournalLogActionCode == JournalLogActionCode.InfoManualActionRun || msgJournalLogActionCode == JournalLogActionCode.InfoManualActionDbaItemChg || msgJournalLogActionCode == JournalLogActionCode.InfoManualActionDba)            
                    {
						journalLog.AddMessageItem(JournalXmlTagManualAction.ActualRunType.ToString(), logActionCode);

						}
                    else
                    {
                        // This branch can be reached only with a code the mapping left unchanged.
                        // The flag is therefore true there, and Start and End are always added.
                        if (IsmanualActionStatusCheck)
                        {

                            journalLog.AddMessageItem(JournalXmlTagManualAction.Start.ToString(), manualAction.StartTime);
                            journalLog.AddMessageItem(JournalXmlTagManualAction.End.ToString(), manualAction.EndTime);
                        }
                    }
                    
                    journalLog.AddMessageItem(JournalXmlTagManualAction.Operator.ToString(), manualAction.OperatorName);

                    // This raw value is compared against the mapped code. When it matches a code
                    // already handled above, ActualRunType is added a second time.
                    if ((int)msgJournalLogActionCode == 1376258)
                    {
                        journalLog.AddMessageItem(JournalXmlTagManualAction.ActualRunType.ToString(), logActionCode);
                    }

                    int msgId;
                    // A start time later than now, combined with a status that is not manual, not
                    // scheduled and whose raw value is not 7, takes the fixed id. This is checked
                    // before Save, so a future-dated Save also takes this id.
                    if (manualAction.StartTime > currentTime &&  manualActionStatus != ManualActionStatus.ExecuteManually && manualActionStatus != ManualActionStatus.ExecuteScheduled && (int)manualActionStatus != 7) 
                    {
                        msgId = 65539;
                    }
                    else if (manualActionStatus == ManualActionStatus.Save) 
                    {
                        // Reached only when the start is not in the future, or when the status
                        // matched one of the exclusions above.
                        msgId = 1179650;
                    }
                    else
                    {
                        msgId = (int)msgJournalLogActionCode;
                    }

                    // The LogAction text comes from the mapped code here, whereas ManualAction
                    // uses the caller's original code.
                    journalLog.SetMessageCode(JournalXmlTagManualAction.LogAction.ToString(), ((JournalLogActionCode)msgJournalLogActionCode).ToString(), msgId);

                    // Unlike ManualAction, every path that gets this far sends.
                    journalLog.Send();
                   
                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.InnerException);
            }
        }

		#endregion Elevator

		#region <--- Floor State Change Journal Message --->

		/// <summary>
		/// This function is used  to  journal floor lock message
		/// </summary>
		/// <param name="primaryDsoObject">Entity can be user , object,partition</param> 
		public void FloorLock(Object primaryDsoObject)
		{
			try
			{
				DataServiceObject primaryObject = (DataServiceObject)primaryDsoObject;
				List<INotifier> messageObjects = new List<INotifier>();
				messageObjects.Add((DataServiceObject)primaryDsoObject);
				JournalHelper journalHelper = new JournalHelper
				{
					MessageFormatProperty = "JournalElevatorMessageFormatString_FloorLock",	//--Journal Message Format is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MessageTypeProperty = "JournalElevatorMessageType",                             //--Journal Message Type is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MsgPersistOption = PersistMessage.CanInstantMessage,
					DSO = primaryDsoObject as DataServiceObject,            //--DSO of the object used on the Parameterized Journal Message Format.
					MessageObjects = messageObjects	                        //--Relation of the Object used on message.                
                };
                Dictionary<string, object> msgFormatParameterDictionary = new Dictionary<string, object>(); //--Dictionary to send the parameter value to the formatted message.
				msgFormatParameterDictionary.Add("Object", primaryObject["Name"]);
				msgFormatParameterDictionary.Add("PrimaryObject", primaryObject);
				msgFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				msgFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
				// The floor methods differ only in the format property and the FloorStatus value
				// passed as the new state.
				msgFormatParameterDictionary.Add("NewStateChange", FloorStatus.Locked);

				journalHelper.MsgFormatParameterDictionary = msgFormatParameterDictionary;
				JournalMessage(journalHelper);  //--Send journal message to Journal Log Client/message Server
				journalHelper.MsgFormatParameterDictionary.Clear();
      
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// This function is used  to  journal floor unlock message
		/// </summary>
		/// <param name="primaryDsoObject">Entity can be user , object,partition</param> 
		public void FloorUnlock(Object primaryDsoObject)
		{
			try
			{
				DataServiceObject primaryObject = (DataServiceObject)primaryDsoObject;
				List<INotifier> messageObjects = new List<INotifier>();
				messageObjects.Add((DataServiceObject)primaryDsoObject);
				JournalHelper journalHelper = new JournalHelper
				{
					MessageFormatProperty = "JournalElevatorMessageFormatString_FloorUnlock",	//--Journal Message Format is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MessageTypeProperty = "JournalElevatorMessageType",                             //--Journal Message Type is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MsgPersistOption = PersistMessage.CanInstantMessage,
					DSO = primaryDsoObject as DataServiceObject,            //--DSO of the object used on the Parameterized Journal Message Format.
					MessageObjects = messageObjects	                        //--Relation of the Object used on message.                
                };
                Dictionary<string, object> msgFormatParameterDictionary = new Dictionary<string, object>(); //--Dictionary to send the parameter value to the formatted message.
				msgFormatParameterDictionary.Add("Object", primaryObject["Name"]);
				msgFormatParameterDictionary.Add("PrimaryObject", primaryObject);
				msgFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				msgFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
				msgFormatParameterDictionary.Add("NewStateChange", FloorStatus.Unlocked);

				journalHelper.MsgFormatParameterDictionary = msgFormatParameterDictionary;
				JournalMessage(journalHelper);  //--Send journal message to Journal Log Client/message Server
				journalHelper.MsgFormatParameterDictionary.Clear();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// This function is used  to  journal floor normal message
		/// </summary>
		/// <param name="primaryDsoObject">Entity can be user , object,partition</param> 
		public void FloorNormal(Object primaryDsoObject)
		{
			try
			{
				DataServiceObject primaryObject = (DataServiceObject)primaryDsoObject;
				List<INotifier> messageObjects = new List<INotifier>();
				messageObjects.Add((DataServiceObject)primaryDsoObject);
				JournalHelper journalHelper = new JournalHelper
				{
					MessageFormatProperty = "JournalElevatorMessageFormatString_FloorNormal",	//--Journal Message Format is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MessageTypeProperty = "JournalElevatorMessageType",                             //--Journal Message Type is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MsgPersistOption = PersistMessage.CanInstantMessage,
					DSO = primaryDsoObject as DataServiceObject,            //--DSO of the object used on the Parameterized Journal Message Format.
					MessageObjects = messageObjects	                        //--Relation of the Object used on message.                
                };
                Dictionary<string, object> msgFormatParameterDictionary = new Dictionary<string, object>(); //--Dictionary to send the parameter value to the formatted message.
				msgFormatParameterDictionary.Add("Object", primaryObject["Name"]);
				msgFormatParameterDictionary.Add("PrimaryObject", primaryObject);
				msgFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				msgFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
				msgFormatParameterDictionary.Add("NewStateChange", FloorStatus.Normal);

				journalHelper.MsgFormatParameterDictionary = msgFormatParameterDictionary;
				JournalMessage(journalHelper);  //--Send journal message to Journal Log Client/message Server
				journalHelper.MsgFormatParameterDictionary.Clear();

			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}
		#endregion Floor

		#region <--- Pin code message  --->
		/// <summary>
		/// This function is used  to  journal pin acceptance/reject message
		/// </summary>
		/// <param name="primaryDsoObject">Entity can be user , object,partition</param> 
		public void PinCodeMessage(Object primaryDsoObject, bool admitted, object secondaryObject)
		{
			try
			{
				DataServiceObject primaryObject = (DataServiceObject)primaryDsoObject;
				List<INotifier> messageObjects = new List<INotifier>();
				messageObjects.Add((DataServiceObject)primaryDsoObject);
				// The secondary object is cast for the relation list but added to the parameters
				// uncast. A non-DataServiceObject secondary fails on this cast, so nothing is
				// sent.
				messageObjects.Add((DataServiceObject)secondaryObject);
				JournalHelper journalHelper = new JournalHelper
				{
					MessageTypeProperty = "JournalElevatorMessageType",                             //--Journal Message Type is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MsgPersistOption = PersistMessage.CanInstantMessage,
					DSO = primaryDsoObject as DataServiceObject,            //--DSO of the object used on the Parameterized Journal Message Format.
					MessageObjects = messageObjects	                        //--Relation of the Object used on message.                
				};

				// Set the message format property according to the requested state (admitted/rejected)
				journalHelper.MessageFormatProperty = admitted ? "JournalElevatorMessageFormatString_PinCodeMessage_Admitted" : "JournalElevatorMessageFormatString_PinCodeMessage_Rejected";

                // The format was already chosen from admitted. The same flag also sets stateCode,
                // so the two always agree.
                Dictionary<string, object> msgFormatParameterDictionary = new Dictionary<string, object>(); //--Dictionary to send the parameter value to the formatted message.
				msgFormatParameterDictionary.Add("PrimaryObject", primaryObject);
				msgFormatParameterDictionary.Add("SecondaryObject", secondaryObject);
				msgFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				msgFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
				// The text values "Admit" and "Reject" go to the format as they are.
				msgFormatParameterDictionary.Add("stateCode", admitted ? "Admit" : "Reject");
				
				journalHelper.MsgFormatParameterDictionary = msgFormatParameterDictionary;
				JournalMessage(journalHelper);  //--Send journal message to Journal Log Client/message Server
				journalHelper.MsgFormatParameterDictionary.Clear();

			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// This function is used  to  journal pin acceptance/reject message
		/// </summary>
		/// <param name="primaryDsoObject">Entity can be user , object,partition</param> 
		public void PinCodeMessageUnknownPinEntry(Object primaryDsoObject)
		{
			try
			{
				DataServiceObject primaryObject = (DataServiceObject)primaryDsoObject;
				List<INotifier> messageObjects = new List<INotifier>();
				messageObjects.Add((DataServiceObject)primaryDsoObject);
				JournalHelper journalHelper = new JournalHelper
				{
					MessageFormatProperty = "JournalElevatorMessageFormatString_PinCodeMessage_UnknownPinEntry",	//--Journal Message Format is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MessageTypeProperty = "JournalElevatorMessageType",                             //--Journal Message Type is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MsgPersistOption = PersistMessage.CanInstantMessage,
					DSO = primaryDsoObject as DataServiceObject,            //--DSO of the object used on the Parameterized Journal Message Format.
					MessageObjects = messageObjects	                        //--Relation of the Object used on message.                
                };
                // An unknown PIN has no matched person or credential, so only the primary object
                // and the times are passed, with no stateCode.
                Dictionary<string, object> msgFormatParameterDictionary = new Dictionary<string, object>(); //--Dictionary to send the parameter value to the formatted message.
				msgFormatParameterDictionary.Add("PrimaryObject", primaryObject);
				msgFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				msgFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
				
				journalHelper.MsgFormatParameterDictionary = msgFormatParameterDictionary;
				JournalMessage(journalHelper);  //--Send journal message to Journal Log Client/message Server
				journalHelper.MsgFormatParameterDictionary.Clear();

			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// This function is used  to  journal pin rejected for schedule restriction message
		/// </summary>
		/// <param name="primaryDsoObject">Entity can be user , object,partition</param> 
		public void PinCodeMessageRejectedSchedule(Object primaryDsoObject, object secondaryObject)
		{
			try
			{
				DataServiceObject primaryObject = (DataServiceObject)primaryDsoObject;
				List<INotifier> messageObjects = new List<INotifier>();
				messageObjects.Add((DataServiceObject)primaryDsoObject);
				messageObjects.Add((DataServiceObject)secondaryObject);
				JournalHelper journalHelper = new JournalHelper
				{
					MessageTypeProperty = "JournalElevatorMessageType",                             //--Journal Message Type is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MessageFormatProperty = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_Schedule",	//--Journal Message Format is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MsgPersistOption = PersistMessage.CanInstantMessage,
					DSO = primaryDsoObject as DataServiceObject,            //--DSO of the object used on the Parameterized Journal Message Format.
					MessageObjects = messageObjects	                        //--Relation of the Object used on message.                
				};
                Dictionary<string, object> msgFormatParameterDictionary = new Dictionary<string, object>(); //--Dictionary to send the parameter value to the formatted message.
				msgFormatParameterDictionary.Add("PrimaryObject", primaryObject);
				msgFormatParameterDictionary.Add("SecondaryObject", secondaryObject);
				msgFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				msgFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
				// Every rejection variant below sends the fixed "Reject" state. The reason is
				// carried only by which format property is chosen.
				msgFormatParameterDictionary.Add("stateCode", "Reject");

				journalHelper.MsgFormatParameterDictionary = msgFormatParameterDictionary;
				JournalMessage(journalHelper);  //--Send journal message to Journal Log Client/message Server
				journalHelper.MsgFormatParameterDictionary.Clear();

			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// This function is used  to  journal pin rejected for credential restriction
		/// </summary>
		/// <param name="primaryDsoObject">Entity can be user , object,partition</param> 
		public void PinCodeMessageRejectedCredential(Object primaryDsoObject, object secondaryObject)
		{
			try
			{
				DataServiceObject primaryObject = (DataServiceObject)primaryDsoObject;
				List<INotifier> messageObjects = new List<INotifier>();
				messageObjects.Add((DataServiceObject)primaryDsoObject);
				messageObjects.Add((DataServiceObject)secondaryObject);
				JournalHelper journalHelper = new JournalHelper
				{
					MessageTypeProperty = "JournalElevatorMessageType",                             //--Journal Message Type is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MessageFormatProperty = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_Credential",    //--Journal Message Format is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MsgPersistOption = PersistMessage.CanInstantMessage,
					DSO = primaryDsoObject as DataServiceObject,            //--DSO of the object used on the Parameterized Journal Message Format.
					MessageObjects = messageObjects                         //--Relation of the Object used on message.                
                };
                Dictionary<string, object> msgFormatParameterDictionary = new Dictionary<string, object>(); //--Dictionary to send the parameter value to the formatted message.
				msgFormatParameterDictionary.Add("PrimaryObject", primaryObject);
				msgFormatParameterDictionary.Add("SecondaryObject", secondaryObject);
				msgFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				msgFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
				msgFormatParameterDictionary.Add("stateCode", "Reject");

				journalHelper.MsgFormatParameterDictionary = msgFormatParameterDictionary;
				JournalMessage(journalHelper);  //--Send journal message to Journal Log Client/message Server
				journalHelper.MsgFormatParameterDictionary.Clear();

			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// This function is used  to  journal pin rejected for credential restriction
		/// </summary>
		/// <param name="primaryDsoObject">Entity can be user , object,partition</param> 
		public void PinCodeMessageRejectedCredentialLost(Object primaryDsoObject, object secondaryObject)
		{
			try
			{
				DataServiceObject primaryObject = (DataServiceObject)primaryDsoObject;
				List<INotifier> messageObjects = new List<INotifier>();
				messageObjects.Add((DataServiceObject)primaryDsoObject);
				messageObjects.Add((DataServiceObject)secondaryObject);
				JournalHelper journalHelper = new JournalHelper
				{
					MessageTypeProperty = "JournalElevatorMessageType",                             //--Journal Message Type is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MessageFormatProperty = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialLost",    //--Journal Message Format is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MsgPersistOption = PersistMessage.CanInstantMessage,
					DSO = primaryDsoObject as DataServiceObject,            //--DSO of the object used on the Parameterized Journal Message Format.
					MessageObjects = messageObjects                         //--Relation of the Object used on message.                
                };
                Dictionary<string, object> msgFormatParameterDictionary = new Dictionary<string, object>(); //--Dictionary to send the parameter value to the formatted message.
				msgFormatParameterDictionary.Add("PrimaryObject", primaryObject);
				msgFormatParameterDictionary.Add("SecondaryObject", secondaryObject);
				msgFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				msgFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
				msgFormatParameterDictionary.Add("stateCode", "Reject");

				journalHelper.MsgFormatParameterDictionary = msgFormatParameterDictionary;
				JournalMessage(journalHelper);  //--Send journal message to Journal Log Client/message Server
				journalHelper.MsgFormatParameterDictionary.Clear();

			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// This function is used  to  journal pin rejected for credential restriction
		/// </summary>
		/// <param name="primaryDsoObject">Entity can be user , object,partition</param> 
		public void PinCodeMessageRejectedCredentialStolen(Object primaryDsoObject, object secondaryObject)
		{
			try
			{
				DataServiceObject primaryObject = (DataServiceObject)primaryDsoObject;
				List<INotifier> messageObjects = new List<INotifier>();
				messageObjects.Add((DataServiceObject)primaryDsoObject);
				messageObjects.Add((DataServiceObject)secondaryObject);
				JournalHelper journalHelper = new JournalHelper
				{
					MessageTypeProperty = "JournalElevatorMessageType",                             //--Journal Message Type is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MessageFormatProperty = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialStolen",  //--Journal Message Format is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MsgPersistOption = PersistMessage.CanInstantMessage,
					DSO = primaryDsoObject as DataServiceObject,            //--DSO of the object used on the Parameterized Journal Message Format.
					MessageObjects = messageObjects                         //--Relation of the Object used on message.                
                };
                Dictionary<string, object> msgFormatParameterDictionary = new Dictionary<string, object>(); //--Dictionary to send the parameter value to the formatted message.
				msgFormatParameterDictionary.Add("PrimaryObject", primaryObject);
				msgFormatParameterDictionary.Add("SecondaryObject", secondaryObject);
				msgFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				msgFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
				msgFormatParameterDictionary.Add("stateCode", "Reject");

				journalHelper.MsgFormatParameterDictionary = msgFormatParameterDictionary;
				JournalMessage(journalHelper);  //--Send journal message to Journal Log Client/message Server
				journalHelper.MsgFormatParameterDictionary.Clear();

			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// This function is used  to  journal pin rejected for credential restriction
		/// </summary>
		/// <param name="primaryDsoObject">Entity can be user , object,partition</param> 
		public void PinCodeMessageRejectedCredentialDisabled(Object primaryDsoObject, object secondaryObject)
		{
			try
			{
				DataServiceObject primaryObject = (DataServiceObject)primaryDsoObject;
				List<INotifier> messageObjects = new List<INotifier>();
				messageObjects.Add((DataServiceObject)primaryDsoObject);
				messageObjects.Add((DataServiceObject)secondaryObject);
				JournalHelper journalHelper = new JournalHelper
				{
					MessageTypeProperty = "JournalElevatorMessageType",                             //--Journal Message Type is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MessageFormatProperty = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialDisabled",   //--Journal Message Format is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MsgPersistOption = PersistMessage.CanInstantMessage,
					DSO = primaryDsoObject as DataServiceObject,            //--DSO of the object used on the Parameterized Journal Message Format.
					MessageObjects = messageObjects                         //--Relation of the Object used on message.                
                };
                Dictionary<string, object> msgFormatParameterDictionary = new Dictionary<string, object>(); //--Dictionary to send the parameter value to the formatted message.
				msgFormatParameterDictionary.Add("PrimaryObject", primaryObject);
				msgFormatParameterDictionary.Add("SecondaryObject", secondaryObject);
				msgFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				msgFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
				msgFormatParameterDictionary.Add("stateCode", "Reject");

				journalHelper.MsgFormatParameterDictionary = msgFormatParameterDictionary;
				JournalMessage(journalHelper);  //--Send journal message to Journal Log Client/message Server
				journalHelper.MsgFormatParameterDictionary.Clear();

			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// This function is used  to  journal pin rejected for credential restriction
		/// </summary>
		/// <param name="primaryDsoObject">Entity can be user , object,partition</param> 
		public void PinCodeMessageRejectedCredentialDisabledByInactivity(Object primaryDsoObject, object secondaryObject)
		{
			try
			{
				DataServiceObject primaryObject = (DataServiceObject)primaryDsoObject;
				List<INotifier> messageObjects = new List<INotifier>();
				messageObjects.Add((DataServiceObject)primaryDsoObject);
				messageObjects.Add((DataServiceObject)secondaryObject);
				JournalHelper journalHelper = new JournalHelper
				{
					MessageTypeProperty = "JournalElevatorMessageType",                             //--Journal Message Type is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MessageFormatProperty = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialDisabledByInactivity",	//--Journal Message Format is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MsgPersistOption = PersistMessage.CanInstantMessage,
					DSO = primaryDsoObject as DataServiceObject,            //--DSO of the object used on the Parameterized Journal Message Format.
					MessageObjects = messageObjects                         //--Relation of the Object used on message.                
                };
                Dictionary<string, object> msgFormatParameterDictionary = new Dictionary<string, object>(); //--Dictionary to send the parameter value to the formatted message.
				msgFormatParameterDictionary.Add("PrimaryObject", primaryObject);
				msgFormatParameterDictionary.Add("SecondaryObject", secondaryObject);
				msgFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				msgFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
				msgFormatParameterDictionary.Add("stateCode", "Reject");

				journalHelper.MsgFormatParameterDictionary = msgFormatParameterDictionary;
				JournalMessage(journalHelper);  //--Send journal message to Journal Log Client/message Server
				journalHelper.MsgFormatParameterDictionary.Clear();

			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// This function is used  to  journal pin rejected for credential restriction
		/// </summary>
		/// <param name="primaryDsoObject">Entity can be user , object,partition</param> 
		public void PinCodeMessageRejectedCredentialExpired(Object primaryDsoObject, object secondaryObject)
		{
			try
			{
				DataServiceObject primaryObject = (DataServiceObject)primaryDsoObject;
				List<INotifier> messageObjects = new List<INotifier>();
				messageObjects.Add((DataServiceObject)primaryDsoObject);
				messageObjects.Add((DataServiceObject)secondaryObject);
				JournalHelper journalHelper = new JournalHelper
				{
					MessageTypeProperty = "JournalElevatorMessageType",                             //--Journal Message Type is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MessageFormatProperty = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialExpired",   //--Journal Message Format is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MsgPersistOption = PersistMessage.CanInstantMessage,
					DSO = primaryDsoObject as DataServiceObject,            //--DSO of the object used on the Parameterized Journal Message Format.
					MessageObjects = messageObjects                         //--Relation of the Object used on message.                
                };
                Dictionary<string, object> msgFormatParameterDictionary = new Dictionary<string, object>(); //--Dictionary to send the parameter value to the formatted message.
				msgFormatParameterDictionary.Add("PrimaryObject", primaryObject);
				msgFormatParameterDictionary.Add("SecondaryObject", secondaryObject);
				msgFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				msgFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
				msgFormatParameterDictionary.Add("stateCode", "Reject");

				journalHelper.MsgFormatParameterDictionary = msgFormatParameterDictionary;
				JournalMessage(journalHelper);  //--Send journal message to Journal Log Client/message Server
				journalHelper.MsgFormatParameterDictionary.Clear();

			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// This function is used  to  journal pin rejected for credential restriction
		/// </summary>
		/// <param name="primaryDsoObject">Entity can be user , object,partition</param> 
		public void PinCodeMessageRejectedClearance(Object primaryDsoObject, object secondaryObject)
		{
			try
			{
				DataServiceObject primaryObject = (DataServiceObject)primaryDsoObject;
				List<INotifier> messageObjects = new List<INotifier>();
				messageObjects.Add((DataServiceObject)primaryDsoObject);
				messageObjects.Add((DataServiceObject)secondaryObject);
				JournalHelper journalHelper = new JournalHelper
				{
					MessageTypeProperty = "JournalElevatorMessageType",                             //--Journal Message Type is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MessageFormatProperty = "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_Clearance",   //--Journal Message Format is present on BRAVEBEX.Enterprise.Server.ElevatorServerExtension
					MsgPersistOption = PersistMessage.CanInstantMessage,
					DSO = primaryDsoObject as DataServiceObject,            //--DSO of the object used on the Parameterized Journal Message Format.
					MessageObjects = messageObjects                         //--Relation of the Object used on message.                
                };
                Dictionary<string, object> msgFormatParameterDictionary = new Dictionary<string, object>(); //--Dictionary to send the parameter value to the formatted message.
				msgFormatParameterDictionary.Add("PrimaryObject", primaryObject);
				msgFormatParameterDictionary.Add("SecondaryObject", secondaryObject);
				msgFormatParameterDictionary.Add("MessageTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
				msgFormatParameterDictionary.Add("MessageUtc", DateTime.Now.ToUniversalTime());
				msgFormatParameterDictionary.Add("stateCode", "Reject");

				journalHelper.MsgFormatParameterDictionary = msgFormatParameterDictionary;
				JournalMessage(journalHelper);  //--Send journal message to Journal Log Client/message Server
				journalHelper.MsgFormatParameterDictionary.Clear();

			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// Card ACCESS REJECTED
		/// </summary>
		public void JournalCardRejectedMessageUnknown(string cardNumber, ObjectKey primaryObjectKey, String primaryObjectName, LanneDex.NextGen.Common.LogMessageFormats.CardRejectedFormat.JournalLogCardRejectCode rejectCode)
		{
			// The log object is typed by the CardRejected format and built directly rather than
			// through JournalHelper.
			Journaling journalLog = new Journaling(typeof(LanneDex.NextGen.Common.LogMessageFormats.CardRejected));
			// MessageUTC and ServerUTC come from two separate clock reads.
			journalLog.MessageUTC = DateTime.Now.ToUniversalTime();
			journalLog.PrimaryObjectKey = primaryObjectKey;
			journalLog.PrimaryObjectName = primaryObjectName;
			journalLog.ServerUTC = DateTime.UtcNow;
			journalLog.ServerDateTime = DateTime.Now;
			// An empty or whitespace card number is left out instead of sent blank.
			if (!string.IsNullOrWhiteSpace(cardNumber))
			{ journalLog.AddMessageItem("cardnumber", cardNumber); }
			// The LogAction code is always CardRejected. The specific reason goes in the separate
			// RejectCode entry.
			journalLog.SetMessageCode(JournalXmlTagObjectChangedState.LogAction.ToString(), JournalLogStateCode.CardRejected.ToString(), (int)JournalLogStateCode.CardRejected);
			// The reject code's name is sent with this fixed number as its id, whatever reject
			// code was passed.
			journalLog.SetMessageCode("RejectCode", rejectCode.ToString(), 10022);
			var result = journalLog.Send();
			// A send failure reported through the result is only traced, not thrown. A null result
			// is treated as no error.
			if (result != null && result.Exception != null)
			{
				System.Diagnostics.Trace.WriteLine("Journal.JournalAccessMessage got exception as " + result.Exception.Message);
			}
		}

		#endregion
	}
}
