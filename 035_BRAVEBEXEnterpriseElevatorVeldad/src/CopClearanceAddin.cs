using System.Windows.Controls;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework.AddIn;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects;
using JALBERIO.Unified.Client.Framework.Contracts;
using System.AddIn;
using System.Data;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Framework = JALBERIO.Unified.Client.Framework;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.CopClearanceAddin
{
    /// <summary>
    /// description of CopClearanceAddin.
    /// </summary>
    [AddIn("CopClearanceAddin")]
    public class CopClearanceAddin : AddInBase, IDisposable
    {
        /// <summary>
        /// Every verb, view slot and role registration in this addin is keyed to this lite object
        /// type.
        /// </summary>
        private Type _liteObjectType = typeof(ClearanceLandingMatrixLite);

        /// <summary>
        /// Publish any events published by this addin and any methods that can be called by other components.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            // get the basic AddIn publication
            var publicationArgs = Framework.Utilities.CreatePublication(InstanceId);

            // Column order here is addin, method, directions, types, names and description; the
            // five entries in each list must line up one to one.
            DataTable methods = publicationArgs.Tables["Methods"];
            methods.Rows.Add("CopClearanceAddin", "GetVerbs", "in,in,in,in,out", "string,string,CoreDSO,string,List<AddinVerb>", "Context,Datatype,Instance,ExecuteVerb,Verbs", "Retrieve this addins list of supported verbs.");
            // The registered name must match the "GetVerbs" row published above for callers to
            // reach this handler.
            RegisterMethodHandler("CopClearanceAddin", "GetVerbs", new ACVSMethodHandler(GetVerbs));
            
            // publish the client
            PublishEventsAndMethods(InstanceId, publicationArgs);
        }

        /// <summary>
        /// Returns a unique list of viewslot names that this AddIn supports UI's for. Called after Startup().
        /// </summary>
        public override DataSet UITypeNames
        {
            get
            {
                // The first row maps the Edit verb to the Edit view class; the context menu row is
                // appended to the same table.
                DataSet dataSet = Framework.Utilities.GenerateArgs("Type", _liteObjectType.FullName,
                    "Verb", "Edit", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(Edit).FullName);

                var table = dataSet.Tables[0];
                Framework.Utilities.AddRowToTable(ref table, "Type", _liteObjectType.FullName,
                    "Verb", "ContextMenu", "Assembly", typeof(ReceiverContextMenu).Assembly.Location,
                    "Class", typeof(ReceiverContextMenu).FullName);

                return dataSet;
            }
        }

        /// <summary>
        /// Returns a DataSet describing information about this AddIn. This data is used to configire the AddIn and maintain configuraton dependencies
        /// beetween all components. Called as first method on an AddIn by CrossFire system.
        /// </summary>
        /// <seealso cref="Framework.Utilities.GenerateArgs"/> for a description of how to code DataSet
        public override DataSet AddInInfo
        {
            get
            {
                string sMajorMinorVersion = "VELDADEX";

                var dsRetVal = new DataSet("AddInInfo");
                dsRetVal.Locale = CultureInfo.InvariantCulture;
                // The table name has the instance id appended, so each of the multiple instances
                // allowed by MultiInstance gets a distinct table.
                var tblReceiver = Framework.Utilities.GenerateTable("Receiver" + InstanceId,
                    "AddInName", "CopClearanceAddin", "AddInInstance", InstanceId,
                    "DisplayName", sMajorMinorVersion, "TypeList", new Type[] { _liteObjectType },
                    "MultiInstance", true,
                    "Unloadable", true,
                    "IsHost", false,
                    "IsGUI", true,
                    "GUIPosition", "",
                    "HasVerbs", true, //for context menu
                    "RoleBaseTypeList", new Type[] { _liteObjectType, typeof(ClearanceLandingMatrixLite) },
                    "RoleTabTypeList", new string[] { "CopClmSystemAddin_Setup" },
                    "RoleGroupTypeList", new string[] { "CopClmSystemAddin_Group" },
                    "RoleIconTypeList", new string[] { "4615-ElevatorClearanceLandingMatrix" }
                );
                dsRetVal.Tables.Add(tblReceiver);
                return dsRetVal;
            }
        }

        

        /// <summary>
        /// Reads Context, Datatype, Instance and ExecuteVerb from methodArgs, writes the verb list
        /// into Verbs, and returns the same DataSet.
        /// </summary>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            string addinName = nameof(CopClearanceAddin);
            // If no Datatype is supplied, verbs are labelled with the lite object type's full
            // name.
            string execName = Framework.Utilities.GetArgValue(methodArgs, "Datatype", _liteObjectType.FullName);
            // Enum.Parse throws if the Context argument is not a VerbContext name; a missing
            // argument falls back to ContextMenu.
            VerbContext vc = (VerbContext)Enum.Parse(typeof(VerbContext), Framework.Utilities.GetArgValue(methodArgs, "Context", VerbContext.ContextMenu.ToString()));

            var sDefault = (object)null;
            // Anything other than a CoreDSO array, including a missing argument, leaves coreDso
            // null, and the verbs are built with a null instance list.
            CoreDSO[] coreDso = Framework.Utilities.GetArgValue(methodArgs, "Instance", sDefault) as CoreDSO[];
            string sExecuteVerb = Framework.Utilities.GetArgValue(methodArgs, "ExecuteVerb", string.Empty);


            // build up list of verbs to return
            List<AddInVerb> retVal = new List<AddInVerb>();

            switch (vc)
            {
                // Context menu and map share one verb list, in the order Show, Edit, Delete, find
                // on map, find in journal; these verbs carry no execute handler.
                case VerbContext.ContextMenu:
                case VerbContext.Map:
                    retVal.Add(new AddInVerb(addinName, execName, coreDso,
                                        "LanneDex.CrossFire.Common.Core.DenyRead",
                                        ManagedResources.FindResourceString("Show"),
                                        null, 0, true, null));
                    retVal.Add(new AddInVerb(addinName, execName, coreDso,
                                     "LanneDex.CrossFire.Common.Core.DenyUpdate",
                                     ManagedResources.FindResourceString("Edit"),
                                     null, 0, true, null));
                    retVal.Add(new AddInVerb(addinName, execName, coreDso,
                                            "LanneDex.CrossFire.Common.Core.DenyDelete",
                                            ManagedResources.FindResourceString("Delete"),
                                            null, 0, true, null));

                    retVal.Add(new AddInVerb(addinName, execName, coreDso,
                                    "DenyFindInMap",
                                    ManagedResources.FindResourceString("DenyFindInMap"),
                                    null, 0, true, null));

                    retVal.Add(new AddInVerb(addinName, execName, coreDso,
                                    "DenyFindInJournal",
                                    ManagedResources.FindResourceString("DenyFindInJournal"),
                                    null, 0, true, null));
                    break;

                case VerbContext.ActionPane:
                    // Both branches load the same image, and the result is discarded; only the
                    // ImageSource below is used by the verb.
                    if (execName == typeof(ClearanceLandingMatrixLite).FullName)
                    {
                        ManagedResources.FindResourceImage("4615-ElevatorClearanceLandingMatrix");
                    }
                    else
                    {
                        ManagedResources.FindResourceImage("4615-ElevatorClearanceLandingMatrix");
                    }
                    ImageSource imgSource = ManagedResources.FindResourceImageSource("4615-ElevatorClearanceLandingMatrix");

                    // Group number 1 places Show All in a later group than the group 0 verbs.
                    AddInVerb newModuleDefVerb = new AddInCommand(addinName, execName, coreDso,
                                        "LanneDex.CrossFire.Common.Core.DenyRead",
                                        ManagedResources.FindResourceString("ShowAll"),
                                        imgSource, 1, true, new AddInVerb.ExecuteEventHandler(ExecuteVerb_ShowAll), false, null);
                    retVal.Add(newModuleDefVerb);
                    break;

                case VerbContext.Toolbar:
                    ImageSource actionPaneEditIcon = ManagedResources.FindResourceImageSource("4615-ElevatorClearanceLandingMatrix-Edit", GuiStaticLibrary.SmallIconSize);
                    ImageSource actionPaneDeleteIcon = ManagedResources.FindResourceImageSource("4615-ElevatorClearanceLandingMatrix-Delete", GuiStaticLibrary.SmallIconSize);


                    retVal.Add(new AddInCommand(addinName, execName, coreDso,
                                                 "LanneDex.CrossFire.Common.Core.DenyUpdate",
                                                 ManagedResources.FindResourceString("Edit"),
                                                 actionPaneEditIcon, 0, true, new AddInVerb.ExecuteEventHandler(ExecuteVerb_Edit), false, null));

                    retVal.Add(new AddInCommand(addinName, execName, coreDso,
                                                "LanneDex.CrossFire.Common.Core.DenyDelete",
                                                ManagedResources.FindResourceString("Delete"),
                                                actionPaneDeleteIcon, 0, true, new AddInVerb.ExecuteEventHandler(ExecuteVerb_Delete), false, null));
                    // Journal and map searches are offered only when exactly one object is
                    // selected; a null or multi-object selection gets just Edit and Delete.
                    if (coreDso != null && coreDso.Length == 1)
                    {
                        ImageSource OpenJournalIcon = ManagedResources.FindResourceImageSource("_Journal_Find_in_Journal", GuiStaticLibrary.SmallIconSize);
                        // Group 1 here makes the context menu builder insert a separator between
                        // these and the group 0 Edit and Delete commands.
                        AddInCommand ej = new AddInCommand(addinName, execName, coreDso,
                                         "DenyFindInJournal",
                                         ManagedResources.FindResourceString("DenyFindInJournal"),
                                         OpenJournalIcon, 1, true, new AddInVerb.ExecuteEventHandler(ExecuteVerb_FindInJournal), false, null);

                        retVal.Add(ej);

                        ImageSource findMapIcon = ManagedResources.FindResourceImageSource("Maps_FindInMap", GuiStaticLibrary.SmallIconSize);
                        retVal.Add(new AddInCommand(addinName, execName, coreDso,
                                         "DenyFindInMap",
                                         ManagedResources.FindResourceString("DenyFindInMap"),
                                         findMapIcon, 1, true, new AddInVerb.ExecuteEventHandler(ExecuteVerb_FindInMap), false, null));
                    }
                    break;
            }
            // set the verbs back in the dataset
            Framework.Utilities.SetArgValue(ref methodArgs, "Verbs", retVal);

            // return the dataset
            return methodArgs;
        }

        private bool ExecuteVerb_FindInJournal(object sender, EventArgs e)
        {
            var vrb = sender as AddInVerb;
            if (vrb != null)
            {
                // An empty selection sends no search, but the verb still reports success.
                if (vrb.DsoList.Count > 0)
                {
                    var searchObjArgs = Framework.Utilities.GenerateArgs("objects", vrb.DsoList);
                    // call the method.  note: we're calling the [Host] client on all addins in the system. this way
                    // we don't care what AddIn the user is actually working with
                    InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", searchObjArgs);
                }
            }
            // Returns true even when the sender is not an AddInVerb.
            return true;
        }

        /// <summary>
        /// starup the addin
        /// </summary>
        public override void Startup()
        {
            base.Startup();
        }

        /// <summary>
        /// on right click ex. FindInMap
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool ExecuteVerb_FindInMap(object sender, EventArgs e)
        {
            var verb = sender as AddInVerb;
            return GuiStaticLibrary.ProcessFindInMap(verb, HostSystem);
        }

        /// <summary>
        /// when double clicking this list view item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool ExecuteVerb_ShowAll(object sender, EventArgs e)
        {
            var verb = sender as AddInVerb;
            return GuiStaticLibrary.ProcessShowAllVerb(verb, HostSystem);
        }

        /// <summary>
        /// execute verb when clicking on the module list toolbar for New Configuration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool ExecuteVerb_New(object sender, EventArgs e)
        {
            var verb = sender as AddInVerb;
            return GuiStaticLibrary.ProcessNewVerb(verb, HostSystem);
        }

        /// <summary>
        /// execute when clicking on toolbar edit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool ExecuteVerb_Edit(object sender, EventArgs e)
        {
            var verb = sender as AddInVerb;
            return GuiStaticLibrary.ProcessEditVerb(verb, HostSystem);
        }

        /// <summary>
        /// method called after a create or edit event
        /// </summary>
        /// <param name="verb"></param>
        /// <param name="host"></param>
        /// <returns></returns>
        private bool DisplayViewer(AddInVerb verb, IHost host)
        {
            // The previous cursor is captured first so the finally block can restore it on both
            // the success and the failure path.
            var oldCursor = Mouse.OverrideCursor;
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
        /// execute when using toolbar delete
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool ExecuteVerb_Delete(object sender, EventArgs e)
        {
            var verb = sender as AddInVerb;
            return GuiStaticLibrary.ProcessDeleteVerb(verb);
        }

        /// <summary>
        /// Shutdown the addin.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
        }

        #region IDisposable Members

        /// <summary>
        /// Dispose of the addin.
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) runs Shutdown, so calling Dispose after an explicit Shutdown calls
            // Shutdown twice.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Implementation of the IDisposable pattern. Two destructors are needed since the destructor typically used
        /// from the IDisposable pattern is not called when the application unexpected or hard exits.
        /// </summary>
        /// <param name="disposing">
        /// true if this method was called from the IDispose.Dispose() method.
        /// false if this method was called from the AddIn destructor defined above.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // This addin gets its Shutdown method called when
                // the ACVS system shuts down and unloads the addins.
                // However, if this addin does not shutdown gracefully this
                // is the fallback. Always call the Shutdown() method
                // since you can not be sure how the addin will be
                // unloaded.
                Shutdown();
            }
        }

        #endregion

        /// <summary>
        /// receiver context menu
        /// </summary>
        public class ReceiverContextMenu : ContextMenu, ISystemClient
        {
            private IAppServices _appServices;

            #region ISystemClient Members

            /// <summary>
            /// Gets the unique instance this context menu was instantiated with.
            /// </summary>
            /// <value>The unique instance.</value>
            public string InstanceId { get; private set; }

            /// <summary>
            /// Initializes this context menu.
            /// </summary>
            /// <param name="appServices">The app services.</param>
            /// <param name="uniqueInstance">The unique instance.</param>
            /// <param name="optionalArgs">The optional args.</param>
            /// <seealso cref="Framework.Utilities.GenerateArgs"/> for a description of how to code DataSet.
            public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
            {
                InstanceId = uniqueInstance;
                _appServices = appServices;


                string addinName = nameof(CopClearanceAddin);
                if (Framework.Utilities.HasArg(optionalArgs, "Datatype"))
                {
                    string datatype = Framework.Utilities.GetArgValue(optionalArgs, "Datatype", string.Empty);
                    if (!string.IsNullOrEmpty(datatype))
                    {
                        // use our method to get the current addin name
                        addinName = GuiStaticLibrary.GetAddInFromType(datatype, appServices);
                    }
                }
                // The verb list is fetched for the addin resolved from Datatype, or for this addin
                // when Datatype is absent or empty.
                var verbs = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, addinName);

                // need a clientaction verb for later on
                MenuItem clientActionsMenu = null;
                int groupNumber = 0;
                int verbCount = 0;

                foreach (var verb in verbs)
                {
                    // A separator is added each time the group number rises. Verbs are expected in
                    // ascending group order, since a lower number after a higher one adds no
                    // separator.
                    if (verb.GroupNumber > groupNumber)
                    {
                        Items.Add(new Separator());
                        groupNumber = verb.GroupNumber;
                    }

                    // Enabled state is evaluated once, when the menu is built, and does not follow
                    // later permission changes.
                    var mi = new MenuItem { Header = verb.DisplayName, Icon = verb.Icon, IsEnabled = verb.CanExecute(appServices) };
                    mi.Click += verb.Execute;
                    mi.Tag = verb;
                    //add AutomationId
                    AutomationProperties.SetAutomationId(mi, $"Core.Event.ReceiverContextMenu.{verb.CoreVerbFullName}.{verbCount.ToString(CultureInfo.InvariantCulture)}");
                    // Client action verbs are gathered into one submenu, matched
                    // case-insensitively; every other verb goes on the top level.
                    if (string.Compare(verb.CoreVerbFullName, "DenyExecuteClientAction", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // collect client actions in one menu item
                        if (clientActionsMenu == null)
                        {
                            clientActionsMenu = new MenuItem();
                            clientActionsMenu.Header = ManagedResources.FindResourceString("ClientActions");
                            var image = ManagedResources.FindResourceImage("_05_Actions_design", GuiStaticLibrary.SmallIconSize);
                            clientActionsMenu.Icon = image;
                        }
                        clientActionsMenu.Items.Add(mi);
                    }
                    else
                    {
                        Items.Add(mi);
                    }
                    // The count also advances for client actions, so the indices in automation ids
                    // track the overall verb order.
                    verbCount = verbCount + 1;
                }

                // if there are client actions, add it
                if (clientActionsMenu != null)
                {
                    // The submenu is appended last, after all other verbs, whatever group its
                    // items belonged to.
                    Items.Add(clientActionsMenu);
                }
            }

            /// <summary>
            /// Shutdown the context menu
            /// </summary>
            public void Shutdown()
            {
            }

            /// <summary>
            /// Starts up the context menu
            /// </summary>
            public void Startup()
            {
                // Startup unloads this context menu instance from the host using the instance id
                // stored in Initialize, so Initialize must run first.
                _appServices.UnloadAddIn(InstanceId);
            }

            #endregion

        }
    }
}
