/*
 * Registers a host add-in for GroupLite objects: it tells the host which verbs apply to these
 * objects and which UI classes to load for them. PublishEventsAndMethods publishes and registers
 * GetVerbs. The host later calls GetVerbs with a context and a datatype, and gets back AddInVerb
 * lists. Some of those verbs carry callbacks into the ExecuteVerb_ handlers, which either hand the
 * work to GuiStaticLibrary or ask the LayoutManager to show a filtered view. UITypeNames points
 * the host at the nested classes: ReceiverContextMenu builds an actions menu from the verb list,
 * and RibbonBarElements builds a Setup ribbon tab whose dropdown is filled lazily.
 */
using System;
using System.AddIn;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Core.MiscControls;
using TORLEVO.Enterprise.Client.Core.Objects;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.AddIn;
using TORLEVO.Enterprise.Client.Framework.AddInView;
using TORLEVO.Enterprise.Client.Framework.Interfaces;

using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using System.Windows.Automation;



namespace BRAVEBEX.Enterprise.Elevator.Victor.GroupAddin
{
    /// <summary>
    /// The same string "ElevatorPersonalGroupAddin" is used in several places: the add-in
    /// attribute, the published method row, the handler registration and each verb's display name.
    /// </summary>
    [AddIn("ElevatorPersonalGroupAddin")]
    public class ElevatorPersonalGroupAddin : AddInBase, IDisposable
    {
        /// <summary>
        /// Called by the framework when the add-in is loaded and INITIALISED.
        /// All we need to do here is publish our one addin method for internal use.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            // The publication DataSet is keyed by this instance's id. The next line looks up its
            // "Methods" table by name, so a publication without that table would make methods null
            // and the Rows call would throw.
            DataSet methodPublication = Utilities.CreatePublication(InstanceId);

            DataTable methods = methodPublication.Tables["Methods"];
            // The four comma-separated lists line up by position: Context, Datatype and
            // ExecuteVerb are string inputs, Instance is a CoreDSO input, and Verbs is the List
            // output. Changing a parameter means editing the same slot in every list.
            methods.Rows.Add("ElevatorPersonalGroupAddin", "GetVerbs", "in,in,in,in,out", "string,string,CoreDSO,string,List<AddinVerb>", "Context,Datatype,Instance,ExecuteVerb,Verbs", "Retrieve this addins list of supported verbs.");

            // The handler is registered under the same add-in and method pair as the published
            // row, so a call routed by that pair reaches GetVerbs.
            RegisterMethodHandler("ElevatorPersonalGroupAddin", "GetVerbs", GetVerbs);

            // Sends the completed publication, with its one method row, to the framework under
            // this instance id.
            PublishEventsAndMethods(InstanceId, methodPublication);
        }


        /// <summary>
        /// Set the names of the UI/System components available in this addin, this often also indicates
        /// that more get arguments are available. Essentiall a component can be switched out with another.
        /// </summary>
        public override DataSet UITypeNames
        {
            get
            {
                // Each row maps a Type and Verb pair to the assembly path and class name the host
                // should load for it. This first row, built from name/value pairs, maps the Edit
                // verb to the nested-type name of the class Edit.
                var retval = Utilities.GenerateArgs(new object[]
                {
                    "Type",
                    _liteObjectType.FullName,
                    "Verb",
                    "Edit",
                    "Assembly",
                    Assembly.GetExecutingAssembly().Location, 
                    "Class",
                    typeof(Edit).FullName
                });

                DataTable comps = retval.Tables[0];
                // ToString is used here where the other rows use FullName. For a non-generic type
                // such as GroupLite both give the same string, so all rows match the same type
                // key.
                Utilities.AddRowToTable(ref comps, "Type", _liteObjectType.ToString(), "Verb", "Toolbar", "Assembly",
                    Assembly.GetExecutingAssembly().Location, "Class", typeof(RibbonBarElements).FullName);

                // Supplies the icon class for GroupLite under the ClassImage verb.
                Utilities.AddRowToTable(ref comps, "Type", typeof(GroupLite).ToString(), "Verb", "ClassImage", "Assembly",
                    Assembly.GetExecutingAssembly().Location, "Class", typeof(ClassImage).FullName);

                // ReceiverContextMenu is nested in this class, so its assembly location is the
                // same path as the executing assembly used in the other rows.
                Utilities.AddRowToTable(ref comps, "Type", _liteObjectType.FullName, "Verb", "ContextMenu", "Assembly",
                    typeof(ReceiverContextMenu).Assembly.Location, "Class", typeof(ReceiverContextMenu).FullName);

                return retval;
            }
        }

        /// <summary>
        /// Tell the world about the stuff we do.
        /// </summary>
        public override DataSet AddInInfo
        {
            get
            {
                // The short display name shown to users, separate from the add-in name used for
                // routing.
                var name = "Elevator";
                var info = new DataSet("AddInInfo");
                // The invariant culture keeps any culture-sensitive formatting in this DataSet the
                // same on every machine.
                info.Locale = CultureInfo.InvariantCulture;
                // Adding InstanceId to the table name gives each loaded instance a distinct table,
                // in line with MultiInstance being true. RoleTabTypeList holds the same string as
                // the ribbon tab's header resource key, and RoleIconTypeList holds the same key as
                // the ClassImage state image.
                var theTable = Utilities.GenerateTable("Receiver" + InstanceId, "AddInName", "ElevatorPersonalGroupAddin",                                    
                                    "AddInInstance", InstanceId,
                                    "DisplayName", name,
                                    "TypeList", new[] { _liteObjectType }, 
                                    "MultiInstance", true,
                                    "Unloadable", true,
                                    "IsHost", false,
                                    "IsGUI", true, //UI methods implemented
                                    "GUIPosition", "",
                                    "HasVerbs", true,
                                    "RoleBaseTypeList", new[] { _liteObjectType, typeof(GroupLite) }, 
                                    "RoleTabTypeList", new[] { "ElevatorPersonalGroupAddinSetup" }, 
                                    "RoleGroupTypeList", new[] { "ElevatorPersonalGroupAddinGroup" }, 
                                    "RoleIconTypeList", new[] { "4604-PersonnelGroup" });
                info.Tables.Add(theTable);
                return info;
            }
        }

        /// <summary>
        /// Called by the framework to ask the addin for a list of supported verbs.
        /// </summary>
        /// <param name="methodArgs">contains a Datatype of the object in question
        /// and a ExecuteVerb containing the verb identity.</param>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            // Set the display name, can be viewer specific in future.
            string displayName = "ElevatorPersonalGroupAddin";

            // What we support.
            Type dataType = Utilities.GetArgValue(methodArgs, "Datatype", _liteObjectType);
            // When the caller supplies no Datatype, GroupLite is assumed. The verbs then carry
            // GroupLite's full name.
            string dataTypeName = dataType.FullName;

            //  Want the context. If left out then we default to the normal context.
            string verbContextAsString = Utilities.GetArgValue(methodArgs, "Context", VerbContext.RightClick.ToString());
            // Enum.Parse is case-sensitive and throws ArgumentException when the supplied Context
            // is not a VerbContext name. A missing Context falls back to "RightClick".
            VerbContext verbContext = (VerbContext)Enum.Parse(typeof(VerbContext), verbContextAsString);

            object empty = null;
            // The 'as' cast turns a missing Instance, or one that is not a CoreDSO array, into
            // null. That null is then passed into every verb built below.
            var dsos = Utilities.GetArgValue(methodArgs, "Instance", empty) as CoreDSO[];
            Utilities.GetArgValue(methodArgs, "ExecuteVerb", String.Empty);

            // A context that matches none of the branches below still returns an empty list under
            // "Verbs", not an error.
            var verbsToReturn = new List<AddInVerb>();

            // Handle the verbs in multiple contexts
            if (verbContext == VerbContext.RightClick || verbContext == VerbContext.Tabs)
            {
                // Right-click and tab verbs carry only a core verb name and a localized label,
                // with no icon or callback. For example, a RightClick request for GroupLite
                // returns New, Show, Edit and Delete in that order.
                verbsToReturn.Add(new AddInVerb(displayName, dataTypeName, dsos, "LanneDex.CrossFire.Common.Core.DenyCreate", ManagedResources.FindResourceString("New")));
                verbsToReturn.Add(new AddInVerb(displayName, dataTypeName, dsos, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("Show")));
                verbsToReturn.Add(new AddInVerb(displayName, dataTypeName, dsos, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit")));
                verbsToReturn.Add(new AddInVerb(displayName, dataTypeName, dsos, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete")));
            }
            else if (verbContext == VerbContext.Dropdown)
            {
                // In the dropdown context the New verb carries an icon, group number 1 and the
                // ExecuteVerb_New callback, so picking it runs that handler.
                if (dataTypeName == typeof(GroupLite).FullName)
                {
                    Image img = ManagedResources.FindResourceImage("4604-PersonnelGroup-NewAdd", GuiStaticLibrary.SmallIconSize);
                    // The chained assignment sets Width and then Height to SmallIconSize, so the
                    // icon is square whatever size the resource returns.
                    img.Height = img.Width = GuiStaticLibrary.SmallIconSize;
                    var verb = new AddInVerb(displayName, dataTypeName, dsos, "LanneDex.CrossFire.Common.Core.DenyCreate", ManagedResources.FindResourceString("New"),
                        img, 1, true, ExecuteVerb_New);
                    verbsToReturn.Add(verb);
                }
                else
                {
                    Image img = ManagedResources.FindResourceImage("4604-PersonnelGroup-NewAdd", GuiStaticLibrary.SmallIconSize);
                    img.Height = img.Width = GuiStaticLibrary.SmallIconSize;
                    var verb = new AddInVerb(displayName, dataTypeName, dsos, "LanneDex.CrossFire.Common.Core.DenyCreate", ManagedResources.FindResourceString("New"),
                        img, 1, true, ExecuteVerb_New);
                    verbsToReturn.Add(verb);
                }
                // Show All also uses group number 1. It is placed in the same group as New, so no
                // separator is drawn between them.
                if (dataTypeName == typeof(GroupLite).FullName)
                {
                    Image img = ManagedResources.FindResourceImage("4604-PersonnelGroup-ShowAll", GuiStaticLibrary.SmallIconSize);
                    img.Height = img.Width = GuiStaticLibrary.SmallIconSize;
                    var showAllVerb = new AddInVerb(displayName, dataTypeName, dsos, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("ShowAll"),
                        img, 1, true, ExecuteVerb_ShowAll);
                    verbsToReturn.Add(showAllVerb);
                }
                else
                {
                    Image img = ManagedResources.FindResourceImage("4604-PersonnelGroup-ShowAll", GuiStaticLibrary.SmallIconSize);
                    img.Height = img.Width = GuiStaticLibrary.SmallIconSize;
                    var showAllVerb = new AddInVerb(displayName, dataTypeName, dsos, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("ShowAll"),
                        img, 1, true, ExecuteVerb_ShowAll);
                    verbsToReturn.Add(showAllVerb);
                }
            }
            else if (verbContext == VerbContext.Toolbar)
            {
                // Toolbar verbs use group 0 and bind Edit and Delete to their handlers. These two
                // images are not resized here, unlike the dropdown icons.
                var img = ManagedResources.FindResourceImage("4604-PersonnelGroup-Edit", GuiStaticLibrary.SmallIconSize);
                var img2 = ManagedResources.FindResourceImage("4604-PersonnelGroup-Delete", GuiStaticLibrary.SmallIconSize);
                verbsToReturn.Add(new AddInVerb(displayName, dataTypeName, dsos, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), img, 0, true, ExecuteVerb_Edit));
                verbsToReturn.Add(new AddInVerb(displayName, dataTypeName, dsos, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"), img2, 0, true, ExecuteVerb_Delete));
            }

            // The list is written back into the caller's own DataSet as the "Verbs" out argument,
            // and that same DataSet is returned.
            Utilities.SetArgValue(ref methodArgs, "Verbs", verbsToReturn);
            return methodArgs;
        }


        /// <summary>
        /// Returns true in every case. The host DataVisualizer is invoked only when the sender is
        /// an AddInVerb holding at least one DSO; that DSO list is passed as the "objects"
        /// argument.
        /// </summary>
        private bool ExecuteVerb_FindInJournal(object sender, EventArgs e)
        {
            var verb = sender as AddInVerb;
            if (verb != null && verb.DsoList.Count > 0)
            {
                var args = Utilities.GenerateArgs("objects", verb.DsoList);
                InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", args);
            }

            return true;
        }
        /// <summary>
        /// Add any initialisation code you need here.
        /// </summary>
        public override void Startup()
        {
            // No startup work of its own beyond the base class.
            base.Startup();
        }

        private bool ExecuteVerb_FindInMap(object sender, EventArgs e)
        {
            // A sender that is not an AddInVerb reaches the library as null through the 'as' cast.
            return GuiStaticLibrary.ProcessFindInMap(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_ShowAll(object sender, EventArgs e)
        {
            // PageSize int.MaxValue with PageNumber 1 asks for every match on a single page. The
            // '?' in WhereClause is bound to the first entry of Arguments, so only groups whose
            // GroupType equals the personnel group-type value are listed, searched offline in
            // summary form.
            var args = new ObservableCollectionCriteria
            {
                TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(GroupLite)),
                PageSize = int.MaxValue,
                PageNumber = 1,
                Location = ObservableCollectionCriteria.SearchType.Offline,
                CollectionOptions = CollectionOptions.Summary,
                WhereClause = "GroupType = ?",
                Arguments = new object[] {"LanneDex.NextGen.Common.SecurityObjects.Personnel"},
                
            };

            // The DynamicView request nests its own name/value Args list. It names the role
            // datatype, the read core verb, this workstation's name and the criteria serialized by
            // ToXml. Maximize and MonitorIndex are passed as null.
            DataSet uiArgs = Utilities.GenerateArgs("Type", "DynamicView",
                "Verb", "View",
                                                   "Args", new object[]
                                                               {
                                                                   "RoleDataType", args.TypeFullName,
                                                                   "RoleVerbType", "LanneDex.CrossFire.Common.Core.DenyRead",
                                                                   "OriginatingWorkstation",
                                                                   Workstation.Current.Name,
                                                                   "CriteriaAsString",
                                                                   args.ToXml()
                                                               }, "Maximize", null,
                                                   "MonitorIndex", null);

            // The display request is sent to the LayoutManager from this instance. The verb
            // reports true whatever the outcome of that call.
            InvokeMethod(InstanceId, "*", "LayoutManager", "DisplayContent", uiArgs);
            return true;
        }

        private bool ExecuteVerb_New(object sender, EventArgs e)
        {
            // New, Edit and Delete hand the verb to GuiStaticLibrary. New and Edit also pass
            // HostSystem; Delete passes only the verb.
            return GuiStaticLibrary.ProcessNewVerb(sender as AddInVerb, HostSystem);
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
        /// Add any uninitialisation code you need here.
        /// </summary>
        public override void Shutdown()
        {
            // No shutdown work of its own beyond the base class. Dispose(true) also leads here.
            base.Shutdown();
        }

        #region IDisposable
        public void Dispose()
        {
            // Dispose(true) runs Shutdown, and SuppressFinalize tells the runtime not to call a
            // finalizer for this object.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Shutdown runs only on the disposing path. There is no guard, so each call to Dispose
            // runs Shutdown again.
            if (disposing)
            {
                Shutdown();
            }
        }
        #endregion

        #region Non-interface variables/functions
        /// <summary>
        /// Field initializers run before the constructor, so this type is already set when the host
        /// reads UITypeNames, AddInInfo or GetVerbs. It is the default Datatype and the single
        /// entry in TypeList.
        /// </summary>
        readonly Type _liteObjectType = typeof(GroupLite);
        #endregion

        /// <summary>
        /// The two arrays are paired by index: the one image key goes with the one description key.
        /// </summary>
        public class ClassImage : StateImageBase
        {
            public ClassImage()
            {
                StateImageKeys = new[] { "4604-PersonnelGroup" };
                StateImageDescriptionKeys = new[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard" };
            }
        }

        #region public class ReceiverContextMenu : ContextMenu, ISystemClient
        /// <summary>
        ///  This is the class used to create the side context menu. "Actions"
        /// </summary>
        public class ReceiverContextMenu : ContextMenu, ISystemClient
        {
            /// <summary>
            /// Constructor
            /// </summary>
            public ReceiverContextMenu()
                : base()
            {
            }

            /// <summary>
            /// Initialises this context menu.
            /// </summary>
            /// <param name="appServices">App services.</param>
            /// <param name="uniqueInstance">Unique instance.</param>
            /// <param name="optionalArgs">Optional args.</param>
            public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
            {
                // The instance id and services are stored before any verbs are fetched.
                InstanceId = uniqueInstance;
                _appServices = appServices;

                // The menu defaults to this add-in's verbs. It switches to the add-in resolved for
                // the Datatype argument only when that argument is present and non-empty.
                string displayName = "ElevatorPersonalGroupAddin";
                // Get the local menu items.
                if (Utilities.HasArg(optionalArgs, "Datatype"))
                {
                    string dataType = Utilities.GetArgValue(optionalArgs, "Datatype", String.Empty);
                    if (String.IsNullOrEmpty(dataType) == false)
                    {
                        displayName = GuiStaticLibrary.GetAddInFromType(dataType, appServices);
                    }
                }

                // The menu is built from this list in order. Its GroupNumber and CoreVerbFullName
                // values decide separators and submenu placement.
                List<AddInVerb> list = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, displayName);

                // For the client actions we will need a secondary menu which we add the actions to later.
                MenuItem clientActionItem = null;

                // grpnumber tracks the highest group seen so far, and index counts every verb
                // placed, including client actions.
                int grpnumber = 0;
                int index = 0;
                foreach (AddInVerb verb in list)
                {
                    // A separator is added whenever a verb's group is higher than any seen before.
                    // For groups 0,0,1,1,2 the menu gets one separator before the first 1 and one
                    // before the 2. A first verb in group 1 puts a separator at the top, and a
                    // lower group after a higher one gets none.
                    if (verb.GroupNumber > grpnumber)
                    {
                        Items.Add(new Separator());
                        grpnumber = verb.GroupNumber;
                    }

                    // Add this item to the menu.
                    var menuItem = new MenuItem
                    {
                        Header = verb.DisplayName,
                        Icon = verb.Icon,
                        IsEnabled = verb.CanExecute(appServices),
                    };

                    // Clicking the item runs the verb's Execute. The Tag keeps the verb on the
                    // item.
                    menuItem.Click += verb.Execute;
                    menuItem.Tag = verb;
                    // The automation id joins the core verb name and the running index, for
                    // example ending in ".DenyRead.1" for the second verb. The index is formatted
                    // with the invariant culture.
                    AutomationProperties.SetAutomationId(menuItem, "Core.Event.ReceiverContextMenu." + verb.CoreVerbFullName + "." + index.ToString(CultureInfo.InvariantCulture));
                    // Verbs named DenyExecuteClientAction, in any letter case, go into one
                    // submenu. The submenu is created on the first such verb, and later ones are
                    // added to it.
                    if (String.Compare(verb.CoreVerbFullName, "DenyExecuteClientAction", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        if (clientActionItem == null)
                        {
                            clientActionItem = new MenuItem();
                            clientActionItem.Header = ManagedResources.FindResourceString("ClientActions");

                            Image clientActionImage = ManagedResources.FindResourceImage("_05_Actions_design", GuiStaticLibrary.SmallIconSize);
                            clientActionItem.Icon = clientActionImage;
                        }
                        clientActionItem.Items.Add(menuItem);
                    }
                    else
                    {
                        Items.Add(menuItem);
                    }
                    index++;
                }

                // Now if we have any client actions then add that item to the menu.
                if (clientActionItem != null)
                {
                    // The client-actions submenu is appended once, after every other item,
                    // whatever the group numbers of its verbs.
                    Items.Add(clientActionItem);
                }
            }

            /// <summary>
            /// Tidy up the context menu here.
            /// </summary>
            public void Shutdown()
            {
            }

            /// <summary>
            /// Add any initialisation code you need here.
            /// </summary>
            public void Startup()
            {
                // This addin should close again now.
                _appServices.UnloadAddIn(InstanceId);
            }

            #region ISystemClient members
            /// <summary>
            /// Gets the ID of this instance of the addin.
            /// </summary>
            /// <value></value>
            public string InstanceId { get; private set; }
            #endregion


            #region Local Variables
            /// <summary>
            /// App services reference.
            /// </summary>
            IAppServices _appServices;
            #endregion
        }
        #endregion

        #region public class RibbonBarElements : IRibbonAddin, ISystemClient
        /// <summary>
        /// Class to return ribbon image information.
        /// </summary>
        public class RibbonBarElements : IRibbonAddin, ISystemClient
        {
            #region Implementation of IRibbonAddin
            /// <summary>
            /// Gets or sets the above property, a ribbon section in xaml.
            /// </summary>
            /// <value>The ribbon element.</value>
            public DependencyObject RibbonElement { get; set; }

            /// <summary>
            /// Gets or sets the command bindings.
            /// </summary>
            /// <value>The bindings.</value>
            public List<CommandBinding> bindings { get; set; }
            #endregion

            /// <summary>
            /// Creates the ribbon elements.
            /// </summary>
            private void CreateRibbonElements()
            {
                // Create the root object
                Microsoft.Windows.Controls.Ribbon.Ribbon ribbon = new Microsoft.Windows.Controls.Ribbon.Ribbon();

                // We need a new ribbon tab related to the setup tab, as they'll be merged with other tabs in this tab collection.
                Microsoft.Windows.Controls.Ribbon.RibbonTab tab = new Microsoft.Windows.Controls.Ribbon.RibbonTab()
                {
                    Name = "Setup",
                    Header = ManagedResources.FindResourceString("ElevatorPersonalGroupAddinSetup")
                };

                // The tab is named "Setup" and uses the same header key as RoleTabTypeList in
                // AddInInfo.
                ribbon.Items.Add(tab);

                // We need a new ribbon group, preferably named after our product.
                Microsoft.Windows.Controls.Ribbon.RibbonGroup group = new Microsoft.Windows.Controls.Ribbon.RibbonGroup()
                {
                    Name = "Elevator",
                    Header = ManagedResources.FindResourceString("ElevatorPersonalGroupAddinHeader")
                };
                // The group's automation id is its fixed Name, not its localized header.
                AutomationProperties.SetAutomationId(group, group.Name);

                // The resulting hierarchy is ribbon, then tab, then group, then the dropdown
                // button added below.
                tab.Items.Add(group);

                // Next we create our dropdown menu.
                Microsoft.Windows.Controls.Ribbon.RibbonMenuButton button = new Microsoft.Windows.Controls.Ribbon.RibbonMenuButton
                {
                    Tag = typeof(GroupLite).FullName,
                    Name = "elevatorPersonalGroupDropDownMenuButton",
                    Label = ManagedResources.FindResourceString("ElevatorPersonalGroupAddinName"),
                    LargeImageSource = ManagedResources.FindResourceImageSource("4604-PersonnelGroup", GuiStaticLibrary.LargeIconSize),
                    SmallImageSource = ManagedResources.FindResourceImageSource("4604-PersonnelGroup", GuiStaticLibrary.SmallIconSize),
                    ToolTipTitle = ManagedResources.FindResourceString("ElevatorPersonalGroupAddinName"),
                    ToolTipDescription = ManagedResources.FindResourceString("ElevatorPersonalGroupAddinToolTip")
                };
                // The same handler that rebuilds or refreshes the dropdown runs on every
                // left-button release.
                button.PreviewMouseLeftButtonUp += button_PreviewMouseLeftButtonUp;
                // Calling the handler directly fills the dropdown once at creation. It passes null
                // event args, which the handler never reads, and it relies on _appServices already
                // being set by Initialize.
                button_PreviewMouseLeftButtonUp(button, null);

                // The automation id is the localized label, so it changes with the display
                // language.
                AutomationProperties.SetAutomationId(button, button.Label);

                // then we are finally ready to create our controls.
                group.Items.Add(button);

                // Then create the xaml object that can be merged to the mainline ribbon.
                RibbonElement = ribbon;
            }

            /// <summary>
            /// On the first call the dropdown is empty and is built from GroupLite's verbs. Later
            /// calls only recompute IsEnabled for each item whose Tag is an AddInVerb.
            /// </summary>
            private void button_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
            {
                var rmb = sender as Microsoft.Windows.Controls.Ribbon.RibbonMenuButton;
                if (rmb != null)
                {
                    // If the build produced no items, the next click attempts the build again.
                    if (rmb.Items.Count == 0)
                    {
                        GuiStaticLibrary.BuildRibbonDropDown(_appServices, "ElevatorPersonalGroupAddin" , typeof(GroupLite).FullName, rmb);
                    }
                    else
                    {
                        foreach (var item in rmb.Items)
                        {
                            var rmi = item as Microsoft.Windows.Controls.Ribbon.RibbonMenuItem;
                            if (rmi != null)
                            {
                                var verb = rmi.Tag as AddInVerb;
                                if (verb != null)
                                {
                                    // Items are re-enabled or disabled on each click, so changes
                                    // in what can run are reflected without rebuilding the menu.
                                    rmi.IsEnabled = verb.CanExecute(_appServices);
                                }
                            }
                        }
                    }
                }
            }


            #region Implementation of ISystemClient
            /// <summary>
            /// Initialises this ribbon element.
            /// </summary>
            /// <param name="appServices">App services.</param>
            /// <param name="uniqueInstance">Unique instance.</param>
            /// <param name="optionalArgs">Initialisation args.</param>
            public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
            {
                // _appServices must be assigned before CreateRibbonElements, because that method
                // calls the dropdown handler, which passes _appServices to the library and to
                // CanExecute.
                _appServices = appServices;
                InstanceId = uniqueInstance;

                CreateRibbonElements();
                // Runs after the ribbon has been created and sets the command bindings.
                WireUpCommands();
            }

            /// <summary>
            /// This addin is a background process.
            /// </summary>
            public void Shutdown()
            {
            }

            /// <summary>
            /// Called once Initialize() has been called by the framework.
            /// </summary>
            public void Startup()
            {
            }

            /// <summary>
            /// Gets the ID of this instance of the addin.
            /// </summary>
            /// <value></value>
            public string InstanceId { get; private set; }
            #endregion

            private void WireUpCommands()
            {
                // The ribbon supplies no command bindings; the property is left null.
                bindings = null;
            }


            /// <summary>
            /// App services object.
            /// </summary>
            private IAppServices _appServices;
        }
        #endregion
    }
}
