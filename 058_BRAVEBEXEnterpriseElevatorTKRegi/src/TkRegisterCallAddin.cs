/*
 * Host-facing add-in for the register-call lite type. PublishEventsAndMethods publishes and
 * registers a GetVerbs method and a class-image method. UITypeNames maps the type's Edit,
 * ClassImage and ContextMenu verbs to classes, and AddInInfo describes the add-in's settings.
 * GetVerbs builds the verb list for the requested context, and the nested ReceiverContextMenu
 * turns such a list into grouped menu items. The ClassImage and ClassImageSource classes give the
 * type its single state icon key.
 */
using System;
using System.AddIn;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Windows.Automation;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Contracts;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.DataServiceLayer;
using Core = JALBERIO.Unified.Client.Core;

namespace BRAVEBEX.Enterprise.Elevator.TK.RegisterCallAddin
{
    [AddIn("TkRegisterCallAddin")]
    public class TkRegisterCallAddin : AddInBase, IDisposable
    {
        /// <summary>
        /// Used as the publication name, the GetVerbs handler key, the verb display group and the
        /// context menu's default add-in name.
        /// </summary>
        private const string TKRegisterCallAddin = "TkRegisterCallAddin";

        private Type _liteObjectType = typeof(LiteObjects.DRATENEXRegisterCallObjectLite);

        /// <summary>
        /// Wrapped by PublishGetClassImageSourceMethod below; the base picks among the
        /// GetClassImageSourceFrom* overrides at the end of this class.
        /// </summary>
        private DataSet GetClassImageSource(DataSet methodArgs)
        {
            return base.GetClassImageSourceCore<Core.MiscControls.StateImageSourceBase>(methodArgs);
        }

        public override void PublishEventsAndMethods()
        {
            DataSet uniquePubs = JALBERIO.Unified.Client.Framework.Utilities.CreatePublication(InstanceId);

            // Each row added to this table lists comma-separated directions, types and argument
            // names that align by position, so the four inputs and one output below must stay in
            // the same order.
            DataTable server = uniquePubs.Tables["Methods"];

            // Methods
            server.Rows.Add(TKRegisterCallAddin,
                            "GetVerbs",
                            "in,in,in,in,out",
                            "string,string,CoreDSO,string,List<AddinVerb>",
                            "Context,Datatype,Instance,ExecuteVerb,Verbs",
                            "Retrieve this addins list of supported verbs.");
            // The method name here must match the published row, or calls to GetVerbs will not
            // reach the handler.
            RegisterMethodHandler(TKRegisterCallAddin, "GetVerbs", GetVerbs);


            PublishGetClassImageSourceMethod(server, GetClassImageSource);
            // Runs after both methods are added to uniquePubs, so the publication includes them.
            PublishEventsAndMethods(InstanceId, uniquePubs);
        }

        public override DataSet UITypeNames
        {
            get
            {
                // Each row links a type and a verb to a class and its assembly location; this
                // first row sends the Edit verb to the Edit class.
                DataSet types = Utilities.GenerateArgs("Type", _liteObjectType.FullName, "Verb", "Edit", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(Edit).FullName);

                DataTable dt = types.Tables[0];
                // Type.ToString equals FullName for this non-generic type, so this row shares the
                // key of the other two rows.
                Utilities.AddRowToTable(ref dt, "Type", typeof(LiteObjects.DRATENEXRegisterCallObjectLite).ToString(), "Verb", "ClassImage", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(ClassImage).FullName);
                Utilities.AddRowToTable(ref dt, "Type", _liteObjectType.FullName, "Verb", "ContextMenu", "Assembly", typeof(ReceiverContextMenu).Assembly.Location, "Class", typeof(ReceiverContextMenu).FullName);

                return types;
            }
        }

        public override DataSet AddInInfo
        {
            get
            {
                string addInNameDisplay = "BelreRen";
                DataSet info = new DataSet("AddInInfo") { Locale = System.Globalization.CultureInfo.InvariantCulture };

                // Arguments alternate between a column name and its value. The base type list
                // holds the same type twice, since _liteObjectType is that type.
                DataTable settings = Utilities.GenerateTable("Receiver" + InstanceId, "AddInName", TKRegisterCallAddin, "AddInInstance", InstanceId, "DisplayName", addInNameDisplay, "TypeList", new Type[] { _liteObjectType }, "MultiInstance", true, "Unloadable", true, "IsHost", false, "IsGUI", true, "GUIPosition", string.Empty, "HasVerbs", true, "RoleBaseTypeList", new Type[] { _liteObjectType, typeof(LiteObjects.DRATENEXRegisterCallObjectLite) }, "RoleTabTypeList", new string[] { "RegisterCallSystemAddin_Setup" }, "RoleGroupTypeList", new string[] { "RegisterCallSystemAddin_Group" }, "RoleIconTypeList", new string[] { "4607-ElevatorDirectAccess" });

                info.Tables.Add(settings);

                return info;
            }
        }

        /// <summary>
        /// Reads each argument with a default: a missing Context counts as ContextMenu, and an
        /// unknown context name makes Enum.Parse throw. Instance becomes null when absent or not a
        /// CoreDSO array. The list is written back into the same dataset under "Verbs".
        /// </summary>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            string displayGroup = TKRegisterCallAddin;
            string datatype = Utilities.GetArgValue(methodArgs, "Datatype", _liteObjectType.FullName);
            // Get the verb context saved in method arguments
            var contextStr = Utilities.GetArgValue(methodArgs, "Context", VerbContext.ContextMenu.ToString());
            var context = (VerbContext)Enum.Parse(typeof(VerbContext), contextStr);
            // Get the instance dso saved in method arguments
            object argValue = null;
            CoreDSO[] instances = Utilities.GetArgValue(methodArgs, "Instance", argValue) as CoreDSO[];
            // Get the verb the user wants to execute instead of returning verbs
            string executeVerb = Utilities.GetArgValue(methodArgs, "ExecuteVerb", string.Empty);
            var verbs = new List<AddInVerb>();

            if (context == VerbContext.ContextMenu || context == VerbContext.Ribbon)
            {
                // In these contexts the verbs carry no handler and all sit in group 0.
                verbs.Add(new AddInVerb(displayGroup, datatype, instances, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("Show"), null, 0, true, null));
                verbs.Add(new AddInVerb(displayGroup, datatype, instances, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), null, 0, true, null));
                verbs.Add(new AddInVerb(displayGroup, datatype, instances, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"), null, 0, true, null));
                verbs.Add(new AddInVerb(displayGroup, datatype, instances, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), null, 0, true, null));
                verbs.Add(new AddInVerb(displayGroup, datatype, instances, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"), null, 0, true, null));
            }
            else if (context == VerbContext.Settings)
            {
                System.Windows.Controls.Image image = ManagedResources.FindResourceImage("4607-ElevatorDirectAccess-NewAdd", GuiStaticLibrary.SmallIconSize);

                image.Height = image.Width = GuiStaticLibrary.SmallIconSize;

                var imageSource = ManagedResources.FindResourceImageSource("4607-ElevatorDirectAccess");
                // Group 1 with the ShowAll handler; its icon comes from imageSource.
                AddInVerb verb = new AddInCommand(displayGroup, datatype, instances, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("ShowAll"), imageSource, 1, true, ExecuteVerb_ShowAll);
                verbs.Add(verb);


            }
            else if (context == VerbContext.ContentPane)
            {
                System.Windows.Media.ImageSource imageEdit = ManagedResources.FindResourceImageSource("4607-ElevatorDirectAccess-Edit", GuiStaticLibrary.SmallIconSize);
                System.Windows.Media.ImageSource imageDelete = ManagedResources.FindResourceImageSource("4607-ElevatorDirectAccess-Delete", GuiStaticLibrary.SmallIconSize);
                // Edit and Delete are in group 0. The find verbs below are in group 1 and only
                // appear when exactly one instance is selected.
                verbs.Add(new AddInCommand(displayGroup, datatype, instances, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), imageEdit, 0, true, ExecuteVerb_Edit));
                verbs.Add(new AddInCommand(displayGroup, datatype, instances, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"), imageDelete, 0, true, ExecuteVerb_Delete));

                if (instances != null && instances.Length == 1)
                {
                    var findInJournalImageSource = ManagedResources.FindResourceImageSource("_Journal_Find_in_Journal", GuiStaticLibrary.SmallIconSize);
                    var findInJournalVerb = new AddInCommand(displayGroup, datatype, instances, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"), findInJournalImageSource, 1, true, ExecuteVerb_FindInJournal);
                    verbs.Add(findInJournalVerb);

                    var findInMapImageSource = ManagedResources.FindResourceImageSource("Maps_FindInMap", GuiStaticLibrary.SmallIconSize);
                    verbs.Add(new AddInCommand(displayGroup, datatype, instances, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), findInMapImageSource, 1, true, ExecuteVerb_FindInMap));
                }
            }

            Utilities.SetArgValue(ref methodArgs, "Verbs", verbs);

            return methodArgs;
        }

        /// <summary>
        /// Built by the host through the ContextMenu row of UITypeNames and filled from verbs in
        /// Initialize.
        /// </summary>
        public class ReceiverContextMenu : ContextMenu, ISystemClient
        {
            public ReceiverContextMenu()
            {
            }

            public string InstanceId { get; private set; }

            private IAppServices _appServices;

            public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
            {
                InstanceId = uniqueInstance;
                _appServices = appServices;

                string addInName = TKRegisterCallAddin;

                // Verbs come from the add-in that owns the Datatype argument when it is given and
                // non-empty; otherwise they come from this add-in.
                if (Utilities.HasArg(optionalArgs, "Datatype"))
                {
                    var key = Utilities.GetArgValue(optionalArgs, "Datatype", string.Empty);
                    if (!string.IsNullOrEmpty(key))
                    {
                        addInName = GuiStaticLibrary.GetAddInFromType(key, appServices);
                    }
                }

                List<AddInVerb> listVerbs = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, addInName);

                MenuItem menu = null;
                // The group starts at 0, so group 0 needs no leading separator. A separator is
                // added each time the group number rises, so groups 0,0,1,1 give Edit, Delete,
                // separator, journal, map. A lower number adds none.
                int currentGroup = 0;
                int indexNumber = 0;
                foreach (var verb in listVerbs)
                {
                    if (verb.GroupNumber > currentGroup)
                    {
                        this.Items.Add(new Separator());
                        currentGroup = verb.GroupNumber;
                    }
                    // Enabled state is fixed from CanExecute when the menu is built; the verb is
                    // kept in Tag and runs on click.
                    var item = new MenuItem { Header = verb.DisplayName, Icon = verb.Icon, IsEnabled = verb.CanExecute(appServices) };
                    item.Click += verb.Execute;
                    item.Tag = verb;

                    // The index counts every verb, including those moved into the submenu, so ids
                    // stay unique within one menu.
                    AutomationProperties.SetAutomationId(item, string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.{1}.{2}", "Core.Event.ReceiverContextMenu", verb.CoreVerbFullName, indexNumber.ToString(CultureInfo.InvariantCulture)));

                    if (String.Compare(verb.CoreVerbFullName, "DenyExecuteClientAction", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // The client-actions submenu is created on the first such verb and
                        // appended after all other items.
                        if (menu == null)
                        {
                            menu = new MenuItem();
                            menu.Header = ManagedResources.FindResourceString("ClientActions");
                            var menuImage = ManagedResources.FindResourceImage("_05_Actions_design", GuiStaticLibrary.SmallIconSize);
                            menu.Icon = menuImage;
                        }
                        menu.Items.Add(item);
                    }
                    else
                    {
                        this.Items.Add(item);
                    }
                    indexNumber++;
                }

                if (menu != null)
                {
                    this.Items.Add(menu);
                }
            }

            public void Shutdown()
            {
            }

            /// <summary>
            /// Asks the host to unload this menu's instance.
            /// </summary>
            public void Startup()
            {
                _appServices.UnloadAddIn(InstanceId);
            }
        }

        #region private methods

        private bool ExecuteVerb_FindInJournal(object sender, EventArgs e)
        {
            var verb = sender as AddInVerb;
            // Does nothing when the sender is not a verb or has no objects, yet still returns
            // true.
            if (verb != null && verb.DsoList.Count > 0)
            {
                DataSet args = Utilities.GenerateArgs("objects", verb.DsoList);
                // Passes the selected objects under "objects" to the host's DataVisualizer
                // SetSearchOjects method.
                this.InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", args);
            }
            return true;
        }

        public override void Startup()
        {
            base.Startup();
        }

        private bool ExecuteVerb_FindInMap(object sender, EventArgs e)
        {
            // The sender cast gives null for a non-verb sender, and that null is passed on to the
            // library call.
            return GuiStaticLibrary.ProcessFindInMap(sender as AddInVerb, base.HostSystem);
        }

        private bool ExecuteVerb_ShowAll(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessShowAllVerb(sender as AddInVerb, base.HostSystem);
        }

        private bool ExecuteVerb_New(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessNewVerb(sender as AddInVerb, base.HostSystem);
        }

        private bool ExecuteVerb_Edit(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, base.HostSystem);
        }

        private bool DisplayViewer(AddInVerb verb, IHost host)
        {
            var saveCursor = System.Windows.Input.Mouse.OverrideCursor;
            try
            {
                // The previous cursor is restored in finally whether the body returns or throws.
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                System.Windows.Input.Mouse.OverrideCursor = saveCursor;
            }
        }

        private bool ExecuteVerb_Delete(object sender, EventArgs e)
        {
            // Unlike the other verb handlers, no host is passed.
            return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
        }
        #endregion private methods

        public override void Shutdown()
        {
            base.Shutdown();
        }

        #region IDisposable members

        public void Dispose()
        {
            // Dispose(true) ends in Shutdown, and SuppressFinalize tells the runtime that no
            // finalizer needs to run for this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Shutdown();
            }
        }
        #endregion IDisposable members

        #region IAddInGuts members
        public class ClassImage : Core.MiscControls.StateImageBase
        {
            public ClassImage()
            {

                // One image key with one matching description key; the two arrays are the same
                // length.
                base.StateImageKeys = new string[] { "4607-ElevatorDirectAccess"};
                base.StateImageDescriptionKeys = new string[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard" };

            }
        }


        protected override object GetClassImageSourceFromDataObject(object dataObject)
        {
            // Null and non-CoreDSO objects give no image source.
            if (!(dataObject is CoreDSO))
            {
                return null;
            }
            return new ClassImageSource(dataObject as CoreDSO);
        }

        protected override object GetClassImageSourceFromClientType(Type type)
        {
            // The type is ignored, so every type gets the default source.
            return new ClassImageSource();
        }

        protected override object GetClassImageSourceFromClientTypeName(string typeName)
        {
            // The name is ignored; same default source as for a type.
            return new ClassImageSource();
        }

        protected override object GetDefaultClassImageSource()
        {
            return new ClassImageSource();
        }
        #endregion



        public class ClassImageSource : Core.MiscControls.StateImageSourceBase
        {
            public ClassImageSource() : this(null) { }
            /// <summary>
            /// The parameterless constructor passes null, which gives a source with no bound
            /// object.
            /// </summary>
            public ClassImageSource(CoreDSO dataObject)
                : base(dataObject)
            {
                this.StateImageDescriptionKeys = new string[]
                                                 {
                                                     "ACVS.Enterprise.Client.Core.Objects.IconStateStandard"
                                                 };
            }
            protected override string ClassImageTypeName
            {
                get
                {
                    // Links this source to the ClassImage control registered in UITypeNames.
                    return typeof(ClassImage).FullName;
                }
            }

            public override string[] StateImageKeys
            {
                get
                {
                    // Returns a new array on each read, with the same key as ClassImage.
                    return new string[]{"4607-ElevatorDirectAccess"};
                }
            }
        }
    }
}
