/*
 * Keeps a live cache of non-template default landing matrices and pushes matrix data out to kiosks
 * when a matrix's values change or it is deleted. Initialize registers two callbacks on the cache
 * filter. The changed callback reacts only to a LandingMatrixValues change on a non-template
 * object, and both callbacks pass the matrix to SendDlm. SendDlm collects each kiosk that
 * references the matrix through connected/disconnected or schedule mappings. For each online kiosk
 * with a DEC object, it builds the kiosk's full matrix, splits it into two 32-byte halves and
 * sends it through the elevator interface. The two finders read the same cache by kiosk GUID or
 * object id.
 */
namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    using System;
    using System.Diagnostics;
    using System.Collections.Generic;
    using System.Globalization;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.Core;
    using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
    using BRAVEBEX.Enterprise.Common.BaseServerComponent;
    using BRAVEBEX.Enterprise.Elevator.Common;
    using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;
    using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.StoredProcedureCalls;


    /// <summary>
    /// Object to handle the cache and functionality to OTISESDefaultLandingMatrix objects.
    /// </summary>
    public class DefaultLandingMatrixObject
    {
        /// <summary>
        /// callback method handler attached to cache filter.
        /// </summary>
        private static readonly EventHandler CustomDeletedCallback = new EventHandler(
            DefaultLandingMatrixObjectDeleted);

        /// <summary>
        /// callback method handler attached to cache filter.
        /// </summary>
        private static readonly EventHandler CustomChangedCallback = new EventHandler(
            DefaultLandingMatrixObjectChanged);


        /// <summary>
        /// Initialize the DefaultLandingMatrixObject.
        /// </summary>
        public void Initialize()
        {
            try
            {
                CacheFilter cacheFilter = new CacheFilter();

                // Only non-template rows are loaded, all in one page because PageSize is
                // int.MaxValue.
                cacheFilter.TypeFullName = typeof(OTISESDefaultLandingMatrix).FullName;
                cacheFilter.WhereClause = "Template=?";
                cacheFilter.Arguments = new object[] { false };
                cacheFilter.PageNumber = 1;
                cacheFilter.PageSize = int.MaxValue;
                cacheFilter.KeepLive = true;
                // Registering these callbacks is what makes edits and deletions of cached matrices
                // trigger SendDlm.
                cacheFilter.customChangedCallback = CustomChangedCallback;
                cacheFilter.customDeletedCallback = CustomDeletedCallback;

                BaseServerComponent.LoadCache(cacheFilter);
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception:  DefaultLandingMatrixObject.Initialize()  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        /// <summary>
        /// Terminate the DefaultLandingMatrixObject.
        /// </summary>
        public void UnInitialize()
        {
            try
            {
                BaseServerComponent.UnLoadCache(typeof(OTISESDefaultLandingMatrix));
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception:  DefaultLandingMatrixObject.UnInitialize()  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }


        /// <summary>
        /// DefaultLandingMatrixObjectChanged callback method
        /// </summary>
        /// <param name="sender">The instance that fires the event.</param>
        /// <param name="eventArgs">Specifies the arguments of the Changed event.</param>
        private static void DefaultLandingMatrixObjectChanged(object sender, EventArgs eventArgs)
        {
            try
            {
                // Both arguments are needed: the sender is the changed cache object and the event
                // args carry the list of changed properties.
                if (sender == null || eventArgs == null)
                {
                    return;
                }

                OTISESDefaultLandingMatrix dlmObject = ((CoreDSO)sender).ToDataServiceObject() as OTISESDefaultLandingMatrix;
                if (dlmObject == null)
                {
                    return;
                }

                ObjectChangedEventArgs objectChangedEventArgs = eventArgs as ObjectChangedEventArgs;
                // Template matrices are ignored, and a change to any property other than
                // LandingMatrixValues sends nothing.
                if ((dlmObject.Template == false) && (objectChangedEventArgs != null))
                {
                    foreach (PropertyChangedEventArgs element in objectChangedEventArgs.ChangedProperties)
                    {
                        // SendDlm runs once for each matching entry in ChangedProperties.
                        if (element.Property == OTISESDefaultLandingMatrix.LandingMatrixValuesPropertyName)
                        {
                            SendDlm(dlmObject);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, failures here go only to trace output, not to the
                // event log.
                string message = string.Format(CultureInfo.InvariantCulture, "Exception:  DefaultLandingMatrixObject.DefaultLandingMatrixObjectChanged()  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        /// <summary>
        /// Send dlm to connected disconnected mode and schedule mode
        /// </summary>
        /// <param name="defaultLandingMatrixObject">object of default landing matrix</param>
        public static void SendDlm(OTISESDefaultLandingMatrix defaultLandingMatrixObject)
        {
            // Used as a set of kiosk object ids with key and value equal, so a kiosk linked
            // through both a connected/disconnected mapping and a schedule mapping is sent the
            // matrix only once.
            Dictionary<int, int> kioskObjectIdList = new Dictionary<int, int>();
            // Mappings of connected/disconnected landing matrices that point at this matrix's
            // ObjectID; each carries a kiosk id.
            var dopConnected = DopConnectedDisconnectedLandingMatrix.FindLandingMatrixDopObjectByLandingMatrixObjectId(defaultLandingMatrixObject.ObjectID);

            if(dopConnected != null)
            {
                foreach (var item in dopConnected)
                {
                    OTISESDOPConnectedDisconnectedLandingMatrix landingMatrix = item.ToDataServiceObject() as OTISESDOPConnectedDisconnectedLandingMatrix;
                    if (landingMatrix != null && !kioskObjectIdList.ContainsKey(landingMatrix.KioskObjectID))
                    {
                        kioskObjectIdList.Add(landingMatrix.KioskObjectID, landingMatrix.KioskObjectID);
                    }
                }
            }

            // Schedule maps that point at this matrix; each also carries a kiosk id.
            var dopScheduled = SchedulesLandingMatrix.FindLandingMatrixByLandingMatrixId(defaultLandingMatrixObject.ObjectID);
            if(dopScheduled !=null)
            {
                foreach (var schedItem in dopScheduled)
                {
                    OTISESLandingMatrixScheduleMap scheduleMap = schedItem.ToDataServiceObject() as OTISESLandingMatrixScheduleMap;
                    if (scheduleMap != null && !kioskObjectIdList.ContainsKey(scheduleMap.KioskObjectID))
                    {
                        kioskObjectIdList.Add(scheduleMap.KioskObjectID, scheduleMap.KioskObjectID);
                    }
                }
            }

            foreach(var kioskObj in kioskObjectIdList)
            {
                OTISESDOP kioskObject = KioskObject.FindKioskObject(kioskObj.Key);

                // Kiosks that are not found or not Online are skipped and nothing is sent to them.
                if(kioskObject !=null && kioskObject.CommunicationStatus == CommunicationStateEnum.Online)
                {
                    KioskObject kioskObj1 = new KioskObject();

                    // The matrix bytes are built from the kiosk object, not taken from the changed
                    // matrix passed in; a null result skips the kiosk.
                    byte[] fullLandingMatrix = kioskObj1.GetFullLandingMatrix(kioskObject,false);
                    if (fullLandingMatrix == null) continue;

                    // The packet carries the matrix as two 32-byte halves, bytes 0 to 31 and 32 to
                    // 63; a matrix shorter than 64 bytes makes Array.Copy throw, and since SendDlm
                    // has no catch the exception reaches its caller.
                    byte[] lmFirstPart = new byte[32];
                    byte[] lmSecondPart = new byte[32];
                    Array.Copy(fullLandingMatrix, lmFirstPart, 32);
                    Array.Copy(fullLandingMatrix, 32, lmSecondPart, 0, lmSecondPart.Length);

                    // Only the first two bytes of each id are used; on a little-endian machine
                    // BitConverter puts the low byte first, so these are the two lowest-order
                    // bytes.
                    var kioskIndexBuffer = BitConverter.GetBytes(kioskObject.KioskIndex);
                    var dlmIndexBuffer = BitConverter.GetBytes(kioskObject.DefaultLandingMatrixID);

                    string dlmIndex = string.Format("{2}.{3}.{0}.{1}", kioskIndexBuffer[0],
                        kioskIndexBuffer[1],
                        dlmIndexBuffer[0],
                        dlmIndexBuffer[1]);
                    // The operation mode is looked up from the kiosk's object id and its default
                    // disconnected matrix id, and it travels in the packet.
                    var operationMode = ScheduleOperationMode.FindActiveOperationMode(kioskObject.ObjectID, kioskObject.DefaultDisconnectedLandingMatrixID);
                    var decObject = OtisdecObject.FindDecObject(kioskObject.ObjectID);
                    // A kiosk with no DEC object gets no packet; the DEC object's AuditLog and
                    // EnablePin settings supply the last two packet arguments.
                    if (decObject != null)
                    {
                        ElevatorDriver.ElevatorInterface.PreapareDlmPacketandSend(lmFirstPart,
                                lmSecondPart,
                                dlmIndex,
                                operationMode,
                                decObject.AuditLog,
                                Convert.ToBoolean(decObject.EnablePin)
                                );
                    }

                }
            }

        }

        /// <summary>
        /// DefaultLandingMatrixObjectDeleted callback method.
        /// </summary>
        /// <param name="sender">The instance that fires the event.</param>
        /// <param name="e">Specifies the arguments of the Delete event.</param>
        private static void DefaultLandingMatrixObjectDeleted(object sender, EventArgs e)
        {
            try
            {
                // On deletion the matrix read from the sender is still passed to SendDlm, so each
                // online kiosk whose mappings reference its ObjectID is sent its full matrix
                // again.
                if (sender != null)
                {
                    OTISESDefaultLandingMatrix dlmObject = ((CoreDSO)sender).ToDataServiceObject() as OTISESDefaultLandingMatrix;

                    if (dlmObject != null)
                    {
                        SendDlm(dlmObject);
                    }

                }
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception:  DefaultLandingMatrixObject.DefaultLandingMatrixObjectDeleted()  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        /// <summary>
        /// method to find the default landing matrix for given kiosk
        /// </summary>
        /// <param name="kioskGuid">kiosk guid to find landing matrix</param>
        /// <returns>default landing matrix </returns>
        public static OTISESDefaultLandingMatrix FindDefaultLandingMatrixForKiosk(Guid kioskGuid)
        {
            Helper commonHelperObject = new Helper();
            // Returns the first cached row whose KioskGUID matches and ignores any others; no
            // match gives null, and exceptions from the lookup are not caught here.
            var result = commonHelperObject.FindAnyObjectFromCache(typeof(OTISESDefaultLandingMatrix), new[] { CLMStrings.KioskGUID }, new object[] { kioskGuid });
            if (result != null && result.Length > 0)
            {
                return result[0].ToDataServiceObject() as OTISESDefaultLandingMatrix;
            }

            return null;
        }

        /// <summary>
        /// method to find default landing matrix based on object id
        /// </summary>
        /// <param name="objectId">object id </param>
        /// <returns> default landing matrix.</returns>
        public static OTISESDefaultLandingMatrix FindDefaultLandingMatrixObject(int objectId)
        {
            Helper commonHelperObject = new Helper();
            // Looks up by ObjectID and takes the first match; null when the cache has none or the
            // row is not an OTISESDefaultLandingMatrix.
            var result = commonHelperObject.FindAnyObjectFromCache(typeof(OTISESDefaultLandingMatrix), new[] { CoreDSOStrings.ObjectID }, new object[] { objectId });
            if (result != null && result.Length > 0)
            {
                return result[0].ToDataServiceObject() as OTISESDefaultLandingMatrix;
            }

            return null;
        }
    }
}
