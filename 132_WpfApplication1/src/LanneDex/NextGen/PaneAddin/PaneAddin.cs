/*
 * Makes this add-in known to the client framework as the owner of panel, keypad and four command
 * data types, answering the framework through DataSet-in, DataSet-out handlers.
 * PublishEventsAndMethods adds one row per method to a publication table and registers a handler
 * for it. Each handler reads its inputs with GetArgValue and returns outputs through SetArgValue
 * or GenerateArgs. Image sources, health info, verbs, journal-to-alert maps, UI type rows and
 * add-in info are all built on each request, with two exceptions: three lazily built static status
 * dictionaries shared by every instance, and a per-instance keypad window table. Shutdown
 * withdraws the class image source method, and Dispose(true) runs Shutdown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.AddIn;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.AddInView;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using ConnectedPro.Client.RENBELIX.PanelAddin.Actions;
using BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite;
using ConnectedPro.Client.RENBELIX.PanelAddin;
using ConnectedPro.Common.DSC.Common;
using JALBERIO.Unified.Client.Core.Misc.HealthMonitoring;
using ConnectedPro.Common.DSC.Objects;
using System.Xaml;
using JALBERIO.Unified.Client.Framework;

namespace LanneDex.NextGen.PaneAddin
{
    /// <summary>
    /// This is the main entry point for the add-in.  This is required to have the "Add-in Export Adapter" attribute so that 
    /// CrossFire will recognize this add-in.  It inherits from "AddInBase", which defines all the required methods and properties.
    /// </summary>
    [System.AddIn.AddIn("PaneAddin")]
    public class PaneAddin : AddInBase, IDisposable
    {
        #region Class Override Methods
        /// <summary>
        /// This method is called during the initialization of the add-in.  It is used to publish any events and/or 
        /// methods that this add-in makes available to other add-ins.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            // Creates the publication DataSet for this instance; the "Methods" table read from it
            // is where each published method gets one row.
            var methods = JALBERIO.Unified.Client.Framework.Utilities.CreatePublication(InstanceId);

            // Every row added below has, by position, a context, a method name, comma lists of
            // directions, types and argument names that line up item by item, and a description.
            var methodsTable = methods.Tables["Methods"];

            // The five entries in each comma list pair up by index, for example the fourth is an
            // "in" string named ExecuteVerb and the fifth is the "out" List<AddInVerb> named
            // Verbs, which is what GetVerbs reads and writes.
            methodsTable.Rows.Add(new object[] { "PaneAddin", "GetVerbs", "in,in,in,in,out", "string,string,CoreDSO[],string,List<AddInVerb>", "Context,Datatype,Instance,ExecuteVerb,Verbs", "Retrieve this addins list of supported verbs." });

            // GetHealthInfo
            methodsTable.Rows.Add(new object[] { typeof(PanelLite).FullName, "GetHealthInfo", "in, out", "CoreDSO, HealthInfo", "DataObject, HealthInfo", "Retrieve the DSC Panel's health information" });
            // The handler uses the same context and name as the row above: PanelLite's full type
            // name and "GetHealthInfo".
            RegisterMethodHandler(typeof(PanelLite).FullName, "GetHealthInfo", new ACVSMethodHandler(GetHealthInfo));

            // Registered under the "PaneAddin" context and "GetVerbs" name, matching the row
            // published at the start of this method.
            RegisterMethodHandler("PaneAddin", "GetVerbs", new ACVSMethodHandler(GetVerbs));

            // Two outputs, the alert source Type and a map from a state type name to EnumInfo
            // arrays, both filled in by GetJournalToAlertMaps.
            methodsTable.Rows.Add(new object[] { "PaneAddin", "GetJournalToAlertMaps", "out,out", "Type,Dictionary<string, EnumInfo[]>", "AlertSourceType,JournalToAlertMap", "get the datatypes and the Alert Messages that it supports" });
            RegisterMethodHandler("PaneAddin", "GetJournalToAlertMaps", new ACVSMethodHandler(GetJournalToAlertMaps));



            // Adds the class image source method to the same table and binds it to
            // GetClassImageSource; Shutdown later passes an equal delegate to withdraw it.
            PublishGetClassImageSourceMethod(methodsTable, new JALBERIO.Unified.Client.Framework.Interfaces.ACVSMethodHandler(GetClassImageSource));

            // Hands the finished table to the framework under this instance's id, after all rows
            // and handlers above are in place.
            PublishEventsAndMethods(InstanceId, methods);
        }

        /// <summary>
        /// ClassImageSource for the CrossFire framework is of type FrameworkElement that will be displayed anywhere a CoreDSO instance needs to 
        /// be represented visually in the CrossFire UI.
        /// 
        /// CrossFire will retrieve this FrameworkElement by invoking method GetClassImageSource of the add-in that manages type CoreDSO or
        /// any of its derived types which is Host add-in unless another add-in defines a more specific context for a derived type.
        /// 
        /// This method passed into PublishGetClassImageSourceMethod is called when the method GetClassImageSource is invoked on this add-in
        /// instance.
        /// </summary>
        private DataSet GetClassImageSource(DataSet methodArgs)
        {
            // Delegates to the base helper typed with StateImageSourceBase; the overrides below
            // are this class's hooks for choosing the image source object.
            return GetClassImageSourceCore<StateImageSourceBase>(methodArgs);
        }

        protected override object GetClassImageSourceFromDataObject(object dataObject)
        {
            // The "as" cast turns any argument that is not a CoreDSO, including null, into null,
            // so no image source is returned for it.
            var coreDso = dataObject as CoreDSO;

            if (coreDso == null)
                return null;

            // Converts the DSO's stored type name into the matching client type name so the same
            // name comparisons below serve both DSOs and client types.
            var clientType = GuiStaticLibrary.GetClientTypeFromDsoType(coreDso.TypeFullName);

            return GetClassImageSourceFromClientTypeName(clientType);
        }

        protected override object GetClassImageSourceFromClientType(Type type)
        {
            // The null-conditional makes a null type pass a null name, which matches none of the
            // comparisons below and so yields a PanelClassImageSource.
            return GetClassImageSourceFromClientTypeName(type?.FullName);
        }

        protected override object GetClassImageSourceFromClientTypeName(string typeName)
        {
            // Plain string equality on full type names picks one of five specific image sources.
            // Any other name, including PanelLite's and null, falls through to the panel image. A
            // new object is created on every call.
            if (typeName == typeof(DSCArmedCommandLite).FullName)
                return new DSCArmedCommandClassImageSource();

            if (typeName == typeof(DSCCommandOutputCommandLite).FullName)
                return new DSCCommandOutputCommandClassImageSource();

            if (typeName == typeof(DSCDisarmedCommandLite).FullName)
                return new DSCDisarmedCommandClassImageSource();

            if (typeName == typeof(DSCFAPAlarmCommandLite).FullName)
                return new DSCFAPAlarmCommandClassImageSource();

            if (typeName == typeof(KeypadLite).FullName)
                return new DSCKeypadClassImageSource();

            return new PanelClassImageSource();
        }

        /// <summary>
        /// Used when no type information is available; returns the same panel image as the
        /// fallthrough case above.
        /// </summary>
        protected override object GetDefaultClassImageSource()
        {
            return new PanelClassImageSource();
        }

        /// <summary>
        /// This method will return the health information for a given object
        /// </summary>
        /// <param name="methodArgs"></param>
        /// <returns>The health information of the object</returns>
        public DataSet GetHealthInfo(DataSet methodArgs)
        {
            // Reads the "DataObject" input, defaulting to null when it is absent.
            var dso = JALBERIO.Unified.Client.Framework.Utilities.GetArgValue<CoreDSO>(methodArgs, "DataObject", null);
            // A missing object still gets an answer: a DataSet whose HealthInfo is null, not an
            // exception.
            if (dso == null)
                return JALBERIO.Unified.Client.Framework.Utilities.GenerateArgs("HealthInfo", null);

            // Only objects whose lite form is a PanelLite get health data; any other DSO type gets
            // the same null HealthInfo reply as a missing one.
            var receiverLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(dso) as PanelLite;
            if (receiverLite == null)
                return JALBERIO.Unified.Client.Framework.Utilities.GenerateArgs("HealthInfo", null);

            var healthInfo = new HealthInfo();

            // Device info and status info are gathered separately and appended to the two lists
            // the new HealthInfo already exposes.
            var deviceProperties = GetDeviceInfo(receiverLite);

            if (deviceProperties != null)
            {
                healthInfo.DeviceInfo.AddRange(deviceProperties);
            }

            var statusProperties = GetStatusInfo(receiverLite);

            if (statusProperties != null)
            {
                healthInfo.StatusInfo.AddRange(statusProperties);
            }

            // Wraps the filled HealthInfo under the "HealthInfo" name declared as the "out"
            // argument when the method was published.
            return JALBERIO.Unified.Client.Framework.Utilities.GenerateArgs("HealthInfo", healthInfo);
        }

        /// <summary>
        /// Returns a one-entry list holding the panel's Name, with its label taken from a shared
        /// resource string.
        /// </summary>
        private static IEnumerable<DeviceInfoProperty> GetDeviceInfo(PanelLite receiverLite)
        {
            var deviceInfo = new List<DeviceInfoProperty>();

            deviceInfo.Add(new DeviceInfoProperty
            {
                PropertyName = "Name",
                DisplayName = ManagedResources.FindResourceString("ACVS.Enterprise.Client.Core.Misc.DsoLiteBase_Name"),
                PropertyValue = receiverLite.Name
            });

            return deviceInfo;
        }

        /// <summary>
        /// Collects three status properties in a fixed order: communication, then trouble, then
        /// tamper. StatusInfo keeps that order. A helper returning null would just leave its entry
        /// out.
        /// </summary>
        private static IEnumerable<StatusInfoProperty> GetStatusInfo(PanelLite receiverLite)
        {
            var statusInfo = new List<StatusInfoProperty>();

            var pnlCommStatus = GetCommunicationStatusInfo(receiverLite);

            if (pnlCommStatus != null)
                statusInfo.Add(pnlCommStatus);

            var pnlTroubleStatus = GetTroubleStatusInfo(receiverLite);

            if (pnlTroubleStatus != null)
                statusInfo.Add(pnlTroubleStatus);

            var pnlTamperStatus = GetTamperStatusInfo(receiverLite);

            if (pnlTamperStatus != null)
                statusInfo.Add(pnlTamperStatus);

            return statusInfo;
        }

        /// <summary>
        /// Describes the panel's OnlineStatus. Name and DisplayName are both the literal property
        /// name "OnlineStatus", and Type tells consumers which enum the state keys come from.
        /// </summary>
        private static StatusInfoProperty GetCommunicationStatusInfo(PanelLite receiverLite)
        {
            var info = new StatusInfoProperty()
            {
                Name = nameof(PanelLite.OnlineStatus),
                DisplayName = nameof(PanelLite.OnlineStatus),
                Type = typeof(DSCPanelOnlineStatus),
            };

            // The dictionary is static and built on the first call only, so every instance and
            // every later call reuses the same map of enum values to health states.
            if (_communicationStateDictionary == null)
            {
                // Keys are the enum values cast to int, each mapped to the StateInfo that the
                // GetHealthStateInfo extension gives for that value; the four entries cover
                // Unknown, Online, Offline and Disabled.
                _communicationStateDictionary = new Dictionary<int, StateInfo>
                {
                    { (int)DSCPanelOnlineStatus.Unknown, DSCPanelOnlineStatus.Unknown.GetHealthStateInfo() },
                    { (int)DSCPanelOnlineStatus.Online, DSCPanelOnlineStatus.Online.GetHealthStateInfo() },
                    { (int)DSCPanelOnlineStatus.Offline, DSCPanelOnlineStatus.Offline.GetHealthStateInfo() },
                    { (int)DSCPanelOnlineStatus.Disabled, DSCPanelOnlineStatus.Disabled.GetHealthStateInfo() }
                };
            }

            // The shared dictionary object itself is assigned, not a copy, so every
            // StatusInfoProperty built here refers to the same map.
            info.States = _communicationStateDictionary;

            // The current state is set only when the panel's value is one of the four keys. For
            // example, Online casts to its int, finds its entry and becomes CurrentState. A value
            // outside the map leaves CurrentState unset.
            if (_communicationStateDictionary != null && _communicationStateDictionary.ContainsKey((int)receiverLite.OnlineStatus))
            {
                info.CurrentState = _communicationStateDictionary[(int)receiverLite.OnlineStatus];
            }

            return info;
        }
        /// <summary>
        /// Same pattern as the communication status, applied to TroubleStatus, with Normal, Trouble
        /// and Unknown as the known states.
        /// </summary>
        private static StatusInfoProperty GetTroubleStatusInfo(PanelLite receiverLite)
        {
            var info = new StatusInfoProperty()
            {
                Name = nameof(PanelLite.TroubleStatus),
                DisplayName = nameof(PanelLite.TroubleStatus),
                Type = typeof(DSCPanelTroubleStatus),
            };

            // Built once and shared statically, like the communication dictionary.
            if (_troubleStateDictionary == null)
            {
                _troubleStateDictionary = new Dictionary<int, StateInfo>
                {
                    { (int)DSCPanelTroubleStatus.Normal, DSCPanelTroubleStatus.Normal.GetHealthStateInfo() },
                    { (int)DSCPanelTroubleStatus.Trouble, DSCPanelTroubleStatus.Trouble.GetHealthStateInfo() },
                    { (int)DSCPanelTroubleStatus.Unknown, DSCPanelTroubleStatus.Unknown.GetHealthStateInfo() },
                };
            }

            // Shares the one static dictionary across every StatusInfoProperty created for trouble
            // status.
            info.States = _troubleStateDictionary;

            // A TroubleStatus value that is not Normal, Trouble or Unknown leaves CurrentState
            // unset, in the same way as the online check.
            if (_troubleStateDictionary != null && _troubleStateDictionary.ContainsKey((int)receiverLite.TroubleStatus))
            {
                info.CurrentState = _troubleStateDictionary[(int)receiverLite.TroubleStatus];
            }
            
            return info;
        }

        /// <summary>
        /// Same pattern again for TamperStatus, whose known states are Normal, Tampered and
        /// Unknown.
        /// </summary>
        private static StatusInfoProperty GetTamperStatusInfo(PanelLite receiverLite)
        {
            var info = new StatusInfoProperty()
            {
                Name = nameof(PanelLite.TamperStatus),
                DisplayName = nameof(PanelLite.TamperStatus),
                Type = typeof(DSCPanelTamperStatus),
            };

            // Built on first use and kept for the process lifetime as a static field.
            if (_tamperStateDictionary == null)
            {
                _tamperStateDictionary = new Dictionary<int, StateInfo>
                {
                    {(int) DSCPanelTamperStatus.Normal, DSCPanelTamperStatus.Normal.GetHealthStateInfo()},
                    {(int) DSCPanelTamperStatus.Tampered, DSCPanelTamperStatus.Tampered.GetHealthStateInfo()},
                    {(int) DSCPanelTamperStatus.Unknown, DSCPanelTamperStatus.Unknown.GetHealthStateInfo()},
                };
            }

            // Assigns the shared tamper dictionary as the list of possible states.
            info.States = _tamperStateDictionary;

            // Looks up the panel's tamper value as an int key; a miss leaves CurrentState unset.
            if (_tamperStateDictionary != null && _tamperStateDictionary.ContainsKey((int)receiverLite.TamperStatus))
            {
                info.CurrentState = _tamperStateDictionary[(int)receiverLite.TamperStatus];
            }

            return info;
        }
        

        #endregion

        // Define the part of the filtering on the datasheet that provide a list that will only contain events related to the messages that
        // can be viewed on the maps.  
        public DataSet GetJournalToAlertMaps(DataSet methodArgs)
        {
            // One map entry keyed by the full type name string of DSCObjectChangedState. Its
            // single EnumInfo lists the DSCPanelOnlineStatus values Offline and Disabled, with
            // translated names in the same order. Only Offline is also listed under
            // DenyScheduleEnumValueNames.
            var objectStates = new Dictionary<string, EnumInfo[]>
            {
                {
                    "ConnectedPro.Common.DSC.Common.DSCObjectChangedState", new[]
                    {
						new EnumInfo
                        {
                            // The enum type and the value names both come from
                            // DSCPanelOnlineStatus.
                            EnumType = typeof(DSCPanelOnlineStatus),
                            EnumValueNames = new[] {DSCPanelOnlineStatus.Offline.ToString(), DSCPanelOnlineStatus.Disabled.ToString()},
                            TranslatedEnumValueNames = new[] { JALBERIO.Unified.Client.Framework.ManagedResources.GetTranslatedEnumValue(typeof(DSCPanelOnlineStatus), DSCPanelOnlineStatus.Offline.ToString()), JALBERIO.Unified.Client.Framework.ManagedResources.GetTranslatedEnumValue(typeof(DSCPanelOnlineStatus), DSCPanelOnlineStatus.Disabled.ToString()) },
                            DenyScheduleEnumValueNames = new[] {DSCPanelOnlineStatus.Offline.ToString()}
                        }
                    }
                },
            };

            // Both outputs are written into the incoming DataSet, which is then returned; the
            // alert source type is always PanelLite.
            JALBERIO.Unified.Client.Framework.Utilities.SetArgValue(ref methodArgs, "AlertSourceType", typeof(PanelLite));
            JALBERIO.Unified.Client.Framework.Utilities.SetArgValue(ref methodArgs, "JournalToAlertMap", objectStates);
            return methodArgs;
        }


        /// <summary>
        /// CrossFire UITypeNames Dictionary is used to automatically register data types defined by this add-in and what CLR objects in this add-in
        /// will resolve the objects when the CrossFire client framework requests the UI representation for those types.  This is typically where
        /// the Verbs are setup for each type, such that the Verbs passed to the GetVerbs method are the CrossFire framework or add-in defined 
        /// data types.  This allows for one add-in list keyed on how the type UI has been registered regardless what data type it is.
        /// 
        /// CrossFire framework is registering its known or well-defined data types with the "Host" add-in.  
        /// </summary>
        public override DataSet UITypeNames
        {
            // A new DataSet is built on every read. Each row pairs a data type name and a verb
            // with an assembly path and the class that handles that verb for that type.
            get
            {
                // The first row, Edit for _liteObjectType (PanelLite unless the public field is
                // changed), creates the DataSet; table 0 then receives every further row.
                var dataSet = JALBERIO.Unified.Client.Framework.Utilities.GenerateArgs("Type", _liteObjectType.FullName, "Verb", "Edit", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(Edit).FullName);

                var uiTypes = dataSet.Tables[0];
                // Some rows use ToString() and others FullName for the type; for non-generic types
                // like these both give the namespace-qualified name, so the keys match.
                JALBERIO.Unified.Client.Framework.Utilities.AddRowToTable(ref uiTypes, "Type", _liteObjectType.ToString(), "Verb", "Toolbar", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(RibbonBarElements).FullName);
                JALBERIO.Unified.Client.Framework.Utilities.AddRowToTable(ref uiTypes, "Type", _liteObjectType.FullName, "Verb", "ContextMenu", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(ContextMenuCollection).FullName);
                // The panel's ClassImage row points at the assembly that defines PanelClassImage,
                // not the executing assembly used by the other rows.
                JALBERIO.Unified.Client.Framework.Utilities.AddRowToTable(ref uiTypes, "Type", typeof(PanelLite).ToString(), "Verb", "ClassImage", "Assembly", typeof(PanelClassImage).Assembly.Location, "Class", typeof(PanelClassImage).FullName);
                JALBERIO.Unified.Client.Framework.Utilities.AddRowToTable(ref uiTypes, "Type", typeof(PanelLite).FullName, "Verb", "HealthImage", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(DSCPanelHealthImage).FullName);

                #region Action
                // Each of the four command types gets an Edit row with its own editor class, a
                // ContextMenu row, and a ClassImage row with its own image class. All four share
                // DSCVictorAddinContextMenu as their context menu.
                JALBERIO.Unified.Client.Framework.Utilities.AddRowToTable(ref uiTypes, "Type", typeof(DSCArmedCommandLite).FullName, "Verb", "Edit", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(DSCArmedCommandEdit).FullName);
                JALBERIO.Unified.Client.Framework.Utilities.AddRowToTable(ref uiTypes, "Type", typeof(DSCArmedCommandLite).FullName, "Verb", "ContextMenu", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(DSCVictorAddinContextMenu).FullName);
                JALBERIO.Unified.Client.Framework.Utilities.AddRowToTable(ref uiTypes, "Type", typeof(DSCArmedCommandLite).ToString(), "Verb", "ClassImage", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(DSCArmedCommandClassImage).FullName);

                JALBERIO.Unified.Client.Framework.Utilities.AddRowToTable(ref uiTypes, "Type", typeof(DSCCommandOutputCommandLite).FullName, "Verb", "Edit", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(DSCCommandOutputCommandEdit).FullName);
                JALBERIO.Unified.Client.Framework.Utilities.AddRowToTable(ref uiTypes, "Type", typeof(DSCCommandOutputCommandLite).FullName, "Verb", "ContextMenu", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(DSCVictorAddinContextMenu).FullName);
                JALBERIO.Unified.Client.Framework.Utilities.AddRowToTable(ref uiTypes, "Type", typeof(DSCCommandOutputCommandLite).ToString(), "Verb", "ClassImage", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(DSCCommandOutputCommandClassImage).FullName);

                JALBERIO.Unified.Client.Framework.Utilities.AddRowToTable(ref uiTypes, "Type", typeof(DSCFAPAlarmCommandLite).FullName, "Verb", "Edit", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(DSCFAPAlarmCommandEdit).FullName);
                JALBERIO.Unified.Client.Framework.Utilities.AddRowToTable(ref uiTypes, "Type", typeof(DSCFAPAlarmCommandLite).FullName, "Verb", "ContextMenu", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(DSCVictorAddinContextMenu).FullName);
                JALBERIO.Unified.Client.Framework.Utilities.AddRowToTable(ref uiTypes, "Type", typeof(DSCFAPAlarmCommandLite).ToString(), "Verb", "ClassImage", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(DSCFAPAlarmCommandClassImage).FullName);

                JALBERIO.Unified.Client.Framework.Utilities.AddRowToTable(ref uiTypes, "Type", typeof(DSCDisarmedCommandLite).FullName, "Verb", "Edit", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(DSCDisarmedCommandEdit).FullName);
                JALBERIO.Unified.Client.Framework.Utilities.AddRowToTable(ref uiTypes, "Type", typeof(DSCDisarmedCommandLite).FullName, "Verb", "ContextMenu", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(DSCVictorAddinContextMenu).FullName);
                JALBERIO.Unified.Client.Framework.Utilities.AddRowToTable(ref uiTypes, "Type", typeof(DSCDisarmedCommandLite).ToString(), "Verb", "ClassImage", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(DSCDisarmedCommandClassImage).FullName);
                #endregion

                // The keypad has ContextMenu, ClassImage and Edit rows but no Toolbar row. Its
                // Edit row maps to KeypadViewer. ExecuteVerb_ViewKeypad goes through
                // ProcessEditVerb, and this is the keypad's only Edit class in the table.
                JALBERIO.Unified.Client.Framework.Utilities.AddRowToTable(ref uiTypes, "Type", typeof(KeypadLite).FullName, "Verb", "ContextMenu", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(DSCVictorAddinContextMenu).FullName);
                JALBERIO.Unified.Client.Framework.Utilities.AddRowToTable(ref uiTypes, "Type", typeof(KeypadLite).ToString(), "Verb", "ClassImage", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(DSCKeypadClassImage).FullName);

                JALBERIO.Unified.Client.Framework.Utilities.AddRowToTable(ref uiTypes, "Type", typeof(KeypadLite).ToString(), "Verb", "Edit", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(ConnectedPro.Client.RENBELIX.PanelAddin.KeypadViewer).FullName);

                return dataSet;
            }
        }

        /// <summary>
        /// CrossFire AddInInfo Dataset is used by the client framework as the name suggests.  Most importantly is the "DisplayName" which is used
        /// to globalize the add-in where it's used in place of this DisplayName.  So we look up the localized name we've defined in
        /// the Resources.resx of this add-in.
        /// </summary>
        public override DataSet AddInInfo
        {
            get
            {
                // The display name comes from this add-in's local resources so the framework can
                // show a localized name.
                var displayName = LocalResources["PaneAddin_AddInDisplayName"];

                var ds = new DataSet("AddInInfo");
                // An invariant locale keeps the DataSet's formatting independent of the user's
                // culture.
                ds.Locale = CultureInfo.InvariantCulture;
                // The table name joins "PaneAddin." with the instance id. TypeList,
                // RoleBaseTypeList and the three Role string lists each have six entries that line
                // up by index, so adding a type means adding one entry to each list in the same
                // position.
                var dt = JALBERIO.Unified.Client.Framework.Utilities.GenerateTable("PaneAddin." + InstanceId,
                                                                "AddInName", "PaneAddin",
                                                                "AddInInstance", InstanceId,
                                                                "DisplayName", displayName,
                                                                "TypeList", new Type[] { _liteObjectType, typeof(KeypadLite), typeof(DSCArmedCommandLite), typeof(DSCCommandOutputCommandLite), typeof(DSCFAPAlarmCommandLite), typeof(DSCDisarmedCommandLite) },
                                                                "MultiInstance", true,
                                                                "Unloadable", true,
                                                                "IsHost", false,
                                                                "IsGUI", true,
                                                                "GUIPosition", "",
                                                                "HasVerbs", true,
                                                                "RoleBaseTypeList", new Type[] { _liteObjectType, typeof(KeypadLite), typeof(DSCArmedCommandLite), typeof(DSCCommandOutputCommandLite), typeof(DSCFAPAlarmCommandLite), typeof(DSCDisarmedCommandLite) },
                                                                "RoleTabTypeList", new string[] { "PanelAddin_Setup", "PanelAddin_Setup", "PanelAddin_Setup", "PanelAddin_Setup", "PanelAddin_Setup", "PanelAddin_Setup" },
                                                                "RoleGroupTypeList", new string[] { "PaneAddin_Tab", "PaneAddin_Tab", "PaneAddin_Tab", "PaneAddin_Tab", "PaneAddin_Tab", "PaneAddin_Tab" },
                                                                "RoleIconTypeList", new string[] { "_4233_IntrusionPanel", "_4233_IntrusionPanel", "_4233_IntrusionPanel", "_4233_IntrusionPanel", "_4233_IntrusionPanel", "_4233_IntrusionPanel" }
                                                                );
                // The single table is the whole answer; a new DataSet is built on every read of
                // this property.
                ds.Tables.Add(dt);
                return ds;
            }
        }

        /// <summary>
        /// The Startup method is called once for each add-in instance, when it is loaded by the CrossFire Client.
        /// </summary>
        public override void Startup()
        {
        
        }

		/// <summary>
		/// The Shutdown method is called once for each add-in instance, when it is unloaded by the CrossFire Client.
		/// </summary>
		public override void Shutdown()
        {
            // A fresh delegate over the same method and instance compares equal to the one given
            // at publish time under .NET delegate equality, which is what lets this call identify
            // the earlier publication.
            UnpublishGetClassImageSourceMethod(new ACVSMethodHandler(GetClassImageSource));
        }


        /// <summary>
        /// The GetVerbs method is called by the CrossFire client when it needs to find out what commands to make
        /// available in the user interface.
        /// </summary>
        public DataSet GetVerbs(DataSet methodArgs)
        {
            // The panel type name is passed as the first argument of every AddInCommand built
            // below, whatever data type the verbs are for.
            string strPanelLite = typeof(PanelLite).FullName;
            // The data type is read first as a string, defaulting to PanelLite's full name when
            // the argument is absent.
            string strDataType = JALBERIO.Unified.Client.Framework.Utilities.GetArgValue<string>(methodArgs, "Datatype", strPanelLite);
            // If the string read gives null, the same argument is read as a Type, defaulting to
            // _liteObjectType, and its full name is used instead.
            if (strDataType == null)
                strDataType = JALBERIO.Unified.Client.Framework.Utilities.GetArgValue<Type>(methodArgs, "Datatype", _liteObjectType).FullName;

            // The context defaults to "All". Enum.Parse is case-sensitive here and throws for a
            // name that is not a VerbContext member.
            string context = JALBERIO.Unified.Client.Framework.Utilities.GetArgValue<string>(methodArgs, "Context", VerbContext.All.ToString());
            var verbContext = (VerbContext)Enum.Parse(typeof(VerbContext), context);
            // Reading the instances as object and then casting with "as" turns any value that is
            // not a CoreDSO array into null.
            CoreDSO[] coreDSOs = JALBERIO.Unified.Client.Framework.Utilities.GetArgValue<object>(methodArgs, "Instance", null) as CoreDSO[];
            var executeVerb = JALBERIO.Unified.Client.Framework.Utilities.GetArgValue(methodArgs, "ExecuteVerb", string.Empty);

            // The result list starts empty. Contexts with no verbs, such as Form and Map, return
            // it empty rather than null.
            List<AddInVerb> verbs = new List<AddInVerb>();

            // Three branches pick the verbs: the keypad type, the four command types, and
            // everything else, which includes PanelLite and any unrecognised name.
            if (strDataType == typeof(KeypadLite).FullName)
            {
                switch (verbContext)
                {
                    // All and caRibbon share one verb set. For the keypad that is a DenyRead entry
                    // with an image and a null handler, and a "Show Keypad" entry built without a
                    // handler.
                    case VerbContext.All:
                    case VerbContext.caRibbon:
                        verbs.Add(new AddInCommand(strPanelLite, strDataType, coreDSOs, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("LanneDex.CrossFire.Common.Core.DenyRead"), ManagedResources.FindResourceImageSource("DSC_Keypad_View"),0,true, null));
                        verbs.Add(new AddInCommand(strPanelLite, strDataType, coreDSOs, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("DSC_Keypad_Show_Keypad"), ManagedResources.FindResourceImageSource("DSC_Keypad_View")));
                        break;
                    case VerbContext.Form:
                        break;
                    case VerbContext.List:
                        break;
                    case VerbContext.caContextMenu:
                        // The keypad's context menu offers "Show Keypad" only when exactly one
                        // object is selected; with none or several the list stays empty.
                        if (coreDSOs != null && coreDSOs.Length == 1)
                        {
                            ImageSource imageSource = JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceImageSource("DSC_Keypad_View", GuiStaticLibrary.ContextMenuIconSize);
                            verbs.Add(new AddInCommand(strPanelLite, strDataType, coreDSOs, "LanneDex.CrossFire.Common.Core.DenyUpdate", JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("DSC_Keypad_Show_Keypad"), imageSource, 0, true, ExecuteVerb_ViewKeypad));
                        }
                        break;
                    case VerbContext.Map:
                        break;
                    default:
                        break;
                }
            }

            else if (strDataType == typeof(DSCArmedCommandLite).FullName ||
                strDataType == typeof(DSCCommandOutputCommandLite).FullName ||
                strDataType == typeof(DSCFAPAlarmCommandLite).FullName ||
                strDataType == typeof(DSCDisarmedCommandLite).FullName)
            {

                // Command types share one set of verbs and differ only in the icons picked in the
                // List and caContextMenu cases.
                switch (verbContext)
                {
                    case VerbContext.All:
                    case VerbContext.caRibbon:
                        // The ribbon gets the four create, read, update and delete permission
                        // verbs, labeled from resource strings of the same names and built without
                        // images or handlers.
                        verbs.Add(new AddInCommand(strPanelLite, strDataType, coreDSOs, "LanneDex.CrossFire.Common.Core.DenyCreate", ManagedResources.FindResourceString("LanneDex.CrossFire.Common.Core.DenyCreate")));
                        verbs.Add(new AddInCommand(strPanelLite, strDataType, coreDSOs, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("LanneDex.CrossFire.Common.Core.DenyRead")));
                        verbs.Add(new AddInCommand(strPanelLite, strDataType, coreDSOs, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("LanneDex.CrossFire.Common.Core.DenyUpdate")));
                        verbs.Add(new AddInCommand(strPanelLite, strDataType, coreDSOs, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("LanneDex.CrossFire.Common.Core.DenyDelete")));
                        break;
                    case VerbContext.Form:
                        break;
                    case VerbContext.List:
                        // Generic intrusion panel icons are the starting values; each of the four
                        // types that reach this branch then replaces both with its own New and
                        // ShowAll pair.
                        ImageSource imageSourceNew = ManagedResources.FindResourceImageSource("_4233_IntrusionPanel_NewAdd");
                        ImageSource imageSourceShowAll = ManagedResources.FindResourceImageSource("_4233_IntrusionPanel_ShowAll");
                        if (strDataType == typeof(DSCArmedCommandLite).FullName)
                        {
                            imageSourceNew = ManagedResources.FindResourceImageSource("DSC_Action_Armed_Command_New");
                            imageSourceShowAll = ManagedResources.FindResourceImageSource("DSC_Action_Armed_Command_ShowALL");
                        }
                        else if (strDataType == typeof(DSCCommandOutputCommandLite).FullName)
                        {
                            imageSourceNew = ManagedResources.FindResourceImageSource("DSC_Action_Command_Output_New");
                            imageSourceShowAll = ManagedResources.FindResourceImageSource("DSC_Action_Command_Output_ShowALL");
                        }
                        else if (strDataType == typeof(DSCFAPAlarmCommandLite).FullName)
                        {
                            imageSourceNew = ManagedResources.FindResourceImageSource("DSC_Action_FAP_Alarm_New");
                            imageSourceShowAll = ManagedResources.FindResourceImageSource("DSC_Action_FAP_Alarm_ShowALL");
                        }
                        else if (strDataType == typeof(DSCDisarmedCommandLite).FullName)
                        {
                            imageSourceNew = ManagedResources.FindResourceImageSource("DSC_Action_Disarmed_New");
                            imageSourceShowAll = ManagedResources.FindResourceImageSource("DSC_Action_Disarmed_ShowALL");
                        }
                        // New and ShowAll both get order value 0 and are wired to the shared New
                        // and ShowAll handlers.
                        verbs.Add(new AddInCommand(strPanelLite, strDataType, coreDSOs, "LanneDex.CrossFire.Common.Core.DenyCreate", ManagedResources.FindResourceString("New"), imageSourceNew,0,true, ExecuteVerb_New));
                        verbs.Add(new AddInCommand(strPanelLite, strDataType, coreDSOs, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("ShowAll"), imageSourceShowAll, 0, true, ExecuteVerb_ShowAll));
                        break;
                    case VerbContext.caContextMenu:
                        // Edit and Delete appear in a command type's context menu only for exactly
                        // one selected object.
                        if (coreDSOs != null && coreDSOs.Length == 1)
                        {
                        // Generic edit and delete icons first; the type checks below build
                        // replacements by combining the type's icon name with an edit or remove
                        // modifier at context menu size.
                        ImageSource icEdit = ManagedResources.FindResourceImageSource("_4233_IntrusionPanel_Edit", GuiStaticLibrary.ContextMenuIconSize);
                        ImageSource icDelete = ManagedResources.FindResourceImageSource("_4233_IntrusionPanel_Delete", GuiStaticLibrary.ContextMenuIconSize);
                        if (strDataType == typeof(DSCArmedCommandLite).FullName)
                        {
                            icEdit = ManagedResources.CombineResourceImageSource("DSC_Action_Armed_Command_Type", GuiStaticLibrary.ContextMenuIconSize, new string[] { "_Modifier_Edit_design" });
                            icDelete = ManagedResources.CombineResourceImageSource("DSC_Action_Armed_Command_Type", GuiStaticLibrary.ContextMenuIconSize, new string[] { "_51_Remove_Item_design" });
                        }
                        else if (strDataType == typeof(DSCCommandOutputCommandLite).FullName)
                        {
                            icEdit = ManagedResources.CombineResourceImageSource("DSC_Action_Command_Output_Type", GuiStaticLibrary.ContextMenuIconSize, new string[] { "_Modifier_Edit_design" });
                            icDelete = ManagedResources.CombineResourceImageSource("DSC_Action_Command_Output_Type", GuiStaticLibrary.ContextMenuIconSize, new string[] { "_51_Remove_Item_design" });
                        }
                        else if (strDataType == typeof(DSCFAPAlarmCommandLite).FullName)
                        {
                            icEdit = ManagedResources.CombineResourceImageSource("DSC_Action_FAP_Alarm_Type", GuiStaticLibrary.ContextMenuIconSize, new string[] { "_Modifier_Edit_design" });
                            icDelete = ManagedResources.CombineResourceImageSource("DSC_Action_FAP_Alarm_Type", GuiStaticLibrary.ContextMenuIconSize, new string[] { "_51_Remove_Item_design" });
                        }
                        else if (strDataType == typeof(DSCDisarmedCommandLite).FullName)
                        {
                            icEdit = ManagedResources.CombineResourceImageSource("DSC_Action_Disarmed_Type", GuiStaticLibrary.ContextMenuIconSize, new string[] { "_Modifier_Edit_design" });
                            icDelete = ManagedResources.CombineResourceImageSource("DSC_Action_Disarmed_Type", GuiStaticLibrary.ContextMenuIconSize, new string[] { "_51_Remove_Item_design" });
                        }
                            // Edit takes order 0 and Delete order 1, both guarded by the update
                            // and delete permission names.
                            verbs.Add(new AddInCommand(strPanelLite, strDataType, coreDSOs, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), icEdit,0,true, ExecuteVerb_Edit));
                            verbs.Add(new AddInCommand(strPanelLite, strDataType, coreDSOs, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("LanneDex.CrossFire.Common.Core.DenyDelete"), icDelete,1,true, ExecuteVerb_Delete));
                        }
                        break;
                    case VerbContext.Map:
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Panels and any data type not matched above land here, so unknown types get panel
                // verbs.
                switch (verbContext)
                {
                    case VerbContext.All:
                    case VerbContext.caRibbon:
                        // The ribbon set has seven verbs: the four permission verbs plus find in
                        // map, find in journal and partition zone mapping.
                        verbs.Add(new AddInCommand(strPanelLite, strDataType, coreDSOs, "LanneDex.CrossFire.Common.Core.DenyCreate", ManagedResources.FindResourceString("LanneDex.CrossFire.Common.Core.DenyCreate")));
                        verbs.Add(new AddInCommand(strPanelLite, strDataType, coreDSOs, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("LanneDex.CrossFire.Common.Core.DenyRead")));
                        verbs.Add(new AddInCommand(strPanelLite, strDataType, coreDSOs, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("LanneDex.CrossFire.Common.Core.DenyUpdate")));
                        verbs.Add(new AddInCommand(strPanelLite, strDataType, coreDSOs, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("LanneDex.CrossFire.Common.Core.DenyDelete")));
                        verbs.Add(new AddInCommand(strPanelLite, strDataType, coreDSOs, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap")));
                        verbs.Add(new AddInCommand(strPanelLite, strDataType, coreDSOs, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal")));
                        verbs.Add(new AddInCommand(strPanelLite, strDataType, coreDSOs, "DSC_Panel_Get_Partition_Zone_Mapping", ManagedResources.FindResourceString("DSC_Panel_Get_Partition_Zone_Mapping")));
                        break;
                    case VerbContext.Form:
                        break;
                    case VerbContext.List:
                        // In a list, New is added with the panel's "new" icon for every type
                        // reaching this branch.
                        ImageSource imageSourceNew = ManagedResources.FindResourceImageSource("_4233_IntrusionPanel_NewAdd");
                        verbs.Add(new AddInCommand(strPanelLite, strDataType, coreDSOs, "LanneDex.CrossFire.Common.Core.DenyCreate", ManagedResources.FindResourceString("New"), imageSourceNew, 0, true, ExecuteVerb_New));
                        // The ShowAll icon is set only for PanelLite itself; any other type
                        // reaching this branch gets a ShowAll verb with a null image.
                        ImageSource imageSourceShowAll = null;
                        if (strDataType == typeof(PanelLite).FullName)
                        {
                            imageSourceShowAll = ManagedResources.FindResourceImageSource("_4233_IntrusionPanel_ShowAll");
                        }
                        verbs.Add(new AddInCommand(strPanelLite, strDataType, coreDSOs, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("ShowAll"), imageSourceShowAll, 0, true, ExecuteVerb_ShowAll));
                        break;
                    case VerbContext.caContextMenu:
                        // Unlike the other branches, Edit and Delete are added here whatever the
                        // selection count.
                        ImageSource icEdit = ManagedResources.FindResourceImageSource("_4233_IntrusionPanel_Edit", GuiStaticLibrary.ContextMenuIconSize);
                        verbs.Add(new AddInCommand(strPanelLite, strDataType, coreDSOs, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), icEdit, 0, true, ExecuteVerb_Edit));
                        ImageSource icDelete = ManagedResources.FindResourceImageSource("_4233_IntrusionPanel_Delete", GuiStaticLibrary.ContextMenuIconSize);
                        verbs.Add(new AddInCommand(strPanelLite, strDataType, coreDSOs, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("LanneDex.CrossFire.Common.Core.DenyDelete"), icDelete, 1, true, ExecuteVerb_Delete));
                        // Find in journal is added only for exactly one selection. Find in map and
                        // partition mapping are always added. Three selected panels give four
                        // verbs; one selected panel gives five.
                        if (coreDSOs != null && coreDSOs.Length == 1)
                        {
                            AddInCommand ExecuteViewInJournalVerb = new AddInCommand(strPanelLite, strDataType, coreDSOs, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"), ManagedResources.FindResourceImageSource("_Journal_Find_in_Journal", GuiStaticLibrary.ContextMenuIconSize), 2, true, ExecuteVerb_FindInJournal);
                            verbs.Add(ExecuteViewInJournalVerb);
                        }
                        ImageSource icFindInMap = ManagedResources.FindResourceImageSource("Maps_FindInMap", GuiStaticLibrary.ContextMenuIconSize);
                        AddInCommand ExecuteGotomapVerb = new AddInCommand(strPanelLite, strDataType, coreDSOs, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), icFindInMap, 2, true, ExecuteVerb_FindInMap);
                        verbs.Add(ExecuteGotomapVerb);

                        ImageSource icSync = ManagedResources.FindResourceImageSource("IntrusionPanel_Sync", GuiStaticLibrary.ContextMenuIconSize);
                        AddInCommand ExecuteGetPartitionMappingVerb = new AddInCommand(strPanelLite, strDataType, coreDSOs, "DSC_Panel_Get_Partition_Zone_Mapping", ManagedResources.FindResourceString("DSC_Panel_Get_Partition_Zone_Mapping"), icSync, 3, true, ExecuteVerb_GetPartition);
                        verbs.Add(ExecuteGetPartitionMappingVerb);

                        break;
                    case VerbContext.Map:
                        break;
                    default:
                        break;
                }
            }

            // The verb list is written into the incoming DataSet under "Verbs", the "out" argument
            // declared when GetVerbs was published, and that same DataSet is returned.
            JALBERIO.Unified.Client.Framework.Utilities.SetArgValue(ref methodArgs, "Verbs", verbs);

            return methodArgs;
        }

        /// <summary>
        /// The verb handlers receive the clicked AddInVerb as sender; a different sender becomes
        /// null through the "as" cast before reaching the shared library call.
        /// </summary>
        private bool ExecuteVerb_New(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessNewVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_Edit(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_GetPartition(object sender, EventArgs e)
        {
            // Partition mapping acts on the first selected object only; any other selected objects
            // are ignored.
            var selectedVerb = sender as AddInVerb;

            CoreDSO scp = null;

            if (selectedVerb != null)
            {
                if (selectedVerb.DsoList.Count > 0)
                {
                    scp = selectedVerb.DsoList[0];
                }
            }

            // With no verb or an empty selection the action stops at once and reports false.
            if (scp == null)
                return false;

            //----------------------------check online------------------
            DSCPanelOnlineStatus onlinestats = (DSCPanelOnlineStatus)scp["OnlineStatus"];
            // Checks run in order: online, enabled, not already fetching, and no busy partition.
            // Each failure shows an error box and returns false before any request is sent.
            if (onlinestats != DSCPanelOnlineStatus.Online)
            {
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DSCMessagePanelNotOnline"), ManagedResources.FindResourceString("DSCMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            //----------------------------check enable------------------
            bool isenabled = (bool)scp["Enabled"];
            // A disabled panel is refused even when it is online.
            if (!isenabled)
            {
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DSCMessagePanelDisabled"), ManagedResources.FindResourceString("DSCMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            //----------------------------check alreadyget------------------
            bool isalreadyGetMapping = (bool)scp["IsGettingDSCPartition"];
            // The panel's IsGettingDSCPartition flag blocks a second request while one is already
            // running.
            if (isalreadyGetMapping)
            {
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DSCMessagePanelGetMapping"), ManagedResources.FindResourceString("DSCMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            // Queries every DSCPartition whose PanelID equals this panel's ObjectID. Page 1 with
            // Int32.MaxValue as the page size fetches all matches in one page.
            object[] Arguments = new object[] { scp["ObjectID"] };
            ObservableCollectionCriteria coll = new ObservableCollectionCriteria
            {
                TypeFullName = "ConnectedPro.Common.DSC.Objects.DSCPartition",
                WhereClause = "PanelID=?",
                Arguments = Arguments,
                PageNumber = 1,
                PageSize = Int32.MaxValue
            };
            // The result is cast straight to ObservableDSOCollection, so the query is expected to
            // return that collection type.
            object obj = ClientServerConnection.Instance.FindObservableCollection(coll, false);

            var objloads = ((ObservableDSOCollection)obj).ToArray();
            foreach (var ob in objloads)
            {
                DSCPartitionArmedStatus partState = (DSCPartitionArmedStatus)ob["ArmedStatus"];
                DSCPartitionAlarmStatus alarmState = (DSCPartitionAlarmStatus)ob["AlarmStatus"];
                // One partition that is fully armed, part armed or in alarm blocks the whole
                // request. For example, three partitions with one PartArmed show the busy message
                // and return false.
                if (partState == DSCPartitionArmedStatus.FullArmed || partState == DSCPartitionArmedStatus.PartArmed || alarmState == DSCPartitionAlarmStatus.Alarm)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DSCMessagePartitionIsArmedAlarmBusy"), ManagedResources.FindResourceString("DSCMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }
            }

            // The request event carries a null first argument and the panel's ObjectID. It goes to
            // the client interface engine's Notify method together with the panel and true.
            var e1 = new GetPartitionZoneMappingEventArgs(null, (int)scp["ObjectID"]);
            var result = ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { scp, e1, true });
            // Only a non-null result carrying an Exception counts as a failure; a null result goes
            // on to open the dialog.
            if (result != null && result.Exception != null)
            {
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DSCMessageFailed"), ManagedResources.FindResourceString("DSCMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                // The partition window is modal and owned by the main window, so ShowDialog blocks
                // this handler until the user closes it.
                WpfApplication1.GetPartitionWPFFrom showpartform = new WpfApplication1.GetPartitionWPFFrom(scp);
                showpartform.Owner = Application.Current.MainWindow;
                showpartform.ShowDialog();
            }


            // True is returned after either branch, including the one that showed the failure
            // message.
            return true;
        }


        /// <summary>
        /// Viewing a keypad goes through the same edit processing as the Edit verb.
        /// </summary>
        private bool ExecuteVerb_ViewKeypad(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, HostSystem);
        }

        void WinDSCKKeypad_Closed(object sender, EventArgs e)
        {
            // Removes the closed keypad window from _KeypadCollection, keyed by the Guid stored
            // under "GUID" on the window's KeypadInstance.
            WpfApplication1.WinRENBELIXKeypad formKeypad = sender as WpfApplication1.WinRENBELIXKeypad;
            _KeypadCollection.Remove((Guid)formKeypad.KeypadInstance["GUID"]);
        }

        private bool ExecuteVerb_FindInJournal(object sender, EventArgs e)
        {
            // Sends the selected objects to the Host's DataVisualizer as search objects under the
            // "objects" argument.
            AddInVerb verb = sender as AddInVerb;

            if (verb != null)
            {
                if (verb.DsoList.Count > 0)
                {
                    var jargs = JALBERIO.Unified.Client.Framework.Utilities.GenerateArgs("objects", verb.DsoList);
                    InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", jargs);
                }
            }

            // Returns true even when there was no verb or nothing was selected and so nothing was
            // sent.
            return true;
        }
        
        /// <summary>
        /// Delete is the only shared-library handler here that is not passed HostSystem.
        /// </summary>
        private bool ExecuteVerb_Delete(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
        }

        private bool ExecuteVerb_ShowAll(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessShowAllVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_View(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessViewVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_FindInMap(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessFindInMap(sender as AddInVerb, HostSystem);
        }

        /// <summary>
        /// Used to get all the DSC Panel class images
        /// </summary>
        /// <param name="methodArgs"></param>
        /// <returns></returns>
        public virtual DataSet GetClassImages(DataSet methodArgs)
        {
            // The two output lists line up by index: one image name per state name.
            List<string> imageNames = new List<string>();
            List<string> imageStates = new List<string>();

            string fullname = JALBERIO.Unified.Client.Framework.Utilities.GetArgValue<string>(methodArgs, "Datatype", string.Empty);
            Guid typeGuid = JALBERIO.Unified.Client.Framework.Utilities.GetArgValue<Guid>(methodArgs, "TypeGuid", Guid.Empty);
            // Looks up one DSO of the given type by the GUID passed as "TypeGuid". Missing
            // arguments default to an empty string and Guid.Empty.
            CoreDSO scp = ClientServerConnection.Instance.FindCoreDSO(fullname, "GUID = ?", new object[] { typeGuid }, false) as CoreDSO;

            // When the object is found, one image with its standard state label is listed;
            // otherwise both lists go back empty.
            if (scp != null)
            {
                imageNames.Add("LanneDex.NextGen.AccessMisc_APCClassImage");
                imageStates.Add(ManagedResources.FindResourceString("DSC_Map_StandardState"));
            }

            
            // Both lists are written into the incoming DataSet, which is returned as the reply.
            JALBERIO.Unified.Client.Framework.Utilities.SetArgValue(ref methodArgs, "ImageNames", imageNames);
            JALBERIO.Unified.Client.Framework.Utilities.SetArgValue(ref methodArgs, "ImageStates", imageStates);
            return methodArgs;
        }


        /// <summary>
        /// The main managed type, read by UITypeNames and AddInInfo and used by GetVerbs as the
        /// fallback Type when the data type argument is not a string.
        /// </summary>
        public Type _liteObjectType = typeof(PanelLite);
        public static readonly string DenyExecuteLockDoor = "LanneDex.Crossfire.Common.Core.DenyExecuteLockDoor";

        // Dictionaries of health states for different DSC state properties
        private static Dictionary<int, StateInfo> _communicationStateDictionary = null;
        private static Dictionary<int, StateInfo> _troubleStateDictionary = null;
        private static Dictionary<int, StateInfo> _tamperStateDictionary = null;

        #region IDisposable methods implementations
        /// <summary>
        /// The standard dispose pattern: Dispose(true) runs Shutdown, which withdraws the class
        /// image source method, and the finalizer is suppressed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Shutdown runs only on an explicit dispose, not when called with false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                Shutdown();
        }
        #endregion

        /// <summary>
        /// Per-instance table of open keypad windows keyed by the keypad's Guid;
        /// WinDSCKKeypad_Closed removes a window's entry when it closes.
        /// </summary>
        private Dictionary<Guid, WpfApplication1.WinRENBELIXKeypad> _KeypadCollection = new Dictionary<Guid, WpfApplication1.WinRENBELIXKeypad>();
    }
}
