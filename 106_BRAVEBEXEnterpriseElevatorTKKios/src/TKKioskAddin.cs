/*
 * Registers the kiosk add-in with the client host and answers the host's calls for that data type.
 * At load, PublishEventsAndMethods lists GetVerbs, GetHealthInfo, GetJournalToAlertMaps and
 * GetClassImageSource in a publication and binds each one to a handler here. Shutdown later
 * removes the class image method again. The host learns which UI classes to load from UITypeNames
 * (Edit, ClassImage, ReceiverContextMenu, ServerHealthImage) and reads add-in metadata from
 * AddInInfo. The factory overrides at the end create ClassImageSource objects whose
 * LoadCustomImage picks the status icon. Dispose routes to Shutdown, so disposing an instance also
 * unpublishes it.
 */
namespace BRAVEBEX.Enterprise.Elevator.TK.KioskAddin
{
    using JALBERIO.Unified.Client.Core.Misc;
    using JALBERIO.Unified.Client.Core.Misc.HealthMonitoring;
    using JALBERIO.Unified.Client.Core.MiscControls;
    using JALBERIO.Unified.Client.Framework;
    using JALBERIO.Unified.Client.Framework.AddIn;
    using JALBERIO.Unified.Client.Framework.Interfaces;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using System;
    using System.AddIn;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Reflection;
    using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;

    /// <summary>
    /// The attribute name must match the DRATENEXKioskAddin constant, which is used as the publisher
    /// name for GetVerbs and GetJournalToAlertMaps.
    /// </summary>
    [AddIn("DRATENEXKioskAddin")]
    public class TKKioskAddin : AddInBase, IDisposable
    {
        /// <summary>
        /// Add-InName.
        /// </summary>
        private const string DRATENEXKioskAddin = "DRATENEXKioskAddin";

        /// <summary>
        /// Static, so all instances share it. It maps each CommunicationStateEnum value, as an int,
        /// to its health StateInfo, is built on the first GetOnlineStatusInfo call, and is never
        /// rebuilt after that.
        /// </summary>
        private static Dictionary<int, StateInfo> _onlineStateDictionary;

        /// <summary>
        /// Retrieve this Type's liteobject Type object
        /// </summary>
        private Type _liteObjectType = typeof(BelreRenESKioskLite);

        #region IAddIn methods

        /// <summary>
        /// Calls "GetClassImageSourceCore" and passes alll parameters to this method.
        /// </summary>
        private DataSet GetClassImageSource(DataSet methodArgs)
        {
            // The generic argument is StateImageSourceBase, the base class of the ClassImageSource
            // objects that the factory overrides below return.
            return GetClassImageSourceCore<StateImageSourceBase>(methodArgs);
        }

        /// <summary>
        /// Called when this instance is being loaded.  The addin should use this opportunity to
        /// publish any methods being provided and subscribe to any events it is interested in.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            // Fill in information about what this AddIn provides and publish
            DataSet publication = Utilities.CreatePublication(InstanceId);

            // The finally block disposes the publication even if a row add, a registration or the
            // publish call throws.
            try
            {
                // Each row holds, in order: publisher, method name, argument directions, argument
                // types, argument names and description. The three comma-separated lists are
                // positional, so for GetVerbs the fifth entries, out, List<AddinVerb> and Verbs,
                // all describe the same argument.
                DataTable methodList = publication.Tables["Methods"];

                // Add Method for Retrieving AddIn Verbs
                methodList.Rows.Add(new object[] { DRATENEXKioskAddin, "GetVerbs", "in,in,in,in,out", "string,string,CoreDSO,string,List<AddinVerb>", "Context,Datatype,Instance,ExecuteVerb,Verbs", "Retrieve this addins list of supported verbs." });
                // The publisher and method name given here must match the row above, so that the
                // host routes the published call to this handler.
                RegisterMethodHandler(DRATENEXKioskAddin, "GetVerbs", new ACVSMethodHandler(GetVerbs));

                // Method to get health info
                methodList.Rows.Add(new object[] { typeof(BelreRenESKioskLite).FullName, "GetHealthInfo", "in, out", "CoreDSO, HealthInfo", "DataObject, HealthInfo", "Retrieve the BelreRen Kiosk health information" });
                // This method is published under the lite type's full name rather than the add-in
                // name, so it is tied to the kiosk data type.
                RegisterMethodHandler(typeof(BelreRenESKioskLite).FullName, "GetHealthInfo", new ACVSMethodHandler(this.GetHealthInfo));

                // Method to get JournalToAlertMaps
                methodList.Rows.Add(new object[] { DRATENEXKioskAddin, "GetJournalToAlertMaps", "out,out", "Type[],Dictionary<string, EnumInfo[]>[]", "AlertSourceType,JournalToAlertMap", "get the datatypes and the Alert Messages that it supports" });
                RegisterMethodHandler(DRATENEXKioskAddin, "GetJournalToAlertMaps", new ACVSMethodHandler(this.GetJournalToAlertMaps));

                //Publish GetClassImageSource method
                PublishGetClassImageSourceMethod(methodList, new ACVSMethodHandler(GetClassImageSource));

                // Publish the information
                PublishEventsAndMethods(InstanceId, publication);
            }
            finally
            {
                // Dispose of publication, all required objects will be duplicated and stored elsewhere
                publication.Dispose();
            }
        }

        /// <summary>
        /// Answers the published GetHealthInfo call. It returns a "HealthInfo" argument that is
        /// null when the data object is missing or not a kiosk; otherwise it is filled with device
        /// and status properties.
        /// </summary>
        public DataSet GetHealthInfo(DataSet methodArgs)
        {
            // Defaults to null when the caller passed no DataObject argument.
            CoreDSO dsoServer = Utilities.GetArgValue<CoreDSO>(methodArgs, "DataObject", null);

            if (dsoServer == null)
            {
                return Utilities.GenerateArgs("HealthInfo", null);
            }

            // The as-cast yields null for any data object whose lite form is not the kiosk lite
            // type.
            BelreRenESKioskLite serverLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(dsoServer) as BelreRenESKioskLite;
            if (serverLite == null)
            {
                return Utilities.GenerateArgs("HealthInfo", null);
            }

            // A new HealthInfo is built on every call; only the state dictionary inside it is
            // shared between calls.
            HealthInfo host = new HealthInfo();

            // The helpers below always return a list, so these null checks never skip anything as
            // the code stands.
            IEnumerable<DeviceInfoProperty> deviceInfo = GetDeviceInfo(serverLite);
            if (deviceInfo != null)
            {
                host.DeviceInfo.AddRange(deviceInfo);
            }

            IEnumerable<StatusInfoProperty> statusInfo = GetStatusInfo(serverLite);
            if (statusInfo != null)
            {
                host.StatusInfo.AddRange(statusInfo);
            }

            return Utilities.GenerateArgs("HealthInfo", host);
        }

        /// <summary>
        /// Reports a single device property, the object's Name, with its display label looked up
        /// from resources.
        /// </summary>
        private static IEnumerable<DeviceInfoProperty> GetDeviceInfo(BelreRenESKioskLite serverLite)
        {
            List<DeviceInfoProperty> deviceInfoProperties = new List<DeviceInfoProperty>();

            // Add Name
            deviceInfoProperties.Add(new DeviceInfoProperty { PropertyName = "Name", DisplayName = ManagedResources.FindResourceString("JALBERIO.Unified.Client.Core.Misc.DsoLiteBase_Name"), PropertyValue = serverLite.Name });

            return deviceInfoProperties;
        }

        /// <summary>
        /// The result always holds exactly one entry, because GetOnlineStatusInfo never returns
        /// null.
        /// </summary>
        private static IEnumerable<StatusInfoProperty> GetStatusInfo(BelreRenESKioskLite serverLite)
        {
            List<StatusInfoProperty> statusInfoProperties = new List<StatusInfoProperty>();

            StatusInfoProperty onlineStatusInfo = GetOnlineStatusInfo(serverLite);
            if (onlineStatusInfo != null)
            {
                statusInfoProperties.Add(onlineStatusInfo);
            }

            return statusInfoProperties;
        }

        /// <summary>
        /// Exposes every possible state through States and marks the object's state through
        /// CurrentState. For example, an Offline kiosk selects the entry keyed by
        /// (int)CommunicationStateEnum.Offline.
        /// </summary>
        private static StatusInfoProperty GetOnlineStatusInfo(BelreRenESKioskLite serverLite)
        {
            StatusInfoProperty statusProperty = new StatusInfoProperty
            {
                Name = "CommunicationStatus",
                DisplayName = ManagedResources.FindResourceString("TKKioskAddin_CommunicationStatus"),
                Type = typeof(CommunicationStateEnum)
            };

            // Lazy first-use build; the three entries cover Unknown, Online and Offline.
            if (_onlineStateDictionary == null)
            {
                _onlineStateDictionary = new Dictionary<int, StateInfo>
                {
                    { (int)CommunicationStateEnum.Unknown, HealthMonitoringHelper.GetHealthStateInfo(CommunicationStateEnum.Unknown) },
                    { (int)CommunicationStateEnum.Online, HealthMonitoringHelper.GetHealthStateInfo(CommunicationStateEnum.Online) },
                    { (int)CommunicationStateEnum.Offline, HealthMonitoringHelper.GetHealthStateInfo(CommunicationStateEnum.Offline) }
                };
            }

            // Every returned property references the same shared dictionary instance.
            statusProperty.States = _onlineStateDictionary;
            // ContainsKey keeps a status value outside the three cached ones from throwing; in
            // that case CurrentState is simply left unset.
            if (_onlineStateDictionary != null && _onlineStateDictionary.ContainsKey((int)serverLite.CommunicationStatus))
            {
                // The status is cast to int to match how the dictionary was keyed when it was
                // built.
                statusProperty.CurrentState = _onlineStateDictionary[(int)serverLite.CommunicationStatus];
            }

            return statusProperty;
        }

        /// <summary>
        /// Retrieves a dictionary of alert messages that this AddIn supports
        /// </summary>
        /// <returns>Returns a dictionary of alert messages supported by this AddIn</returns>
        public DataSet GetJournalToAlertMaps(DataSet methodArgs)
        {
            // The kiosk lite type is the only alert source this add-in reports.
            Type[] objectTypeArray = new Type[1];
            objectTypeArray[0] = typeof(BelreRenESKioskLite);

            // One entry, keyed by the journal message type name, listing the communication states
            // that can raise alerts.
            Dictionary<string, EnumInfo[]> mapDictionary = new Dictionary<string, EnumInfo[]>();

            // The map is looked up by the journal message type name, so the key is that name.
            mapDictionary.Add("BRAVEBEX.Enterprise.Victor.JournalHelper.JournalElevatorMessage",
                              new EnumInfo[] {new EnumInfo()
                                             {
                                                // EnumValueNames and TranslatedEnumValueNames are
                                                // index-aligned: Offline, Online, Unknown in both.
                                                // Reordering one without the other would pair names
                                                // with the wrong translations.
                                                EnumType = typeof(CommunicationStateEnum),
                                                EnumValueNames = new string[] {CommunicationStateEnum.Offline.ToString(),
                                                                               CommunicationStateEnum.Online.ToString(),
                                                                               CommunicationStateEnum.Unknown.ToString()},
                                                TranslatedEnumValueNames = new string[] {ManagedResources.GetTranslatedEnumValue(typeof(CommunicationStateEnum), CommunicationStateEnum.Offline.ToString()),
                                                                                         ManagedResources.GetTranslatedEnumValue(typeof(CommunicationStateEnum), CommunicationStateEnum.Online.ToString()),
                                                                                         ManagedResources.GetTranslatedEnumValue(typeof(CommunicationStateEnum), CommunicationStateEnum.Unknown.ToString())},
                             } });

            // Add these values to the output dataset before returning to the caller
            Utilities.SetArgValue(ref methodArgs, "AlertSourceType", objectTypeArray);
            // Both outputs are written into the caller's own argument DataSet, and that same
            // object is returned.
            Utilities.SetArgValue(ref methodArgs, "JournalToAlertMap", mapDictionary);

            return methodArgs;
        }

        /// <summary>
        /// Called by host before a system looks at this AddIn and gets a list of all UI extensions.
        /// </summary>
        public override DataSet UITypeNames
        {
            get
            {
                DataSet uiTypeNames;
                DataTable table;

                // GenerateArgs takes name/value pairs and starts the table with its first row,
                // which binds the Edit verb for the lite type to the Edit class in this assembly.
                uiTypeNames = Utilities.GenerateArgs("Type", _liteObjectType.FullName, "Verb", "Edit", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(Edit).FullName);
                // The rows added below go into this same first table, so the host receives one
                // table with four rows.
                table = uiTypeNames.Tables[0];

                // Display Class Image
                Utilities.AddRowToTable(
                    ref table,
                    new object[]
                    {
                        "Type", typeof(BelreRenESKioskLite).ToString(),
                        "Verb", "ClassImage",
                        "Assembly", Assembly.GetExecutingAssembly().Location,
                        "Class", typeof(ClassImage).FullName
                    });

                // Context Menu
                Utilities.AddRowToTable(
                    ref table,
                    new object[]
                    {
                        "Type", this._liteObjectType.FullName,
                        "Verb", "ContextMenu",
                        "Assembly", typeof(ReceiverContextMenu).Assembly.Location,
                        "Class", typeof(ReceiverContextMenu).FullName
                    });

                // Health Image
                Utilities.AddRowToTable(
                    ref table,
                    new object[]
                    {
                        "Type", typeof(BelreRenESKioskLite).FullName,
                        "Verb", "HealthImage",
                        "Assembly", Assembly.GetExecutingAssembly().Location,
                        "Class", typeof(ServerHealthImage).FullName
                    });

                // Rows in order: Edit, ClassImage, ContextMenu, HealthImage. Each row names a
                // type, a verb, an assembly path and a class.
                return uiTypeNames;
            }
        }

        /// <summary>
        /// Called by the host after an add-in is loaded to ask about metadata. 
        /// </summary>
        public override DataSet AddInInfo
        {
            get
            {
                // The header is looked up before the DataSet exists, so a failure here has nothing
                // to dispose.
                string headerString = ManagedResources.FindResourceString("TKKioskAddin_Header");
                DataSet ret = new DataSet("AddInInfo"); // DataSet name must be set to "AddInInfo"

                try
                {
                    // Invariant culture keeps the DataSet's formatting and comparisons independent
                    // of the user's locale.
                    ret.Locale = CultureInfo.InvariantCulture;

                    // The table name is prefixed with "GALDARA" plus the instance id, which keeps
                    // it distinct for each of the multiple instances allowed by MultiInstance.
                    DataTable addinColl = Utilities.GenerateTable("TK" + InstanceId, new object[]
                    { 
                        "AddInName", DRATENEXKioskAddin,
                        "AddInInstance", InstanceId,
                        "DisplayName", headerString,
                        "TypeList", new Type[] { _liteObjectType },
                        "MultiInstance", true,
                        "Unloadable", true,
                        "IsHost", false,
                        "IsGUI", true,
                        "GUIPosition", string.Empty,
                        "HasVerbs", true,
                        "RoleBaseTypeList", new Type[] { this._liteObjectType, typeof(BelreRenESKioskLite) },
                        "RoleTabTypeList", new string[] { "TKKioskSystemAddin_Setup" },
                        "RoleGroupTypeList", new string[] { "TKKioskSystemAddin_Group" },
                        "RoleIconTypeList", new string[] { "4610-ElevatorKiosk" }
                    });

                    // The table now belongs to ret, so disposing ret below also covers it.
                    ret.Tables.Add(addinColl);

                    return ret;
                }
                catch (Exception)
                {
                    // On any failure the partly built DataSet is disposed before rethrowing. The
                    // bare throw keeps the original exception and its stack trace.
                    ret.Dispose();
                    throw;
                }
            }
        } // End of AddInInfo Method

        /// <summary>
        /// Builds the verb list for one context. None or Collection gives six verbs with no icon
        /// and no handler. ClassImage gives a ShowAll command. Instance gives Edit and Delete, plus
        /// journal and map search when exactly one object is selected. The list is returned in the
        /// "Verbs" argument.
        /// </summary>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            string AddInName = DRATENEXKioskAddin;
            // Without a "Datatype" argument, verbs are built for the kiosk lite type.
            string serverTypeName = Utilities.GetArgValue(methodArgs, "Datatype", this._liteObjectType.FullName);
            string context = Utilities.GetArgValue(methodArgs, "Context", VerbContext.None.ToString());

            // Enum.Parse is case-sensitive and throws ArgumentException if the "Context" text is
            // not a VerbContext name.
            VerbContext vContext = (VerbContext)Enum.Parse(typeof(VerbContext), context);
            // A missing argument, or one that is not a CoreDSO array, leaves instances null. The
            // verbs are then built with a null instance list.
            CoreDSO[] instances = Utilities.GetArgValue(methodArgs, "Instance", null as object) as CoreDSO[];

            List<AddInVerb> verbs = new List<AddInVerb>();

            if ((vContext == VerbContext.None) || (vContext == VerbContext.Collection))
            {
                verbs.Add(new AddInVerb(AddInName, serverTypeName, instances, "LanneDex.CrossFire.Common.Core.DenyCreate", ManagedResources.FindResourceString("New"), null, 0, true, null));
                verbs.Add(new AddInVerb(AddInName, serverTypeName, instances, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("Show"), null, 0, true, null));
                verbs.Add(new AddInVerb(AddInName, serverTypeName, instances, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), null, 0, true, null));
                verbs.Add(new AddInVerb(AddInName, serverTypeName, instances, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"), null, 0, true, null));
                verbs.Add(new AddInVerb(AddInName, serverTypeName, instances, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), null, 0, true, null));

                // Verifies that the AddIn supports find in Journal Window
                verbs.Add(new AddInVerb(AddInName, serverTypeName, instances, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"), null, 0, true, null));
            }
            else if (vContext == VerbContext.ClassImage)
            {
                // The class image verb uses the plain kiosk icon at its default size.
                System.Windows.Media.ImageSource sampleImage = ManagedResources.FindResourceImageSource("4610-ElevatorKiosk");
                AddInCommand show = new AddInCommand(AddInName, serverTypeName, instances, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("ShowAll"), sampleImage, 1, true, ExecuteVerb_ShowAll, false);
                verbs.Add(show);
            }
            else if (vContext == VerbContext.Instance)
            {
                // The Edit and Delete icons are requested at small icon size for menu use.
                System.Windows.Media.ImageSource editImage = ManagedResources.FindResourceImageSource("4610-ElevatorKiosk-Edit", GuiStaticLibrary.SmallIconSize);
                System.Windows.Media.ImageSource deleteImage = ManagedResources.FindResourceImageSource("4610-ElevatorKiosk-Delete", GuiStaticLibrary.SmallIconSize);
                verbs.Add(new AddInCommand(AddInName, serverTypeName, instances, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), editImage, 0, true, ExecuteVerb_Edit, false));
                verbs.Add(new AddInCommand(AddInName, serverTypeName, instances, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"), deleteImage, 0, true, ExecuteVerb_Delete, false));


                // Journal and map searches need exactly one object. With null, empty or multiple
                // instances, only Edit and Delete are offered.
                if (instances != null && instances.Length == 1)
                {
                    AddInVerb findInJournal = new AddInCommand(AddInName, serverTypeName, instances, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"), ManagedResources.FindResourceImageSource("_Journal_Find_in_Journal", GuiStaticLibrary.SmallIconSize), 2, true, this.ExecuteVerb_FindInJournal, false);
                    verbs.Add(findInJournal);

                    System.Windows.Media.ImageSource sampleImage = ManagedResources.FindResourceImageSource("Maps_FindInMap", GuiStaticLibrary.SmallIconSize);
                    verbs.Add(new AddInCommand(AddInName, serverTypeName, instances, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), sampleImage, 1, true, ExecuteVerb_FindInMap, false));
                }
            }
            // Any other context falls through to here and returns an empty list.
            Utilities.SetArgValue(ref methodArgs, "Verbs", verbs);

            return methodArgs;
        }

        /// <summary>
        /// Sends the verb's DsoList to the host's DataVisualizer as search objects. It returns true
        /// even when nothing was sent, for example when the sender is not an AddInVerb or the list
        /// is empty.
        /// </summary>
        private bool ExecuteVerb_FindInJournal(object sender, EventArgs e)
        {
            AddInVerb currentVerb = sender as AddInVerb;
            if (currentVerb != null)
            {
                // An empty selection skips the host call entirely.
                if (currentVerb.DsoList.Count > 0)
                {
                    DataSet dataSet = Utilities.GenerateArgs("objects", currentVerb.DsoList);
                    InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", dataSet);
                }
            }

            return true;
        }

        /// <summary>
        /// Adds nothing to the base startup.
        /// </summary>
        public override void Startup()
        {
            base.Startup();
        }

        /// <summary>
        /// Map search needs HostSystem passed along; the Delete wrapper below passes only the verb.
        /// </summary>
        private bool ExecuteVerb_FindInMap(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessFindInMap(sender as AddInVerb, HostSystem);
        }

        /// <summary>
        /// The sender is cast with as, so a non-verb sender reaches the library as null.
        /// </summary>
        private bool ExecuteVerb_ShowAll(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessShowAllVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_Edit(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_Delete(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
        }

        /// <summary>
        /// This is called by the host to tell the AddIn to get ready to be unloaded. The addin should remove
        /// links to all data objects and controls. Specific dispose operations should be done here rather than in
        /// the Dispose method.
        /// </summary>
        public override void Shutdown()
        {
            // The handler passed here must be for the same method given to
            // PublishGetClassImageSourceMethod. It is removed before base.Shutdown runs.
            UnpublishGetClassImageSourceMethod(new ACVSMethodHandler(GetClassImageSource));
            base.Shutdown();
        }

        /// <summary>
        /// Disposes resources
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) runs Shutdown. SuppressFinalize then tells the GC that no finalizer
            // call is needed.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes resources, shutting down this instance when called from Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // When disposing is false, nothing is released.
            if (disposing)
            {
                Shutdown();
            }
        }

        #endregion

        #region ImageHelperBase implementation

        /// <summary>
        /// Invoked to create a ClassImageSource object for the specified
        /// CoreDso value.
        /// </summary>
        protected override object GetClassImageSourceFromDataObject(object dataObject)
        {
            //If the dataObject is not a CoreDSO, then stop processing further
            if (!(dataObject is CoreDSO))
            {
                // A non-CoreDSO argument gives null rather than a default image source.
                return null;
            }

            //Create an instance of ClassImageSource class
            return new ClassImageSource(dataObject as CoreDSO);
        }

        /// <summary>
        /// Invoked to create a ClassImageSource object for the specified
        /// type.
        /// </summary>
        protected override object GetClassImageSourceFromClientType(Type type)
        {
            // The type is ignored. The returned source has no data object, so its LoadCustomImage
            // leaves the current key unchanged.
            return new ClassImageSource();
        }

        /// <summary>
        /// Invoked to create a ClassImageSource object for the specified
        /// type name.
        /// </summary>
        protected override object GetClassImageSourceFromClientTypeName(string typeName)
        {
            // The type name is ignored, just as the type is in the overload above.
            return new ClassImageSource();
        }

        /// <summary>
        /// Invoked to create the default ClassImageSource object.
        /// </summary>
        protected override object GetDefaultClassImageSource()
        {
            // Same data-object-free source as the two overloads above.
            return new ClassImageSource();
        }
        #endregion
    }
}
