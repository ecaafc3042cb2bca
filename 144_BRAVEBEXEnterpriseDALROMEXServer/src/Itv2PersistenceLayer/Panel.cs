/*
 * Reads and writes ITV2 intrusion panel records through the shared client-server connection and
 * the server component cache. Every Set method builds a one-element property-name array and a
 * matching one-element value array, then goes through UpdatePanel to UpdateObject, which logs any
 * exception instead of rethrowing it. The panel lookups try the in-memory cache first. They fall
 * back to a parameterised database query when the cache returns nothing or throws.
 * ClearPreviousTroubles writes four properties in one update without catching errors, and
 * serviceability results go out as a client notification rather than an object update.
 */
using System;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using System.Globalization;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2PersistenceLayer
{
    /// <summary>
    /// Holds no fields, so any instance behaves the same and calls need no particular order.
    /// </summary>
    public class Panel
    {       
        /// <summary>
        /// Wraps the panel's ObjectID and the raw values in notification args and asks the client
        /// interface engine to run "Notify" with the panel, the args and true. Everything sits
        /// inside the try, including the panel.ObjectID dereference, so a null panel or a failed
        /// request is written to both the error and trace logs and swallowed. Callers get no signal
        /// that the notification was lost.
        /// </summary>
        internal void NotifyServiceabilityResult(IntrusionPanel panel, string[] values)
        {
            try
            {
                ServiceabilityResultNotificationEventArgs notificationArgs = new ServiceabilityResultNotificationEventArgs(panel.ObjectID, values);
                // The target service is named by the interface's full type name and the method by
                // a string. A rename of either breaks this call at run time, not at compile time.
                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { panel, notificationArgs, true });
            }
            catch (Exception ex)
            {
                string msg = string.Format("Notify Service Request for serviceability notification failed with error message :{0}", ex.Message);
                ITV2ServerHelper.WriteErrorLog(msg);
                ITV2ServerHelper.WriteTraceLog(msg);
            }
        }
               
        /// <summary>
        /// Overload for callers that hold only a key. Both UpdatePanel overloads forward unchanged
        /// to UpdateObject.
        /// </summary>
        internal void UpdatePanel(ObjectKey objectKey, string[] prop, object[] args)
        {
            UpdateObject(objectKey, prop, args);
        }

        /// <summary>
        /// panel.ObjectKey is read before UpdateObject's try block, so a null panel throws to the
        /// caller instead of being logged.
        /// </summary>
        internal void UpdatePanel(Itv2IntrusionPanel panel, string[] prop, object[] args)
        {
            UpdateObject(panel.ObjectKey, prop, args);
        }

        internal void SetSystemPeripheralTroubles(Itv2IntrusionPanel panel, int systemPeripheralTroubles)
        {
            // Property names are plain strings resolved at run time. A misspelling compiles and
            // only shows up when the update is applied.
            string[] prop = new string[] { "SystemPeripheralTroubles" };
            UpdatePanel(panel.ObjectKey, prop, new object[] { systemPeripheralTroubles });
        }

        internal void SetSensorTroubleStates(Itv2IntrusionPanel panel, int sensorTrouble)
        {
            string[] prop = new string[] { "SensorTrouble" };
            UpdatePanel(panel.ObjectKey, prop, new object[] { sensorTrouble });
        }

        internal void SetRelayTroubleStates(Itv2IntrusionPanel panel, int relayTrouble)
        {
            string[] prop = new string[] { "RelayTrouble" };
            UpdatePanel(panel.ObjectKey, prop, new object[] { relayTrouble });
        }

        internal void SetCommunicationTroubleStates(Itv2IntrusionPanel panel, int communicationTrouble)
        {
            string[] prop = new string[] { "CommunicationTrouble" };
            UpdatePanel(panel.ObjectKey, prop, new object[] { communicationTrouble });
        }

        internal void SetSystemTroubleStates(Itv2IntrusionPanel panel, int systemTrouble)
        {
            string[] prop = new string[] { "SystemTrouble" };
            UpdatePanel(panel.ObjectKey, prop, new object[] { systemTrouble });
        }

        internal void SetImageFileInformation(Itv2IntrusionPanel panel, String imageFileInfo)
        {
            string[] prop = new string[] { "ImageFileVersion" };
            UpdatePanel(panel.ObjectKey, prop, new object[] { imageFileInfo });
        }

        internal void SetBootVersionInformation(Itv2IntrusionPanel panel, string bootVersionInfo)
        {
            string[] prop = new string[] { "BootVersion" };
            UpdatePanel(panel.ObjectKey, prop, new object[] { bootVersionInfo });
        }
                
        internal void SetMarketId(Itv2IntrusionPanel panel, String marketId)
        {
            string[] prop = new string[] { "MarketID" };
            UpdatePanel(panel.ObjectKey, prop, new object[] { marketId });
        }

        internal void SetType(Itv2IntrusionPanel panel, String type)
        {
            string[] prop = new string[] { "Type" };
            UpdatePanel(panel.ObjectKey, prop, new object[] { type });
        }

        /// <summary>
        /// Same update as the ObjectKey overload below; this one takes the panel and reads its key.
        /// </summary>
        internal void SetOnlineStatus(Itv2IntrusionPanel panel, OnlineStatusEnum panelStatus)
        {
            string[] prop = new string[] { "OnlineStatus" };
            UpdatePanel(panel.ObjectKey, prop, new object[] { panelStatus });
        }

        internal void SetOnlineStatus(ObjectKey panelObjectKey, OnlineStatusEnum panelStatus)
        {
            string[] prop = new string[] { "OnlineStatus" };
            UpdatePanel(panelObjectKey, prop, new object[] { panelStatus });
        }

        /// <summary>
        /// Keyed overloads like this one let callers update status without loading the full panel
        /// object first.
        /// </summary>
        internal void SetSynchronizationStatus(ObjectKey objectKey, PanelSynchronizeStatus synchronizationStatus)
        {
            string[] prop = new string[] { "SynchronizationStatus" };
            UpdatePanel(objectKey, prop, new object[] { synchronizationStatus });
        }

        internal void SetImportConfigurationStatus(ObjectKey objectKey, ImportStatusEnum importStatus)
        {           
            string[] prop = new string[] { "ImportStatus" };
            UpdatePanel(objectKey, prop, new object[] { importStatus });
        }

        internal void SetFirmwareDownloadStatus(Itv2IntrusionPanel panel, PanelFirmwareDownloadStatus firmwareDownloadStatus)
        {
            string[] prop = new string[] { "FirmwareDownloadStatus" };
            UpdatePanel(panel.ObjectKey, prop, new object[] { firmwareDownloadStatus });
        }

        internal void SetFirmwareDownloadStatus(ObjectKey objectKey, PanelFirmwareDownloadStatus firmwareDownloadStatus)
        {
            string[] prop = new string[] { "FirmwareDownloadStatus" };
            UpdatePanel(objectKey, prop, new object[] { firmwareDownloadStatus });
        }

        /// <summary>
        /// Looks in the cache for a panel whose ObjectID matches. If the cache returns null,
        /// returns an empty array or throws (the exception is logged), control falls through to the
        /// database query. For example, a cache result of [] fails Any(), and the method then runs
        /// "ObjectID = ?" with objectId bound to the placeholder.
        /// </summary>
        internal Itv2IntrusionPanel FindPanelByObjectId(int objectId)
        {
            try
            {                
                var coreDSO = BaseServerComponent.GetObjectFromCache(typeof(Itv2IntrusionPanel), new[] { "ObjectID" }, new object[] { objectId });
                if (coreDSO != null)
                {
                    if (coreDSO.Any())
                    {
                        // Only the first cache match is used, so duplicate cached entries are
                        // ignored. If the converted object is not an Itv2IntrusionPanel, the as
                        // cast returns null straight away, with no database fallback.
                        return coreDSO[0].ToDataServiceObject() as Itv2IntrusionPanel;
                    }
                }

            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: Panel.FindPanelByObjectId().  Exception Details: {0}", ex.Message));
            }

            // This query sits outside the try block, so a database failure propagates to the
            // caller rather than being logged here.
            DataServiceObject dataServiceObjectItv2IntrusionPanel = PersistenceUtility.GetObjectFromDb(typeof(Itv2IntrusionPanel), "ObjectID = ?", new object[] { objectId });

            if (dataServiceObjectItv2IntrusionPanel != null)
            {
                return dataServiceObjectItv2IntrusionPanel as Itv2IntrusionPanel;
            }

            // Null means neither the cache nor the database produced a matching
            // Itv2IntrusionPanel.
            return null;
        }

        /// <summary>
        /// Returns the raw cached entries without converting them to Itv2IntrusionPanel and without
        /// any database fallback. Panels that are not cached are absent from the result.
        /// </summary>
        internal CoreDSO[] FindAllPanels()
        {
            return BaseServerComponent.GetObjectFromCacheByType(typeof(Itv2IntrusionPanel));
        }

        /// <summary>
        /// prop and args are matched by position, so both arrays must be the same length and in the
        /// same order. Only the exception message is logged, formatted with the invariant culture,
        /// and the exception is swallowed.
        /// </summary>
        internal void UpdateObject(ObjectKey objectKey, string[] prop, object[] args)
        {
            try
            {
                ClientServerConnection.Instance.UpdateObject(objectKey, prop, args);
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: Panel.UpdateObject().  Exception Details: {0}", ex.Message));
            }
        }

        #region "New persistence operations added for 3.5.0.0"

        /// <summary>
        /// Same cache-then-database sequence as FindPanelByObjectId, keyed on the GUID column.
        /// </summary>
        internal Itv2IntrusionPanel FindPanelByGuid(Guid guid)
        {
            try
            {
                var coreDSO = BaseServerComponent.GetObjectFromCache(typeof(Itv2IntrusionPanel), new[] { "GUID" }, new object[] { guid });
                if (coreDSO != null)
                {
                    if (coreDSO.Any())
                    {
                        return coreDSO[0].ToDataServiceObject() as Itv2IntrusionPanel;
                    }
                }

            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: Panel.FindPanelByGuid().  Exception Details: {0}", ex.Message));
            }

            // The database fallback is not wrapped in try, so its exceptions reach the caller.
            DataServiceObject dataServiceObjectItv2IntrusionPanel = PersistenceUtility.GetObjectFromDb(typeof(Itv2IntrusionPanel), "GUID = ?", new object[] { guid });

            if (dataServiceObjectItv2IntrusionPanel != null)
            {
                return dataServiceObjectItv2IntrusionPanel as Itv2IntrusionPanel;
            }

            return null;
        }

        /// <summary>
        /// Writes the same "Type" property as SetType, so the two methods are interchangeable.
        /// </summary>
        internal void SetPanelType(Itv2IntrusionPanel intrusionPanel, string type)
        {
            string[] prop = new string[] { "Type" };
            UpdatePanel(intrusionPanel.ObjectKey, prop, new object[] { type });
        }

        /// <summary>
        /// Declared public, unlike most members here. It still goes through UpdatePanel, so update
        /// failures are logged and swallowed.
        /// </summary>
        public void SetCommunicatoType(Itv2IntrusionPanel intrusionPanel, string communicatorType)
        {
            string[] prop = new string[] { "CommunicatorType" };
            UpdatePanel(intrusionPanel.ObjectKey, prop, new object[] { communicatorType });
        }

        internal void SetCommunicatorFirmware(Itv2IntrusionPanel intrusionPanel, string communicatorImageInfo)
        {
            string[] prop = new string[] { "CommunicatorImageInfo" };
            UpdatePanel(intrusionPanel.ObjectKey, prop, new object[] { communicatorImageInfo });
        }

        internal void SetMacId(Itv2IntrusionPanel intrusionPanel, string macAddress)
        {
            string[] prop = new string[] { "MACAddress" };
            UpdatePanel(intrusionPanel.ObjectKey, prop, new object[] { macAddress });
        }

        /// <summary>
        /// Same cache-then-database pattern, matching the MACAddress column against the string
        /// exactly as given. The string is not trimmed or reformatted first.
        /// </summary>
        public Itv2IntrusionPanel FindPanelByMacId(string macAddress)
        {
            try
            {
                var coreDSO = BaseServerComponent.GetObjectFromCache(typeof(Itv2IntrusionPanel), new[] { "MACAddress" }, new object[] { macAddress });
                if (coreDSO != null)
                {
                    if (coreDSO.Any())
                    {
                        return coreDSO[0].ToDataServiceObject() as Itv2IntrusionPanel;
                    }
                }
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: Panel.FindPanelByMacId().  Exception Details: {0}", ex.Message));
            }

            // The database fallback is outside the try block, so its exceptions reach the caller.
            DataServiceObject dataServiceObjectItv2IntrusionPanel = PersistenceUtility.GetObjectFromDb(typeof(Itv2IntrusionPanel), "MACAddress = ?", new object[] { macAddress });
            if (dataServiceObjectItv2IntrusionPanel != null)
            {
                return dataServiceObjectItv2IntrusionPanel as Itv2IntrusionPanel;
            }
            return null;
        }

        /// <summary>
        /// Same cache-then-database pattern on PanelAccountNumber. The account number is compared
        /// as the supplied string.
        /// </summary>
        public Itv2IntrusionPanel FindPanelByPanelAccountNumber(string panelAccountNumber)
        {
            try
            {
                var coreDSO = BaseServerComponent.GetObjectFromCache(typeof(Itv2IntrusionPanel), new[] { "PanelAccountNumber" }, new object[] { panelAccountNumber });
                if (coreDSO != null)
                {
                    if (coreDSO.Any())
                    {
                        return coreDSO[0].ToDataServiceObject() as Itv2IntrusionPanel;
                    }
                }

            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: Panel.FindPanelByPanelAccountNumber().  Exception Details: {0}", ex.Message));
            }

            DataServiceObject dataServiceObjectItv2IntrusionPanel = PersistenceUtility.GetObjectFromDb(typeof(Itv2IntrusionPanel), "PanelAccountNumber = ?", new object[] { panelAccountNumber });

            if (dataServiceObjectItv2IntrusionPanel != null)
            {
                return dataServiceObjectItv2IntrusionPanel as Itv2IntrusionPanel;
            }

            return null;
        }

        /// <summary>
        /// Resets four trouble properties in a single UpdateObject call. It calls the connection
        /// directly rather than going through UpdateObject, so a failed update or a null panel
        /// throws to the caller instead of being logged.
        /// </summary>
        public void ClearPreviousTroubles(Itv2IntrusionPanel intrusionPanel)
        {
            // Only these four names are reset. Any property not listed keeps its current value.
            string[] propList = new string[]
                    {
                            "CommunicationTrouble"
                            , "SystemPeripheralTrouble"
                            , "SystemTrouble"
                            , "SensorTrouble"
                        };

            // Paired by index with propList, so both arrays must stay the same length and order.
            // Here all four names receive TroubleTypesEnum.None.
            object[] args = new object[]
                            {
                                TroubleTypesEnum.None
                            ,   TroubleTypesEnum.None
                            ,   TroubleTypesEnum.None
                            ,   TroubleTypesEnum.None
                        };

            ClientServerConnection.Instance.UpdateObject(intrusionPanel.ObjectKey, propList, args);
        }

        /// <summary>
        /// Queries the database only and skips the cache. It binds panelId to DeviceID and
        /// userIndex to UserIndex in that order. Exceptions are logged and null is returned, so a
        /// null result can mean either no matching row or a failed query.
        /// </summary>
        internal Itv2IntrusionUsers FindPanelUserMapByPanelIdAndUserIndex(int panelId, int userIndex)
        {
            try
            {
                // A row that is not an Itv2IntrusionUsers also yields null through the as cast.
                return PersistenceUtility.GetObjectFromDb(typeof(Itv2IntrusionUsers), "DeviceID = ? and UserIndex = ?", new object[] { panelId, userIndex }) as Itv2IntrusionUsers;
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: Panel.FindPanelUserMapByPanelIdAndUserIndex().  Exception Details: {0}", ex.Message));
            }
            return null;
        }

        #endregion
    }
}
