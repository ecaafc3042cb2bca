using System;
using System.AddIn;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Reflection;
using System.Windows.Automation;
using Microsoft.Windows.Controls.Ribbon;
using System.Windows.Input;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Core.MiscControls;
using TORLEVO.Enterprise.Client.Core.Objects;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.AddIn;
using TORLEVO.Enterprise.Client.Framework.Contracts;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Globalization;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;


namespace BRAVEBEX.Enterprise.Elevator.TK.UserTypeAddin
{
    /// <summary>
    /// The class representing the elevator direct call user type
    /// </summary>
    [AddIn("TkUserTypeAddin")]
    public class TkUserTypeAddin : AddInBase, IDisposable
    {
        #region private definitions

        //private definitions
        private Type _liteObjectType = typeof(DRATENEXElevatorDirectCallLite);
        private const string TKUserAddin = "TkUserTypeAddin";

        /// <summary>
        /// this function is called by the host immediately after we return from
        /// initializing the Add-In.  This is our chance to download any data we need
        /// and to register any message or event handlers.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            //create a DataSet object that will be used to send the parameters to the method

            DataSet dataSet = Utilities.CreatePublication(InstanceId);

            DataTable dataTable = dataSet.Tables["Methods"];

            //Add each method to a DataRow and add it to the DataTable
            dataTable.Rows.Add(new object[] { TKUserAddin, "GetVerbs", "in,in,in,in,out", "string,string,CoreDSO,string,List<AddinVerb>", "Context,Datatype,Instance,ExecuteVerb,Verbs", "Retrieve this addins list of supported verbs." });


            //Register this addin's methods with the host system
            RegisterMethodHandler(TKUserAddin, "GetVerbs", GetVerbs);

            //Publish this addin's methods with the host system
            PublishEventsAndMethods(InstanceId, dataSet);
        }



        /// <summary>
        /// We need to publish the names of all the Data Types that we support
        /// This function is called by the UI layer to determine the types that this addin
        /// is interested in.
        /// 
        /// The return value to this function is a single row table in a DataSet. This row
        /// contains all the Types as separate fields.
        /// </summary>
        public override DataSet UITypeNames
        {
            get
            {
                //Used to hold the args for the message
                DataSet args = null;
                //Used to hold info for a single row
                args = Utilities.GenerateArgs("Type", _liteObjectType.FullName,
                    "Verb", "Edit",
                    "Assembly", Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(Edit).FullName);

                //Get the table in the returned DataSet
                var dataTable = args.Tables[0];

                // For this non-generic type, ToString returns the same string as FullName, so all
                // rows carry the same Type value.
                Utilities.AddRowToTable(ref dataTable,
                    "Type", _liteObjectType.ToString(),
                    "Verb", "Toolbar",
                    "Assembly", Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(RibbonBarElements).FullName);
                Utilities.AddRowToTable(ref dataTable,
                    "Type", typeof(DRATENEXElevatorDirectCallLite).ToString(),
                    "Verb", "ClassImage",
                    "Assembly", Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(ClassImage).FullName);
                // ReceiverContextMenu is nested in this class, so its assembly location is the
                // executing assembly's.
                Utilities.AddRowToTable(ref dataTable,
                                                "Type", _liteObjectType.FullName,
                                                "Verb", "ContextMenu",
                                                "Assembly", typeof(ReceiverContextMenu).Assembly.Location,
                                                "Class", typeof(ReceiverContextMenu).FullName);



                //return the data
                return args;
            }
        }


        /// <summary>
        /// Returns a DataSet that contains information about this Add-In
        /// This allows us to register what UI stuff we have - that is,
        /// what types we handle
        /// 
        /// This DataSet will contain one DataTable. The DataTable will have a colum called
        /// GUIPosition which will be used to register our GUI elements with the client.
        /// </summary>
        public override DataSet AddInInfo
        {
            get
            {
                // The same string is used as the ribbon group Name in CreateRibbonElements.
                string addin = "BelreRen";

                //Create our DataSet
                DataSet dataSet = new DataSet("AddInInfo")
                {
                    Locale = CultureInfo.InvariantCulture
                };

                //Add a new table and fill it in with our registration info
                DataTable dataTable =
                    Utilities.GenerateTable("Receiver" + base.InstanceId,
                        "AddInName", TKUserAddin,
                        "AddInInstance", base.InstanceId,
                        "DisplayName", addin,
                        "TypeList", new[] { _liteObjectType },
                        "MultiInstance", true,
                        "Unloadable", true,
                        "IsHost", false,
                        "IsGUI", true,
                        "GUIPosition", "",
                        "HasVerbs", true,
                        //Add our new data fields...
                        "RoleBaseTypeList", new[] { _liteObjectType, typeof(DRATENEXElevatorDirectCallLite) },
                        "RoleTabTypeList", new[] { "LORMETROSystemAddin_Setup" },
                        "RoleGroupTypeList", new[] { "LORMETROSystemAddin_Header" },
                        "RoleIconTypeList", new[] { "4607-ElevatorDirectAccess" });

                dataSet.Tables.Add(dataTable);

                return dataSet;
            }
        }


        ///<summary>
        ///Receives the ContextVerbs message from the host and relays it to the appropriate event
        ///responsible for building this add-in's context-sensitive menu on the Client. 
        /// In this case, we are adding a Show All, Edit, and Delete verb to the context menu
        /// See the AddInVerb class for more information.
        ///</summary>
        ///<param name="methodArgs">This contains the arguments necessary to identify the
        ///datatype, instance, context, etc. involved in the event that the verb is to be
        ///built for.</param>
        ///  Datatype is a  string holding the Type to use to get the verbs
        /// Context is the context of what the user is doing -- VerbContext 
        /// Instance is the CoreDSO_ list of selected objects
        /// Verbs is the Output of this method -- List_AddInVerb
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            string addinName = TKUserAddin;


            // The default is the lite type, and only its FullName is kept. The datatype
            // comparisons below therefore work on full type names.
            string datatype = Utilities.GetArgValue(methodArgs, "Datatype", _liteObjectType.FullName);
            string context = Utilities.GetArgValue(methodArgs, "Context", VerbContext.None.ToString());
            // Enum.Parse throws if Context is not a VerbContext name. A missing Context defaults
            // to "None", which yields the class-level verb list.
            VerbContext verbContext = (VerbContext)Enum.Parse(typeof(VerbContext), context);
            object defaultValue = null;
            // When Instance is absent or not a CoreDSO array, instance is null, and the
            // find-in-journal and find-in-map verbs are not offered.
            var instance = Utilities.GetArgValue(methodArgs, "Instance", defaultValue) as CoreDSO[];
            var executeVerb = Utilities.GetArgValue(methodArgs, "ExecuteVerb", string.Empty);



            var verbs = new List<AddInVerb>();

            // This list has no icons or handlers. Each entry pairs a permission key with its
            // display string.
            if (verbContext == VerbContext.None || verbContext == VerbContext.ClassVerb)
            {
                // get deny verbs

                verbs.Add(new AddInVerb(addinName, datatype, instance, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("Show")));
                verbs.Add(new AddInVerb(addinName, datatype, instance, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit")));
                verbs.Add(new AddInVerb(addinName, datatype, instance, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete")));
                verbs.Add(new AddInVerb(addinName, datatype, instance, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap")));
                verbs.Add(new AddInVerb(addinName, datatype, instance, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal")));
            }
            else if (verbContext == VerbContext.NewEditDelete)
            {

                //get the icon
                System.Windows.Controls.Image imageNew;
                if (datatype == typeof(DRATENEXElevatorDirectCallLite).FullName)
                {
                    imageNew = ManagedResources.FindResourceImage("4607-ElevatorDirectAccess-NewAdd", GuiStaticLibrary.SmallIconSize);
                }
                else
                {
                    imageNew = ManagedResources.FindResourceImage("4607-ElevatorDirectAccess-NewAdd", GuiStaticLibrary.SmallIconSize);
                }
                //reset the size
                imageNew.Height = imageNew.Width = GuiStaticLibrary.SmallIconSize;






                System.Windows.Controls.Image imageShowAll;
                if (datatype == typeof(DRATENEXElevatorDirectCallLite).FullName)
                {
                    imageShowAll = ManagedResources.FindResourceImage("4607-ElevatorDirectAccess-ShowAll", GuiStaticLibrary.SmallIconSize);
                }
                else
                {
                    imageShowAll = ManagedResources.FindResourceImage("4607-ElevatorDirectAccess-ShowAll", GuiStaticLibrary.SmallIconSize);
                }
                //reset the size
                imageShowAll.Height = imageShowAll.Width = GuiStaticLibrary.SmallIconSize;

                // The NewEditDelete context offers only Show All, in group 1, checked against
                // DenyRead.
                AddInVerb verbNew = new AddInVerb(TKUserAddin, datatype, instance, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("ShowAll"), imageShowAll, 1, true, ExecuteVerb_ShowAll);
                verbs.Add(verbNew);
            }



            else if (verbContext == VerbContext.RightClickInstance)
            {
                //set the instance verbs

                System.Windows.Controls.Image imageEdit = ManagedResources.FindResourceImage("4607-ElevatorDirectAccess-Edit", GuiStaticLibrary.SmallIconSize);

                //get the delete icon
                System.Windows.Controls.Image imageDelete = ManagedResources.FindResourceImage("4607-ElevatorDirectAccess-Delete",
                    GuiStaticLibrary.SmallIconSize);

                verbs.Add(new AddInVerb(addinName, datatype, instance, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), imageEdit, 0, true, ExecuteVerb_Edit));

                verbs.Add(new AddInVerb(addinName, datatype, instance, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"), imageDelete, 0, true, ExecuteVerb_Delete));

                // help icons
                if (instance != null)
                {
                    // Find in journal and find in map are offered only for exactly one selected
                    // object. Multiple selections get Edit and Delete only.
                    if (instance.Length == 1)
                    {
                        // Journal is placed in group 2 and map in group 1, so a separator-building
                        // menu that receives them in this order puts no separator between them.
                        verbs.Add(new AddInVerb(addinName, datatype, instance, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"), ManagedResources.FindResourceImage("_Journal_Find_in_Journal", GuiStaticLibrary.SmallIconSize), 2, true, ExecuteVerb_FindInJournal));

                        var findInMap = ManagedResources.FindResourceImage("Maps_FindInMap", GuiStaticLibrary.SmallIconSize);
                        verbs.Add(new AddInVerb(addinName, datatype, instance, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), findInMap, 1, true, ExecuteVerb_FindInMap));
                    }
                }
            }

            // The verb list is written back into the caller's DataSet under the "Verbs" name
            // published as the out argument.
            Utilities.SetArgValue(ref methodArgs, "Verbs", verbs);

            return methodArgs;
        }

        /// <summary>
        /// This function will be called by the host when the user wants to find
        /// the selected objects in the journal.
        /// </summary>
        /// <returns>return false to prevent the Add-In from being unloaded.</returns>
        private bool ExecuteVerb_FindInJournal(object sender, EventArgs e)
        {
            AddInVerb verb = sender as AddInVerb;

            if (verb != null)
            {
                // The host is called only when at least one object is selected.
                if (verb.DsoList.Count > 0)
                {
                    DataSet args;

                    args = Utilities.GenerateArgs("objects", verb.DsoList);
                    InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", args);
                }

            }

            // Returns true even when sender is not an AddInVerb or nothing was sent.
            return true;
        }



        /// <summary>
        /// This will be called on startup of the AddIn.
        /// </summary>
        public override void Startup()
        {
            base.Startup();
        }



        /// <summary>
        /// This function will be called by the host when the user wants to find
        /// the selected object in the map.
        /// </summary>
        /// <returns>return false to prevent the Add-In from being unloaded.</returns>
        private bool ExecuteVerb_FindInMap(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessFindInMap(sender as AddInVerb, HostSystem);
        }


        /// <summary>
        /// This function will be called by the host when the user wants to show
        /// all objects of this type.
        /// </summary>
        /// <returns>return false to prevent the Add-In from being unloaded.</returns>
        private bool ExecuteVerb_ShowAll(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessShowAllVerb(sender as AddInVerb, HostSystem);
        }


        /// <summary>
        /// This function will be called by the host when the user wants
        /// to create a new object.
        /// </summary>
        /// <returns>return false to prevent the Add-In from being unloaded.</returns>
        private bool ExecuteVerb_New(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessNewVerb(sender as AddInVerb, HostSystem);
        }

        /// <summary>
        /// This function will be called by the host when the user wants
        /// to edit an existing object.
        /// </summary>
        /// <returns>return false to prevent the Add-In from being unloaded.</returns>
        private bool ExecuteVerb_Edit(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, HostSystem);
        }

        private bool DisplayViewer(AddInVerb verb, IHost host)
        {
            Cursor oldCursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                Mouse.OverrideCursor = oldCursor;
            }
        }



        /// <summary>
        /// This callback is executed when the user deletes an object.
        /// </summary>
        /// <returns>return false to prevent the Add-In from being unloaded.</returns>
        private bool ExecuteVerb_Delete(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
        }









        /// <summary>
        /// This will be called on shutdown of the AddIn.
        ///</summary>
        public override void Shutdown()
        {
            base.Shutdown();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Shutdown runs only when disposing is true, that is, through Dispose().
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                this.Shutdown();
        }

        #endregion


        /// <summary>
        /// Image that represents the class
        /// </summary>
        public class ClassImage : StateImageBase
        {
            /// <summary>
            /// StateImageKeys and StateImageDescriptionKeys are parallel arrays. Index 0 is the
            /// single standard state.
            /// </summary>
            public ClassImage()
            {
                //Define the state image keys
                StateImageKeys = new[]{
                    "4607-ElevatorDirectAccess"
                };

                //Define the state image decriptions
                StateImageDescriptionKeys = new[]{
                    "ACVS.Enterprise.Client.Core.Objects.IconStateStandard"
                };
            }
        }

        public class ReceiverContextMenu : System.Windows.Controls.ContextMenu, ISystemClient
        {

            private IAppServices _appServices;

            public ReceiverContextMenu() { }

            /// <summary>
            /// Receives the ContextVerbs message from the host and relays it to the appropriate event
            /// responsible for building this add-in's context-sensitive menu on the Client.
            /// See the AddInVerb class for more information.
            /// </summary>
            /// <param name="appServices"></param>
            /// <param name="uniqueInstance">The instance Id on which to trigger the menu selection.</param>
            /// <param name="optionalArgs">This contains the arguments necessary to identify the
            /// datatype, instance, context, etc. involved in the event that the verb is to be
            /// built for.</param>
            public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
            {
                // Startup unloads this menu by InstanceId through _appServices, so both fields
                // must be set here before Startup runs.
                InstanceId = uniqueInstance;
                _appServices = appServices;

                string addInName = TkUserTypeAddin.TKUserAddin;
                string dataType;

                if (Utilities.HasArg(optionalArgs, "Datatype"))
                {
                    dataType = Utilities.GetArgValue(optionalArgs, "Datatype", string.Empty);
                    // A non-empty Datatype sends the verb lookup to whichever add-in the host
                    // reports for that type, so the menu can show another add-in's verbs. A
                    // missing or empty Datatype keeps this add-in's name.
                    if (!string.IsNullOrEmpty(dataType))//look up the datatype+addin NOT addin = UserTypeAddin
                    {
                        addInName = GuiStaticLibrary.GetAddInFromType(dataType, appServices);
                    }
                }

                List<AddInVerb> addinVerbs = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, addInName);
                MenuItem deviceContextGroup = null;
                int currentGroupIndex = 0;
                int indexWithinGroup = 0;

                foreach (AddInVerb verb in addinVerbs)
                {
                    // Verbs are expected in ascending GroupNumber order, and a separator is added
                    // each time the group number rises. With groups 0, 0, 1, 2 the menu reads
                    // item, item, separator, item, separator, item. Group 0 items never get a
                    // separator before them, and a verb with a lower number than the one before it
                    // is added without one.
                    if (verb.GroupNumber > currentGroupIndex)
                    {
                        //add a separator line after the current group
                        Items.Add(new Separator());

                        //update the index
                        currentGroupIndex = verb.GroupNumber;
                    }

                    // IsEnabled is evaluated once, when the menu is built.
                    MenuItem menuItem = new MenuItem
                    {
                        Header = verb.DisplayName,
                        Icon = verb.Icon,
                        IsEnabled = verb.CanExecute(appServices)
                    };
                    menuItem.Click += verb.Execute;
                    // The Tag keeps the verb with the item, the same pattern the ribbon drop-down
                    // uses to re-check CanExecute.
                    menuItem.Tag = verb;

                    //this sets the name for use in LE/IE test scripts
                    AutomationProperties.SetAutomationId(menuItem, "Core.Event.ReceiverContextMenu." + verb.CoreVerbFullName + "." + indexWithinGroup.ToString(CultureInfo.InvariantCulture));

                    //this adds the DeviceClientAction verbs into their own sub menu to avoid cluttering the context menu
                    if (string.Compare(verb.CoreVerbFullName, "DenyExecuteClientAction", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        if (deviceContextGroup == null)
                        {
                            deviceContextGroup = new MenuItem
                            {
                                Header = ManagedResources.FindResourceString("ClientActions")
                            };

                            //get the icon
                            System.Windows.Controls.Image image = ManagedResources.FindResourceImage("_05_Actions_design", GuiStaticLibrary.SmallIconSize);
                            deviceContextGroup.Icon = image;

                        }

                        deviceContextGroup.Items.Add(menuItem);
                    }
                    else
                    {
                        Items.Add(menuItem);
                    }
                    indexWithinGroup++;
                }

                // The sub-menu is created only when at least one client-action verb exists. It is
                // appended after all other items, whatever its verbs' group numbers are.
                if (deviceContextGroup != null)
                {
                    Items.Add(deviceContextGroup);
                }
            }

            /// <summary>
            /// Gets the UI add-in instance instance id.
            /// </summary>
            /// <value>The UI add-in instance instance id.</value>
            public string InstanceId { get; private set; }

            /// <summary>
            /// This will be called on shutdown of the AddIn.
            ///</summary>
            public void Shutdown() { }

            /// <summary>
            /// This will be called on startup of the AddIn.
            /// </summary>
            public void Startup()
            {
                //Since this is a context menu, we do not
                //want this add-in to be loaded.  Unfortunately,
                //the way the code is ported from the HIKE client,
                //the check for Unloadable is not working
                //so we're explicitly checking and unloading that 
                //bad little addin now.
                _appServices.UnloadAddIn(InstanceId);

            }

        }

        /// <summary>
        /// Container that holds additional controls for the dropdown menu in the ribbon bar
        /// </summary>
        public class RibbonBarElements : IRibbonAddin, ISystemClient
        {

            /// <summary>
            /// Unique instance Id
            /// </summary>
            public string InstanceId { get; private set; }

            private IAppServices _appServices;

            /// <summary>
            /// Gets the UI add-in instance
            /// </summary>
            /// <value>The add-in instance</value>
            public DependencyObject RibbonElement { get; set; }

            public List<CommandBinding> bindings { get; set; }

            public RibbonBarElements() { }

            /// <summary>
            /// Creates the ribbon elements.
            /// An array of UI specific elements
            /// Called from the service layer to generate UI elements within the UI client framework.
            /// This method should be read from the service layer and not from the UI.
            /// </summary>
            private void CreateRibbonElements()
            {
                // create a new custom ribbon
                Ribbon ribbon = new Ribbon();
                // setup tab
                var tab = new RibbonTab();
                // The tab header uses the LORMETROSystemAddin_Setup key, which is also listed in
                // RoleTabTypeList.
                tab.Name = "Setup";
                tab.Header = ManagedResources.FindResourceString("LORMETROSystemAddin_Setup");

                ribbon.Items.Add(tab);
                // add the group
                RibbonGroup group = new RibbonGroup();
                group.Name = "BelreRen";
                group.Header = ManagedResources.FindResourceString("LORMETROSystemAddin_Header");
                AutomationProperties.SetAutomationId(group, group.Name);
                tab.Items.Add(group);

                // image should be 24x24, 16x16 pixels
                // add a drop down menu so we can have split buttons
                RibbonMenuButton button = new RibbonMenuButton();
                // The Tag holds the same type full name that BuildRibbonDropDown receives.
                button.Tag = typeof(DRATENEXElevatorDirectCallLite).FullName;
                button.Name = "TkUserTypeAddinDropDownMenuButton";
                button.Label = ManagedResources.FindResourceString("TkUserTypeAddinName");
                button.LargeImageSource = ManagedResources.FindResourceImageSource("4607-ElevatorDirectAccess", GuiStaticLibrary.LargeIconSize);
                button.SmallImageSource = ManagedResources.FindResourceImageSource("4607-ElevatorDirectAccess", GuiStaticLibrary.SmallIconSize);
                button.ToolTipTitle = ManagedResources.FindResourceString("TkUserTypeAddinName");
                button.ToolTipDescription = ManagedResources.FindResourceString("TkUserTypeAddinToolTip");
                button.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(button_PreviewMouseLeftButtonUp);
                //Force Preview button event fist time
                this.button_PreviewMouseLeftButtonUp(button, null);
                // The automation id is the localized label, so it changes with the display
                // language.
                AutomationProperties.SetAutomationId(button, button.Label);
                group.Items.Add(button);

                // set the property to return the custom ribbon
                RibbonElement = ribbon;
            }


            /// <summary>
            /// Handles the PreviewMouseLeftButtonUp event of the TkUserTypeAddinDropDownMenuButton control.
            /// </summary>
            private void button_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
            {
                RibbonMenuButton rb = sender as RibbonMenuButton;
                if (rb != null)
                {
                    // An empty Items collection marks the first call. After that the built items
                    // are kept, and on each click only their enabled state is recomputed from the
                    // AddInVerb stored in each item's Tag.
                    if (rb.Items.Count == 0)//we only want to populate ONCE and then reaccess our copy!
                    {
                        GuiStaticLibrary.BuildRibbonDropDown(_appServices, TkUserTypeAddin.TKUserAddin, typeof(DRATENEXElevatorDirectCallLite).FullName, rb);
                    }
                    else
                    {
                        foreach (var obj in rb.Items)
                        {
                            // Items that are not RibbonMenuItems, or whose Tag is not an
                            // AddInVerb, are skipped and keep their current state.
                            RibbonMenuItem menuItem = obj as RibbonMenuItem;
                            if (menuItem != null)
                            {
                                var verb = menuItem.Tag as AddInVerb;
                                if (verb != null)
                                    menuItem.IsEnabled = verb.CanExecute(this._appServices);
                            }
                        }

                    }
                }
            }

            private void WireUpCommands()
            {
                bindings = null;

            }
            /// <summary>
            /// Initializes the Add-In for operation.
            /// </summary>
            public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
            {
                _appServices = appServices;
                InstanceId = uniqueInstance;
                // _appServices must be assigned before this call, because building the ribbon runs
                // the click handler, which passes _appServices to BuildRibbonDropDown and
                // CanExecute.
                CreateRibbonElements();
                WireUpCommands();
            }

            /// <summary>
            /// Shutdowns this instance.
            /// </summary>
            public void Shutdown() { }

            /// <summary>
            /// This will be called on startup of the AddIn.
            ///</summary>
            public void Startup() { }

        }
    }


    public class ServerHealthImage : StateImageBase
    {

        /// <summary>
        /// Loads any custom graphics
        /// </summary>
        public override void LoadCustomImage()
        {
        }

        private enum key
        {
            ServerHealthUnknown = 0,
            ServerHealthAtRisk = 1,
            ServerHealthNormal = 2,
            ServerHealthDeviceAlert = 3,
        }

    }
}
