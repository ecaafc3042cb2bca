using System;
using System.AddIn;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Controls;
using TORLEVO.Enterprise.Client.Core.Objects;
using DataTable = System.Data.DataTable;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using Utilities = JALBERIO.Unified.Client.Framework.Utilities;

namespace BRAVEBEX.Enterprise.Elevator.TK.ElevatorActionAddin
{
    /// <summary>
    /// This name is repeated as a literal in the publication, AddInInfo, GetVerbs and the context
    /// menu lookup; they must stay in step.
    /// </summary>
    [AddIn("TkElevatorActionAddin")]
    public class TkElevatorActionAddin : AddInBase, IDisposable
    {
        #region Member Variables

        private readonly Type _liteObjectType = typeof(BelreRenElevatorActionLite);

        #endregion

        #region IAddIn Specific

        /// <summary>
        /// Get Class image.
        /// </summary>
        /// <param name="methodArgs"></param>
        /// <returns></returns>
        private DataSet GetClassImageSource(DataSet methodArgs)
        {
            return GetClassImageSourceCore<StateImageSourceBase>(methodArgs);
        }//end GetClassImageSource

        #endregion IAddIn Specific

        #region IAddInView Implementation

        /// <summary>
        /// The argument names in the row must match the keys GetVerbs reads: Context, Datatype,
        /// Instance and ExecuteVerb, plus Verbs written back. The handler is registered under the
        /// same add-in and method names as the row.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            //Create our publication set so that when we publish, the methods don't get messed up.
            var ps = Utilities.CreatePublication(InstanceId);
            var methodTable = ps.Tables["Methods"];

            //By Type list
            methodTable.Rows.Add("TkElevatorActionAddin",
                                 "GetVerbs", //Method Name
                                 "in,in,in,in,out", //Arg Types
                                 "string,string,CoreDSO,string,List<AddinVerb>", //Datatypes
                                 "Context,Datatype,Instance,ExecuteVerb,Verbs", //Return Args
                                 "Retrieve this addins list of supported verbs." //Method Description

                );//end Rows.Add
            RegisterMethodHandler("TkElevatorActionAddin", "GetVerbs", GetVerbs);


            PublishGetClassImageSourceMethod(methodTable, GetClassImageSource);

            // Published only after every method row is in the table.
            PublishEventsAndMethods(InstanceId, ps);
        }//end PublishEvents


        /// <summary>
        /// Received from Operator Client *after* activating the add-in (lazy instantiation).
        /// </summary>
        public override DataSet UITypeNames
        {
            get
            {
                // Maps this lite type and a verb to a class in this assembly: Edit for "Edit",
                // ContextMenuCollection for "ContextMenu" and TkActionClassImage for "ClassImage".
                // The first row comes from GenerateArgs and the rest are appended to Tables[0].
                DataSet uiTypeNames = Utilities.GenerateArgs(
                   "Type", _liteObjectType.FullName, //pseudo-publish to resource attribute
                   "Verb", "Edit",
                   "Assembly", Assembly.GetExecutingAssembly().Location,
                   "Class", typeof(Edit).FullName);


                //Grab the UITypeName list that has already been initialized with the "Edit" verb and append
                //additional rows to the table.
                DataTable table = uiTypeNames.Tables[0];

                //Attach the ContextMenu class to handle multi-selection.
                Utilities.AddRowToTable(ref table,
                        new object[] { "Type",_liteObjectType.FullName,
                                       "Verb","ContextMenu",
                                       "Assembly", Assembly.GetExecutingAssembly().Location,
                                       "Class", typeof(ContextMenuCollection).FullName });

                // For a non-generic type ToString gives the same full name as FullName, so this
                // row keys the same type as the others.
                Utilities.AddRowToTable(ref table,
                new object[] { "Type",typeof(BelreRenElevatorActionLite).ToString(),
                                "Verb","ClassImage",
                                "Assembly", Assembly.GetExecutingAssembly().Location,
                                "Class", typeof(TkActionClassImage).FullName });

                return uiTypeNames;
            }//end get

        }//end UITypeNames Property


        /// <summary>
        /// Received from Operator Client *after* activating the add-in (lazy instantiation).
        /// </summary>
        public override DataSet AddInInfo
        {
            get
            {
                var addInName = ManagedResources.FindResourceString("TKDLMAddin_Header"); //Get the resource string so we can grab the Dutch, French text, etc.
                // Invariant culture keeps the info table independent of the operator's locale.
                var ds = new DataSet("AddInInfo") { Locale = System.Globalization.CultureInfo.InvariantCulture };
                // The table name joins the add-in name and instance id; instance "3" gives
                // "TkElevatorActionAddin.3".
                var dt = Utilities.GenerateTable("TkElevatorActionAddin" + "." + InstanceId,
                     "AddInName", "TkElevatorActionAddin",
                     "AddInInstance", InstanceId,
                     "DisplayName", addInName,
                     "TypeList", new[] { _liteObjectType },
                     "MultiInstance", true,
                     "Unloadable", true,
                     "IsHost", false,
                     "IsGUI", true, //Set this to false if the add-in doesn't have an interface
                     "GUIPosition", "", //Set this based on the SDGuiPosition enum, e.g. Pane10, Right, Top, Bottom etc. Leave this as empty for tabs.
                     "HasVerbs", true, //If set to false, no other "Verb" settings will appear.
                     "RoleBaseTypeList", new[] { _liteObjectType, typeof(BelreRenElevatorActionLite) }, //Sets which types will cause this to be loaded in a pane, e.g. CiCardholder is used when a cardholder is clicked on.
                     "RoleTabTypeList", new[] { "TKDLMAddin_Setup" }, //Which resource to use for decorating the tab in question with there are no loaded instances of this add-in.
                     "RoleGroupTypeList", new[] { "TKDLMAddin_Group" }, //Which resource to use for decorating the group in question if there are no loaded instances of this add-in.
                     "RoleIconTypeList", new[] { "gpiaction" }
                    ); //Which icon to use to decorate the tab, verb, etc. if there are no loaded instances of this add-in.

                ds.Tables.Add(dt);
                return ds;
            }//end get

        }//end AddInInfo Property


        public override void Startup()
        {

        }//end Startup

        /// <summary>
        /// Only the class image method is unpublished here; the GetVerbs registration is left
        /// alone.
        /// </summary>
        public override void Shutdown()
        {
            //Unregister the publications so they get updated accordingly.
            UnpublishGetClassImageSourceMethod(GetClassImageSource);
        }//end AddIn shutdown

        #endregion IAddInView Implementation

        #region Private Class Methods

        /// <summary>
        /// Gets the verbs.
        /// </summary>
        /// <param name="methodArgs">The method args.</param>
        /// <returns>DataSet.</returns>
        public DataSet GetVerbs(DataSet methodArgs)
        {
            var addinName = "TkElevatorActionAddin";
            // Pane and tab commands are produced only when this name equals the lite type's full
            // name; the default is that type.
            var type = Utilities.GetArgValue(methodArgs, "Datatype", _liteObjectType.FullName);
            var context = Utilities.GetArgValue(methodArgs, "Context", VerbContext.None.ToString());
            // Enum.Parse is case-sensitive and throws on a Context that is not a VerbContext name;
            // a missing Context means None.
            var context2 = (VerbContext)Enum.Parse(typeof(VerbContext), context);
            // Anything other than a CoreDSO[] gives null, which the tab case treats as no
            // multi-selection.
            CoreDSO[] source = Utilities.GetArgValue(methodArgs, "Instance", (object)null) as CoreDSO[];
            string executeVerb = Utilities.GetArgValue(methodArgs, "ExecuteVerb", String.Empty);
            var verbs = new List<AddInVerb>();
            switch (context2)
            {
                // None and Publish list the four permission keys this add-in uses, each with a
                // localized name and no icon or handler.
                case VerbContext.None:            // let these fall through..not sure if this is valid
                case VerbContext.Publish:         // let these fall through..not sure if this is valid
                    verbs.Add(new AddInVerb(addinName, type, source, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("LanneDex.CrossFire.Common.Core.DenyRead"), null, 0, true, null));
                    verbs.Add(new AddInVerb(addinName, type, source, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("LanneDex.CrossFire.Common.Core.DenyUpdate"), null, 0, true, null));
                    verbs.Add(new AddInVerb(addinName, type, source, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("LanneDex.CrossFire.Common.Core.DenyDelete"), null, 0, true, null));
                    verbs.Add(new AddInVerb(addinName, type, source, "LanneDex.CrossFire.Common.Core.DenyCreate", ManagedResources.FindResourceString("LanneDex.CrossFire.Common.Core.DenyCreate"), null, 0, true, null));
                    break;

                case VerbContext.Panes:
                    // if it's an elevator action type...
                    if (type == typeof(BelreRenElevatorActionLite).FullName)
                    {
                        // get the images we need
                        var img1 = ManagedResources.FindResourceImageSource("gpiaction");
                        var img2 = ManagedResources.FindResourceImageSource("gpiaction");

                        // add new and show all verbs
                        verbs.Add(new AddInCommand(addinName, type, source, "LanneDex.CrossFire.Common.Core.DenyCreate", ManagedResources.FindResourceString("New"), img1, 0, true, ExecuteVerb_New));
                        verbs.Add(new AddInCommand(addinName, type, source, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("ShowAll"), img2, 1, true, ExecuteVerb_ShowAll));
                    }
                    break;

                case VerbContext.Tabs:
                    // if it's a tab verb and an elevator action type
                    if (type == typeof(BelreRenElevatorActionLite).FullName)
                    {
                        // get the images we need
                        var imgActiveEdit = ManagedResources.FindResourceImageSource("gpiaction", GuiStaticLibrary.SmallIconSize);
                        // Edit and Delete are offered only for zero or one selected item; a null
                        // source still gets both.
                        var imgActiveDel = ManagedResources.FindResourceImageSource("gpiaction", GuiStaticLibrary.SmallIconSize);


                        // if we're dealing with a lot of selected items, we don't add these tab verbs
                        if (!(source != null && source.Length > 1))
                        {
                            // edit selected elevator action
                            verbs.Add(new AddInCommand(addinName, type, source, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), imgActiveEdit, 0, true, ExecuteVerb_Edit));

                            // delete selected elevator action
                            verbs.Add(new AddInCommand(addinName, type, source, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"), imgActiveDel, 0, true, ExecuteVerb_Delete));
                        }
                    }
                    break;

                default:
                    break;
            }

            // The verbs go back under "Verbs" into the same DataSet that was passed in, and that
            // DataSet is returned.
            Utilities.SetArgValue(ref methodArgs, "Verbs", verbs);

            return methodArgs;
        }//end GetVerbs


        /// <summary>
        /// Executes the verb_ new.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        /// <returns>true if successful.</returns>
        private bool ExecuteVerb_New(object sender, EventArgs e)
        {
            // A sender that is not an AddInVerb reaches the library call as null.
            return GuiStaticLibrary.ProcessNewVerb(sender as AddInVerb, HostSystem);
        }


        /// <summary>
        /// Executes the verb_ edit.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        /// <returns>true if successful.</returns>
        private bool ExecuteVerb_Edit(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, HostSystem);
        }


        private bool ExecuteVerb_Delete(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
        }


        private bool ExecuteVerb_ShowAll(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessShowAllVerb(sender as AddInVerb, HostSystem);
        }

        #endregion Private Class Methods

        #region IDisposable

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing runs Shutdown, so the class image method is unpublished here as well.
                Shutdown();
            }
        }//end Dispose

        #endregion IDisposable

        #region IClassImageSource Interface

        /// <summary>
        /// Anything that is not a CoreDSO yields null instead of an image source.
        /// </summary>
        protected override object GetClassImageSourceFromDataObject(object dataObject)
        {
            var dso = dataObject as CoreDSO;
            if (dso == null)
            {
                return null;
            }

            return new TkActionClassImageSource(dso);
        }

        /// <summary>
        /// Gets the class image source from client type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>class instance.</returns>
        protected override object GetClassImageSourceFromClientType(Type type)
        {
            // The type is ignored; every request gets a source with no data object.
            return new TkActionClassImageSource();
        }//end GetImageSourceFromClientType


        /// <summary>
        /// Gets the class image source from client type name.
        /// </summary>
        /// <param name="typeName">The type name.</param>
        /// <returns>class instance.</returns>
        protected override object GetClassImageSourceFromClientTypeName(string typeName)
        {
            return new TkActionClassImageSource();
        }//end GetClassImageSourceFromClientType


        /// <summary>
        /// Gets the default class image source.
        /// </summary>
        /// <returns>class instance.</returns>
        protected override object GetDefaultClassImageSource()
        {
            return new TkActionClassImageSource();
        }

        #endregion IClassImageSource Interface
    }//end class TkElevatorActionAddin


    #region TkActionClassImage Class

    /// <summary>
    /// State image keys and description keys are parallel arrays and must keep the same length.
    /// </summary>
    public class TkActionClassImage : StateImageBase
    {
        public TkActionClassImage()
        {
            StateImageKeys = new string[] { "gpiaction" };
            StateImageDescriptionKeys = new string[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard" };
        }//end TkActionClassImage
    }//end TkActionClassImage Class

    #endregion TkActionClassImage Class

    #region TkActionClassImageSource Class

    public class TkActionClassImageSource : StateImageSourceBase
    {
        public TkActionClassImageSource() : this(null) { }

        public TkActionClassImageSource(CoreDSO dataObject) : base(dataObject)
        {
            StateImageDescriptionKeys = new string[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard" };
        }//end TkActionClassImageSource

        /// <summary>
        /// This points at TkActionClassImage, which UITypeNames registers under the "ClassImage"
        /// verb.
        /// </summary>
        protected override string ClassImageTypeName { get { return typeof(TkActionClassImage).FullName; } }

        /// <summary>
        /// Gets the type of the state image.
        /// </summary>
        /// <value>The type of the state image.</value>
        public override string[] StateImageKeys
        {
            get
            {
                // A new array is built on each read; the key must match the one in
                // TkActionClassImage.
                return new string[] { "gpiaction" };
            }
        }//end StateImageKeys
    }//end TkActionClassImageSource Class

    #endregion TkActionClassImageSource Class

    #region ContextMenuCollection Class

    /// <summary>Context menu for the elevator action add-in</summary>
    public class ContextMenuCollection : ContextMenu, ISystemClient
    {
        /// <summary>The _app services</summary>
        private IAppServices _appServices;

        /// <summary>Initializes a new instance of the <see cref="ContextMenuCollection"/> class.</summary>
        public ContextMenuCollection() { }

        /// <summary>Initializes the specified app services.</summary>
        /// <param name="appServices">The app services.</param>
        /// <param name="uniqueInstance">The unique instance.</param>
        /// <param name="optionalArgs">The optional args.</param>
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            _appServices = appServices;
            InstanceId = uniqueInstance;

            // get the list of verbs for the context menu
            List<AddInVerb> verbs = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, "TkElevatorActionAddin");

            // generate the context menu items by going through the list of verbs and adding them
            // adding a separator in between each group
            var group = 0;
            // The group counter starts at 0 and only rises, so a separator goes in only when a
            // verb's GroupNumber is above every earlier one. For groups 0,0,1,3 a separator comes
            // before the first 1 and before the 3, never before the first item. A lower group
            // after a higher one gets none, so verbs must arrive sorted by group.
            foreach (var verb in verbs)
            {
                if (verb.GroupNumber > group)
                {
                    Items.Add(new Separator());
                    group = verb.GroupNumber;
                }

                MenuItem menuItem = new MenuItem();
                menuItem.Header = verb.DisplayName;
                menuItem.Icon = verb.Icon;
                // Enabled state is decided once, when the menu is built, and is not re-checked
                // later.
                menuItem.IsEnabled = verb.CanExecute(appServices);
                menuItem.Click += verb.Execute;
                menuItem.Tag = verb;
                Items.Add(menuItem);
            }
        }//end Initialize

        /// <summary>Shutdowns this instance.</summary>
        public void Shutdown() { }

        /// <summary>Startups this instance.</summary>
        public void Startup() { }

        /// <summary>Gets the instance id.</summary>
        /// <value>The instance id.</value>
        public string InstanceId { get; private set; }
    }//end ContextMenuCollection Class

    #endregion ContextMenuCollection Class
}
