/*
 * Keeps a live server cache of non-template global landing matrices and pushes a matrix's byte
 * values to the elevator systems that reference it. Initialize builds a cache filter and hands it
 * to the base server component together with two static callbacks. When a cached matrix later
 * changes or is deleted, those callbacks find each elevator object whose connected or disconnected
 * matrix id equals the matrix's ObjectID and call GlobalSendESConfiguration on that object's
 * elevator system. Initialize must run before the callbacks can fire, and UnInitialize stops
 * caching for the type. The three Find methods are lookups: two read a cache and one queries the
 * server directly.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;
using static BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities.Enums;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.Server.ElevatorServerComponent;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex.ServerObjects
{
    /// <summary>
    ///     The GlobalLandingMatrixObject Server Object class
    /// </summary>
    public class GlobalLandingMatrixObject
    {
        #region Initialization & Un-Initialization

        /// <summary>
        ///     Initializes the server object class
        /// </summary>
        public static void Initialize()
        {
            try
            {
                // The filter selects only matrices whose Template column is false, and it uses a
                // single page of size int.MaxValue, so page 1 holds every matching row.
                CacheFilter cf = new CacheFilter();
                cf.TypeFullName = typeof(VeldadexEsGlobalLandingMatrix).FullName;
                cf.WhereClause = "Template=?";
                cf.Arguments = new object[] { false };
                cf.PageNumber = 1;
                cf.PageSize = int.MaxValue;
                cf.KeepLive = true;
                // Create a custom EventHandlers for changed and delete. Cache will handle created event
                cf.customChangedCallback = customChangedCallback;
                // Both delegates are static fields, and static field initialization is complete
                // before Initialize reads them, so they are set when they are handed to the cache
                // here.
                cf.customDeletedCallback = customDeletedCallback;
                // Failures are logged and not rethrown, so the caller cannot tell from the call
                // itself whether caching started.
                BaseServerComponent.LoadCache(cf);
            }
            catch (Exception ex)
            {
                var exception = string.Format(CultureInfo.InvariantCulture,
                    "Exception: GlobalLandingMatrixObject.Initialize().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(exception, EventLogEntryType.Error);
            }
        }

        /// <summary>
        ///     Uninitializes the server object class
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                //Stop the caching
                BaseServerComponent.UnLoadCache(typeof(VeldadexEsGlobalLandingMatrix));
            }
            catch (Exception ex)
            {
                var exception = string.Format(CultureInfo.InvariantCulture,
                    "Exception: GlobalLandingMatrixObject.UnInitialize().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(exception, EventLogEntryType.Error);
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        ///     The GlobalLandingMatrixObject class objects Changed event handler.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="eventArgs">The ObjectChangedEventArgs containing the modified GlobalLandingMatrixObject class object.</param>
        static void GlobalLandingMatrixObjectChanged(object sender, EventArgs eventArgs)
        {
            try
            {
                if (sender == null || eventArgs == null)
                {
                    return;
                }

                // A sender that is not a CoreDSO throws InvalidCastException here and is logged by
                // the catch; a DSO of another type yields null and returns without logging.
                var landingMatrix =
                    ((CoreDSO)sender).ToDataServiceObject() as VeldadexEsGlobalLandingMatrix;
                if (landingMatrix == null)
                {
                    return;
                }

                var argsChanged = eventArgs as ObjectChangedEventArgs;
                // Template matrices are ignored, which matches the cache filter. Only
                // ObjectChangedEventArgs carry the changed-property list used below.
                if (!landingMatrix.Template && argsChanged != null)
                {
                    foreach (var propertyChanged in argsChanged.ChangedProperties)
                    {
                        // Only a change to LandingMatrixValues triggers a send; other properties
                        // changed in the same event are skipped.
                        if (propertyChanged.Property == "LandingMatrixValues")
                        {
                            var arrayOld = (byte[])propertyChanged.OldValue;
                            var arrayNew = (byte[])propertyChanged.NewValue;
                            // A send happens when there was no old array or when the bytes differ
                            // element by element. For example, old {1,2} and new {1,3} send, while
                            // old {1,2} and a new array holding {1,2} do not.
                            if (arrayOld == null || !arrayOld.SequenceEqual(arrayNew))
                            {
                                // Each returned DSO is converted to VeldadexES and checked against
                                // this matrix's ObjectID below, so an entry that references
                                // neither slot sends nothing.
                                var dsoCollection =
                                    ElevatorSystem.FindAllGlobalLandingMatrixObjects(landingMatrix.ObjectID);
                                if (dsoCollection != null)
                                {
                                    foreach (var dsoCollect in dsoCollection)
                                    {
                                        if (dsoCollect != null)
                                        {
                                            var elevatorObject =
                                                dsoCollect.ToDataServiceObject() as VeldadexES;
                                            if (elevatorObject == null)
                                            {
                                                continue;
                                            }

                                            // The elevator system is found by the elevator
                                            // object's own ObjectID; without one there is nowhere
                                            // to send, so the entry is skipped.
                                            var elevatorSystem =
                                                ElevatorSystem.FindElevatorSystemObject(
                                                    elevatorObject.ObjectID);
                                            if (elevatorSystem == null)
                                            {
                                                continue;
                                            }

                                            // The two checks are independent. An object that uses
                                            // this matrix as both its connected and its
                                            // disconnected matrix gets two sends, first with true
                                            // and then with false. The values sent are read from
                                            // the matrix object, not from the event's NewValue.
                                            if (elevatorObject.GlobalConnectedLandingMatrixID ==
                                                landingMatrix.ObjectID)
                                            {
                                                elevatorSystem.GlobalSendESConfiguration(
                                                    elevatorObject,
                                                    (byte[])landingMatrix.LandingMatrixValues, true,
                                                    ElevatorChannelType.None);
                                            }

                                            if (elevatorObject.GlobalDisconnectedLandingMatrixID ==
                                                landingMatrix.ObjectID)
                                            {
                                                elevatorSystem.GlobalSendESConfiguration(
                                                    elevatorObject,
                                                    (byte[])landingMatrix.LandingMatrixValues, false,
                                                    ElevatorChannelType.None);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var exception = string.Format(CultureInfo.InvariantCulture,
                    "Exception: GlobalLandingMatrixObject.GlobalLandingMatrixObjectChanged.Exception Details: {0}",
                    ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(exception, EventLogEntryType.Error);
            }
        }

        /// <summary>
        ///     The GlobalLandingMatrixObject class objects deleted event handler.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The ObjectDeletedEventArgs containing the deleted ElevatorObject.</param>
        static void GlobalLandingMatrixObjectDeleted(object sender, EventArgs e)
        {
            try
            {
                if (sender == null)
                {
                    return;
                }

                // Unlike the change handler, deletion looks up a single referencing object. It
                // runs regardless of the Template flag and without comparing any values.
                var landingMatrix = ((CoreDSO)sender).ToDataServiceObject() as VeldadexEsGlobalLandingMatrix;
                if (landingMatrix != null)
                {
                    //Find Global landing matrix object. 
                    var elevatorSystemObj = ElevatorSystem.FindGlobalLandingMatrixObject(landingMatrix.ObjectID);
                    if (elevatorSystemObj != null)
                    {
                        // The elevator system is keyed by the referencing object's ObjectID, not
                        // the matrix's.
                        var elevatorSystem = ElevatorSystem.FindElevatorSystemObject(elevatorSystemObj.ObjectID);
                        if (elevatorSystem != null)
                        {
                            // The deleted matrix's last LandingMatrixValues are sent, with true
                            // for the connected slot and false for the disconnected slot, the same
                            // as in the change handler.
                            if (elevatorSystemObj.GlobalConnectedLandingMatrixID == landingMatrix.ObjectID)
                            {
                                elevatorSystem.GlobalSendESConfiguration(elevatorSystemObj,
                                    (byte[])landingMatrix.LandingMatrixValues, true, ElevatorChannelType.None);
                            }

                            if (elevatorSystemObj.GlobalDisconnectedLandingMatrixID == landingMatrix.ObjectID)
                            {
                                elevatorSystem.GlobalSendESConfiguration(elevatorSystemObj,
                                    (byte[])landingMatrix.LandingMatrixValues, false, ElevatorChannelType.None);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var exception = string.Format(CultureInfo.InvariantCulture,
                    "Exception: GlobalLandingMatrixObject.GlobalLandingMatrixObjectDeleted().Exception Details: {0}",
                    ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(exception, EventLogEntryType.Error);
            }
        }
        #endregion

        /// <summary>
        /// Held in static fields so that every Initialize call passes the same delegate instances.
        /// </summary>
        private static EventHandler customDeletedCallback = new EventHandler(GlobalLandingMatrixObjectDeleted);
        private static EventHandler customChangedCallback = new EventHandler(GlobalLandingMatrixObjectChanged);

        /// <summary>
        /// Searches the cache on the ObjectID column and converts the first hit. A null or empty
        /// result gives null, as does a hit that does not convert to VeldadexEsGlobalLandingMatrix.
        /// </summary>
        public static VeldadexEsGlobalLandingMatrix FindGlobalLandingMatrixObject(int objectId)
        {
            var glmObject = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexEsGlobalLandingMatrix), new[] { "ObjectID" }, new object[] { objectId });
            if (glmObject?.Length > 0)
            {
                return glmObject[0].ToDataServiceObject() as VeldadexEsGlobalLandingMatrix;
            }

            return null;
        }

        /// <summary>
        /// Reads the base component's cache for this type rather than querying the server.
        /// </summary>
        public static CoreDSO[] FindAllGlobalLandingMatrixObjects()
        {
            return BaseServerComponent.GetObjectFromCacheByType(typeof(VeldadexEsGlobalLandingMatrix));
        }

        /// <summary>
        /// Queries the server through the client connection and does not use the cache, and it
        /// applies no Template filter. The first match is returned; null is returned when the
        /// result is empty or is not a DataServiceCollection.
        /// </summary>
        public static VeldadexEsGlobalLandingMatrix FindGLMObjectByObjectId(int objectId)
        {
            var whereClause = "ObjectID = ?";
            var arguments = new object[] { objectId };
            var glmCollection =
                ClientServerConnection.Instance.FindCollection(typeof(VeldadexEsGlobalLandingMatrix), whereClause,
                    arguments) as DataServiceCollection;
            if (glmCollection != null && glmCollection.Count > 0)
            {
                return glmCollection[0] as VeldadexEsGlobalLandingMatrix;
            }

            return null;
        }
    }
}
