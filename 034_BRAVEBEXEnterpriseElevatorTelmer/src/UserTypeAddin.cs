/*
 * Registers an add-in for the TelmerioEsElevatorDirectCallLite type with the host framework, so
 * the host can ask it for verbs and icons. PublishEventsAndMethods publishes a GetVerbs method and
 * the class-image method, while UITypeNames and AddInInfo tell the host which classes serve the
 * Edit, ClassImage and ContextMenu verbs and how the add-in instance is set up. When the host
 * calls GetVerbs, the add-in returns a list of AddInVerb objects chosen by the requested context,
 * and their handlers pass the verb to GuiStaticLibrary helpers or to the host's DataVisualizer.
 * ClassImage and ClassImageSource supply one fixed icon key for the type, and the
 * GetClassImageSourceFrom... overrides return a ClassImageSource for each kind of request.
 * ReceiverContextMenu turns a verb list into WPF menu items with group separators and a
 * client-actions submenu. Shutdown, also reached through Dispose, unpublishes the class-image
 * method before the base shutdown runs.
 */
using System;
using System.AddIn;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Contracts;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.UserTypeAddin
{
    /// <summary>
    /// The attribute name is the same "UserTypeAddin" string used as the owner in the published
    /// method row, in the GetVerbs handler registration, as the verb owner in GetVerbs and as the
    /// default host instance in ReceiverContextMenu.
    /// </summary>
    [AddIn("UserTypeAddin")]
    public class UserTypeAddin : AddInBase, IDisposable
    {
        /// <summary>
        /// Client-side type this add-in serves; it fills the Type column of UITypeNames, the
        /// TypeList and RoleBaseTypeList in AddInInfo, and the default Datatype in GetVerbs.
        /// </summary>
        private Type _liteObjectType = typeof(TelmerioEsElevatorDirectCallLite);

        #region Class Image
        /// <summary>
        /// Handler that PublishEventsAndMethods registers and Shutdown unpublishes; the work is
        /// done by the base GetClassImageSourceCore with StateImageSourceBase as the type argument.
        /// </summary>
        private DataSet GetClassImageSource(DataSet methodArgs)
        {
            return base.GetClassImageSourceCore<StateImageSourceBase>(methodArgs);
        }
        #endregion
        #region AddInBase
        /// <summary>
        /// Builds the publication DataSet, appends the GetVerbs row, registers its handler, adds
        /// the class-image method, and only then sends the whole publication with the final call,
        /// so every row and handler must be in place before that call.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            // Get the publication template
            DataSet publicationDataSet = Utilities.CreatePublication(this.InstanceId);

            // Get the Methods table, so that we can add our methods
            DataTable methodsTable = publicationDataSet.Tables["Methods"];

            // The columns are owner, method name, then directions, types and argument names as
            // parallel comma lists, then a description; the five entries line up one to one, so
            // Context, Datatype, Instance and ExecuteVerb are inputs and Verbs is the output that
            // GetVerbs writes back.
            methodsTable.Rows.Add(new object[] {"UserTypeAddin",
                                "GetVerbs",
                                "in,in,in,in,out",
                                "string,string,CoreDSO,string,List<AddinVerb>",
                                "Context,Datatype,Instance,ExecuteVerb,Verbs",
                                "Retrieve this addins list of supported verbs."});

            // Binds the published GetVerbs name to the method below; the handler takes the
            // argument DataSet and returns it with Verbs filled in.
            this.RegisterMethodHandler("UserTypeAddin", "GetVerbs", new ACVSMethodHandler(GetVerbs));

            // ClassImage
            this.PublishGetClassImageSourceMethod(methodsTable, new ACVSMethodHandler(GetClassImageSource));

            // publish methods and invoke it at App Controller.
            this.PublishEventsAndMethods(this.InstanceId, publicationDataSet);
        }

        /// <summary>
        /// Class-level image used when there is no particular instance; UITypeNames registers it
        /// for the ClassImage verb, and ClassImageSource names it through ClassImageTypeName.
        /// </summary>
        public class ClassImage : StateImageBase
        {
            public ClassImage()
            {
                //Set a default of the Class image for use by Class Icon when there is no particualr instance.  
                this.StateImageKeys = new string[1] { "4607-ElevatorDirectAccess" };
                // One description key, paired with the single image key above.
                this.StateImageDescriptionKeys = new string[1] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard" };
            }
        }

        /// <summary>
        /// Image source wrapped around an optional CoreDSO; whatever the data object, its
        /// StateImageKeys returns the same single key.
        /// </summary>
        public class ClassImageSource : StateImageSourceBase
        {
            /// <summary>
            /// Chains to the data-object constructor with null, for requests that carry no
            /// instance.
            /// </summary>
            public ClassImageSource() : this(null)
            {
            }
            public ClassImageSource(CoreDSO dataObject) : base(dataObject)
            {
                this.StateImageDescriptionKeys = new string[1] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard" };
            }
            /// <summary>
            /// Points the base class at ClassImage by its full type name.
            /// </summary>
            protected override string ClassImageTypeName
            {
                get
                {
                    return typeof(ClassImage).FullName;
                }
            }
            /// <summary>
            /// A new one-element array is built on every get, so a caller that edits the returned
            /// array does not change what the next caller sees.
            /// </summary>
            public override string[] StateImageKeys
            {
                get
                {
                    return new string[] { "4607-ElevatorDirectAccess" };
                }
            }
        }

        /// <summary>
        /// Gets the AddIn capability details.
        /// </summary>
        public override DataSet UITypeNames
        {
            // Each row maps a verb of the lite type to the class that implements it: Edit to the
            // Edit class, ClassImage to ClassImage, and ContextMenu to ReceiverContextMenu.
            get
            {
                // GenerateArgs creates the DataSet with its first row, and the two further rows
                // are appended to its first table, so the host reads all three verbs from one
                // table.
                DataSet uiTypeNames = Utilities.GenerateArgs("Type", _liteObjectType.FullName,
                                    "Verb", "Edit",
                                    "Assembly", Assembly.GetExecutingAssembly().Location,
                                    "Class", typeof(Edit).FullName
                                    );
                DataTable dt = uiTypeNames.Tables[0];

                Utilities.AddRowToTable(ref dt, "Type", typeof(TelmerioEsElevatorDirectCallLite).ToString(),
                    "Verb", "ClassImage",
                    "Assembly", Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(ClassImage).FullName
                    );

                // The context menu's assembly is found through its own type; because it is nested
                // in this class it is the executing assembly as well.
                Utilities.AddRowToTable(ref dt, "Type", _liteObjectType.FullName,
                   "Verb", "ContextMenu",
                   "Assembly", typeof(ReceiverContextMenu).Assembly.Location,
                   "Class", typeof(ReceiverContextMenu).FullName
                   );

                return uiTypeNames;
            }
        }

        /// <summary>
        /// Get the AddIn information for internal consumption
        /// </summary>
        public override DataSet AddInInfo
        {
            get
            {
                // Display name shown for this add-in instance.
                string _displayName = "TELMERIO";
                DataSet addInInfo = new DataSet("AddInInfo");
                // Invariant culture keeps the DataSet's formatting the same whatever the user's
                // locale.
                addInInfo.Locale = System.Globalization.CultureInfo.InvariantCulture;

                // The table name carries the instance id, so with MultiInstance set to true each
                // instance produces a differently named table.
                DataTable receiverTable = Utilities.GenerateTable(
                    "Receiver" + this.InstanceId,
                    "AddInName", "UserTypeAddin",
                    "AddInInstance", this.InstanceId,
                    "DisplayName", _displayName,
                    "TypeList", new Type[1] { _liteObjectType },
                    "MultiInstance", true,
                    "Unloadable", true,
                    "IsHost", false,
                    "IsGUI", true,
                    "GUIPosition", "",
                    "HasVerbs", true,
                    "RoleBaseTypeList", new Type[2] { _liteObjectType, typeof(TelmerioEsElevatorDirectCallLite) },
                    "RoleTabTypeList", new string[1] { "TelmerioUserTypeAddinSetup" },
                    "RoleGroupTypeList", new string[1] { "TelmerioUserTypeAddinGroup" },
                    "RoleIconTypeList", new string[] { "4607-ElevatorDirectAccess" }
                    );

                // The single receiver table is the whole reply.
                addInInfo.Tables.Add(receiverTable);
                return addInInfo;
            }
        }

        #endregion

        #region Get Verbs
        /// <summary>
        /// Reads the four inputs with defaults (Datatype falls back to the lite type's full name,
        /// Context to ContextMenu), builds verbs for that context, and writes the list into the
        /// Verbs argument of the same DataSet it returns.
        /// </summary>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            Type _dataType = _liteObjectType;
            string addInInstance = "UserTypeAddin";
            string dsoTypeName = Utilities.GetArgValue<string>(methodArgs, "Datatype", _dataType.FullName);
            string verbContext = Utilities.GetArgValue<string>(methodArgs, "Context", VerbContext.ContextMenu.ToString());
            // Enum.Parse is case-sensitive and throws if Context is not a VerbContext name; a
            // context other than the four handled below yields an empty list.
            VerbContext context = (VerbContext)Enum.Parse(typeof(VerbContext), verbContext);
            object instance = null;

            // Instance becomes null unless it is a CoreDSO array, for example when it is absent or
            // holds a single object.
            CoreDSO[] dsos = Utilities.GetArgValue<object>(methodArgs, "Instance", instance) as CoreDSO[];
            Utilities.GetArgValue<string>(methodArgs, "ExecuteVerb", String.Empty);

            List<AddInVerb> verbs = new List<AddInVerb>();
            // ContextMenu and Maps both get the same five verbs, passed with no image and no
            // execute handler.
            if (context == VerbContext.ContextMenu || context == VerbContext.Maps)
            {
                verbs.Add(new AddInVerb(addInInstance, dsoTypeName, dsos, "LanneDex.CrossFire.Common.Core.DenyRead", ResourceLoader.Instance.FindResourceString("Show"), null, 0, true, null));
                verbs.Add(new AddInVerb(addInInstance, dsoTypeName, dsos, "LanneDex.CrossFire.Common.Core.DenyUpdate", ResourceLoader.Instance.FindResourceString("Edit"), null, 0, true, null));
                verbs.Add(new AddInVerb(addInInstance, dsoTypeName, dsos, "LanneDex.CrossFire.Common.Core.DenyDelete", ResourceLoader.Instance.FindResourceString("Delete"), null, 0, true, null));
                verbs.Add(new AddInVerb(addInInstance, dsoTypeName, dsos, "DenyFindInMap", ResourceLoader.Instance.FindResourceString("DenyFindInMap"), null, 0, true, null));
                verbs.Add(new AddInVerb(addInInstance, dsoTypeName, dsos, "DenyFindInJournal", ResourceLoader.Instance.FindResourceString("DenyFindInJournal"), null, 0, true, null));
            }
            else if (context == VerbContext.Tree)
            {
                Image image;
                if (dsoTypeName == typeof(TelmerioEsElevatorDirectCallLite).FullName)
                {
                    image = ResourceLoader.Instance.FindResourceImage("4607-ElevatorDirectAccess-NewAdd", GuiStaticLibrary.SmallIconSize);
                }
                else
                {
                    image = ResourceLoader.Instance.FindResourceImage("4607-ElevatorDirectAccess-NewAdd", GuiStaticLibrary.SmallIconSize);
                }
                image.Height = image.Width = GuiStaticLibrary.SmallIconSize;


                Image image2;
                if (dsoTypeName == typeof(TelmerioEsElevatorDirectCallLite).FullName)
                {
                    image2 = ResourceLoader.Instance.FindResourceImage("4607-ElevatorDirectAccess");
                }
                else
                {
                    image2 = ResourceLoader.Instance.FindResourceImage("4607-ElevatorDirectAccess");
                }
                // The handler passes the verb to GuiStaticLibrary.ProcessShowAllVerb together with
                // the host system.
                AddInVerb viewVerb = new AddInVerb(addInInstance, dsoTypeName, dsos, "LanneDex.CrossFire.Common.Core.DenyRead", ResourceLoader.Instance.FindResourceString("ShowAll"), image2, 1, true, new AddInVerb.ExecuteEventHandler(ExecuteVerb_ShowAll));

                verbs.Add(viewVerb);
            }
            else if (context == VerbContext.EditScreenWriter)
            {
                Image editImage = ResourceLoader.Instance.FindResourceImage("4607-ElevatorDirectAccess-Edit", GuiStaticLibrary.SmallIconSize);
                Image deleteImage = ResourceLoader.Instance.FindResourceImage("4607-ElevatorDirectAccess-Delete", GuiStaticLibrary.SmallIconSize);

                verbs.Add(new AddInVerb(addInInstance, dsoTypeName, dsos,
                    "LanneDex.CrossFire.Common.Core.DenyUpdate",
                    ResourceLoader.Instance.FindResourceString("Edit"), editImage,
                    0, true, ExecuteVerb_Edit));

                verbs.Add(new AddInVerb(addInInstance, dsoTypeName, dsos,
                    "LanneDex.CrossFire.Common.Core.DenyDelete",
                    ResourceLoader.Instance.FindResourceString("Delete"), deleteImage,
                    0, true, ExecuteVerb_Delete));

                // Find in Journal and Find in Map are added only when exactly one object was
                // given; a null or multi-object Instance leaves just Edit and Delete.
                if (dsos != null && dsos.Length == 1)
                {
                    AddInVerb verbFindInJournal = new AddInVerb(addInInstance, dsoTypeName, dsos,
                        "DenyFindInJournal",
                        ResourceLoader.Instance.FindResourceString("DenyFindInJournal"),
                        ResourceLoader.Instance.FindResourceImage("_Journal_Find_in_Journal", GuiStaticLibrary.SmallIconSize),
                        2, true, ExecuteVerb_FindInJournal);
                    verbs.Add(verbFindInJournal);

                    Image imageSource = ResourceLoader.Instance.FindResourceImage("Maps_FindInMap", GuiStaticLibrary.SmallIconSize);
                    verbs.Add(new AddInVerb(addInInstance, dsoTypeName, dsos,
                        "DenyFindInMap",
                        ResourceLoader.Instance.FindResourceString("DenyFindInMap"), imageSource,
                        1, true, new AddInVerb.ExecuteEventHandler(this.ExecuteVerb_FindInMap)));
                }
            }
            // The list is stored under Verbs, the out argument declared in the published row, and
            // the caller's own DataSet is returned.
            Utilities.SetArgValue(ref methodArgs, "Verbs", verbs);
            return methodArgs;
        }
        #endregion


        /// <summary>
        /// Returns true in every case: with a sender that is not an AddInVerb, or an empty DsoList,
        /// it does nothing; otherwise it sends the objects to the host's DataVisualizer through
        /// SetSearchOjects with "*" as the target.
        /// </summary>
        private bool ExecuteVerb_FindInJournal(object sender, EventArgs e)
        {

            if (!(sender is AddInVerb verb) || verb.DsoList.Count <= 0)
                return true;

            DataSet args = Utilities.GenerateArgs("objects", verb.DsoList);

            this.InvokeMethod(ClientType.Host.ToString(), "*", "DataVisualizer", "SetSearchOjects", args);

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
        /// Each of these handlers casts the sender with as, so a sender that is not an AddInVerb
        /// reaches the library helper as null.
        /// </summary>
        private bool ExecuteVerb_FindInMap(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessFindInMap(sender as AddInVerb, this.HostSystem);
        }

        /// <summary>
        /// Wired to the ShowAll verb built for the Tree context.
        /// </summary>
        private bool ExecuteVerb_ShowAll(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessShowAllVerb(sender as AddInVerb, this.HostSystem);
        }


        /// <summary>
        /// Forwards a New request to the library helper with the host system.
        /// </summary>
        private bool ExecuteVerb_New(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessNewVerb(sender as AddInVerb, this.HostSystem);
        }


        /// <summary>
        /// Wired to the Edit verb on the edit screen.
        /// </summary>
        private bool ExecuteVerb_Edit(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, this.HostSystem);
        }

        /// <summary>
        /// The cursor in effect on entry is saved and restored in finally, so it comes back on
        /// every exit path, including the catch.
        /// </summary>
        private bool DisplayViewer(AddInVerb verb, IHost host)
        {
            Cursor saveCursor = Mouse.OverrideCursor;
            try
            {
                // Set the Wait cursor
                Mouse.OverrideCursor = Cursors.Wait;

                return true;

            }
            catch
            {
                return false;
            }
            finally
            {
                // Reset the cursor
                Mouse.OverrideCursor = saveCursor;
            }
        }

        /// <summary>
        /// Unlike the other helpers, the delete helper takes only the verb, not the host system.
        /// </summary>
        private bool ExecuteVerb_Delete(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
        }

        /// <summary>
        /// The new delegate compares equal to the one published at startup, because delegate
        /// equality checks the target object and method, so the published method is matched.
        /// </summary>
        public override void Shutdown()
        {
            // Unpublish the ClassImage method
            this.UnpublishGetClassImageSourceMethod(new ACVSMethodHandler(GetClassImageSource));
            base.Shutdown();
        }

        #region IDisposable
        /// <summary>
        /// Dispose(true) runs Shutdown, and SuppressFinalize tells the runtime not to finalize this
        /// object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the explicit path with disposing true calls Shutdown; false does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Shutdown();
            }
        }
        #endregion

        /// <summary>
        /// Returns a ClassImageSource only for CoreDSO objects, and null for anything else,
        /// including null.
        /// </summary>
        protected override object GetClassImageSourceFromDataObject(object dataObject)
        {
            return (dataObject is CoreDSO) ? new ClassImageSource(dataObject as CoreDSO) : (object)null;
        }
        /// <summary>
        /// The type is ignored; the source is built with no data object.
        /// </summary>
        protected override object GetClassImageSourceFromClientType(Type type)
        {
            return new ClassImageSource();
        }
        /// <summary>
        /// The type name is ignored, as with the Type overload.
        /// </summary>
        protected override object GetClassImageSourceFromClientTypeName(string typeName)
        {
            return new ClassImageSource();
        }
        /// <summary>
        /// Used when the requesting object does not provide a argument to request an ImageSource.
        /// </summary>
        /// <returns></returns>
        protected override object GetDefaultClassImageSource()
        {
            // Same result as the type-based overloads, a source with no data object.
            return new ClassImageSource();
        }


        /// <summary>
        /// WPF context menu that UITypeNames lists for the ContextMenu verb; Initialize fills it
        /// from a verb list, and Startup asks the app services to unload this instance by its id.
        /// </summary>
        public class ReceiverContextMenu : ContextMenu, ISystemClient
        {
            #region Constructor(s)
            // This is a parameterless constructor which we not use 
            // directly. It is used strictly for referencing, etc.
            public ReceiverContextMenu()
            {
            }
            #endregion
            /// <summary>
            /// Kept from Initialize for Startup, so Initialize must run first.
            /// </summary>
            private IAppServices _appServices;

            #region ISystemClient
            /// <summary>
            /// Performs initialization of the system client.
            /// </summary>
            public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
            {
                // The id is stored before any verb lookup, so it is set even if building the menu
                // throws.
                InstanceId = uniqueInstance;
                _appServices = appServices;

                // Verbs come from the add-in owning the Datatype argument when one is given and
                // not empty, otherwise from this add-in by name.
                string hostInstance = "UserTypeAddin";
                if (Utilities.HasArg(optionalArgs, "Datatype"))
                {
                    string dsoTypeName = Utilities.GetArgValue(optionalArgs, "Datatype", String.Empty);
                    if (!String.IsNullOrEmpty(dsoTypeName))
                    {

                        hostInstance = GuiStaticLibrary.GetAddInFromType(dsoTypeName, appServices);
                    }
                }

                List<AddInVerb> verbs = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, hostInstance);
                MenuItem subMenuClientActions = null;

                // groupNumber starts at 0, so a separator goes in before the first verb whose
                // group is above 0 and again each time the group rises; for groups 0, 0, 1, 2
                // separators come before the third and fourth items, while a group lower than the
                // last one seen adds none.
                int groupNumber = 0;
                int verbNumber = 0;

                // Construct the Context Menus
                foreach (AddInVerb verb in verbs)
                {
                    // If the group is different, then add a
                    // separator.
                    if (verb.GroupNumber > groupNumber)
                    {
                        Items.Add(new Separator());
                        groupNumber = verb.GroupNumber;
                    }

                    // Create an instance of the MenuItem
                    MenuItem menuItem = new MenuItem();
                    menuItem.Header = verb.DisplayName;
                    menuItem.Icon = verb.Icon;
                    // Enabled state is worked out once, when the menu is built.
                    menuItem.IsEnabled = verb.CanExecute(appServices);
                    // A click runs the verb's own Execute handler, and Tag keeps the verb with its
                    // item.
                    menuItem.Click += verb.Execute;
                    menuItem.Tag = verb;
                    // The id joins the core verb name with a running counter, e.g.
                    // Core.Event.ReceiverContextMenu.DenyRead.0, so repeated verb names still get
                    // distinct ids; the counter also advances for verbs placed in the submenu.
                    AutomationProperties.SetAutomationId(menuItem, "Core.Event.ReceiverContextMenu." + verb.CoreVerbFullName + "." + verbNumber.ToString(CultureInfo.InvariantCulture));

                    // Add the new Context Menu.
                    if (String.Compare(verb.CoreVerbFullName, "DenyExecuteClientAction", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // Client-action verbs are collected into one submenu created on first use.
                        if (subMenuClientActions == null)
                        {
                            subMenuClientActions = new MenuItem();
                            subMenuClientActions.Header = ManagedResources.FindResourceString("ClientActions");
                            Image image = ManagedResources.FindResourceImage("_05_Actions_design", GuiStaticLibrary.SmallIconSize);
                            subMenuClientActions.Icon = image;
                        }
                        subMenuClientActions.Items.Add(menuItem);
                    }
                    else
                        Items.Add(menuItem);
                    verbNumber++;
                }

                // The submenu is added after all other items, so it always appears at the end of
                // the menu.
                if (subMenuClientActions != null)
                {
                    Items.Add(subMenuClientActions);
                }
            }

            /// <summary>
            /// Performs shutdown of the system client.
            /// </summary>
            public void Shutdown()
            {
            }
            /// <summary>
            /// Performs Startup of the system client.
            /// </summary>
            public void Startup()
            {
                // Unloads this menu's instance through the services saved in Initialize.
                _appServices.UnloadAddIn(this.InstanceId);
            }

            /// <summary>
            /// Gets the instance id of the system client.
            /// </summary>
            public string InstanceId { get; private set; }
            #endregion
        }
    }
}
