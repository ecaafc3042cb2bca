/*
 * Connects the ITV2 virtual zone object type to the host client. PublishEventsAndMethods fills a
 * publication DataSet with rows describing GetVerbs, GetHealthInfo, GetJournalToAlertMaps and the
 * class-image method, registers a handler for each, and then hands the whole set to the host. The
 * host calls those handlers with DataSet arguments and reads results from the DataSet they return.
 * UITypeNames and AddInInfo tell the host which edit, class-image and context-menu classes to load
 * for Itv2VirtualZoneLite objects. Verb callbacks delegate to GuiStaticLibrary helpers, and
 * Shutdown, also reached through Dispose, withdraws the class-image method before the base
 * shutdown.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.AddIn;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.Misc.HealthMonitoring;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using JALBERIO.Unified.Client.Framework.ACVSEvents;
using System.Diagnostics;
using System.Windows.Media;
using JALBERIO.Unified.Client.Framework;
using System.Reflection;
using System.Data;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Client.VictorIntrusionResourceObjects;

namespace IntrusionVirtualZoneAddin
{
    [AddIn("ITV2VirtualZoneAddin")]
    public class IntrusionVirtualZoneAddin : AddInBase, IDisposable
    {
        /// <summary>
        /// GetVerbs sets this to the DataServiceObject form of the first CoreDSO in its Instance
        /// argument. It keeps the value from the last call that passed an instance array.
        /// </summary>
        DataServiceObject dsoPoint;
        /// <summary>
        /// Passed as a method group to both the publish call and the Shutdown unpublish call, so
        /// both name the same handler.
        /// </summary>
        private DataSet GetClassImageSource(DataSet methodArgs)
        {
            return GetClassImageSourceCore<StateImageSourceBase>(methodArgs);
        }

        #region IDisposable Members

        /// <summary>
        /// Implementation of IDisposable
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose of unmanaged resources.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The unpublish and base shutdown run only on the explicit dispose path, when
                // disposing is true.
                Shutdown();
            }
        }
        #endregion

        /// <summary>
        /// Publish methods and events.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            // Starts a publication for this instance. Rows are added to its Methods table below,
            // and nothing reaches the host until the final PublishEventsAndMethods call.
            DataSet pubds = Utilities.CreatePublication(InstanceId);

            DataTable pubTable = pubds.Tables[Publication.Methods.ToString()];

            // Columns are owner, method name, argument directions, argument types, argument names
            // and description. The three comma lists line up by position, so GetVerbs takes
            // Context, Datatype, Instance and ExecuteVerb in and returns Verbs out.
            pubTable.Rows.Add(new object[] { Constants.Addin, "GetVerbs",
                                             "in,in,in,in,out", "string,string,CoreDSO,string,List<AddinVerb>",
                                             "Context,Datatype,Instance,ExecuteVerb,Verbs",
                                             "Retrieve this addins list of supported verbs." });

            // The handler is keyed by the same owner and method name as the row above, so both
            // strings must match that row.
            RegisterMethodHandler(Constants.Addin, "GetVerbs", new ACVSMethodHandler(GetVerbs));

            // HealthMonitoring
            pubTable.Rows.Add(new object[] { typeof(IntrusionLiteObjects.Itv2VirtualZoneLite).FullName, "GetHealthInfo",
                                             "in, out", "CoreDSO, HealthInfo",
                                             "DataObject, HealthInfo",
                                             "Retrieve the ITV2 virtual Zones's health information" });

            // Health info is registered under the lite type's full name instead of the add-in
            // name, matching the first column of its row, so the host finds it by object type.
            RegisterMethodHandler(typeof(IntrusionLiteObjects.Itv2VirtualZoneLite).FullName, "GetHealthInfo", new ACVSMethodHandler(GetHealthInfo));

            // Declares two outputs and no inputs: the alert source types and the map from journal
            // message type to enum values, both filled in by GetJournalToAlertMaps.
            pubTable.Rows.Add(new object[] { Constants.Addin, "GetJournalToAlertMaps",
                                             "out,out", "Type,Dictionary<string, EnumInfo[]>",
                                             "AlertSourceType,JournalToAlertMap",
                                             "get the datatypes and the Alert Messages that it supports" });

            // Keyed by the add-in name, matching the row above.
            RegisterMethodHandler(Constants.Addin, "GetJournalToAlertMaps", new ACVSMethodHandler(GetJournalToAlertMaps));

            // ClassImageSource
            PublishGetClassImageSourceMethod(pubTable, GetClassImageSource);

            // Publish everything.
            PublishEventsAndMethods(InstanceId, pubds);
        }
        
        /// <summary>
        /// Reports that Itv2VirtualZoneLite objects are alert sources, and that a
        /// JournalIntrusionMessage maps to the ZoneOpenCloseStatus values Open and Close with their
        /// translated names. Both results are written into the incoming DataSet, which is then
        /// returned.
        /// </summary>
        public DataSet GetJournalToAlertMaps(DataSet methodArgs)
        {
            // An array so that more source types could be listed; here it holds only the virtual
            // zone lite type.
            Type[] alertSourceTypeArray = { typeof(IntrusionLiteObjects.Itv2VirtualZoneLite) };

            // The key is the message type's name string. EnumValueNames and
            // TranslatedEnumValueNames are parallel arrays, so index 0 is Open and index 1 is
            // Close in both.
            Dictionary<string, EnumInfo[]> eventsToAlertsDictionary = new Dictionary<string, EnumInfo[]>
                            {
                                {
                                    typeof(JournalIntrusionMessage).ToString(), new[]
                                                       {
                                                           new EnumInfo
                                                               {
                                                                   EnumType = typeof(BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneOpenCloseStatus)
                                                                   ,
                                                                   EnumValueNames = new[] { BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneOpenCloseStatus.Open.ToString(), BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneOpenCloseStatus.Close.ToString() }
                                                                   ,
                                                                   TranslatedEnumValueNames = new string[] { ManagedResources.GetTranslatedEnumValue(typeof(BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneOpenCloseStatus), BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneOpenCloseStatus.Open.ToString()), ManagedResources.GetTranslatedEnumValue(typeof(BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneOpenCloseStatus), BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneOpenCloseStatus.Close.ToString()) }
                                                               }
                                                       }
                                }
                            };                  

            // Outputs are set into the caller's DataSet by reference, so the reply carries them
            // alongside the original arguments.
            Utilities.SetArgValue(ref methodArgs, Publication.AlertSourceType.ToString(), alertSourceTypeArray);
            Utilities.SetArgValue(ref methodArgs, Publication.JournalToAlertMap.ToString(), eventsToAlertsDictionary);

            return methodArgs;
        }

        /// <summary>
        /// Answers the health request for one zone with a HealthInfo holding a Name device row and
        /// an OpenCloseStatus status row. A missing DataObject argument, or one that is not an ITV2
        /// virtual zone, gets a reply whose HealthInfo value is null.
        /// </summary>
        public DataSet GetHealthInfo(DataSet methodArgs)
        {
            var coreDso = Utilities.GetArgValue<CoreDSO>(methodArgs, Publication.DataObject.ToString(), null);
            if (coreDso == null)
            {
                return Utilities.GenerateArgs(Publication.HealthInfo.ToString(), null);
            }

            // Converts to the lite object so Name and OpenCloseStatus can be read. A CoreDSO of
            // another type gives null here.
            var zoneLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDso) as IntrusionLiteObjects.Itv2VirtualZoneLite;
            if (zoneLite == null)
            {
                return Utilities.GenerateArgs(Publication.HealthInfo.ToString(), null);
            }
            var healthInfo = new JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.HealthInfo();

            // Device rows and status rows are built by separate helpers and appended in that
            // order.
            var devInfo = GetDeviceInfo(zoneLite);

            if (devInfo != null)
            {
                healthInfo.DeviceInfo.AddRange(devInfo);
            }

            var statusInfo = GetStatusInfo(zoneLite);

            if (statusInfo != null)
            {
                healthInfo.StatusInfo.AddRange(statusInfo);
            }

            // The reply is a fresh argument set holding only HealthInfo, not the incoming
            // methodArgs.
            return Utilities.GenerateArgs(Publication.HealthInfo.ToString(), healthInfo);
        }

        /// <summary>
        /// Builds the single device row. PropertyName is the fixed key "Name", the label comes from
        /// the DsoLiteBase_Name resource, and the value is the zone's Name.
        /// </summary>
        private static IEnumerable<JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.DeviceInfoProperty> GetDeviceInfo(IntrusionLiteObjects.Itv2VirtualZoneLite zoneLite)
        {
            var propertyList = new List<JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.DeviceInfoProperty>
                                   {
                                       new JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.DeviceInfoProperty
                                           {
                                               PropertyName = "Name",
                                               DisplayName = ManagedResources.FindResourceString("JALBERIO.Unified.Client.Core.Misc.DsoLiteBase_Name"),
                                               PropertyValue = zoneLite.Name
                                           }
                                   };
            return propertyList;
        }

        /// <summary>
        /// Wraps the open/close property in a list, which stays empty if that helper gives null, so
        /// the caller can add the result directly.
        /// </summary>
        private static IEnumerable<JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.StatusInfoProperty> GetStatusInfo(IntrusionLiteObjects.Itv2VirtualZoneLite zoneLite)
        {
            var statusInfoPropertyList = new List<JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.StatusInfoProperty>();

            var openCloseStatusInfo = GetZoneOpenCloseStatusInfo(zoneLite);
            if (openCloseStatusInfo != null)
            {
                statusInfoPropertyList.Add(openCloseStatusInfo);
            }

            return statusInfoPropertyList;
        }
       
        /// <summary>
        /// Static cache built on the first health request and shared by every instance. It maps the
        /// integer value of each listed ZoneOpenCloseStatusLiteEnum member to its health StateInfo.
        /// </summary>
        private static Dictionary<int, JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.StateInfo> _zonesOpenCloseStateDictionary;
        /// <summary>
        /// Builds the OpenCloseStatus status row. States lists the known states, and CurrentState
        /// is looked up by the zone's status value. Example: a zone whose OpenCloseStatus is Open
        /// looks up (int)Open and gets the StateInfo built for Open.
        /// </summary>
        private static JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.StatusInfoProperty GetZoneOpenCloseStatusInfo(IntrusionLiteObjects.Itv2VirtualZoneLite zoneLite)
        {
            var itv2ZoneOpenCloseStatusInfoProperty = new JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.StatusInfoProperty
            {
                Name = "OpenCloseStatus",
                DisplayName = "OpenCloseStatus",
                Type = typeof(IntrusionLiteObjects.ZoneOpenCloseStatusLiteEnum)
            };

            // Only Close, Open and Unknown get a state entry; any other status value
            // leaves CurrentState unset.
            if (_zonesOpenCloseStateDictionary == null)
            {
                // Keys are the enum's integer values, so the lookup below can cast the zone's
                // status directly.
                _zonesOpenCloseStateDictionary = new Dictionary<int, JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.StateInfo>
                                                     {
                                                         {(int)IntrusionLiteObjects.ZoneOpenCloseStatusLiteEnum.Close, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.ZoneOpenCloseStatusLiteEnum.Close)},
                                                         {(int)IntrusionLiteObjects.ZoneOpenCloseStatusLiteEnum.Open, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.ZoneOpenCloseStatusLiteEnum.Open)},
                                                         {(int)IntrusionLiteObjects.ZoneOpenCloseStatusLiteEnum.Unknown, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.ZoneOpenCloseStatusLiteEnum.Unknown)}
                                                     };
            }

            // States is set even when CurrentState is left unset below.
            itv2ZoneOpenCloseStatusInfoProperty.States = _zonesOpenCloseStateDictionary;

            if (_zonesOpenCloseStateDictionary != null && _zonesOpenCloseStateDictionary.ContainsKey((int)zoneLite.OpenCloseStatus))
            {
                itv2ZoneOpenCloseStatusInfoProperty.CurrentState = _zonesOpenCloseStateDictionary[(int)zoneLite.OpenCloseStatus];
            }

            return itv2ZoneOpenCloseStatusInfoProperty;
        }

        #region Properties
        /// <summary>
        /// UITypeNames Property. Return a DataSet with appropriate DSO mapping
        /// information.  This data is used by the infrastructure to map a DSO
        /// to its GUI representation.
        /// </summary>
        public override DataSet UITypeNames
        {
            // Each row maps the lite type and a verb to an assembly path and a class: Edit to
            // VirtualZoneAddinEdit, ClassImage to VirtualZoneAddinClassImage, and ContextMenu to
            // VirtualZoneAddinContextMenu, all in this add-in's own assembly file.
            get
            {
                DataSet ds = Utilities.GenerateArgs("Type", typeof(IntrusionLiteObjects.Itv2VirtualZoneLite).ToString(),
                                           "Verb", ButtonVerb.Edit.ToString(),
                                           "Assembly", Assembly.GetExecutingAssembly().Location,
                                           "Class", typeof(VirtualZoneAddinEdit).FullName);

                // GenerateArgs created the first row. The other rows are appended to that same
                // first table.
                DataTable table = ds.Tables[0];
                Utilities.AddRowToTable(ref table, "Type", typeof(IntrusionLiteObjects.Itv2VirtualZoneLite).ToString(),
                                        "Verb", ButtonVerb.ClassImage.ToString(),
                                        "Assembly", Assembly.GetExecutingAssembly().Location,
                                        "Class", typeof(VirtualZoneAddinClassImage).FullName);


                // This row names the type by FullName while the first two use ToString(); for a
                // non-generic type both give the same text.
                Utilities.AddRowToTable(ref table, "Type", typeof(IntrusionLiteObjects.Itv2VirtualZoneLite).FullName,
                        "Verb", ButtonVerb.ContextMenu.ToString(),
                        "Assembly", Assembly.GetExecutingAssembly().Location,
                        "Class", typeof(VirtualZoneAddinContextMenu).FullName);

                return ds;
            }
        }

        /// <summary>
        /// AddInInfo Property. Return a DataSet with information about the AddIn.
        /// </summary>
        public override DataSet AddInInfo
        {
            // Returns one table, named "Object" plus InstanceId so each instance has its own table
            // name. It marks the add-in as a multi-instance, unloadable GUI add-in with verbs, and
            // links the lite type to the setup tab, group and icon role keys. The invariant locale
            // keeps comparisons in the set independent of the user's culture.
            get
            {
                DataSet allObjComp = new DataSet("AddInInfo") { Locale = System.Globalization.CultureInfo.InvariantCulture };
                DataTable info = Utilities.GenerateTable(String.Concat("Object", InstanceId),
                            "AddInName", "ITV2VirtualZoneAddin",
                            "AddInInstance", InstanceId,
                            "DisplayName", "Object",
                            "TypeList", new[] { typeof(IntrusionLiteObjects.Itv2VirtualZoneLite) },
                            "MultiInstance", true,
                            "Unloadable", true,
                            "IsHost", false,
                            "IsGUI", true,
                            "GUIPosition", "",
                            "HasVerbs", true,
                            "RoleBaseTypeList", new[] { typeof(IntrusionLiteObjects.Itv2VirtualZoneLite) },
                            "RoleTabTypeList", new[] {"VirtualZoneAddin_Setup"},
                            "RoleGroupTypeList", new[] {"VirtualZoneAddin_Group"},
                            "RoleIconTypeList", new[] {"Blue"});
                allObjComp.Tables.Add(info);
                return allObjComp;
            }
        }
        #endregion

        /// <summary>
        /// Builds the verbs the host shows for a context and writes them to Verbs in the returned
        /// set. None and Hardware give Show and Edit. Setup gives one ShowAll command. Table gives
        /// Edit, plus Find in Journal and Find in Map when exactly one object is selected. Any
        /// exception is traced, and null is returned instead of the set.
        /// </summary>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            try
            {
                // Get args
                var datatype = Utilities.GetArgValue(methodArgs, Publication.Datatype.ToString(), string.Empty);
                // A missing Context argument defaults to the name of VerbContext.None.
                var contextString = (string) Utilities.GetArgValue(methodArgs, Publication.Context.ToString(), VerbContext.None.ToString());
                // The parse is case-sensitive. A name that is not in VerbContext throws and ends
                // in the catch below, so the method returns null.
                var context = (VerbContext) Enum.Parse(typeof (VerbContext), contextString);
                // Instance is kept only if it is a CoreDSO array. Anything else becomes null, and
                // the verbs are then built with a null instance.
                var instance = Utilities.GetArgValue<object>(methodArgs, Publication.Instance.ToString(), null) as CoreDSO[];
                if (instance != null)
                {
                    // Uses the first element. An empty array throws here and the method returns
                    // null through the catch.
                    dsoPoint = instance[0].ToDataServiceObject();
                }

                Utilities.GetArgValue(methodArgs, Publication.ExecuteVerb.ToString(), string.Empty);

                // Get verbs
                var verbs = new List<AddInVerb>();
                // A context without a case below gets an empty Verbs list.
                switch (context)
                {
                    case VerbContext.None:
                    case VerbContext.Hardware:
                        // Passes null where the commands below pass an image and a handler, with 0
                        // in the numeric slot. Show is gated by DenyRead and Edit by DenyUpdate.
                        verbs.Add(new AddInVerb(AddInName, datatype,
                            instance, ClientActionToken.DenyRead,
                            ManagedResources.FindResourceString("Show"),
                            null, 0, true, null));
                        verbs.Add(new AddInVerb(AddInName, datatype,
                            instance, ClientActionToken.DenyUpdate,
                            ManagedResources.FindResourceString("Edit"),
                            null, 0, true, null));
                        break;
                    case VerbContext.Setup:
                        ImageSource imageSource;
                        if (datatype == typeof(IntrusionLiteObjects.Itv2PanelLite).FullName)
                            imageSource = ManagedResources.FindResourceImageSource(IconsLib.IconKeys.Zone_ShowAll);
                        else
                            imageSource = ManagedResources.FindResourceImageSource(IconsLib.IconKeys.Zone_ShowAll);
                        // ShowAll has number 1 and runs ExecuteVerbShowAll. It uses the DenyRead
                        // token, the same as Show.
                        var normalVerb = new AddInCommand(AddInName, datatype, instance,
                            ClientActionToken.DenyRead,
                            ManagedResources.FindResourceString("ShowAll"),
                            imageSource, 1, true,
                            ExecuteVerbShowAll);
                        verbs.Add(normalVerb);
                        break;
                    case VerbContext.Table:

                        // Edit uses number 0 and the small icon size. The context menu adds a
                        // separator each time a verb's group number rises above the highest seen
                        // so far.
                        ImageSource imgEditSource = ManagedResources.FindResourceImageSource(IconsLib.IconKeys.Zone_Edit, 
                            GuiStaticLibrary.SmallIconSize);
                        verbs.Add(new AddInCommand(AddInName, datatype, instance, ClientActionToken.DenyUpdate,
                                                ManagedResources.FindResourceString("Edit"),
                                                imgEditSource,
                                                0, true,
                                                ExecuteVerbEdit));

                        // Both find commands are added only when exactly one object is selected. A
                        // null selection or a multi-object selection gets Edit alone.
                        if (instance != null && instance.Length == 1)
                        {
                            // Find in Journal has number 2 and Find in Map has number 1. Each is
                            // gated by its own Deny token, and the same token names are used as
                            // their resource keys.
                            var findInJournalVerb = new AddInCommand(AddInName, datatype, instance, ClientActionToken.DenyFindInJournal,
                                        ManagedResources.FindResourceString("DenyFindInJournal"),
                                        ManagedResources.FindResourceImageSource(IconsLib.IconKeys.Journal_Find_in_Journal_small,
                                            GuiStaticLibrary.SmallIconSize),
                                        2, true,
                                        ExecuteVerbFindInJournal);
                            verbs.Add(findInJournalVerb);

                            ImageSource findInMapImgSource = ManagedResources.FindResourceImageSource(IconsLib.IconKeys.Maps_FindInMap_small,
                                                                                                      GuiStaticLibrary.SmallIconSize);

                            verbs.Add(new AddInCommand(AddInName, datatype, instance,
                                                       ClientActionToken.DenyFindInMap,
                                                       ManagedResources.FindResourceString("DenyFindInMap"),
                                                       findInMapImgSource, 1, true,
                                                       ExecuteVerbFindInMap));
                        }

                        break;
                }
                // Verbs is written into the caller's set, which is returned as the reply.
                Utilities.SetArgValue(ref methodArgs, Publication.Verbs.ToString(), verbs);
                return methodArgs;
            }
            catch (Exception e)
            {
                // Only the exception message is traced. The caller receives null instead of the
                // argument set.
                Trace.WriteLine("Exception details:" + e.Message);
                return null;
            }
        }

        // Called when JALBERIO.Unified platform is loading the addin
        public override void Startup()
        {
            base.Startup();
        }

        private bool ExecuteVerbEdit(object sender, EventArgs e)
        {
            // The sender is cast with as, so a sender that is not an AddInVerb reaches the shared
            // helper as null. The helper's result is returned.
            return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_Delete(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
        }

        private bool ExecuteVerbFindInMap(object sender, EventArgs e)
        {
            // Hands the verb and the host system to the shared find-in-map helper and returns its
            // result.
            return GuiStaticLibrary.ProcessFindInMap(sender as AddInVerb, HostSystem);
        }
                
        private bool ExecuteVerbNew(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessNewVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerbShowAll(object sender, EventArgs e)
        {
            // Hands the verb and the host system to the shared show-all helper and returns its
            // result.
            return GuiStaticLibrary.ProcessShowAllVerb(sender as AddInVerb, HostSystem);
        }

        /// <summary>
        /// Passes the verb's objects to the host's DataVisualizer through SetSearchOjects. When
        /// there is no verb or DsoList is empty, nothing is sent. True is returned in every case.
        /// </summary>
        private bool ExecuteVerbFindInJournal(object sender, EventArgs e)
        {
            var verb = sender as AddInVerb;

            if ((verb != null) && (verb.DsoList.Count > 0))
            {
                // The objects travel under the argument name "objects".
                var args = Utilities.GenerateArgs("objects", verb.DsoList);
                InvokeMethod(HostKeywords.Host, "*", HostKeywords.DataVisualizer, "SetSearchOjects", args);
            }
            return true;
        }

        // Called when JALBERIO.Unified platform is disposing of the addin
        public override void Shutdown()
        {
            // Removes the same GetClassImageSource handler that PublishEventsAndMethods published,
            // before the base class shuts down.
            UnpublishGetClassImageSourceMethod(GetClassImageSource);

            base.Shutdown();
        }

        // Base helper method implementation for getting an addins class image source appropriately
        protected override object GetClassImageSourceFromDataObject(object dataObject)
        {
            var dso = dataObject as CoreDSO;
            // A data object that is not a CoreDSO gives null. A CoreDSO gets an image source whose
            // key follows that zone's state.
            return dso == null ? null : new VirtualZoneAddinClassImageSource(dso);
        }

        protected override object GetClassImageSourceFromClientType(Type type)
        {
            // Type, type-name and default requests all get a source with no data object. Its
            // LoadCustomImage sets key 0 when DataObject is null.
            return new VirtualZoneAddinClassImageSource();
        }

        protected override object GetClassImageSourceFromClientTypeName(string typeName)
        {
            return new VirtualZoneAddinClassImageSource();
        }

        protected override object GetDefaultClassImageSource()
        {
            return new VirtualZoneAddinClassImageSource();
        }
    }

}
