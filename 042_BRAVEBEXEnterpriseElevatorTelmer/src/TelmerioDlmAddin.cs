/*
 * Registers an add-in with the host framework for one lite-object type and offers it three things:
 * UI type rows that map the Edit and ContextMenu verbs to classes, instance and role metadata, and
 * a single callable method, GetVerbs. The host calls GetVerbs with a context, a datatype and the
 * selected instances, and gets back a list of verbs; the verbs built for the Tab and SearchResults
 * contexts carry callbacks that pass the verb to shared GUI helpers. The nested context menu asks
 * the framework for verbs, turns them into menu items split by separators, and gathers
 * client-action verbs into one submenu. The _liteObjectType field is shared by UITypeNames,
 * AddInInfo and the default datatype in GetVerbs.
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
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.DlmAddin
{
    [AddIn("TelmerioDlmAddin")]
    public class TelmerioDlmAddin : AddInBase, IDisposable

    {
        /// <summary>
        /// Builds one publication row for GetVerbs, registers its handler under the same add-in and
        /// method names, then publishes. The direction, type and name strings are comma-separated
        /// lists of five entries that line up by position, so a change to one list must be made in
        /// all three.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            // Define our method tables
            System.Data.DataSet methods = JALBERIO.Unified.Client.Framework.Utilities.CreatePublication(InstanceId);

            // TelmerioDlmAddin has 1 method:
            // 	GetVerbs
            methods.Tables["Methods"].Rows.Add(
                "TelmerioDlmAddin",
                "GetVerbs",
                "in,in,in,in,out",
                "string,string,CoreDSO,string,List<AddinVerb>",
                "Context,Datatype,Instance,ExecuteVerb,Verbs",
                "Retrieve this addins list of supported verbs.");

            // Advertise our method implementation addresses
            RegisterMethodHandler("TelmerioDlmAddin", "GetVerbs", new ACVSMethodHandler(GetVerbs));

            // Publish & Advertise
            PublishEventsAndMethods(InstanceId, methods);
        }

        /// <summary>
        /// Both rows describe the same type, _liteObjectType. The Edit verb maps to the Edit class
        /// in this assembly, and the ContextMenu verb maps to ReceiverContextMenu.
        /// </summary>
        public override System.Data.DataSet UITypeNames
        {
            get
            {
                // windows typenames - so that the framework will know to launch this add in
                // for CRUD operations on those known windows types.

                DataSet windowsTypes = Utilities.GenerateArgs(
                    "Type", _liteObjectType.FullName,
                    "Verb", "Edit",
                    "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(Edit).FullName);

                // Add a UIType
                System.Data.DataTable uiTable = windowsTypes.Tables[0];
                // The table is passed by ref and the row is appended to the first table of
                // windowsTypes. The second row therefore has the same Type, Verb, Assembly and
                // Class columns as the first.
                Utilities.AddRowToTable(ref uiTable, "Type", _liteObjectType.FullName, "Verb", "ContextMenu",
                    "Assembly", typeof(ReceiverContextMenu).Assembly.Location, "Class",
                    typeof(ReceiverContextMenu).FullName);

                return windowsTypes;
            }
        }

        /// <summary>
        /// A new DataSet is built on every get, so callers never share one instance.
        /// </summary>
        public override System.Data.DataSet AddInInfo
        {
            get
            {
                string strSqlServer = "TELMERIO";
                DataSet dSet = new DataSet("AddInInfo");
                // Invariant culture keeps the DataSet's string comparisons and formatting
                // independent of the user's locale.
                dSet.Locale = System.Globalization.CultureInfo.InvariantCulture;
                // The table name adds InstanceId to a fixed prefix. This gives each instance its
                // own name, which matters because MultiInstance is true. DisplayName is the
                // literal held in strSqlServer.
                System.Data.DataTable addinInfoTable = Utilities.GenerateTable("Receiver" + InstanceId,
                    "AddInName", "TelmerioDlmAddin",
                    "AddInInstance", InstanceId,
                    "DisplayName", strSqlServer,
                    "TypeList", new Type[] { _liteObjectType },
                    "MultiInstance", true,
                    "Unloadable", true,
                    "IsHost", false,
                    "IsGUI", true,
                    "GUIPosition", "",
                    "HasVerbs", true,
                    "RoleBaseTypeList",
                    new Type[]
                    {
                        _liteObjectType,
                        typeof(TelmerioEsDefaultLandingMatrixLite)
                    },
                    "RoleTabTypeList", new string[] { "TelmerioDlmAddinSetup" },
                    "RoleGroupTypeList", new string[] { "TelmerioDlmAddinGroup" },
                    "RoleIconTypeList", new string[] { "4613-ElevatorLandingMatrix" }
                );
                dSet.Tables.Add(addinInfoTable);
                return dSet;
            }
        }

        /// <summary>
        /// Each argument is read with a default: Datatype falls back to the lite type's full name,
        /// and Context falls back to "New". The verb list is then written back into the same
        /// methodArgs under "Verbs" and returned. Any context other than New, ContextMenu, Tab or
        /// SearchResults returns an empty list.
        /// </summary>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            object nullObject = null;

            string strSqlServer = "TelmerioDlmAddin";
            string strDatatype = Utilities.GetArgValue(methodArgs, "Datatype", _liteObjectType.FullName);
            string context = Utilities.GetArgValue(methodArgs, "Context", VerbContext.New.ToString());
            // Enum.Parse is case-sensitive and throws ArgumentException if the Context string is
            // not a VerbContext name.
            VerbContext verbContext = (VerbContext)Enum.Parse(typeof(VerbContext), context);
            // Instance is read as an object and cast with as. Any value that is not a CoreDSO[]
            // array becomes null, and that null is passed to every verb.
            CoreDSO[] coreDso = Utilities.GetArgValue<object>(methodArgs, "Instance", nullObject) as CoreDSO[];
            Utilities.GetArgValue(methodArgs, "ExecuteVerb", string.Empty);
            List<AddInVerb> lstVerbs = new List<AddInVerb>();

            // These six verbs pair a core verb name with a localized display string. They have no
            // image, a numeric argument of 0 and a null last argument, so no execute callback is
            // attached here.
            if (verbContext == VerbContext.New || verbContext == VerbContext.ContextMenu)
            {
                lstVerbs.Add(new AddInVerb(strSqlServer, strDatatype, coreDso,
                    "LanneDex.CrossFire.Common.Core.DenyCreate", ManagedResources.FindResourceString("New"), null,
                    0, true, null));
                lstVerbs.Add(new AddInVerb(strSqlServer, strDatatype, coreDso,
                    "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("Show"), null,
                    0, true, null));
                lstVerbs.Add(new AddInVerb(strSqlServer, strDatatype, coreDso,
                    "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), null,
                    0, true, null));
                lstVerbs.Add(new AddInVerb(strSqlServer, strDatatype, coreDso,
                    "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"), null, 0,
                    true, null));
                lstVerbs.Add(new AddInVerb(strSqlServer, strDatatype, coreDso,
                    "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), null, 0,
                    true, null));
                lstVerbs.Add(new AddInVerb(strSqlServer, strDatatype, coreDso,
                    "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"), null, 0,
                    true, null));
            }
            else if (verbContext == VerbContext.Tab)
            {
                System.Windows.Controls.Image imgNew;
                if (strDatatype == typeof(TelmerioEsDefaultLandingMatrixLite).FullName)
                {
                    imgNew = ManagedResources.FindResourceImage("4613-ElevatorLandingMatrix");
                }
                else
                {
                    imgNew = ManagedResources.FindResourceImage("4613-ElevatorLandingMatrix");
                }
                // This FindResourceImage overload takes no size, so the small icon size is set on
                // the image afterwards.
                imgNew.Height = imgNew.Width = GuiStaticLibrary.SmallIconSize;

                // In the Tab context, New and ShowAll each get an image, the numeric argument 1
                // and a handler in this class.
                lstVerbs.Add(new AddInVerb(strSqlServer, strDatatype, coreDso,
                    "LanneDex.CrossFire.Common.Core.DenyCreate", ManagedResources.FindResourceString("New"), imgNew,
                1, true, ExecuteVerb_New));
                System.Windows.Controls.Image imgShow;
                if (strDatatype == typeof(TelmerioEsDefaultLandingMatrixLite).FullName)
                {
                    imgShow = ManagedResources.FindResourceImage("4613-ElevatorLandingMatrix");
                }
                else
                {
                    imgShow = ManagedResources.FindResourceImage("4613-ElevatorLandingMatrix");
                }
                imgShow.Height = imgShow.Width = GuiStaticLibrary.SmallIconSize;
                AddInVerb verbShowAll = new AddInVerb(strSqlServer, strDatatype,
                    coreDso, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("ShowAll"), imgShow, 1,
                    true, ExecuteVerb_ShowAll);
                lstVerbs.Add(verbShowAll);
            }
            else if (verbContext == VerbContext.SearchResults)
            {
                // This overload takes the icon size directly, so no resizing is needed afterwards.
                System.Windows.Controls.Image imgEdit = ManagedResources.FindResourceImage("4613-ElevatorLandingMatrix-Edit", GuiStaticLibrary.SmallIconSize);
                System.Windows.Controls.Image imgDelete = ManagedResources.FindResourceImage("4613-ElevatorLandingMatrix-Delete", GuiStaticLibrary.SmallIconSize);
                lstVerbs.Add(new AddInVerb(strSqlServer, strDatatype, coreDso,
                    "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), imgEdit, 0,
                    true, ExecuteVerb_Edit));
                lstVerbs.Add(new AddInVerb(strSqlServer, strDatatype, coreDso,
                    "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"), imgDelete, 0,
                    true, ExecuteVerb_Delete));
                // Find in Journal and Find in Map are offered only when exactly one instance is
                // selected. A null array or a selection of two or more instances gets only Edit
                // and Delete. Journal is added before Map, with numeric arguments 2 and 1.
                if (coreDso != null && coreDso.Length == 1)
                {
                    AddInVerb verbFindInJournal = new AddInVerb(strSqlServer, strDatatype, coreDso,
                        "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"),
                ManagedResources.FindResourceImage("_Journal_Find_in_Journal", GuiStaticLibrary.SmallIconSize), 2,
                true, ExecuteVerb_FindInJournal);
                    lstVerbs.Add(verbFindInJournal);

                    System.Windows.Controls.Image imgFindInMap = ManagedResources.FindResourceImage("Maps_FindInMap", GuiStaticLibrary.SmallIconSize);
                    lstVerbs.Add(new AddInVerb(strSqlServer, strDatatype, coreDso,
                        "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), imgFindInMap,
                        1, true, ExecuteVerb_FindInMap));
                }
            }

            // add the verbs to the methodArgs.
            Utilities.SetArgValue(ref methodArgs, "Verbs", lstVerbs);

            // return the methodArgs to the framework.			
            return (methodArgs);
        }

        /// <summary>
        /// Runs only when the sender is an AddInVerb with at least one DSO. Those DSOs are packed
        /// under "objects" and sent through InvokeMethod. The method returns true whether or not
        /// anything was sent.
        /// </summary>
        private bool ExecuteVerb_FindInJournal(object sender, System.EventArgs e)
        {
            if (sender is AddInVerb actionVerb && actionVerb.DsoList.Count > 0)
            {
                DataSet inputArgs = Utilities.GenerateArgs("objects", actionVerb.DsoList);
                InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", inputArgs);
            }

            return true;
        }

        public override void Startup()
        {
            base.Startup();
        }

        /// <summary>
        /// Each of these handlers casts the sender with as. A sender that is not an AddInVerb
        /// reaches the helper as null.
        /// </summary>
        private bool ExecuteVerb_FindInMap(object sender, System.EventArgs e)
        {
            return GuiStaticLibrary.ProcessFindInMap(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_ShowAll(object sender, System.EventArgs e)
        {
            return GuiStaticLibrary.ProcessShowAllVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_New(object sender, System.EventArgs e)
        {
            return GuiStaticLibrary.ProcessNewVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_Edit(object sender, System.EventArgs e)
        {
            return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_Delete(object sender, System.EventArgs e)
        {
            // Unlike the other helpers, the delete helper is not given HostSystem.
            return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
        }

        public override void Shutdown()
        {
            base.Shutdown();
        }

        /// <summary>
        /// Standard dispose pattern: Dispose(true) does the work, then finalization is suppressed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing true, Shutdown runs, and this class's override forwards to base.Shutdown.
        /// With false, nothing happens.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Shutdown();
            }
        }

        #region Member Variables
        /// <summary>
        /// The same type is used as the default Datatype in GetVerbs, in both UITypeNames rows and
        /// in the AddInInfo type lists.
        /// </summary>
        Type _liteObjectType = typeof(TelmerioEsDefaultLandingMatrixLite);
        #endregion

        #region Inner Classes

        /// <summary>
        /// This class defines the context menu that gets overlayed on the
        /// browse panel that the can be displayed.
        /// </summary>
        public class ReceiverContextMenu : ContextMenu, ISystemClient
        {

            /// <summary>
            /// Public parameterless constructor; all setup happens in Initialize.
            /// </summary>
            public ReceiverContextMenu() { }

            private IAppServices _appServices;
            #region ISystemClient Members
            /// <summary>
            /// The add-in name defaults to "TelmerioDlmAddin". It is replaced only when
            /// optionalArgs has a non-empty Datatype, in which case the framework's mapping from
            /// that type decides the name. The verbs for that add-in are then turned into menu
            /// items in list order.
            /// </summary>
            public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
            {
                InstanceId = uniqueInstance;
                _appServices = appServices;

                string strAddinName = "TelmerioDlmAddin";
                if (Utilities.HasArg(optionalArgs, "Datatype"))
                {
                    string strDatatype = Utilities.GetArgValue(optionalArgs, "Datatype", string.Empty);
                    if (!string.IsNullOrEmpty(strDatatype))
                    {
                        strAddinName = GuiStaticLibrary.GetAddInFromType(strDatatype, appServices);
                    }
                }
                List<AddInVerb> lstVerbs = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, strAddinName);

                MenuItem clientActionMenuItem = null;
                int lastGroupNumber = 0;
                int itemidx = 0;
                foreach (AddInVerb verb in lstVerbs)
                {
                    // A separator is inserted only when a verb's GroupNumber rises above the
                    // highest seen so far. For example, groups 0,0,1,2,1 give two items, a
                    // separator, one item, a separator, then two items with no separator before
                    // the last. A first verb with group 1 puts a separator at the top. Separators
                    // go to the top-level Items even when the verb that triggered one goes into
                    // the client-action submenu.
                    if (verb.GroupNumber > lastGroupNumber)
                    {
                        Items.Add(new Separator());
                        lastGroupNumber = verb.GroupNumber;
                    }
                    // IsEnabled is taken from CanExecute once, when the item is built. It is not
                    // updated later.
                    MenuItem mi = new MenuItem { Header = verb.DisplayName, Icon = verb.Icon, IsEnabled = verb.CanExecute(appServices) };
                    // Clicking the item runs the verb's own Execute handler, and Tag keeps the
                    // verb so the item can be traced back to it.
                    mi.Click += verb.Execute;
                    mi.Tag = verb;
                    // The automation id joins the core verb name with a running index. Because
                    // itemidx counts every verb, including those moved into the submenu, repeated
                    // verb names still get unique ids.
                    System.Windows.Automation.AutomationProperties.SetAutomationId(mi,
                        "Core.Event.ReceiverContextMenu." + verb.CoreVerbFullName + "." +
                                itemidx.ToString(System.Globalization.CultureInfo.InvariantCulture));

                    // The name match ignores case. The submenu is created only when the first
                    // client-action verb appears, and it is added after the loop, so it always
                    // comes last.
                    if (string.Compare(verb.CoreVerbFullName, "DenyExecuteClientAction",
                            StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        if (clientActionMenuItem == null)
                        {
                            clientActionMenuItem = new MenuItem();
                            clientActionMenuItem.Header = ManagedResources.FindResourceString("ClientActions");
                            System.Windows.Controls.Image iconActions = ManagedResources.FindResourceImage("_05_Actions_design",
                                GuiStaticLibrary.SmallIconSize);
                            clientActionMenuItem.Icon = iconActions;
                        }
                        clientActionMenuItem.Items.Add(mi);
                    }
                    else
                    {
                        Items.Add(mi);
                    }

                    itemidx += 1;
                }

                if (clientActionMenuItem != null)
                {
                    Items.Add(clientActionMenuItem);
                }
            }

            public void Shutdown()
            {
                // empty
            }

            /// <summary>
            /// _appServices is set only in Initialize, so calling Startup before Initialize throws
            /// a NullReferenceException. The menu unloads its own instance by InstanceId.
            /// </summary>
            public void Startup()
            {
                _appServices.UnloadAddIn(InstanceId);
            }

            /// <summary>
            /// Set only in Initialize.
            /// </summary>
            public string InstanceId { get; private set; }
            #endregion
        }
        #endregion
    }
}
