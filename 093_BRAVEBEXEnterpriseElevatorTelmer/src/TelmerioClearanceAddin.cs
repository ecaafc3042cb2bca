/*
 * Adds the Telmerio DOP clearance landing matrix to the add-in host: an add-in that publishes
 * GetVerbs and names Edit as the screen for TelmerioEsDopClearanceLandingMatrixLite, and that Edit
 * screen itself. GetVerbs answers the context menu and the New context with five handler-less
 * verbs and search results with Edit and Delete commands that call GuiStaticLibrary; any other
 * context gets an empty list. Edit needs Initialize before it is loaded: Initialize resolves the
 * lite object from the DataObject argument and keeps the host's arguments, and the first Loaded
 * builds an EditorContainer from them. When the container saves, its ValidateCoreDSO event is
 * answered by DecClearanceDetails.SaveReceiver, and a false result stops the save.
 */
using System;
using System.AddIn;
using System.Collections.Generic;
using System.Data;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.ClmAddin
{
    /// <summary>
    /// The Telmerio DOP clearance landing matrix add-in the elevator-system add-in (095) hands its "New DOP Clearance matrix" verb to. Built as
    /// the other Telmerio add-ins (042 TelmerioDlmAddin): it publishes GetVerbs for TelmerioEsDopClearanceLandingMatrixLite
    /// (show/edit/delete/find verbs) and registers its Edit screen, which places DecClearanceDetails.
    /// </summary>
    [AddIn("TelmerioClearanceAddin")]
    public class TelmerioClearanceAddin : AddInBase, IDisposable
    {
        /// <summary>
        /// The served type: the fallback Datatype for GetVerbs, the key in UITypeNames and the
        /// entry in AddInInfo's type lists.
        /// </summary>
        private readonly Type _liteObjectType = typeof(TelmerioEsDopClearanceLandingMatrixLite);

        public override void PublishEventsAndMethods()
        {
            DataSet methods = Utilities.CreatePublication(InstanceId);
            // The direction, type and name lists line up by position, leaving Verbs as the one
            // output; the add-in and method names match the registration below and the AddIn
            // attribute.
            methods.Tables["Methods"].Rows.Add("TelmerioClearanceAddin", "GetVerbs", "in,in,in,in,out",
                "string,string,CoreDSO,string,List<AddinVerb>", "Context,Datatype,Instance,ExecuteVerb,Verbs",
                "Retrieve this addins list of supported verbs.");
            RegisterMethodHandler("TelmerioClearanceAddin", "GetVerbs", new ACVSMethodHandler(GetVerbs));
            PublishEventsAndMethods(InstanceId, methods);
        }

        public override DataSet UITypeNames
        {
            get
            {
                // Key/value pairs; the assembly path and the full name of the Edit class below are
                // what the host is given for the Edit verb.
                return Utilities.GenerateArgs("Type", _liteObjectType.FullName, "Verb", "Edit",
                    "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location, "Class", typeof(Edit).FullName);
            }
        }

        public override DataSet AddInInfo
        {
            get
            {
                var info = new DataSet("AddInInfo") { Locale = System.Globalization.CultureInfo.InvariantCulture };
                // The table name is suffixed with InstanceId so that each instance, allowed by
                // MultiInstance, has its own receiver table; unlike the other add-ins, no role
                // icon list is given.
                info.Tables.Add(Utilities.GenerateTable("Receiver" + InstanceId,
                    "AddInName", "TelmerioClearanceAddin",
                    "AddInInstance", InstanceId,
                    "DisplayName", "TELMERIO",
                    "TypeList", new Type[] { _liteObjectType },
                    "MultiInstance", true,
                    "Unloadable", true,
                    "IsHost", false,
                    "IsGUI", true,
                    "GUIPosition", "",
                    "HasVerbs", true,
                    "RoleBaseTypeList", new Type[] { _liteObjectType }));
                return info;
            }
        }

        /// <summary>The clearance matrix verbs: show/edit/delete/find in the context menu, edit and delete (with handlers) in search results.</summary>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            string addinName = "TelmerioClearanceAddin";
            string typeName = Utilities.GetArgValue(methodArgs, "Datatype", _liteObjectType.FullName);
            // A missing Context counts as ContextMenu; a string that is no VerbContext name makes
            // Enum.Parse throw.
            var context = (VerbContext)Enum.Parse(typeof(VerbContext), Utilities.GetArgValue(methodArgs, "Context", VerbContext.ContextMenu.ToString()));
            // Null when no Instance was passed or it is not a CoreDSO array.
            CoreDSO[] instances = Utilities.GetArgValue(methodArgs, "Instance", (object)null) as CoreDSO[];

            var verbs = new List<AddInVerb>();
            // The New context gets the same five verbs as the context menu.
            if (context == VerbContext.ContextMenu || context == VerbContext.New)
            {
                verbs.Add(new AddInVerb(addinName, typeName, instances, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("Show")));
                verbs.Add(new AddInVerb(addinName, typeName, instances, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit")));
                verbs.Add(new AddInVerb(addinName, typeName, instances, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete")));
                // The two find verbs use their permission names also as their resource string
                // keys.
                verbs.Add(new AddInVerb(addinName, typeName, instances, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap")));
                verbs.Add(new AddInVerb(addinName, typeName, instances, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal")));
            }
            else if (context == VerbContext.SearchResults)
            {
                // Only in search results do verbs get an icon and a handler; this shorter overload
                // is used for the others.
                verbs.Add(new AddInVerb(addinName, typeName, instances, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"),
                    ManagedResources.FindResourceImage("4613-ElevatorLandingMatrix-Edit", GuiStaticLibrary.SmallIconSize), 0, true, ExecuteVerb_Edit));
                verbs.Add(new AddInVerb(addinName, typeName, instances, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"),
                    ManagedResources.FindResourceImage("4613-ElevatorLandingMatrix-Delete", GuiStaticLibrary.SmallIconSize), 0, true, ExecuteVerb_Delete));
            }
            // Writes the list into the caller's own DataSet and returns it; contexts not handled
            // above get an empty list.
            Utilities.SetArgValue(ref methodArgs, "Verbs", verbs);
            return methodArgs;
        }

        private bool ExecuteVerb_Edit(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_Delete(object sender, EventArgs e)
        {
            // Delete is handed over without HostSystem, unlike Edit.
            return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
        }

        public void Dispose()
        {
            // Disposing the add-in runs the base Shutdown.
            Shutdown();
        }
    }

    /// <summary>
    /// Edit screen of a DOP clearance landing matrix: the name/description panel and DecClearanceDetails over the TelmerioEsDopClearanceLandingMatrixLite the
    /// DataObject argument names (a CoreDSO, or an object identifier in XML). The editor container's save
    /// runs DecClearanceDetails.SaveReceiver on the object being saved; a failed check stops the save.
    /// </summary>
    public class Edit : UserControlBase, IDisposable
    {
        /// <summary>
        /// The screen's only content; the editor container is added to it once the screen loads.
        /// </summary>
        private readonly Grid _grid = new Grid();
        private TelmerioEsDopClearanceLandingMatrixLite _dataObject;
        private DecClearanceDetails _details;
        /// <summary>
        /// Built on the first Loaded, so it stays null if the screen never loads or had no object;
        /// Dispose and ValidateCoreDSO both allow for that.
        /// </summary>
        private EditorContainer _content;
        /// <summary>
        /// The host services, instance name and arguments are kept from Initialize only to pass on
        /// to the container in Edit_Loaded.
        /// </summary>
        private IAppServices _appServices;
        private string _uniqueInstance;
        private DataSet _optionalArgs;

        public Edit()
        {
            Content = _grid;
            // The GUI is built on Loaded rather than here, because the object is only known after
            // Initialize.
            Loaded += Edit_Loaded;
        }

        /// <summary>The clearance landing matrix being edited.</summary>
        public object DataObject
        {
            // Null until Initialize resolves a matching lite object.
            get { return _dataObject; }
        }

        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
            _appServices = appServices;
            _uniqueInstance = uniqueInstance;
            _optionalArgs = optionalArgs;
            // DataObject may be a CoreDSO, or a non-empty string holding an XML object identifier;
            // an empty string or any other value leaves coreDso null.
            object argument = Utilities.GetArgValue<object>(optionalArgs, "DataObject", null);
            CoreDSO coreDso = argument as CoreDSO;
            if (coreDso == null && argument is string && ((string)argument).Length > 0)
            {
                // The identifier is deserialized and the object fetched through the server
                // connection; a failed lookup or a result that is not a CoreDSO leaves coreDso
                // null.
                coreDso = ClientServerConnection.Instance.FindCoreDSO(GuiStaticLibrary.XmlDeserializeObjectIdentifier((string)argument), false) as CoreDSO;
            }
            if (coreDso != null)
            {
                // A lite object of another type becomes null here, and Edit_Loaded then builds
                // nothing.
                _dataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDso) as TelmerioEsDopClearanceLandingMatrixLite;
                // Makes the object the screen's data context for bindings.
                DataContext = _dataObject;
            }
        }

        private void Edit_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // WPF can raise Loaded again when the control re-enters the visual tree; unsubscribing
            // first keeps the container from being built twice.
            Loaded -= Edit_Loaded;
            if (_dataObject == null)
            {
                // Without an object the screen stays an empty grid.
                return;
            }
            _details = new DecClearanceDetails(true);
            var nameDescription = new NameDescriptionControl(true) { ShowEnabled = false, IsEnabled = true };
            // The name/description panel and the details are stacked in this order over the data
            // object.
            _content = EditorContainer.CreateGui(new UserControl[] { nameDescription, _details }, _dataObject);
            // The container is initialized with the same services and arguments this screen
            // received.
            _content.Initialize(_appServices, _uniqueInstance, _optionalArgs);
            // Hooks the container's save check so that every save passes through ValidateCoreDSO.
            _content.ValidateCoreDSO += new EditorContainer.ValidateEventHandler(ValidateCoreDSO);
            _grid.Children.Add(_content);
        }

        /// <summary>The container's save check: DecClearanceDetails checks the name and writes the clearance and home floor side.</summary>
        private bool ValidateCoreDSO(object sender, EventArgs e)
        {
            var coreDso = sender as CoreDSO;
            // Short-circuits to false when the sender is not a CoreDSO or the details were never
            // built, so SaveReceiver runs only with both present, and its false result fails the
            // check.
            return coreDso != null && _details != null && _details.SaveReceiver(coreDso);
        }

        public override System.Xml.XPath.IXPathNavigable Serialize(System.Xml.XPath.IXPathNavigable doc)
        {
            // Hands the document and the current object, possibly null, to SerializeOptionalArgs.
            return GuiStaticLibrary.SerializeOptionalArgs(doc, _dataObject);
        }

        public override void Shutdown()
        {
            base.Shutdown();
            // Shutdown also disposes, so the container is released when the host shuts the screen
            // down.
            Dispose();
        }

        public void Dispose()
        {
            // The null check and the reset make a second Dispose, as after Shutdown, do nothing.
            if (_content != null)
            {
                _content.Dispose();
                _content = null;
            }
        }
    }
}
