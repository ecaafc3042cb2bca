/*
 * Keeps a cache of OTISESDOP kiosk objects and reacts as they are created, changed and deleted.
 * Initialize loads the cache and registers three callbacks, and UnInitialize unloads it. The
 * callbacks file a new kiosk under its landing's floor and journal online and offline transitions.
 * They also push landing matrices to the elevator interface, and an online kiosk that is deleted
 * gets an empty matrix. A group of finders queries the same cache by index, door, address, GUID or
 * object ID. GetFullLandingMatrix builds a kiosk's 64-byte matrix by OR-ing its connected default
 * matrices and its active-schedule matrices, then passing the result through the manual-action
 * overlay.
 */
using System;
using System.Diagnostics;
using System.Text;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Enterprise.OTISDataServiceObjects;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using TORLEVO = BRAVEBEX.Enterprise.Elevator.Common;
using BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    /// <summary>
    /// Mixes static and instance members. The deleted callback, GetFullLandingMatrix and several
    /// finders need an instance, while the created and changed callbacks and most finders are
    /// static.
    /// </summary>
    public class KioskObject
    {
        #region Methods
        /// <summary>
        /// Registers this object's handlers for OTISESDOP cache events. Pair it with UnInitialize,
        /// and call it before relying on the callbacks.
        /// </summary>
        public void Initialize()
        {
            try
            {
                // PageNumber 1 with PageSize int.MaxValue puts every OTISESDOP on one page, so the
                // whole type loads at once. The created and changed handlers are shared static
                // delegates, while the deleted handler is bound to this instance.
                CacheFilter cachefilter = new CacheFilter
                {
                    TypeFullName = typeof(OTISESDOP).FullName,
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true,
                    customCreatedCallback = CustomCreatedCallback,
                    customChangedCallback = CustomChangedCallback,
                    customDeletedCallback = CustomDeletedCallback
                };
                BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.LoadCache(cachefilter);               
            }
            catch (Exception type_exception)
            {
                // Failures are not rethrown. The trace line is written only when Traceverbose is
                // true, so with tracing off a failed cache load leaves no record.
                string log = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  KioskObject.Initialize()  Exception Details: {0}", type_exception.Message);
                System.Diagnostics.Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, log);
            }
        }
        /// <summary>
        /// The static handlers are wrapped in delegates once for the process, so every KioskObject
        /// instance registers the same two delegate objects.
        /// </summary>
        private readonly static EventHandler CustomCreatedCallback = new EventHandler(KioskCreated);
        private readonly static EventHandler CustomChangedCallback = new EventHandler(KioskChanged);

        /// <summary>
        /// Runs when a kiosk leaves the cache. The sender is cast to CoreDSO, and a sender of any
        /// other type throws at the cast and is caught below.
        /// </summary>
        private void CustomDeletedCallback(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    // The as cast yields null for an object that is not an OTISESDOP, and such an
                    // object is skipped.
                    OTISESDOP otisESDOP = ((CoreDSO)sender).ToDataServiceObject() as OTISESDOP;
                    // A packet is sent only when the kiosk is Online; a kiosk that is offline
                    // when deleted gets nothing.
                    if (otisESDOP!=null && otisESDOP.CommunicationStatus == CommunicationStateEnum.Online)
                    {
                        // Two all-zero 32-byte matrices are sent, so every bit of both matrices
                        // sent to the deleted kiosk is clear.
                        byte[] emptyLandingMatrix = new byte[32];
                        byte[] emptyscheduledLandingMatrix = new byte[32];

                        // BitConverter yields the int in host byte order. On a little-endian host
                        // byte 0 is the low byte, and only the two low bytes of each value reach
                        // the string.
                        byte[] kioskIndex = BitConverter.GetBytes(otisESDOP.KioskIndex);
                        byte[] kioskDefaultLandingMatrixId = BitConverter.GetBytes(otisESDOP.DefaultLandingMatrixID);

                        string kioskId = string.Format("{2}.{3}.{0}.{1}", kioskIndex[0], kioskIndex[1], kioskDefaultLandingMatrixId[0],
                            kioskDefaultLandingMatrixId[1]);

                        ElevatorDriver.ElevatorInterface.PreapareDlmPacketandSend(emptyLandingMatrix, emptyscheduledLandingMatrix, kioskId, 0, 0, false);
                    }
                }
            }
            catch (Exception type_exception)
            {
                string log = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  KioskObject.deleted()  Exception Details: {0}", type_exception.Message);
                System.Diagnostics.Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, log);
            }
        }

        /// <summary>
        /// Undoes Initialize by unloading the OTISESDOP cache by type. A failure is swallowed and
        /// only traced.
        /// </summary>
        public void UnInitialize()
        {
            try
            {
                BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.UnLoadCache(typeof(OTISESDOP));                
            }
            catch (Exception type_exception)
            {
                string log = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  KioskObject.Uninitialize()  Exception Details: {0}", type_exception.Message);
                System.Diagnostics.Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, log);
            }
        }

        /// <summary>
        /// On creation the kiosk is filed under the floor object found for its LandingGUID, by
        /// writing that floor's ObjectID to the kiosk's FolderID. When no floor matches, the kiosk
        /// is left as it is.
        /// </summary>
        private static void KioskCreated(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {                    
                    OTISESDOP kiosk = ((CoreDSO)sender).ToDataServiceObject() as OTISESDOP;                                        
                    
                    if (kiosk != null)
                    {
                        OTISCCUREFloor floorObject = FloorObject.FindFloorObjectByGuid(kiosk.LandingGUID);
                        if (floorObject != null)
                        {
                            // The change goes through ClientServerConnection by ObjectKey rather
                            // than by editing the converted object in place. Only the one FolderID
                            // property is sent.
                            ClientServerConnection.Instance.UpdateObject(new ObjectKey(typeof(OTISESDOP), kiosk.ObjectID),
                                new string[] { "FolderID" },
                                new object[] { floorObject.ObjectID });
                        }
                    }
                }
            }
            catch (Exception type_exception)
            {
                string log = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  KioskObject.created()  Exception Details: {0}", type_exception.Message);
                System.Diagnostics.Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, log);
            }
        }

        /// <summary>
        /// Walks each changed property in the event. A change to KioskIndex or
        /// DefaultLandingMatrixID re-sends the matrix, and a CommunicationStatus change is compared
        /// against four old/new pairs.
        /// </summary>
        private static void KioskChanged(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    OTISESDOP otisESDOP = ((CoreDSO) sender).ToDataServiceObject() as OTISESDOP;

                    if (otisESDOP != null)
                    {
                        // Only ObjectChangedEventArgs carry the list of changed properties. Any
                        // other event args make this handler do nothing.
                        ObjectChangedEventArgs args = e as ObjectChangedEventArgs;
                        if (args != null)
                        {
                          
                            foreach (PropertyChangedEventArgs eventArgs in args.ChangedProperties)
                            {
                                // The call runs once for each matching property, so one event that
                                // changes both KioskIndex and DefaultLandingMatrixID calls
                                // UpdateScheduleOpModeAndSendDlm twice.
                                if (eventArgs.Property.Equals("KioskIndex") ||
                                    eventArgs.Property.Equals("DefaultLandingMatrixID"))
                                {
                                    OtisdecObject.UpdateScheduleOpModeAndSendDlm(otisESDOP);
                                }

                                else if (eventArgs.Property == "CommunicationStatus")
                                {
                                    // The four transition checks are separate ifs rather than
                                    // else-ifs. Their old/new pairs are all different, so at most
                                    // one of them fires for a given property change.
                                    if (eventArgs.NewValue != null &&
                                        (CommunicationStateEnum) eventArgs.OldValue == CommunicationStateEnum.NotConnected &&
                                        (CommunicationStateEnum) eventArgs.NewValue == CommunicationStateEnum.Online)
                                    {
                                        // Going from NotConnected to Online is journalled as
                                        // online, and the active operation mode is pushed right
                                        // away. DefaultDisconnectedLandingMatrixID is passed in as
                                        // the fallback mode.
                                        OTISES elevatorSystem =
                                            ElevatorSystemObject.FindElevatorSystemByGuid(otisESDOP.ElevatorGUID);
                                        JournalEvents.JornalKioskOnline(otisESDOP, elevatorSystem);
                                        int operationMode =
                                            ScheduleOperationMode.FindActiveOperationMode( (otisESDOP).ObjectID,
                                                otisESDOP.DefaultDisconnectedLandingMatrixID);
                                        OtisdecObject.SendKioskMatrix(otisESDOP, operationMode);
                                    }

                                    // Disconnected to Online runs the same three steps as the
                                    // NotConnected case above: journal online, find the active
                                    // mode, then send it.
                                    if (eventArgs.NewValue != null &&
                                        (CommunicationStateEnum) eventArgs.OldValue == CommunicationStateEnum.Disconnected &&
                                        (CommunicationStateEnum) eventArgs.NewValue == CommunicationStateEnum.Online)
                                    {
                                        OTISES elevatorSystem =
                                            ElevatorSystemObject.FindElevatorSystemByGuid(otisESDOP.ElevatorGUID);
                                        JournalEvents.JornalKioskOnline(otisESDOP, elevatorSystem);
                                        int operationMode =
                                            ScheduleOperationMode.FindActiveOperationMode( (otisESDOP).ObjectID,
                                                otisESDOP.DefaultDisconnectedLandingMatrixID);
                                        OtisdecObject.SendKioskMatrix(otisESDOP, operationMode);
                                    }

                                    // Both Online to NotConnected and Disconnected to NotConnected
                                    // are journalled as offline. No matrix is sent for these.
                                    if (eventArgs.NewValue != null &&
                                        (CommunicationStateEnum) eventArgs.OldValue == CommunicationStateEnum.Online &&
                                        (CommunicationStateEnum) eventArgs.NewValue == CommunicationStateEnum.NotConnected)
                                    {
                                        OTISES elevatorSystem =
                                            ElevatorSystemObject.FindElevatorSystemByGuid(otisESDOP.ElevatorGUID);
                                        JournalEvents.JornalKioskOffline(otisESDOP, elevatorSystem);
                                    }

                                    if (eventArgs.NewValue != null &&
                                        (CommunicationStateEnum) eventArgs.OldValue == CommunicationStateEnum.Disconnected &&
                                        (CommunicationStateEnum) eventArgs.NewValue == CommunicationStateEnum.NotConnected)
                                    {
                                        OTISES elevatorSystem =
                                            ElevatorSystemObject.FindElevatorSystemByGuid(otisESDOP.ElevatorGUID);
                                        JournalEvents.JornalKioskOffline(otisESDOP, elevatorSystem);
                                    }
                                }
                            }
                            
                        }
                    }
                }
            }
            catch (Exception type_exception)
            {
                // The handler's failures are swallowed here, so one bad property change stops
                // processing of the remaining properties in that event.
                string log = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  KioskObject.changed()  Exception Details: {0}", type_exception.Message);
                System.Diagnostics.Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, log);
            }
        }



        /// <summary>
        /// Returns every cached kiosk whose DefaultLandingMatrixID equals the argument. It returns
        /// null rather than an empty array when nothing matches, so callers must check for null.
        /// </summary>
        public static CoreDSO[] FindAllKioskObjects(int landingMatrixtId)
        {
            // A new Helper is created on every call, so no helper state carries over from one
            // lookup to the next.
            TORLEVO::Helper objHelper = new TORLEVO::Helper();

            try
            {
                // The helper matches cached objects against property names and values passed as
                // parallel arrays of equal length.
                CoreDSO[] values = objHelper.FindAnyObjectFromCache(typeof(OTISESDOP),
                    new string[] { "DefaultLandingMatrixID" }, new object[] { landingMatrixtId });
                if (values != null && values.Length>0)                
                    return values;                
            }
            catch (Exception type_exception)
            {
                string log = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  KioskObject.FindAllKioskObjects()  Exception Details: {0}", type_exception.Message);
                System.Diagnostics.Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, log);
            }
            return null;
        }

        /// <summary>
        /// Returns the first cached kiosk with the given DoorID. If several kiosks share that door,
        /// only values[0] is used, in whatever order the cache returns them.
        /// </summary>
        public OTISESDOP FindKioskObjectByDoorId(int doorId)
        {
            TORLEVO::Helper objHelper = new TORLEVO::Helper();

            try
            {
                CoreDSO[] values = objHelper.FindAnyObjectFromCache(typeof(OTISESDOP),
                    new string[] { "DoorID" }, new object[] { doorId });
                if (values != null && values.Length>0)
                    return values[0].ToDataServiceObject() as OTISESDOP;
            }
            catch (Exception type_exception)
            {
                string log = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  KioskObject.FindKioskObjectByDoorId()  Exception Details: {0}", type_exception.Message);
                System.Diagnostics.Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, log);
            }
            return null;
        }

        /// <summary>
        /// Function to find db object for the object with given IPaddress
        /// </summary>
        /// <param name="ipaddress"></param>
        /// <returns></returns>
        public static OTISESDOP FindKioskObjectByIPAddress(String ipaddress)
        {
            TORLEVO::Helper objHelper = new TORLEVO::Helper();
            // The address is parsed outside the try block. A malformed or null string therefore
            // throws out of this method instead of producing null.
            byte[] kioskAry = System.Net.IPAddress.Parse(ipaddress).GetAddressBytes();
            // Each half of the address is two octets copied into a zeroed 4-byte buffer, so that
            // ToInt32 can read it. On a little-endian host, the octets 10.20 give 10 + 20*256 =
            // 5130.
            byte[] kioskAry1 = new byte[4];
            System.Array.Copy(kioskAry, 0, kioskAry1, 0, 2);
            byte[] kioskAry2 = new byte[4];
            System.Array.Copy(kioskAry, 2, kioskAry2, 0, 2);
            int kioskIndex = BitConverter.ToInt32(kioskAry1, 0);
            int landingMatrixIndex = BitConverter.ToInt32(kioskAry2, 0);

            try
            {
                CoreDSO[] values = objHelper.FindAnyObjectFromCache(typeof(OTISESDOP),
                   new string[] { "KioskIndex", "DefaultLandingMatrixID" }, new object[] { landingMatrixIndex, kioskIndex });
                if (values != null && values.Length>0)
                    return values[0].ToDataServiceObject() as OTISESDOP;
            }
            catch (Exception type_exception)
            {
                string log = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  KioskObject.FindKioskObjectByIPAddress()  Exception Details: {0}", type_exception.Message);
                System.Diagnostics.Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, log);
            }
            return null;
        }

        /// <summary>
        /// Matches on KioskIndex alone. If several kiosks share the index, the first one in the
        /// cache's result is returned.
        /// </summary>
        public static OTISESDOP FindKioskObjectByKioskId(int kioskId)
        {
            TORLEVO::Helper objHelper = new TORLEVO::Helper();

            try
            {
                CoreDSO[] values = objHelper.FindAnyObjectFromCache(typeof(OTISESDOP),
                   new string[] { "KioskIndex" }, new object[] { kioskId });
                if (values != null && values.Length>0)
                    return values[0].ToDataServiceObject() as OTISESDOP;
            }
            catch (Exception type_exception)
            {
                string log = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  KioskObject.FindKioskObjectByKioskID()  Exception Details: {0}", type_exception.Message);
                System.Diagnostics.Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, log);
            }
            return null;
        }

        /// <summary>
        /// Looks up the kiosk by its GUID property and returns null when no kiosk has it.
        /// </summary>
        public OTISESDOP FindKioskObjectByKioskGuId(Guid kioskGuId)
        {
            TORLEVO::Helper objHelper = new TORLEVO::Helper();

            try
            {
                CoreDSO[] values = objHelper.FindAnyObjectFromCache(typeof(OTISESDOP),
                   new string[] { "GUID" }, new object[] { kioskGuId });
                if (values != null && values.Length >0)
                    return values[0].ToDataServiceObject() as OTISESDOP;
            }
            catch (Exception type_exception)
            {
                string log = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  KioskObject.FindKioskObjectByKioskGuID()  Exception Details: {0}", type_exception.Message);
                System.Diagnostics.Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, log);
            }
            return null;
        }

        /// <summary>
        /// Returns the raw CoreDSO entries for every kiosk of one elevator system.
        /// UpdateKioskStatus uses this to reach all kiosks of an elevator.
        /// </summary>
        public static CoreDSO[] FindKioskObjectByElevatorGuId(Guid elevatorGuId)
        {
            TORLEVO::Helper objHelper = new TORLEVO::Helper();

            try
            {
                CoreDSO[] values = objHelper.FindAnyObjectFromCache(typeof(OTISESDOP),
                   new string[] { "ElevatorGUID" }, new object[] { elevatorGuId });
                if (values != null && values.Length>0)
                    return values;
            }
            catch (Exception type_exception)
            {
                string log = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  KioskObject.FindKioskObjectByElevatorGuID()  Exception Details: {0}", type_exception.Message);
                System.Diagnostics.Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, log);
            }
            return null;
        }

        /// <summary>
        /// Static lookup by ObjectID. FindKioskObjectbyId below runs the same query from an
        /// instance.
        /// </summary>
        public static OTISESDOP FindKioskObject(int kioskObjectId)
        {
            TORLEVO::Helper objHelper = new TORLEVO::Helper();

            try
            {
                CoreDSO[] values = objHelper.FindAnyObjectFromCache(typeof(OTISESDOP),
                  new string[] { "ObjectID" }, new object[] { kioskObjectId });
                if (values != null && values.Length>0)
                    return values[0].ToDataServiceObject() as OTISESDOP;               
            }
            catch (Exception type_exception)
            {
                string log = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  KioskObject.FindKioskObject()  Exception Details: {0}", type_exception.Message);
                System.Diagnostics.Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, log);
            }
            return null;
        }

        /// <summary>
        /// Same ObjectID query as FindKioskObject, but it needs an instance to call. Its trace
        /// message carries the same method name as FindKioskObject.
        /// </summary>
        public OTISESDOP FindKioskObjectbyId(int kioskObjectId)
        {
            TORLEVO::Helper objHelper = new TORLEVO::Helper();

            try
            {
                CoreDSO[] values = objHelper.FindAnyObjectFromCache(typeof(OTISESDOP),
                    new string[] { "ObjectID" }, new object[] { kioskObjectId });
                if (values != null && values.Length >0)
                    return values[0].ToDataServiceObject() as OTISESDOP;
            }
            catch (Exception type_exception)
            {
                string log = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  KioskObject.FindKioskObject()  Exception Details: {0}", type_exception.Message);
                System.Diagnostics.Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, log);
            }
            return null;
        }

        /// <summary>
        /// Unlike FindAllKioskObjects, which returns every match, this returns only the first kiosk
        /// with the given DefaultLandingMatrixID.
        /// </summary>
        public static OTISESDOP FindKioskObjectByDefaultLandingMatrixObjectId(int objectId)
        {
            TORLEVO::Helper objHelper = new TORLEVO::Helper();

            try
            {
                CoreDSO[] values = objHelper.FindAnyObjectFromCache(typeof(OTISESDOP),
                    new string[] { "DefaultLandingMatrixID" }, new object[] { objectId });
                if (values != null && values.Length >0)
                    return values[0].ToDataServiceObject() as OTISESDOP;
            }
            catch (Exception type_exception)
            {
                string log = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  KioskObject.FindKioskObjectByDefaultLandingMatrixObjectID()  Exception Details: {0}", type_exception.Message);
                System.Diagnostics.Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, log);
            }
            return null;
        }

        /// <summary>
        /// Returns the cache contents for the type with no filter. Unlike the finders above, it
        /// passes the result through as it is rather than turning an empty result into null.
        /// </summary>
        public static CoreDSO[] FindAllKioskObjectInCache()
        {
            try
            {
               return BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.GetObjectFromCacheByType(typeof(OTISESDOP));
                                
            }
            catch (Exception type_exception)
            {
                string log = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  KioskObject.FindAllKioskObjectInCache()  Exception Details: {0}", type_exception.Message);
                System.Diagnostics.Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, log);
            }
            return null;
        }

        /// <summary>
        /// Function to find the kiosk object with given elevator, landing and kiosk index
        /// </summary>
        /// <param name="elevatorGuid"></param>
        /// <param name="landingGuid"></param>
        /// <param name="kioskId"></param>
        /// <returns></returns>
        public static OTISESDOP FindAllKioskObjectsByElevatorAndLandingGuid(Guid elevatorGuid, Guid landingGuid, int kioskId)
        {
            // This lookup goes through BaseServerComponent.GetObjectFromCache with every value as
            // a string. The GUIDs use the default Guid format, and the index is formatted with the
            // invariant culture, so 7 becomes "7".
            string[] propertyNames = new string[3];
            string[] values = new string[3];

            try
            {
                propertyNames[0] = "ElevatorGUID";
                values[0] = elevatorGuid.ToString();
                propertyNames[1] = "LandingGUID";
                values[1] = landingGuid.ToString();
                propertyNames[2] = "KioskIndex";
                values[2] = kioskId.ToString(System.Globalization.CultureInfo.InvariantCulture);

                CoreDSO[] coreDsos =
                    BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.GetObjectFromCache(typeof(OTISESDOP), propertyNames, values);
                // Only the first object matching all three properties is converted and returned.
                if (coreDsos != null && coreDsos.Length>0)
                    return coreDsos[0].ToDataServiceObject() as OTISESDOP;
            }
            catch (Exception type_exception)
            {
                string log = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  KioskObject.FindAllKioskObjectsByElevatorAndLandingGuid()  Exception Details: {0}", type_exception.Message);
                System.Diagnostics.Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, log);
            }
            return null;
        }

        #region update kiosk status
        /// <summary>
        /// Sets CommunicationStatus on every kiosk of the elevator in one bulk update. A second
        /// pass then refreshes the scheduled operation mode of each kiosk's DEC object, and the
        /// bulk update is sent before any DEC refresh starts.
        /// </summary>
        public static void UpdateKioskStatus(OTISES elevator, CommunicationStateEnum status)
        {
            try
            {
                CoreDSO[] kioskObjects = KioskObject.FindKioskObjectByElevatorGuId(elevator.GUID);
                if (kioskObjects != null)
                {
                    // There is one row per CoreDSO found, and each row holds an ObjectKey, the
                    // property names and the new values. For example, three kiosks give three rows
                    // that all set the same status.
                    int count = kioskObjects.Length;
                    object[][] objObjects = new object[count][];
                    for (int i = 0; i < count; i++)
                    {
                        var kiosk = kioskObjects[i].ToDataServiceObject() as OTISESDOP;
                        if (kiosk != null)
                            objObjects[i] = new object[]
                            {
                                kiosk.ObjectKey,
                                new[] {"CommunicationStatus"},
                                new object[] { status }
                            };
                    }

                    //send bulk updates to DB
                    ClientServerConnection.Instance.BulkUpdateObject(objObjects, true);

                    // The second loop converts each CoreDSO again. For each kiosk that has a DEC
                    // object, it re-applies that DEC's current OperationMode through
                    // UpdateScheduledOperationMode.
                    for (int i = 0; i < count; i++)
                    {
                        var kiosk = kioskObjects[i].ToDataServiceObject() as OTISESDOP;
                        if (kiosk != null)
                        {
                            OTISDEC dec = OtisdecObject.FindDecObject(kiosk.ObjectID);
                            if (dec != null)
                                OtisdecObject.UpdateScheduledOperationMode(dec.ObjectID, dec.OperationMode);
                        }                        
                    }
                }
            }
            catch (Exception type_exception)
            {
                // Failures here go to the driver's error event log as errors, as well as to the
                // trace output.
                string txtError = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  KioskObject.UpdateKioskStatus()  Exception Details: {0}", type_exception.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(txtError, EventLogEntryType.Error);
                System.Diagnostics.Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, txtError);
            }
        }
        #endregion

        #region Function to Update kiosk mode (HDS Manual Operation)
        /// <summary>
        ///  Function to Update kiosk mode (HDS Manual Operation)
        /// </summary>
        /// <param name="kioskObjectId"></param>
        /// <param name="opMode"></param>
        public static void SetOpMode(int kioskObjectId, int opMode)
        {

            try
            {
                // The operation mode value is written into the kiosk's DefaultLandingMatrixID
                // property. KioskChanged reacts to a change in that property by calling
                // UpdateScheduleOpModeAndSendDlm.
                ClientServerConnection.Instance.UpdateObject(new ObjectKey(typeof(OTISESDOP), kioskObjectId),
                    new string[] { "DefaultLandingMatrixID" },
                    new object[] { opMode });
            }
            catch (Exception type_exception)
            {
                // As in UpdateKioskStatus, the failure is logged both as an event-log error and to
                // trace output, and it is not rethrown.
                string txtError = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  KioskObject.SetOpMode()  Exception Details: {0}", type_exception.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(txtError, EventLogEntryType.Error);
                System.Diagnostics.Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, txtError);
            }
        }
        #endregion

        /// <summary>
        /// Function to get full matrix of kiosk by combining all dlm ddmpositions
        /// </summary>
        /// <param name="dop"></param>
        /// <returns></returns>
        public byte[] GetFullLandingMatrix(OTISESDOP dop, bool exemption = false)
        {
            try
            {
                // Both halves start at zero and are OR-ed into by SetDlm and then SetSlm, so any
                // bit set by a connected or scheduled matrix stays set. For example, front byte 0
                // of 0x01 from one matrix and 0x04 from another ends as 0x05.
                byte[] frontLm = new byte[32];
                byte[] rearLm = new byte[32];
                SetDlm(frontLm, rearLm, dop);
                SetSlm(frontLm, rearLm, dop);
                // Combine puts the front half first and the rear half second. This gives 64 bytes
                // in the same layout the stored matrices use: front in bytes 0-31, rear in bytes
                // 32-63.
                byte[] fullLm = Combine(frontLm, rearLm);
                // With exemption set to true, the manual-action step is skipped and the raw OR of
                // the default and schedule matrices is returned. A kiosk whose elevator system is
                // not found also skips it.
                if (!exemption)
                {
                    // The elevator system is found from the kiosk's ElevatorGUID.
                    // GetActiveManualActionLandingMatrix takes the full matrix, and the matrix it
                    // returns replaces fullLm.
                    OTISES otisElevatorSystem = ElevatorSystemObject.FindElevatorSystemByGuid(dop.ElevatorGUID);
                    if (otisElevatorSystem != null && fullLm!=null)
                        fullLm = ManualActionServerObject.GetActiveManualActionLandingMatrix(fullLm, otisElevatorSystem);
                }
                return fullLm;
            }
            catch (Exception type_exception)
            {
                // Any exception from the helpers ends here and makes the method return null. One
                // case is a stored matrix shorter than 64 bytes.
                string log = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception:  KioskObject.SendLandingMatrix()  Exception Details: {0}", type_exception.Message);
                System.Diagnostics.Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, log);
                return null;
            }
        }

        /// <summary>
        /// Function to set DLM for a kiosk
        /// </summary>
        /// <param name="frontLm"></param>
        /// <param name="rearLm"></param>
        /// <param name="dop"></param>
        public void SetDlm(byte[] frontLm, byte[] rearLm, OTISESDOP dop)
        {
            // Visits each connected/disconnected landing-matrix link of the kiosk but reads only
            // its ConnectedLandingMatrixID. Each referenced default matrix is split in two and
            // OR-ed into the caller's arrays, which are changed in place.
            CoreDSO[] dlmCoreDsoList = DopConnectedDisconnectedLandingMatrix.FindLandingMatrixDopObject(dop.ObjectID);
            BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISESDefaultLandingMatrix defaultobject = null;
            if (dlmCoreDsoList != null)
            {
                foreach (CoreDSO cdc in dlmCoreDsoList)
                {
                    OTISESDOPConnectedDisconnectedLandingMatrix oTISESDOP =
                        cdc.ToDataServiceObject() as OTISESDOPConnectedDisconnectedLandingMatrix;
                    if (oTISESDOP != null)
                    {
                        defaultobject = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(oTISESDOP.ConnectedLandingMatrixID);
                        if (defaultobject != null && defaultobject.LandingMatrixValues != null)
                        {
                            byte[] dlm = (byte[])defaultobject.LandingMatrixValues;
                            if (dlm != null)
                            {
                                byte[] dlmFrontLm = new byte[32];
                                byte[] dlmRearLm = new byte[32];
                                // The stored value must hold at least 64 bytes: bytes 0-31 become
                                // the front half and bytes 32-63 the rear. A shorter array makes
                                // Array.Copy throw, and SetDlm does not catch that itself.
                                System.Array.Copy(dlm, dlmFrontLm, 32);
                                System.Array.Copy(dlm, 32, dlmRearLm, 0, dlmRearLm.Length);

                                // The loop runs 32 times and needs frontLm and rearLm to be at
                                // least 32 bytes long each.
                                for (int i = 0; i < dlmFrontLm.Length; i++)
                                {
                                        frontLm[i] |= dlmFrontLm[i];
                                        rearLm[i] |= dlmRearLm[i];

                                    
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Function to set SLM for a kiosk
        /// </summary>
        /// <param name="frontLm"></param>
        /// <param name="rearLm"></param>
        /// <param name="dop"></param>
        public void SetSlm(byte[] frontLm, byte[] rearLm, OTISESDOP dop)
        {
            // Only schedules in the active-schedule cache contribute. For each one, the matrices
            // mapped to this kiosk and that schedule are OR-ed in the same way SetDlm does.
            SchedulesObject scObj = new SchedulesObject();
            SchedulesLandingMatrix slm = new SchedulesLandingMatrix();
            CoreDSO[] scDsos = scObj.FindActiveScheduleObjectsInCache();
            BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISESDefaultLandingMatrix defaultobject=null;
            foreach (CoreDSO cso in scDsos)
            {
                TimeSpec time = cso.ToDataServiceObject() as TimeSpec;
                if (time != null)
                {
                    // The schedule map is looked up by the kiosk's ObjectID together with the
                    // schedule's ObjectID, so a schedule with no map for this kiosk adds nothing.
                    CoreDSO[] cdsos = slm.FindLMbyScheduleAndKioskId(dop.ObjectID,time.ObjectID);
                    if (cdsos != null)
                    {
                        foreach (CoreDSO eso in cdsos)
                        {
                            OTISESLandingMatrixScheduleMap otisScheduleMap =                                eso.ToDataServiceObject() as OTISESLandingMatrixScheduleMap;
                            if (otisScheduleMap != null)
                            {
                                defaultobject = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(otisScheduleMap.LandingMatrixID);
                                if (defaultobject != null && defaultobject.LandingMatrixValues != null)
                                {
                                    byte[] slmByteArray =                                        (byte[])defaultobject.LandingMatrixValues;
                                    if (slmByteArray != null)
                                    {
                                        byte[] dlmFrontLm = new byte[32];
                                        byte[] dlmRearLm = new byte[32];
                                        // Same 64-byte split as in SetDlm: the front half comes
                                        // from bytes 0-31 and the rear half from bytes 32-63.
                                        System.Array.Copy(slmByteArray, dlmFrontLm, 32);
                                        System.Array.Copy(slmByteArray, 32, dlmRearLm, 0, dlmRearLm.Length);

                                        for (int i = 0; i < dlmFrontLm.Length; i++)
                                        {
                                                frontLm[i] |= dlmFrontLm[i];
                                                rearLm[i] |= dlmRearLm[i];

                                           
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        //Function to combine two byte arrays
        public static byte[] Combine(byte[] first, byte[] second)
        {
            // The result length is the sum of both input lengths, for example 32 + 32 = 64. The
            // first array fills the start and the second follows at offset first.Length, and a
            // null input throws.
            byte[] bytes = new byte[first.Length + second.Length];
            System.Buffer.BlockCopy(first, 0, bytes, 0, first.Length);
            System.Buffer.BlockCopy(second, 0, bytes, first.Length, second.Length);
            return bytes;
        }      
        #endregion
    }
}
