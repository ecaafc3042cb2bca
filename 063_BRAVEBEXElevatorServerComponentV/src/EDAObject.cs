using System;
using System.Diagnostics;
using System.Globalization;

using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Objects;

using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities;
using System.Linq;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    /// <summary>
    /// This class manages the code necessary for ESElevatorDirectCall objects. 
    /// </summary>
    public class EDAObject
    {
        #region Methods

        /// <summary>
        /// This Method will initialize the Edoor ES related information
        /// </summary>
        public static void Initialize()
        {
            try
            {
                // Tracing only runs when Traceverbose is set; the format call inside it is still
                // evaluated on every call.
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                                string.Format(CultureInfo.InvariantCulture,
                                "{0}:  {1}", "Enter", "EDAObject.Initialize()"));
                // Registers only created and deleted callbacks, so changes to a direct-call
                // setting do not reconnect the channel.
                BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.LoadCache(new BRAVEBEX.Enterprise.Common.BaseServerComponent.CacheFilter
                {
                    TypeFullName = typeof(VeldadexESElevatorDirectCall).FullName,
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true,                   
                    customCreatedCallback = customCreatedCallback,                    
                    customDeletedCallback = customDeletedCallback
                });                
            }
            catch (Exception ex)
            {
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: EDAObject.Initialize().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(msg, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// This method will uninitialize the Edoor ES related information
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                                string.Format(CultureInfo.InvariantCulture,
                                "{0}:  {1}", "Enter", "EDAObject.UnInitialize()"));
                BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.UnLoadCache(typeof(VeldadexESElevatorDirectCall));
            }
            catch (Exception ex)
            {
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: EDAObject.UnInitialize().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(msg, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// This is the event that is fired when a ESElevatorDirectCall object is created in the cache.
        /// </summary>
        /// <param name="sender">Object that has been created</param>
        /// <param name="e">Event Arguments</param>
        private static void EdaObjectCreated(object sender, EventArgs e)
        {
            try
            {
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                                string.Format(CultureInfo.InvariantCulture,
                                "{0}:  {1}", "Enter", "EDAObject.EdaObjectCreated()"));
                if (sender == null)
                    return;

                // A sender that is not a CoreDSO raises an InvalidCastException, which this catch
                // does not handle.
                var esDirectAccess = ((CoreDSO)sender).ToDataServiceObject() as VeldadexESElevatorDirectCall;
                if (esDirectAccess == null)
                    return;               

                // If no elevator system matches the GUID, the lookup yields null and the call
                // throws a NullReferenceException, which the DataServiceException catch does not
                // handle.
                ElevatorSystem.GetESfromDictionaryOnElevatorGUID(esDirectAccess.ElevatorGUID).
                                            InitializeEDAChannelTCPCommunication(null);           
            }
            catch (DataServiceException ex)
            {
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: EDAObject.EdaObjectCreated().  Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(msg, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// This is the event that is fired when a ESElevatorDirectCall object is deleted in the cache.
        /// </summary>
        /// <param name="sender">Object that has been deleted</param>
        /// <param name="eventArgs">Event Arguments</param>
        private static void EdaObjectDelete(object sender, EventArgs eventArgs)
        {
            try
            {
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                                string.Format(CultureInfo.InvariantCulture,
                                "{0}:  {1}", "Enter", "EDAObject.EdaObjectDelete()"));

                if (sender == null)
                    return;

                var esDirectAccess = ((CoreDSO)sender).ToDataServiceObject() as VeldadexESElevatorDirectCall;
                if (esDirectAccess == null)
                    return;

                // Deleting the setting closes the direct-call TCP connection and passes
                // SETTING_CHANGED as the reason. The same null elevator-system case applies as on
                // create.
                ElevatorSystem.GetESfromDictionaryOnElevatorGUID(esDirectAccess.ElevatorGUID).
                                            TerminateTCPClientCommunication_EDA
                                                       (CommonUtilClass.ReasonOfDisconnect.SETTING_CHANGED, null);
            }
            catch (DataServiceException ex)
            {
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: EDAObject.EdaObjectDelete().  Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(msg, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Find ESElevatorDirectCall object associated with Object ID
        /// </summary>
        /// <param name="edaObjectID">Object ID</param>
        public static VeldadexESElevatorDirectCall? FindEdaObjectByObjectID(int edaObjectID)
        {
            // Takes the first match from the cache; returns null when nothing matches.
            var edaObject = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESElevatorDirectCall), new[]{ "ObjectID" }, new object[]{edaObjectID});
            if ( edaObject != null && edaObject.Length > 0 )
            {
                return edaObject[0].ToDataServiceObject() as VeldadexESElevatorDirectCall;
            }
            return null;            
        }

        /// <summary>
        /// Find ESElevatorDirectCall object associated with Elevator Object ID
        /// </summary>
        /// <param name="edaObjectID">Elevator Object ID</param>
        public static VeldadexESElevatorDirectCall? FindEdaObjectByElevatorObjectID(int edaObjectID)
        {
            // The parameter holds an elevator object ID, matched against ElevatorObjectID; only
            // the first match is returned.
            var edaObject = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESElevatorDirectCall), new[] { "ElevatorObjectID" }, new object[] { edaObjectID });
            if (edaObject != null && edaObject.Length > 0)
            {
                return edaObject[0].ToDataServiceObject() as VeldadexESElevatorDirectCall;
            }
            return null;
        }

        /// <summary>
        /// Find Group of server object associated with Group ID
        /// </summary>
        /// <param name="groupId">Group ID</param>
        public static GroupMember[] FindGroupByGroupID(int groupId)
        {
            // Returns null rather than an empty array when the group has no members. Any member
            // that is not a GroupMember becomes a null entry in the array.
            var resultObjects = GroupObject.FindGroupMembers(groupId);
            if (resultObjects != null && resultObjects.Length > 0)
            {
                return resultObjects.Select(groupFloor => groupFloor.ToDataServiceObject() as GroupMember).ToArray();
            }
            return null;
        }

        #endregion Methods

        /// <summary>
        /// Callback used when a ESElevatorDirectCall object is created in the cache.
        /// </summary>
        private static EventHandler customCreatedCallback = new EventHandler(EdaObjectCreated);

        /// <summary>
        /// Callback used when a ESElevatorDirectCall object is deleted in the cache.
        /// </summary>
        private static EventHandler customDeletedCallback = new EventHandler(EdaObjectDelete);

    }
}
