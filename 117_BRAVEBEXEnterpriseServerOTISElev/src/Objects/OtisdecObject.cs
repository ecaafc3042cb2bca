/*
 * Keeps the OTISDEC records in a live cache and reacts when one is created or when its operation
 * mode, PIN setting, scheduled mode or audit flag changes. On such an event the linked kiosk is
 * looked up, its active scheduled operation mode is written back to the DEC record, and
 * SetKioskStatus checks two things: whether the kiosk's address belongs to the elevator link that
 * is currently online, and whether the kiosk appears in the interface's online DEC collection. The
 * kiosk's CommunicationStatus record is then updated, and only a kiosk found online is sent its
 * landing matrix through SendKioskMatrix. Kiosk addresses are built as dotted strings from the
 * bytes of its KioskIndex and DefaultLandingMatrixID.
 */
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.LogMessageFormats;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.Common.OTISObjects;
using BRAVEBEX.Enterprise.Elevator.Common;
using BRAVEBEX.Enterprise.OTISDataServiceObjects;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    /// <summary>
    ///  The class managed the Dec records for Dispatch Drive computer and initialize the cache and monitors changes and create and Removes them.
    /// </summary>
    public class OtisdecObject
    {
        /// <summary>
        /// delegate for Dec Object chnage for CheckChnages
        /// </summary>
        private static readonly EventHandler CustomChangedCallback = DecChanged;

        /// <summary>
        /// delegate for Dec Object chnage for Craetion Object
        /// </summary>
        private static readonly EventHandler CustomCreatedCallback = DecCreated;

        /// <summary>
        /// Initializes Dec Object.
        /// </summary>
        public void Initialize()
        {
            // KeepLive with a page size of int.MaxValue loads every DEC record in one page and
            // keeps the cache subscribed, so later edits and inserts reach DecChanged and
            // DecCreated; no deleted callback is registered, so removing a DEC record triggers
            // nothing here.
            try
            {

                // Initializes DEC cache and registers event
                BaseServerComponent.LoadCache(new CacheFilter
                {
                    TypeFullName = typeof(OTISDEC).FullName,
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true,
                    customChangedCallback = CustomChangedCallback,
                    customCreatedCallback = CustomCreatedCallback
                });
            }
            catch (Exception ex)
            {
                // Failures are only logged, so a failed load leaves the driver running without the
                // DEC callbacks.
                string errorDetail = string.Format(CultureInfo.InvariantCulture, "Exception:  OTISDECObject.Initialize()  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(errorDetail, EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// Uninitializes Dec Object.
        /// </summary>
        public void UnInitialize()
        {
            try
            {
                //UnInitializes DEC cache.
                BaseServerComponent.UnLoadCache(typeof(OTISDEC));
            }
            catch (Exception ex)
            {
                string errorDetail = string.Format(CultureInfo.InvariantCulture, "Exception:  OTISDECObject.UnInitialize()  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(errorDetail, EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// update dec object schedule op mode
        /// </summary>
        /// <param name="kioskObjectId"></param>
        /// <param name="opMode"></param>
        public static void UpdateScheduledOperationMode(int kioskObjectId, int opMode)
        {
            // The key is built from the id passed in, which UpdateScheduleOpModeAndSendDlm
            // supplies as the DEC record's own ObjectID rather than the kiosk's; only the
            // ScheduledOperationMode property is written.
            try
            {
                //Update the schedule operation mode.
                ClientServerConnection.Instance.UpdateObject(new ObjectKey(typeof(OTISDEC), kioskObjectId),
                    new[] { "ScheduledOperationMode" }, new object[] { opMode });
            }
            catch (Exception ex)
            {

                string errorDetail = string.Format(CultureInfo.InvariantCulture, "Exception:  OTISDECObject.UpdateScheduledOperationMode()  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(errorDetail, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// find DEC object from the cache
        /// </summary>
        /// <param name="kioskObjectId">kiosk object ID</param>
        /// <returns>the dec object</returns>
        public static OTISDEC FindDecObject(int kioskObjectId)
        {
            var helper = new Helper();
            try
            {
                // Retrieve from the cache.
                var dso = helper.FindAnyObjectFromCache
                    (typeof(OTISDEC), new[] { "KioskObjectID" }, new object[] { kioskObjectId });

                // The cache is filtered on KioskObjectID, and when more than one DEC record
                // matches, the first one returned is used; no match and an exception both yield
                // null.
                if (dso != null && dso.Length > 0)
                    return dso[0].ToDataServiceObject() as OTISDEC;
                return null;
            }
            catch (Exception ex)
            {
                string errorDetail = string.Format(CultureInfo.InvariantCulture, "Exception:  OTISDECObject.FindDecObject()  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(errorDetail, EventLogEntryType.Error);
            }
            return null;
        }


        #region Event

        /// <summary>
        /// Event handler when the dec record is change
        /// This event handler is called when a dec object is changed in cache.
        /// </summary>
        /// <param name="sender">Row updated.</param>
        /// <param name="e">Event</param>
        private static void DecChanged(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    // A sender that is not an OTISDEC, or event args that are not
                    // ObjectChangedEventArgs, are ignored without logging.
                    var otisDec = ((CoreDSO)sender).ToDataServiceObject() as OTISDEC;
                    if (otisDec != null)
                    {
                        var objChanged = e as ObjectChangedEventArgs;
                        if (objChanged != null)
                        {
                            // The query yields one FindKioskObject call per matching changed
                            // property and runs lazily inside the foreach, so a change touching
                            // both OperationMode and AuditLog processes the same kiosk twice.
                            var kiosk
                                = from changedProperty in objChanged.ChangedProperties
                                  where changedProperty.Property == "OperationMode"
                                    || changedProperty.Property == "EnablePin"
                                    || changedProperty.Property == "ScheduledOperationMode"
                                    || changedProperty.Property == "AuditLog"
                                  select KioskObject.FindKioskObject(otisDec.KioskObjectID);

                            foreach (var k in kiosk)
                            {
                                // Updates are pushed only while the driver's heartbeat flag is
                                // set; changes made while it is cleared are not replayed here.
                                if (ElevatorDriver.Instance._heartBeat)
                                {
                                    UpdateScheduleOpModeAndSendDlm(k);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string errorDetail = string.Format(CultureInfo.InvariantCulture, "Exception:  OTISDEC.DECChanged()  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(errorDetail, EventLogEntryType.Error);
                Trace.WriteLineIf(BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities.Diagnostics.Traceverbose, errorDetail);
            }
        }

        /// <summary>
        /// update the scheduled operation mode and send the landing matrix
        /// </summary>
        /// <param name="kiosk">kiosk</param>
        public static void UpdateScheduleOpModeAndSendDlm(OTISESDOP kiosk)
        {
            // BitConverter yields bytes in machine order; on a little-endian host a KioskIndex of
            // 261 (0x0105) gives bytes 5 then 1, and byte 1 becomes the kiosk number "1" passed to
            // SetKioskStatus.
            var kioskIdBytes = BitConverter.GetBytes(kiosk.KioskIndex);
            // The kiosk's DefaultDisconnectedLandingMatrixID is passed along with its id to select
            // the active mode.
            var opMode = ScheduleOperationMode.FindActiveOperationMode(kiosk.ObjectID, kiosk.DefaultDisconnectedLandingMatrixID);
            var dec = FindDecObject(kiosk.ObjectID);
            if (dec != null)
            {
                UpdateScheduledOperationMode(dec.ObjectID, opMode);
                // When no DEC record exists for the kiosk, neither the schedule nor the status is
                // touched. NotConnected is the state written if the kiosk turns out not to be
                // online.
                SetKioskStatus(kiosk, kioskIdBytes[1].ToString(CultureInfo.InvariantCulture), CommunicationStateEnum.NotConnected, opMode);
            }
        }

        /// <summary>
        /// Setting the communication and update the status in the RDA
        /// </summary>
        /// <param name="kioskObj">OTISESD object</param>
        /// <param name="octet4">kiosk 4th Octet</param>
        /// <param name="state">communication state</param>
        /// <param name="opMode">kiosk operation mode</param>
        public static void SetKioskStatus(OTISESDOP kioskObj, string octet4, CommunicationStateEnum state, int opMode)
        {
            // No exception handling here: failures propagate to the caller, and the DEC event
            // handlers catch and log them.
            if (kioskObj != null)
            {
                //Initialize
                bool flag = false;
                var fullkioskId  = BitConverter.GetBytes(kioskObj.KioskIndex);
                var elevatorId = BitConverter.GetBytes(kioskObj.DefaultLandingMatrixID);
                string kioskIp4Octet =  elevatorId[0].ToString() + "." + elevatorId[1].ToString() + "."+ fullkioskId[0].ToString() + "." + fullkioskId[1];
                string kioskIp3Octet =  elevatorId[0].ToString() + "." + elevatorId[1].ToString() + "." + fullkioskId[0].ToString() + ".";
                Trace.WriteLineIf(Diagnostics.Traceverbose, "Dec ip to be updated is :" + kioskIp4Octet);
                var elevatorObject = ElevatorSystemObject.FindElevatorSystemObject(kioskObj.ElevatorObjectID);
                // Only the link that is currently connected is checked, and the primary link wins.
                // The backup is considered only when the primary is not Online.
                if (elevatorObject.CommunicationStatus == CommunicationStateEnum.Online)
                {
                    if(elevatorObject.ServerIPAddress.Contains(kioskIp3Octet)) flag = true;
                }
                else
                {
                    if (elevatorObject.BackupCommunicationStatus == CommunicationStateEnum.Online)
                    {
                        if(elevatorObject.BackupIPAddress.Contains(kioskIp3Octet)) flag = true;
                    }
                }
                // A kiosk whose prefix matches neither online link is marked NotConnected and gets
                // no matrix, whatever the state argument says.
                if(!flag)
                {
                    SetOnlineStatus(kioskObj, CommunicationStateEnum.NotConnected,
                        elevatorObject);
                    return;
                }
                var kioskOnline = CheckKioskOnlineStatus(octet4, elevatorObject);

                // Online overrides the caller's state; otherwise the caller's state, NotConnected
                // when called from UpdateScheduleOpModeAndSendDlm, is written.
                SetOnlineStatus(kioskObj, kioskOnline ? CommunicationStateEnum.Online : state, elevatorObject);
                if (kioskOnline)
                {
                    SendKioskMatrix(kioskObj, opMode);
                }

            }
        }

        /// <summary>
        /// Check the kiosk is online or not.
        /// </summary>
        /// <param name="kioskIp4ThOctet">KioskIpAddr</param>
        /// <param name="otises">elevator object</param>
        /// <returns>Return the result</returns>
        private static bool CheckKioskOnlineStatus(string kioskIp4ThOctet, OTISES otises)
        {
            // Without an online DEC collection every kiosk counts as offline.
            if (ElevatorDriver.ElevatorInterface.DictOnlineDECCollection != null)
            {
                var dictOnilneDECCollection = ElevatorDriver.ElevatorInterface.DictOnlineDECCollection;
                // An entry belongs to this elevator if its primary address equals the elevator's
                // server address or its secondary address equals the elevator's backup address;
                // entries whose collection is null are skipped.
                var result =
                    dictOnilneDECCollection.Keys.Where(
                        source =>
                            source != null && (source.PrimaryIpAddress == otises.ServerIPAddress ||
                                               source.SecondaryIpAddress == otises.BackupIPAddress))
                        .Select(source => dictOnilneDECCollection[source])
                        .Where(collection => collection != null);
                // The kiosk number string comes from a byte's ToString, so it parses to a value
                // from 0 to 255; the kiosk is online if any matching collection has that number as
                // a key.
                return result.Any(collection => collection.ContainsKey(Int32.Parse(kioskIp4ThOctet)));
            }
            return false;
        }
        /// <summary>
        /// Set the kiosk Status.
        /// </summary>
        /// <param name="kiosk">KioskObjDSO</param>
        /// <param name="status">CommunicationStateEnum</param>
        /// <param name="elevator">elevator object </param>
        public static void SetOnlineStatus(OTISESDOP kiosk, CommunicationStateEnum status, OTISES elevator)
        {
            try
            {
                if (kiosk != null)
                {
                    // The status goes to the kiosk record (OTISESDOP) keyed by its ObjectID; a
                    // null kiosk is a no-op, and update errors are logged rather than thrown.
                    ClientServerConnection.Instance.UpdateObject(
                        new ObjectKey(typeof(OTISESDOP), kiosk.ObjectID),
                        new[] { "CommunicationStatus" },
                        new object[] { status });
                }
            }
            catch (Exception ex)
            {
                var errorDetail = string.Format(CultureInfo.InvariantCulture, "Exception:  KioskObject.SetOnlineStatus()  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(errorDetail, EventLogEntryType.Error);
                Trace.WriteLineIf(BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities.Diagnostics.Traceverbose, errorDetail);
            }

        }

        /// <summary>
        /// Send the kiosk addmap
        /// </summary>
        /// <param name="otisesdop">Kiosk Object</param>
        /// <param name="opMode">kiosk operation mode</param>
        public static void SendKioskMatrix(OTISESDOP otisesdop, int opMode)
        {
            var kioskObj = new KioskObject();
            var fullLandingMatrix = kioskObj.GetFullLandingMatrix(otisesdop, false);
            string kioskIp4ThOctet = string.Empty;
            // The landing matrix is split into two 32-byte pages, so the full matrix must hold at
            // least 64 bytes or the second Array.Copy throws ArgumentException; when the matrix is
            // null both pages stay zero-filled and are still sent.
            var firstPage = new Byte[32];
            var nextPage = new Byte[32];
            if (fullLandingMatrix != null)
            {
                Array.Copy(fullLandingMatrix, firstPage, 32);
                Array.Copy(fullLandingMatrix, 32, nextPage, 0, nextPage.Length);
            }
            var kioskIdBytes = BitConverter.GetBytes(otisesdop.KioskIndex);
            var elevatorIdBytes = BitConverter.GetBytes(otisesdop.DefaultLandingMatrixID);
            kioskIp4ThOctet = $"{elevatorIdBytes[0]}.{elevatorIdBytes[1]}.{kioskIdBytes[0]}.{kioskIdBytes[1]}";
            var dec = FindDecObject(otisesdop.ObjectID);
            if (dec != null)
            {
                // Nothing is sent when the kiosk has no DEC record; the DEC's AuditLog and
                // EnablePin (converted to bool) go into the packet together with the operation
                // mode.
                ElevatorDriver.ElevatorInterface.PreapareDlmPacketandSend(firstPage, nextPage, kioskIp4ThOctet, opMode, dec.AuditLog, Convert.ToBoolean(dec.EnablePin));
            }
        }

        /// <summary>
        /// This event handler is called when a dec object is added in cache.
        /// </summary>
        /// <param name="sender"> dec object </param>
        /// <param name="e">Event</param>
        private static void DecCreated(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    var otisDec = ((CoreDSO)sender).ToDataServiceObject() as OTISDEC;
                    if (otisDec != null)
                    {
                        // Unlike DecChanged, creation does not check the heartbeat flag, so a new
                        // DEC record starts the schedule update and status check even while the
                        // flag is cleared.
                        var kiosk = KioskObject.FindKioskObject(otisDec.KioskObjectID);
                        UpdateScheduleOpModeAndSendDlm(kiosk);

                    }
                }
            }
            catch (Exception ex)
            {
                string errorDetail = string.Format(CultureInfo.InvariantCulture, "Exception:  OTISDEC.DECChanged()  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(errorDetail, EventLogEntryType.Error);
                Trace.WriteLineIf(BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities.Diagnostics.Traceverbose, errorDetail);
            }
        }


        #endregion
    }
}
