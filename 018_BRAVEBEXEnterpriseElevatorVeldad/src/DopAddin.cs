using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Contracts;
using JALBERIO.Unified.Client.Framework.Interfaces;
using static JALBERIO.Unified.Client.Framework.Utilities;
using Utilities = JALBERIO.Unified.Client.Framework.Utilities;
using JALBERIO.Unified.Client.Core.MiscControls;


using System.AddIn;
using BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.DopAddin
{

    /// <summary>
    /// Represents the TemplateAddin.
    /// </summary>
    [AddIn("DopAddin")]
    public class DopAddin : AddInBase, IDisposable
    {

        #region class ReceiverContextMenu
        public class ReceiverContextMenu : ContextMenu, ISystemClient
        {

            private IAppServices _appServices;

            public ReceiverContextMenu()
            {
            }

            public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
            {
                InstanceId = uniqueInstance;
                _appServices = appServices;

                string addInName = "DopAddin";
                if (Utilities.HasArg(optionalArgs, "Datatype"))
                {
                    String typeName = Utilities.GetArgValue<String>(optionalArgs, "Datatype", String.Empty);
                    if (!String.IsNullOrEmpty(typeName))
                    {
                        // The typeName is mapped to the add-in that owns that type, so the verbs
                        // come from that add-in rather than from this one.
                        addInName = GuiStaticLibrary.GetAddInFromType(typeName, appServices);
                    }
                }


                List<AddInVerb> verbs = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, addInName);

                int group = 0;
                int index = 0;
                MenuItem clientActionsMenuItem = null;

                // The verbs are expected to be ordered by GroupNumber. A separator is added only
                // when the group rises above the highest seen so far, so a lower group number
                // after a higher one gets no separator. The first verb in group 0 adds none, while
                // a first verb in group 1 or higher adds a leading separator.
                foreach (AddInVerb verb in verbs)
                {
                    // For example, groups 0,0,1,1,2 give the items A, B, separator, C, D,
                    // separator, E.
                    if (verb.GroupNumber > group)
                    {
                        Items.Add(new Separator());
                        group = verb.GroupNumber;
                    }

                    // IsEnabled is decided once, while the menu is built, so a permission change
                    // after that is not reflected until the menu is built again.
                    MenuItem item = new MenuItem() { Header = verb.DisplayName, Icon = verb.Icon, IsEnabled = verb.CanExecute(appServices) };
                    item.Click += new RoutedEventHandler(verb.Execute);
                    item.Tag = verb;

                    // The index counts every verb, including those moved into the client actions
                    // submenu, so each automation id stays unique even when two verbs share a
                    // name.
                    AutomationProperties.SetAutomationId(item, "Core.Event.ReceiverContextMenu." + verb.CoreVerbFullName + "." + index.ToString(CultureInfo.InvariantCulture));


                    // Verbs named DenyExecuteClientAction, compared without regard to case, are
                    // collected into one submenu, which is created lazily on the first match.
                    if (String.Compare(verb.CoreVerbFullName, "DenyExecuteClientAction", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // This is a client action, get a group menu and place in it
                        if (clientActionsMenuItem == null)
                        {
                            clientActionsMenuItem = new MenuItem();
                            clientActionsMenuItem.Header = ManagedResources.FindResourceString("ClientActions");

                            Image image = ManagedResources.FindResourceImage("_05_Actions_design", GuiStaticLibrary.SmallIconSize);
                            clientActionsMenuItem.Icon = image;
                        }

                        clientActionsMenuItem.Items.Add(item);
                    }
                    else
                    {
                        // Normal verb menu
                        Items.Add(item);
                    }

                    index++;
                }


                // Add client actions menu group if created
                if (clientActionsMenuItem != null)
                {
                    // The client actions submenu is always appended after every other item and
                    // separator, whatever the group numbers of its verbs.
                    Items.Add(clientActionsMenuItem);
                }
            }

            public void Shutdown()
            {
            }

            public void Startup()
            {
                // This menu serves only as a UI object, so the instance unloads itself as soon as
                // it is started. Initialize must have run first, or _appServices is null here.
                _appServices.UnloadAddIn(InstanceId);
            }

            public string InstanceId { get; private set; }
        }
        #endregion


        #region ClassImage

        /// <summary>
        /// Implementation of the Images class for the clientobject 
        /// </summary>
        public class ClassImage : StateImageBase
        {
            public ClassImage()
            {
                #region Required Members

                /*
                * These are required members for a properly working class image that supports state
                *
                * - StateKeys... This array must contain the same number of items as the StateDescriptionKeys array.
                *                   These state keys basically control what image to show.
                *
                * - StateDescriptionKeys... THese keys map to the resource dictionary for the description text of the
                *                   state.
                */

                StateImageKeys = new string[] { "4610-ElevatorKiosk" };
                StateImageDescriptionKeys = new string[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard" };

                #endregion
            }
        }

        /// <summary>
        /// This class is use to return the class image source for a specified dataobject. This class being overridden based 
        /// on the ClassImage class style state
        /// </summary>
        public class ClassImageSource : StateImageSourceBase
        {
            #region Constructors

            public ClassImageSource()
                : this(null)
            {
            }

            public ClassImageSource(CoreDSO dataObject)
                : base(dataObject)
            {
                StateImageDescriptionKeys = new string[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard" };
            }

            #endregion

            /// <summary>
            /// Override this member to return the fully qualified image class settings class
            /// </summary>
            protected override string ClassImageTypeName
            {
                get
                {
                    return typeof(ClassImage).FullName;
                }
            }

            #region StateImageKeys

            /// <summary>
            /// These keys specify the state (icon image) the control will show. Only one key value should be selected. 
            /// Which one is specified depends on the value of one or more properties on the underlying data object
            /// </summary>
            public override string[] StateImageKeys
            {
                get
                {
                    // This returns a new array on every read, and it must stay in step with the
                    // key set in ClassImage.
                    return new string[] { "4610-ElevatorKiosk" };
                }
            }

            #endregion
        }

        #endregion


        Type _liteObjectType = typeof(DopLite);
        
        #region MainMethods

        private DataSet GetClassImageSource(DataSet methodArgs)
        {
            return GetClassImageSourceCore<StateImageSourceBase>(methodArgs);
        }

        /// <summary>
        /// This method is used to publish any events or methods that the addin supports for others to call
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            DataSet publication = Utilities.CreatePublication(InstanceId);
            DataTable methods = publication.Tables["Methods"];

            //Verbs
            methods.Rows.Add(new object[] { "DopAddin", "GetVerbs", "in,in,in,in,out", "string,string,CoreDSO,string,List<AddinVerb>", "Context,Datatype,Instance,ExecuteVerb,Verbs", "Retrieve this addins list of supported verbs." });
            RegisterMethodHandler("DopAddin", "GetVerbs", new ACVSMethodHandler(GetVerbs));

            this.PublishGetClassImageSourceMethod(methods, new ACVSMethodHandler(GetClassImageSource));

            PublishEventsAndMethods(InstanceId, publication);
        }

        /// <summary>
        /// Should be used to set up the menu items (or similar) that appear on the UI for this addin
        /// The single optional parameter used when retrieving the UiTypeNames dataset is "Types" which 
        /// is a list of types you want the names for.
        /// </summary>
        public override DataSet UITypeNames
        {
            get
            {
                // Utilities.GenerateArgs creates the first row, here the Edit verb, and the rows
                // added below go into the same table.
                DataSet allUITypeNames = Utilities.GenerateArgs("Type", _liteObjectType.FullName,
                                                                "Verb", "Edit",
                                                                "Assembly", Assembly.GetExecutingAssembly().Location,
                                                                "Class", typeof(Edit).FullName);
                DataTable dtUITypeNames = allUITypeNames.Tables[0]; //Utilities.GenerateArgs() always puts single row into table 0

                Utilities.AddRowToTable(ref dtUITypeNames, "Type", _liteObjectType.FullName, 
                                                            "Verb",      "ContextMenu",
                                                            "Assembly", typeof(ReceiverContextMenu).Assembly.Location,
                                                           "Class", typeof(ReceiverContextMenu).FullName
                                        );

                // typeof(DopLite).ToString() gives the same full name that
                // _liteObjectType.FullName gives in the rows above.
                Utilities.AddRowToTable(ref dtUITypeNames, "Type",    typeof(DopLite).ToString(),
                                                            "Verb",  "ClassImage",
                                                            "Assembly", Assembly.GetExecutingAssembly().Location,
                                                           "Class", typeof(ClassImage).FullName
                                        );

                return (allUITypeNames);
            }
        }

        /// <summary>
        /// Returns the standard AddinInfo dataset object for this addin
        /// </summary>
        public override DataSet AddInInfo
        {
            get
            {
                Type receiverType = _liteObjectType;

                String displayName = "VELDADEX";

                DataSet dsRetVal = new DataSet("AddInInfo");
                dsRetVal.Locale = System.Globalization.CultureInfo.InvariantCulture;

                // The table is named per InstanceId, so that several instances, which
                // MultiInstance allows, each get their own table.
                DataTable infoTable = Utilities.GenerateTable("Receiver" + InstanceId,
                                                               "AddInName", "DopAddin",
                                                               "AddInInstance", InstanceId,
                                                               "DisplayName", displayName,
                                                               "TypeList", new Type[] { receiverType },
                                                               "MultiInstance", true,
                                                               "Unloadable", true,
                                                               "IsHost", false,
                                                               "IsGUI", true,
                                                               "GUIPosition", String.Empty,
                                                               "HasVerbs", true,
                                                               "RoleBaseTypeList", new Type[] { receiverType, typeof(DopLite) },
                                                               "RoleTabTypeList", new string[] { "DopSystemAddin_Setup" },
                                                               "RoleGroupTypeList", new string[] { "DopSystemAddin_Group" },
                                                               "RoleIconTypeList", new string[] { "4610-ElevatorKiosk" }
                                                              );

                dsRetVal.Tables.Add(infoTable);
                return (dsRetVal);
            }
        }

        /// <summary>
        /// Publishable Method "GetVerbs"
        /// 
        /// This is called when retrieving all the verbs that should be used to make up context menus. Review 
        /// base code for parameters
        /// </summary>
        /// <param name="methodArgs"></param>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            /*
             * There are a number of required verbs that must do specific things for the admin client to work 
             * correctly and you should not change the fixed display text for these verbs. For example, the 
             * Edit verb is required to open an edit screen for an entity that does not use the base edit form.
             * The Delete Verb is required to delete an entity that does not use the base delete functionality. 
             * The New verb is not required, but if you're using it for the New button on the toolbar it must 
             * display the text "New".  
             *
             * The return value from this method must be a list of AddinVerb objects which AddInManager will 
             * use to select which verbs are appropriate for the specified item and situation
             */

            string AddInName = "DopAddin";
            // When no Datatype argument is supplied, the verbs are built for DopLite; a supplied
            // value must be a Type, since FullName is read from it.
            string typeName = Utilities.GetArgValue(methodArgs, "Datatype", _liteObjectType.FullName);

            // Get the context the verbs are needed in
            string contextString = Utilities.GetArgValue<string>(methodArgs, "Context", VerbContext.Unused.ToString());

            // Enum.Parse is case-sensitive and throws ArgumentException when the Context argument
            // is not a VerbContext member name, so callers must pass the exact enum name.
            VerbContext context = (VerbContext)Enum.Parse(typeof(VerbContext), contextString);

            // Get the selected objects
            object items = null;
            // The cast yields null unless the Instance argument is a CoreDSO array, so a single
            // CoreDSO or a list arrives here as no selection.
            CoreDSO[] instance = Utilities.GetArgValue<object>(methodArgs, "Instance", items) as CoreDSO[];

            // Get the actions
            string executeVerb = Utilities.GetArgValue<string>(methodArgs, "ExecuteVerb", String.Empty);

            // Create empty list for verbs
            System.Collections.Generic.List<AddInVerb> verbs = new System.Collections.Generic.List<AddInVerb>();

            // Check what context the admin client is looking for verbs, and add the applicable ones
            switch (context)
            {
                // Unused is also the default context when the Context argument is absent, so a
                // caller that passes nothing gets this grid menu. These verbs carry no icon and no
                // handler, and all sit in group 0, so the context menu shows them with no
                // separators.
                case VerbContext.Unused:
                case VerbContext.GridContextMenu:
                    verbs.Add(new AddInVerb(AddInName, typeName, instance, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("Show"), null, 0, true, null));
                    verbs.Add(new AddInVerb(AddInName, typeName, instance, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), null, 0, true, null));
                    verbs.Add(new AddInVerb(AddInName, typeName, instance, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"), null, 0, true, null));
                    verbs.Add(new AddInVerb(AddInName, typeName, instance, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), null, 0, true, null));
                    verbs.Add(new AddInVerb(AddInName, typeName, instance, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"), null, 0, true, null));
                    break;

                case VerbContext.Browsing:
                    // Display all of objects
                    {
                        Image displayAllImage = null;

                        if (typeName == typeof(DopLite).FullName)
                        {
                            displayAllImage = ManagedResources.FindResourceImage("4610-ElevatorKiosk-NewAdd", GuiStaticLibrary.SmallIconSize);
                        }
                        else
                        {
                            displayAllImage = ManagedResources.FindResourceImage("4610-ElevatorKiosk-NewAdd", GuiStaticLibrary.SmallIconSize);
                        }

                        // This image is sized but never handed to the verb below, which uses
                        // classImage instead.
                        displayAllImage.Height = displayAllImage.Width = GuiStaticLibrary.SmallIconSize;

                        ImageSource classImage = ManagedResources.FindResourceImageSource("4610-ElevatorKiosk");
                        // ShowAll is placed in group 1, so a context menu built from this list
                        // puts a separator before it.
                        AddInVerb showAllVerb = new AddInCommand(AddInName, typeName, instance, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("ShowAll"), classImage, 1, true, ExecuteVerb_ShowAll);
                        verbs.Add(showAllVerb);
                    }
                    break;

                case VerbContext.CreationEditing:

                    {
                        // Get the instance image
                        ImageSource editDialogImage = ManagedResources.FindResourceImageSource("4610-ElevatorKiosk-Edit", GuiStaticLibrary.SmallIconSize);
                        ImageSource deleteDialogImage = ManagedResources.FindResourceImageSource("4610-ElevatorKiosk-Delete", GuiStaticLibrary.SmallIconSize);

                        // Object Viewer Verbs
                        verbs.Add(new AddInCommand(AddInName, typeName, instance, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), editDialogImage, 0, true, ExecuteVerb_Edit));
                        verbs.Add(new AddInCommand(AddInName, typeName, instance, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"), deleteDialogImage, 0, true, ExecuteVerb_Delete));

                        // Find in Journal and Find in Map are offered only when exactly one object
                        // is selected; a null or multi-item selection gets just Edit and Delete.
                        if ((instance != null) && (instance.Length == 1))
                        {
                            ImageSource findInJournalImage = ManagedResources.FindResourceImageSource("_Journal_Find_in_Journal", GuiStaticLibrary.SmallIconSize);

                            // Find in Journal
                            AddInCommand findInJournalVerb = new AddInCommand(AddInName, typeName, instance, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"), findInJournalImage, 1, true, ExecuteVerb_FindInJournal);
                            verbs.Add(findInJournalVerb);

                            ImageSource findInMapImage = ManagedResources.FindResourceImageSource("Maps_FindInMap", GuiStaticLibrary.SmallIconSize);

                            // Find in Map
                            verbs.Add(new AddInCommand(AddInName, typeName, instance, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), findInMapImage, 1, true, ExecuteVerb_FindInMap));
                        }
                    }
                    break;
            }

            // Request the desired AddinVerb list back
            Utilities.SetArgValue(ref methodArgs, "Verbs", verbs);

            return(methodArgs);
        }

        private bool ExecuteVerb_FindInJournal(object sender, EventArgs e)
        {
            AddInVerb verb = sender as AddInVerb;

            // The method returns true even when it does nothing, that is, when the sender is not
            // an AddInVerb or its list of objects is empty.
            if ((verb != null) && (verb.DsoList.Count > 0))
            {
                // Create the dataset argument
                DataSet ds = Utilities.GenerateArgs("objects", verb.DsoList);

                // Make the call
                InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", ds);
            }


            return true;

        }




        #endregion
        //REQUIRED: must override this
        public override void Startup()
        {
            base.Startup();
        }

        //REQUIRED: this is the action taken when the FindInMap verb is invoked
        private bool ExecuteVerb_FindInMap(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessFindInMap(sender as AddInVerb, HostSystem);
        }

        //REQUIRED: this is the action taken when the ShowAll verb is invoked
        private bool ExecuteVerb_ShowAll(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessShowAllVerb(sender as AddInVerb, HostSystem);
        }

        //This is the action taken when the New verb is invoked
        private bool ExecuteVerb_New(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessNewVerb(sender as AddInVerb, HostSystem);
        }

        //This is the action taken when the Edit verb is invoked
        private bool ExecuteVerb_Edit(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, HostSystem);
        }

        private bool DisplayViewer(AddInVerb verb, IHost host)
        {
            bool retVal = true;
            // The previous override cursor is saved so that the finally block puts it back whether
            // setting the wait cursor works or throws. When it throws, the method reports false.
            Cursor currentCursor = Mouse.OverrideCursor;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
            }
            catch
            {
                #region Error

                // Ignore error.
                retVal = false;

                #endregion

            }
            finally
            {
                Mouse.OverrideCursor = currentCursor;
            }

            return (retVal);
        }


        //This is the action taken when the Delete verb is invoked
        private bool ExecuteVerb_Delete(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
        }

        //REQUIRED: must override this
        public override void Shutdown()
        {
            // The GetClassImageSource handler is unpublished before base.Shutdown runs, which
            // reverses the order used in PublishEventsAndMethods.
            this.UnpublishGetClassImageSourceMethod(new ACVSMethodHandler(GetClassImageSource));

            base.Shutdown();
        }

        #region Idisposable Members

        public void Dispose()
        {
            // Shutdown runs only on an explicit Dispose. There is no finalizer, so
            // SuppressFinalize has no effect here.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // The real work of disposing the class occurs here.
        protected virtual void Dispose(bool disposing)
        {

            if (disposing)
            {
                // Dispose managed resources here.
                Shutdown();
            }
        }
        #endregion

        #region ClassImageSource

        protected override object GetClassImageSourceFromDataObject(object dataObject)
        {
            // Objects that are not CoreDSO, including null, get no image source at all, rather
            // than the default one.
            if ((dataObject as CoreDSO) == null)
            {
                return (null);
            }

            return new ClassImageSource(dataObject as CoreDSO);
        }

        protected override object GetClassImageSourceFromClientType(Type type)
        {
            // Every type and type name maps to the same ClassImageSource, which has no data
            // object, so this add-in shows one icon for all of its types.
            return (new ClassImageSource());
        }

        protected override object GetClassImageSourceFromClientTypeName(string typeName)
        {
            return (new ClassImageSource());
        }

        protected override object GetDefaultClassImageSource()
        {
            return (new ClassImageSource());
        }

        #endregion
    }

}
