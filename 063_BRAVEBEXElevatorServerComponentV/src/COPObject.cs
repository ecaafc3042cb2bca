/*
 * Keeps all VeldadexESCOP records in the shared server cache and, when one is created or edited,
 * pushes that record's configuration to its elevator system through SendESCOPConfiguration. The
 * cache finders below return nothing until Initialize has run, and UnInitialize releases the cache
 * for the type. The created and changed handlers run only through the callbacks registered in
 * Initialize. Each one finds the owning elevator system by the record's ElevatorGUID, and the
 * changed handler picks the send flags from which property changed and from its old and new
 * values. The door and landing matrix queries go to the data service directly instead of the
 * cache.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    #region COPObject class
    public class COPObject
    {
        /// <summary>
        /// The handlers are held in static readonly delegate fields, so the same delegate instances
        /// go into the cache filter each time Initialize builds it.
        /// </summary>
        private static readonly EventHandler customCreatedCallback = CopObjectCreated;
        private static readonly EventHandler customChangedCallback = CopObjectChanged;

        /// <summary>
        /// Loads the COP objects into the cache and keeps them live.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                if (VeldadexServerComponent.Traceverbose)
                {
                    Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                        string.Format(CultureInfo.InvariantCulture, "Enter:  CopObject.Initialize()"));
                }

                // One page of int.MaxValue rows loads every VeldadexESCOP without paging. Only
                // created and changed callbacks are registered, so a deletion triggers no handler
                // in this class.
                BaseServerComponent.LoadCache(new CacheFilter()
                {
                    TypeFullName = typeof(VeldadexESCOP).FullName,
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true, // Always keep live this dao so that we will be updated if other machine is editing
                    customCreatedCallback = customCreatedCallback,
                    customChangedCallback = customChangedCallback
                });
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so a caller can't tell from this method
                // whether the cache was loaded.
                var errorMessage = string.Format(CultureInfo.InvariantCulture,
                    "Exception: CopObject.Initialize().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        public static void UnInitialize()
        {
            try
            {
                if (VeldadexServerComponent.Traceverbose)
                {
                    Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                        string.Format(CultureInfo.InvariantCulture, "Enter:  CopObject.UnInitialize()"));
                }

                // Unloads by the same type that Initialize loads, so the two calls pair up.
                BaseServerComponent.UnLoadCache(typeof(VeldadexESCOP));
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(CultureInfo.InvariantCulture,
                    "Exception: CopObject.UnInitialize().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// CopObject created
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void CopObjectCreated(object sender, EventArgs e)
        {
            try
            {
                if (VeldadexServerComponent.Traceverbose)
                {
                    Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                        string.Format(CultureInfo.InvariantCulture, "Enter:  COPObject.CopObjectCreated()"));
                }

                // A null sender is ignored. A sender that is not a CoreDSO makes the cast throw,
                // and the catch logs it.
                if (sender != null)
                {
                    var copObject = ((CoreDSO)sender).ToDataServiceObject() as VeldadexESCOP;
                    // A new record is sent with the second and third arguments true and the last
                    // false. This is the same combination used when NumberOfFloors or ElevatorID
                    // changes.
                    if (copObject != null)
                    {
                        // The elevator system is looked up by the COP's GUID; if none is found the
                        // call throws and the catch below logs it.
                        ElevatorSystem.GetESfromDictionaryOnElevatorGUID(copObject.ElevatorGUID)
                            .SendESCOPConfiguration(copObject.ObjectID, true, true,
                                Enums.ElevatorChannelType.None, false);
                    }
                }
            }
            catch (Exception dx)
            {
                // Only the exception message is logged; its type and stack trace are not kept.
                var errorMessage = string.Format(CultureInfo.InvariantCulture,
                    "Exception: COPObject.CopObjectCreated().  Exception Details: {0}", dx.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// COP object changed
        /// </summary>
        private static void CopObjectChanged(object sender, EventArgs eventArgs)
        {
            try
            {
                if (VeldadexServerComponent.Traceverbose)
                {
                    Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                        string.Format(CultureInfo.InvariantCulture, "Enter:  COPObject.CopObjectChanged()"));
                }

                // Guard
                if (sender == null || eventArgs == null)
                {
                    return;
                }

                // If the converted object is not a VeldadexESCOP, the next guard returns quietly.
                var cop = ((CoreDSO)sender).ToDataServiceObject() as VeldadexESCOP;

                // Guard
                if (cop == null)
                {
                    return;
                }
                // Each entry in ChangedProperties is checked in turn and can trigger its own send.
                // One edit that changes both NumberOfFloors and ElevatorID therefore sends the
                // configuration twice.
                var changedEventArgs = eventArgs as ObjectChangedEventArgs;
                // Check each property changed
                foreach (LanneDex.CrossFire.Common.Core.PropertyChangedEventArgs pea in changedEventArgs.ChangedProperties)
                {
                    // Moving to a different non-zero ID sends with the last argument false, and a
                    // new value of zero sends with it true. Example: 4 to 9 sends with false, 9 to
                    // 0 sends with true, 9 to 9 sends nothing, and 0 to 0 falls to the else branch
                    // and sends with true.
                    if (pea.Property == "DefaultLandingMatrixID")
                    {
                        if (cop != null)
                        {
                            // The values are unboxed as int, so a null or non-int old or new value
                            // throws. The catch logs it, and the remaining changed properties of
                            // this event are skipped.
                            if (((int)pea.OldValue) != ((int)pea.NewValue) && ((int)pea.NewValue) != 0)
                            {
                                ElevatorSystem.GetESfromDictionaryOnElevatorGUID(cop.ElevatorGUID)
                                    .SendESCOPConfiguration(
                                        cop.ObjectID,
                                        true,
                                        false,
                                        Enums.ElevatorChannelType.None, false);
                            }
                            else
                            {
                                if (((int)pea.NewValue) == 0)
                                {
                                    ElevatorSystem.GetESfromDictionaryOnElevatorGUID(cop.ElevatorGUID)
                                        .SendESCOPConfiguration(
                                            cop.ObjectID,
                                            true,
                                            false,
                                            Enums.ElevatorChannelType.None, true);
                                }
                            }
                        }
                    }
                    else if (pea.Property == "NumberOfFloors")
                    {
                        // NumberOfFloors changes send whatever the old and new values are, with
                        // the same flags as a newly created record.
                        if (cop != null)
                        {
                            ElevatorSystem.GetESfromDictionaryOnElevatorGUID(cop.ElevatorGUID)
                                .SendESCOPConfiguration(
                                    cop.ObjectID,
                                    true,
                                    true,
                                    Enums.ElevatorChannelType.None, false);
                        }
                    }
                    else if (pea.Property == "ElevatorID")
                    {
                        // No values are compared here, so an ElevatorID entry sends even when old
                        // and new are equal.
                        if (cop != null)
                        {
                            ElevatorSystem.GetESfromDictionaryOnElevatorGUID(cop.ElevatorGUID)
                                .SendESCOPConfiguration(
                                    cop.ObjectID,
                                    true,
                                    true,
                                    Enums.ElevatorChannelType.None, false);
                        }
                    }
                    else if (pea.Property == ("DefaultDisconnectedLandingMatrixID"))
                    {
                        // Only a change to a non-zero disconnected matrix sends, with the second
                        // argument false and the third true. Unlike DefaultLandingMatrixID,
                        // clearing it sends nothing: 3 to 0 sends nothing, while 0 to 3 sends.
                        if (cop != null && (((int)pea.OldValue) != ((int)pea.NewValue) && ((int)pea.NewValue) != 0))
                        {
                            ElevatorSystem.GetESfromDictionaryOnElevatorGUID(cop.ElevatorGUID)
                                .SendESCOPConfiguration(
                                    cop.ObjectID,
                                    false,
                                    true,
                                    Enums.ElevatorChannelType.None, false);
                        }
                    }
                    else if (pea.Property == ("DisconnectedMaskID"))
                    {
                        // NewValue is cast to DOPDisconnectLock, and only Lock or Open triggers a
                        // send, with the same false/true flags as the disconnected matrix case.
                        // Any other value, and the old value, are ignored.
                        if (((DOPDisconnectLock)pea.NewValue == DOPDisconnectLock.Lock)
                            || (DOPDisconnectLock)pea.NewValue == DOPDisconnectLock.Open)
                        {
                            if (cop != null)
                            {
                                ElevatorSystem.GetESfromDictionaryOnElevatorGUID(cop.ElevatorGUID)
                                    .SendESCOPConfiguration(
                                        cop.ObjectID,
                                        false,
                                        true,
                                        Enums.ElevatorChannelType.None, false);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure partway through the loop, such as a failed elevator system lookup,
                // ends this event at that point. Sends made earlier in the same event have already
                // gone out.
                var errorMessage = string.Format(CultureInfo.InvariantCulture,
                    "Exception: COPObject.CopObjectChanged().  Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Finding the cop object which represented by coming objectID.
        /// Find from the cache.
        /// </summary>
        /// <param name="copObjectID">Veldadex_Cop_Object.Object_ID</param>
        /// <returns></returns>
        public static VeldadexESCOP FindCopObjectByObjectID(int copObjectID)
        {
            // Matches ObjectID in the cache and converts the first hit. Null comes back both when
            // nothing matches and when the converted object is not a VeldadexESCOP.
            var objects = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESCOP), new[] { "ObjectID" },
                new object[] { copObjectID });

            if (objects != null && objects.Length > 0)
            {
                return objects[0].ToDataServiceObject() as VeldadexESCOP;
            }

            return null;
        }

        /// <summary>
        /// Find cop object from the cop object id.(Serial id)
        /// Not data object id. Object serial number is what we are looking for.
        /// </summary>
        /// <param name="copObjectId"></param>
        /// <returns></returns>
        public static CoreDSO[] FindCopObjectByCopObjectId(string copObjectId)
        {
            // Queries the same ObjectID field as FindCopObjectByObjectID, but returns every match
            // as raw CoreDSO objects without converting them. No match gives null, not an empty
            // array.
            var objects = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESCOP), new[] { "ObjectID" },
                new object[] { copObjectId });

            if (objects != null && objects.Length > 0)
            {
                return objects;
            }
            return null;
        }

        /// <summary>
        /// Find Cop Object from Guid
        /// </summary>
        /// <param name="ElevatorGuID"></param>
        /// <returns></returns>
        public static CoreDSO[] FindCopObjectByElevatorGuID(Guid ElevatorGuID)
        {
            // Returns every cached record with a matching ElevatorGUID, unconverted, or null when
            // there are none.
            var objects = ElevatorSystem
                .FindAnyObjectFromCache(typeof(VeldadexESCOP), new[] { "ElevatorGUID" }, new object[] { ElevatorGuID });

            if (objects != null && objects.Length > 0)
            {
                return objects;
            }
            return null;
        }

        /// <summary>
        /// Finding cop object from door ID. One door belongs only one cop device.
        /// </summary>
        /// <param name="doorID">Veldadex_Door.Object_ID</param>
        /// <returns></returns>
        public static VeldadexESCOP FindCopObjectByDoorID(int doorID)
        {
            // Queries the data service instead of the cache. The door ID is bound to both
            // placeholders, so a match on either the front or the rear door counts.
            string whereClause = "FrontDoorID = ? or RearDoorID = ?";
            object[] args = { doorID, doorID };

            // The as cast gives null if FindCollection returns another type, which leads to the
            // null return. When several rows match, only the first is used.
            DataServiceCollection result = ClientServerConnection.Instance.FindCollection(typeof(VeldadexESCOP), whereClause, args) as DataServiceCollection;

            if (result != null && result.Count > 0)
            {
                return result[0] as VeldadexESCOP;
            }
            return null;
        }

        /// <summary>
        /// Finding cop object from door ID from cache. One door belongs only one cop device.
        /// </summary>
        /// <param name="doorID">Veldadex_Door.Object_ID</param>
        /// <returns></returns>
        public static VeldadexESCOP FindCopObjectByDoorIdFromCache(int doorID)
        {
            // Check in cache FrontDoor Id
            var objects = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESCOP),
                new[] { "FrontDoorID" }, new object[] { doorID });
            // The front door search runs first and wins. If door 12 is the front door of one
            // record and the rear door of another, the first record is returned and the rear
            // search never runs.
            if (objects == null || objects.Length == 0)
            {
                // Check in cache Rear Door Id
                objects = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESCOP), new[] { "RearDoorID" },
                    new object[] { doorID });

                if (objects != null && objects.Length > 0)
                {
                    return objects[0].ToDataServiceObject() as VeldadexESCOP;
                }
            }
            else
            {
                return objects[0].ToDataServiceObject() as VeldadexESCOP;
            }
            return null;
        }

        public static VeldadexESCOP FindCopObjectByelevatorId(int elevatorId, Guid elevatorGUID)
        {
            // Field names and values are paired by position: ElevatorID with elevatorId and
            // ElevatorGUID with elevatorGUID. Only the first match is converted and returned.
            var objects = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESCOP),
                new[] { "ElevatorID", "ElevatorGUID" },
                new object[] { elevatorId, elevatorGUID });
            if (objects != null && objects.Length > 0)
            {
                return objects[0].ToDataServiceObject() as VeldadexESCOP;
            }
            return null;
        }

        public static CoreDSO[] FindAllCopForDLM(int LandingMatrixtID)
        {
            // A record matches if either its default or its default disconnected matrix equals the
            // ID. The query goes to the data service, not the cache.
            string whereClause = "DefaultLandingMatrixID = ? or DefaultDisconnectedLandingMatrixID = ?";
            object[] args = { LandingMatrixtID, LandingMatrixtID };

            DataServiceCollection result = ClientServerConnection.Instance.FindCollection(typeof(VeldadexESCOP), whereClause, args) as DataServiceCollection;

            // An empty result still gives an empty array here. Null comes back only when the query
            // yields no DataServiceCollection, whereas the cache finders return null for no match.
            if (result != null)
            {
                var copDSOs = new System.Collections.Generic.List<CoreDSO>();
                foreach (DataServiceObject dso in result)
                {
                    // Each row is wrapped in a new CoreDSO, so callers get the same element type
                    // that the cache finders return.
                    var copDSO = new CoreDSO(dso);
                    copDSOs.Add(copDSO);
                }
                return copDSOs.ToArray();
            }
            return null;
        }

        public static VeldadexESCOP FindCopObjectByDefaultLandingMatrixObjectID(int ObjectID)
        {
            // Searches only DefaultLandingMatrixID in the cache, not the disconnected matrix field
            // that FindAllCopForDLM also checks. Only the first match is returned.
            var objects = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESCOP), new[] { "DefaultLandingMatrixID" }, new object[] { ObjectID });
            if (objects != null && objects.Length > 0)
            {
                return objects[0].ToDataServiceObject() as VeldadexESCOP;
            }
            return null;

        }
    }
    #endregion COP Object class
}
