using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    /// <summary>
    /// Creates and updates remote expansion module records and their links to panel inputs and
    /// outputs.
    /// </summary>
    public class GalaxySecondaryDevice
    {
        private readonly object _objectLock = new object();

        #region Internal methods

        /// <summary>
        /// Create a new Galaxy Secondary Device
        /// </summary>
        /// <param name="deviceNumber">Device number of the Galaxy RIO.</param>
        /// <param name="inputName">input name.</param>
        /// <param name="deviceIndex">Device's Index (Normally; 1001 - 1022)</param>
        /// <param name="panel">Galaxy panel object of the panel which contains the Recieving RIO</param>
        internal void CreateGalaxySecondaryDevice(int deviceNumber, string inputName, int deviceIndex, Panel panel)
        {
            //Create new Secondary Device
            var newSecondaryDevice = (Common.Objects.SecondaryDevice)ClientServerConnection.Instance.CreateObject(typeof(Common.Objects.SecondaryDevice));

            // CreateObject may hand back null; in that case nothing is created and no error is
            // raised.
            if (newSecondaryDevice != null)
            {
                newSecondaryDevice.Name = inputName;
                // The description joins the resource prefix, panel name and module number, e.g. a
                // prefix, panel "Main" and module 3 give prefix_Main_3.
                newSecondaryDevice.Description = Properties.Resources.RIO + "_" + panel.Name + "_" + deviceNumber.ToString();
                newSecondaryDevice.Device = panel.Name;
                newSecondaryDevice.ParentId = panel.ObjectID;
                // DeviceGUID ties the module to its panel; the duplicate check below relies on
                // this value.
                newSecondaryDevice.DeviceGUID = panel.GUID;
                newSecondaryDevice.PartitionID = panel.PartitionID;
                newSecondaryDevice.DeviceNumber = deviceNumber;
                newSecondaryDevice.DeviceIndex = deviceIndex;
                newSecondaryDevice.Enabled = true;
                newSecondaryDevice.ModuleStatus = 2;

                // Duplicates are judged by name within one panel, so two modules with the same
                // input name on one panel keep only the first.
                var param = new object[] { newSecondaryDevice.Name, newSecondaryDevice.DeviceGUID };
                //Only persist when no secondary device with the same name exists on this device
                var devices =
                    ClientServerConnection.Instance.FindCollection(typeof(Common.Objects.SecondaryDevice), "Name = ? and DeviceGUID = ?",
                        param) as DataServiceCollection;

                // A null query result also skips persisting, so a failed lookup never creates a
                // record.
                if (devices != null && devices.Count <= 0)
                {
                    ClientServerConnection.Instance.PersistObject(newSecondaryDevice);
                }
            }
        }

        internal SecondaryDevice FindSecondaryDeviceByDeviceNumberAndParentId(int deviceNumber, int parentId)
        {
            object[] arguments = { deviceNumber, parentId };
            // Only the first match is returned if several modules share a number on one panel.
            var foundDevices = ClientServerConnection.Instance.FindCollection(typeof(SecondaryDevice), "DeviceNumber = ? and ParentId = ?", arguments) as DataServiceCollection;
            if (foundDevices != null && foundDevices.Count > 0)
                return foundDevices[0] as SecondaryDevice;
            return null;
        }

        /// <summary>
        /// Create a new Galaxy Cross Reference Link between the RIO and Input.
        /// </summary>
        /// <param name="panel">Parent of the secondary device, galaxy panel.</param>
        /// <param name="zoneNumber">Galaxy Input/Zone.</param>
        /// <param name="secondaryDevice">Galaxy Secondary Device and parent to the input.</param>
        internal void SecondaryDeviceZoneAssignment(Panel panel, int zoneNumber, SecondaryDevice secondaryDevice)
        {
            // Any failure is logged and swallowed, so one bad input does not stop the caller's
            // loop.
            try
            {
                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(zoneNumber, panel.GUID);
                if (zone == null)
                {
                    // No input record for this number on the panel means there is nothing to link.
                    return;
                }
                // Check if the zone (inputs) is already mapped to a RIO
                CollectionCriteria criteria = new CollectionCriteria
                {
                    TypeFullName = typeof(SecondaryDeviceZonePair).FullName,
                    WhereClause = "SecondaryDeviceGUID  = ? and ZoneGUID  = ?",
                    Arguments = new object[] {secondaryDevice.GUID, zone.GUID},
                    PageSize = Int32.MaxValue,
                    PageNumber = 1,
                    RemoteProxyOption = RemoteProxyOption.DsoCollection
                };
                ObservableDSOCollection zoneToRIOLinks =
                    ClientServerConnection.Instance.FindObservableCollection(criteria, false, CultureInfo.CurrentCulture) as
                    ObservableDSOCollection;
                // A link is created only when none exists for this module and input pair, so
                // repeated calls stay idempotent.
                if (zoneToRIOLinks == null || zoneToRIOLinks.Count <= 0)
                {
                    var zoneSecondaryDeviceLink = ClientServerConnection.Instance.CreateObject(typeof(SecondaryDeviceZonePair)) as SecondaryDeviceZonePair;
                    if (zoneSecondaryDeviceLink == null)
                        return;
                    // Link name joins module name and input name, e.g. "RIO1" and "Door" give
                    // "RIO1_Door".
                    zoneSecondaryDeviceLink.Name = secondaryDevice.Name + "_" + zone.Name;
                    zoneSecondaryDeviceLink.SecondaryDeviceGUID = secondaryDevice.GUID;
                    // Type names come from fresh instances, so they track whatever ClassType
                    // reports for each class.
                    zoneSecondaryDeviceLink.SecondaryDeviceObjectType = new Common.Objects.SecondaryDevice().ClassType.ToString();
                    zoneSecondaryDeviceLink.ZoneGUID = zone.GUID;
                    zoneSecondaryDeviceLink.ZoneObjectType = new Common.Objects.Zone().ClassType.ToString(); ;
                    // DeviceID holds the panel's object ID, copied from the module's parent.
                    zoneSecondaryDeviceLink.DeviceID = secondaryDevice.ParentId;
                    ClientServerConnection.Instance.PersistObject(zoneSecondaryDeviceLink);
                }
            }
            catch (Exception e)
            {
                GalaxyServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture,
                    "Exception: SecondaryDeviceZoneAssignment.SecondaryDeviceZoneAssignment().  Exception Details: {0}",
                    e.Message));
            }

        }

        /// <summary>
        /// Create a new Galaxy Cross Reference Link between the RIO and Ouput.
        /// </summary>
        /// <param name="panel">Parent of the secondary device, galaxy panel.</param>
        /// <param name="outputNumber">Galaxy Ouput.</param>
        /// <param name="secondaryDevice">Galaxy Secondary Device and parent to the output.</param>
        internal void SecondaryDeviceOutputAssignment(Panel panel, int outputNumber, SecondaryDevice secondaryDevice)
        {
            try
            {
                // Outputs are looked up by number within the panel, matched on the panel GUID.
                Output output = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Output.FindOutputObjectByOutputNumberAndDeviceGuid(outputNumber, panel.GUID);
                if (output == null)
                {
                    return;
                }
                // Check if the output is already mapped to a RIO
                CollectionCriteria criteria = new CollectionCriteria
                {
                    TypeFullName = typeof(SecondaryDeviceOutputPair).FullName,
                    WhereClause = "SecondaryDeviceGUID  = ? and OutputGUID   = ?",
                    Arguments = new object[] {secondaryDevice.GUID, output.GUID},
                    PageSize = Int32.MaxValue,
                    PageNumber = 1,
                    RemoteProxyOption = RemoteProxyOption.DsoCollection
                };

                ObservableDSOCollection outputToRIOLinks =
                    ClientServerConnection.Instance.FindObservableCollection(criteria, false, CultureInfo.CurrentCulture) as
                    ObservableDSOCollection;
                // Same rule as for inputs: only one link per module and output pair is kept.
                if (outputToRIOLinks == null || outputToRIOLinks.Count <= 0)
                {
                    var outputSecondaryDeviceLink = ClientServerConnection.Instance.CreateObject(typeof(SecondaryDeviceOutputPair)) as SecondaryDeviceOutputPair;
                    if (outputSecondaryDeviceLink == null) return;
                    // Unlike input links, the output link name uses the resource prefix and panel
                    // name rather than the module name.
                    outputSecondaryDeviceLink.Name = Properties.Resources.RIO + "_" + panel.Name + "_" +
                                                     output.Name;
                    outputSecondaryDeviceLink.SecondaryDeviceGUID = secondaryDevice.GUID;
                    outputSecondaryDeviceLink.SecondaryDeviceObjectType = new Common.Objects.SecondaryDevice().ClassType.ToString();
                    outputSecondaryDeviceLink.OutputGUID = output.GUID;
                    outputSecondaryDeviceLink.OutputObjectType = new Output().ClassType.ToString(); ;
                    outputSecondaryDeviceLink.DeviceID = secondaryDevice.ParentId;
                    ClientServerConnection.Instance.PersistObject(outputSecondaryDeviceLink);
                }
            }
            catch (Exception e)
            {
                GalaxyServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture,
                    "Exception: SecondaryDeviceZoneAssignment.SecondaryDeviceOutputAssignment().  Exception Details: {0}",
                    e.Message));
            }
        }

        /// <summary>
        /// Iterate through the RIO Number Lists and check if they are in the galaxydb as GalaxyDevices.
        /// </summary>
        /// <param name="panel">Galaxy panel object.</param>
        /// <param name="values">Galaxy Secondary Details.</param>
        internal void SetGalaxyDeviceObjectsStatus(Panel panel, Dictionary<string, object> values)
        {
            // Any parse or index failure is logged and ends the whole pass, including the second
            // list.
            try
            {
                //Get the rio number list.
                values.TryGetValue("RioNumberList", out object oRioNumberList);

                //Add innitial main board device type to the galaxydevice.
                var newGalaxyDeviceType = GalaxyDeviceTypes.MainBoard;

                //Check if the rionumber is not empty in the list.
                if(oRioNumberList!= null)
                {
                    //Cast rio number list as string array.
                    if (oRioNumberList is string[] rioNumberList)
                    {
                        //Iterate through the list of numbers.
                        for (int i = 0; i < rioNumberList.Length; i++)
                        {
                            //Check if the rionumber is not empty.
                            if (rioNumberList[i] != default(string))
                            {
                                //Get galaxy device associated with the rionumber from the galaxydb.
                                var device = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.
                                    SecondaryDevice.FindSecondaryDeviceByDeviceNumberAndParentId(
                                        int.Parse(rioNumberList[i].Trim()), panel.ObjectID);

                                //If the rionumber is not associated with a galaxydevice in the galaxydb.
                                if (device == null)
                                {
                                    //Break rest of run, search complete.
                                    break;
                                }
                                else
                                {
                                    //Otherwise get the galaxydevice type.

                                    values.TryGetValue("RioStatusList", out object oSecondaryDeviceStatus);
                                    if (oSecondaryDeviceStatus is string[] secondaryDeviceStatus)
                                    {
                                        // The status list is indexed with the number list's
                                        // position, so it must be at least as long or this throws.
                                        switch (secondaryDeviceStatus[i])
                                        {
                                            // Statuses other than "00" and "01" leave the type
                                            // from the previous module unchanged, since the
                                            // variable carries across iterations.
                                            case "00":
                                                {
                                                    newGalaxyDeviceType = GalaxyDeviceTypes.RIO;
                                                    break;
                                                }
                                            case "01":
                                                {
                                                    newGalaxyDeviceType = GalaxyDeviceTypes.RFRIO;
                                                    break;
                                                }
                                        }
                                    }
                                    //Check if the status is not main board (connected rio) and it doesnt equal the db value.
                                    if (newGalaxyDeviceType != GalaxyDeviceTypes.MainBoard && device.DeviceType != (int)newGalaxyDeviceType)
                                    {
                                        //Update the galaxy device to the status retrieved from the device version checks.
                                        var pr = new[] { "DeviceType" };
                                        // The type is stored as its integer value, and written
                                        // only when it differs from the stored one to avoid
                                        // needless updates.
                                        var args = new object[] { (int)newGalaxyDeviceType };
                                        UpdateObject(device.ObjectKey, pr, args);
                                    }
                                }

                            }
                        }
                    }
                    // The second list is read only when the first key is present, so a lone
                    // "RioNumberList0" is ignored.
                    values.TryGetValue("RioNumberList0", out object oRioNumberList0);
                    //Check if the rionumber is not empty in the list.
                    if (oRioNumberList0 != null)
                    {
                        //Cast rio number list as string array.
                        if (oRioNumberList0 is string[] rioNumberList0)
                        {
                            //Iterate through the list of numbers.
                            for (int i = 0; i < rioNumberList0.Length; i++)
                            {
                                //Check if the rionumber is not empty.
                                if (rioNumberList0[i] == default(string))
                                {
                                    // In this list a null entry ends the scan, whereas the first
                                    // list skips nulls and stops at the first unknown module.
                                    break;
                                }
                                //Get galaxy device associated with the rionumber from the galaxydb.
                                var device = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.
                                    SecondaryDevice.FindSecondaryDeviceByDeviceNumberAndParentId(
                                        int.Parse(rioNumberList0[i].Trim()), panel.ObjectID);

                                //If the rionumber is associated with a galaxydevice in the galaxydb.
                                if (device != null)
                                {

                                    //Get the galaxydevice type.

                                    values.TryGetValue("RioStatusList0", out object oSecondaryDeviceStatus0);
                                    // Status is looked up again on every entry; a missing status
                                    // list leaves the type unchanged.
                                    if (oSecondaryDeviceStatus0 is string[] secondaryDeviceStatus0)
                                    {
                                        switch (secondaryDeviceStatus0[i])
                                        {
                                            case "00":
                                                {
                                                    newGalaxyDeviceType = GalaxyDeviceTypes.RIO;
                                                    break;
                                                }
                                            case "01":
                                                {
                                                    newGalaxyDeviceType = GalaxyDeviceTypes.RFRIO;
                                                    break;
                                                }
                                        }
                                    }
                                    //Check if the status is not main board (conencted rio) and it doesnt equal the db value.
                                    if (newGalaxyDeviceType != GalaxyDeviceTypes.MainBoard && device.DeviceType != (int)newGalaxyDeviceType)
                                    {
                                        //Update the galaxy device to the status retrieved from the device version checks.
                                        var pr = new[] { "DeviceType" };
                                        var args = new object[] { (int)newGalaxyDeviceType };
                                        UpdateObject(device.ObjectKey, pr, args);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The message keeps only the exception text, so stack details are not logged.
                string errorMessage =
                    string.Format(CultureInfo.InvariantCulture,
                                    "Exception: TCPClientCommunicationManager.Protocol.SetGalaxyDeviceObjectsStatus(). Exception Details: '{0}' ",
                                    e.Message);
                GalaxyServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Same thin wrapper as on the panel helper; names and values are paired by position.
        /// </summary>
        internal void UpdateObject(ObjectKey objectKey, string[] prop, object[] args)
        {
            ClientServerConnection.Instance.UpdateObject(objectKey, prop, args);
        }

        #endregion
    }
}
