using System;
using System.AddIn;
using System.Collections.Generic;
using System.Data;
using System.Windows.Controls;

using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework.AddIn;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using TORLEVO.Enterprise.Client.Framework.Utilities;

using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using Utilities = TORLEVO.Enterprise.Client.Framework.Interfaces.Utilities;


namespace BRAVEBEX.Enterprise.Elevator.TK.CLMAddin
{
    /// <summary>
    /// Registers the elevator clearance and landing matrix record type with the host. The name
    /// given here has to match the add-in name used in the method publication, the verb lists and
    /// the AddInInfo table.
    /// </summary>
    [AddIn("TKClearanceLandingMatrixAddin")]
    public class TKCLMAddin : AddInBase, IDisposable
    {
        #region Member Fields
        /// <summary>
        /// The one record type this add-in acts for. UITypeNames, AddInInfo and the default
        /// Datatype in GetVerbs all read it from here.
        /// </summary>
        private Type _liteObjectType = typeof(BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.BelreRenESClearanceLandingMatrixLite);
        #endregion

        #region Overridden Methods

        /// <summary>
        /// After the AddIn has started and before any events are registered, derived classes can perform
        /// initialization by overriding this method. Events, methods, and field names are defined here but
        /// can also be defined using the AddInConfig construct.
        /// 
        /// It is not recommended to do work in this method. If there is work to be done it should be in 
        /// Startup and methods registered in here for querying the data.
        /// 
        /// Before an AddIn is shutdown the Shutdown method is called.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            // The publication DataSet only lives for the length of this call. It is disposed in
            // the finally block even when registration throws.
            DataSet methodSignatures = Utilities.CreatePublication(InstanceId);

            try
            {
                DataTable methods = methodSignatures.Tables[@"Methods"];
                // The direction, type and name lists are comma separated and must line up by
                // position. Here there are five entries: four inputs and one output, Verbs.
                methods.Rows.Add(@"TKClearanceLandingMatrixAddin", @"GetVerbs", @"in,in,in,in,out", @"string,string,CoreDSO,string,List<AddinVerb>", @"Context,Datatype,Instance,ExecuteVerb,Verbs", @"Retrieve this addins list of supported verbs.");

                // The add-in and method names must match the row added above, or the host will
                // have a signature with no handler behind it.
                RegisterMethodHandler(@"TKClearanceLandingMatrixAddin", @"GetVerbs", new ACVSMethodHandler(this.GetVerbs));
                // call the base class to complete registration
                PublishEventsAndMethods(InstanceId, methodSignatures);
            }
            finally
            {
                methodSignatures.Dispose();
            }
        }

        /// <summary>
        /// When the host calls the method GetAddInSerivceContract in an AddIn it is expected to supply a
        /// list of strings which will appear in the Desktop user interface - Alarm Priorities, History Profiles.
        /// These strings indicate that this AddIn is acting on behalf of these types. 
        /// 
        /// It is not recommended to perform work here. If there is work to be done it should be in 
        /// Startup and methods registered in PublishEventsAndMethods for querying the data. 
        /// 
        /// </summary>
        public override DataSet UITypeNames
        {
            get
            {
                // indicate which DBELiteObjects are directly supported by this AddIn
                DataSet ds = Utilities.GenerateArgs(@"Type", _liteObjectType.FullName, @"Verb", @"Edit", @"Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location, @"Class", typeof(Edit).FullName);
                // The rows added below go into the same table GenerateArgs created, so that one
                // type maps to three rows: the Edit window, the ribbon toolbar and the context
                // menu.
                DataTable table = ds.Tables[0];
                // The ribbon row keys on ToString() while the other two rows use FullName. For a
                // non-generic, non-nested type the two give the same text.
                Utilities.AddRowToTable(ref table, @"Type", _liteObjectType.ToString(), @"Verb", @"Toolbar", @"Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location, @"Class", typeof(RibbonBarElements).FullName);
                // The context menu's assembly location is taken from its own type, not from the
                // executing assembly.
                Utilities.AddRowToTable(ref table, @"Type", _liteObjectType.FullName, @"Verb", @"ContextMenu", @"Assembly", typeof(ReceiverContextMenu).Assembly.Location, @"Class", typeof(ReceiverContextMenu).FullName);

                return ds;
            }
        }

        /// <summary>
        /// When the host calls GetAddInInfo in an AddIn it is expected to supply a dataset containing
        /// a single table defining the AddIn. Strictly speaking this is like runtime marshaling of attributes
        /// but since this will need to be created for UIAddins we start off this way.
        /// 
        /// The table related to AddInName cannot change after deployment but the rest of the columns can.
        /// 
        /// AddInInstance is provided for future use to identify multiple instances of the same AddIn.
        /// 
        /// It is not recommended to perform work here. If there is work to be done it should be in 
        /// Startup and methods registered in PublishEventsAndMethods for querying the data.
        /// </summary>
        public override DataSet AddInInfo
        {
            get
            {
                // The display name is resolved each time this property is read, so it follows the
                // current resource lookup.
                string displayName = ManagedResources.FindResourceString(@"TKCLMAddin_Header");
                
                // The DataSet is disposed when the using block ends, and the host receives it
                // after that point.
                using (DataSet ds = new DataSet(@"AddInInfo"))
                {
                    // Invariant culture keeps the table's formatting independent of the user's
                    // regional settings.
                    ds.Locale = System.Globalization.CultureInfo.InvariantCulture;
                    
                    // create a table that generically describes this addin
                    DataTable dt = Utilities.GenerateTable(@"TK" + InstanceId, // dataset table name
                        // column name / value...
                        @"AddInName", @"TKClearanceLandingMatrixAddin", // AddInName
                        @"AddInInstance", InstanceId, // AddInInstance
                        @"DisplayName", displayName, // DisplayName
                        @"TypeList", new System.Type[] { _liteObjectType }, // TypeList
                        @"MultiInstance", true, // MultiInstance
                        @"Unloadable", true, // Unloadable
                        @"IsHost", false, // IsHost
                        @"IsGUI", true,  // IsGUI
                        @"GUIPosition", String.Empty, // GUIPosition                        
                        @"HasVerbs", true, // HasVerbs
                        @"RoleBaseTypeList", new System.Type[] { _liteObjectType, typeof(BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.BelreRenESClearanceLandingMatrixLite) }, // Nav area name lookup for Roles
                        @"RoleTabTypeList", new string[] { @"TKCLMAddin_Setup" }, // Nav ribbon tab display name for Roles
                        @"RoleGroupTypeList", new string[] { @"TKCLMAddin_Group" }, // Nav ribbon group name
                        @"RoleIconTypeList", new string[] { @"4615-ElevatorClearanceLandingMatrix" }  // Nav Icon name
                    );

                    // put table into info table so it can be recalled later
                    ds.Tables.Add(dt);

                    // Returning from inside the using block still runs Dispose on the DataSet
                    // before the caller gets it.
                    return ds;
                }
            }
        }
        #endregion

        #region OVERRIDDEN METHODS - from this addin

        /// <summary>
        /// Builds the verbs for one context and writes them back into the same argument set under
        /// Verbs. Contexts not handled below produce an empty list.
        /// </summary>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            string addinFullName = @"TKClearanceLandingMatrixAddin";
            // If no Datatype is passed, the add-in's own record type is used.
            string liteFullTypeName = Utilities.GetArgValue(methodArgs, @"Datatype", this._liteObjectType.FullName);
            string contextString = Utilities.GetArgValue<string>(methodArgs, @"Context", VerbContext.Null.ToString());
            // Enum.Parse throws if the Context string is not a VerbContext name. It defaults to
            // Null when the argument is absent.
            VerbContext context = (VerbContext)Enum.Parse(typeof(VerbContext), contextString);
            object defaultValue = null;
            // If Instance is missing or is not a CoreDSO array, dsos is null, and the verbs are
            // still built with that null list.
            CoreDSO[] dsos = Utilities.GetArgValue<object>(methodArgs, @"Instance", defaultValue) as CoreDSO[];

            List<AddInVerb> verbs = new List<AddInVerb>();
            // Null and GroupCreate both list the four basic permission verbs. These have no icon,
            // group 0 and no handler.
            if (context == VerbContext.Null || context == VerbContext.GroupCreate)
            {
                verbs.Add(new AddInVerb(addinFullName, liteFullTypeName, dsos, @"LanneDex.CrossFire.Common.Core.DenyCreate", ManagedResources.FindResourceString(@"New"), null, 0, true, null));
                verbs.Add(new AddInVerb(addinFullName, liteFullTypeName, dsos, @"LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString(@"Show"), null, 0, true, null));
                verbs.Add(new AddInVerb(addinFullName, liteFullTypeName, dsos, @"LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString(@"Edit"), null, 0, true, null));
                verbs.Add(new AddInVerb(addinFullName, liteFullTypeName, dsos, @"LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString(@"Delete"), null, 0, true, null));
            }
            else
            {
                //We are in our own GUI
                if (context == VerbContext.GroupGeneralEdit)
                {
                    Image img;
                    // Both branches pick the same image, so the outcome does not depend on the
                    // type check.
                    if (liteFullTypeName == typeof(BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.BelreRenESClearanceLandingMatrixLite).FullName)
                    {
                        img = ManagedResources.FindResourceImage(@"4615-ElevatorClearanceLandingMatrix-ShowAll", GuiStaticLibrary.SmallIconSize);
                    }
                    else
                    {
                        img = ManagedResources.FindResourceImage(@"4615-ElevatorClearanceLandingMatrix-ShowAll", GuiStaticLibrary.SmallIconSize);
                    }
                    // The image is forced to a square small icon whatever size the resource
                    // returns.
                    img.Height = img.Width = GuiStaticLibrary.SmallIconSize;

                    // Group number 1 places Show All after the group-0 verbs, so a context menu
                    // puts a separator in front of it.
                    AddInVerb showAllVerb = new AddInVerb(addinFullName, liteFullTypeName, dsos, @"LanneDex.CrossFire.Common.Core.DenyRead",
                        ManagedResources.FindResourceString(@"ShowAll"), img, 1, true, ExecuteVerb_ShowAll);
                    verbs.Add(showAllVerb);
                }
                else if (context == VerbContext.ItemDetails)
                {
                    //Icon Names to use for verbs
                    Image edit_icon = ManagedResources.FindResourceImage(@"4615-ElevatorClearanceLandingMatrix-Edit", GuiStaticLibrary.SmallIconSize);
                    Image delete_icon = ManagedResources.FindResourceImage(@"4615-ElevatorClearanceLandingMatrix-Delete", GuiStaticLibrary.SmallIconSize);
                    verbs.Add(new AddInVerb(addinFullName, liteFullTypeName, dsos, @"LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString(@"Edit"), edit_icon, 0, true, ExecuteVerb_Edit));
                    verbs.Add(new AddInVerb(addinFullName, liteFullTypeName, dsos, @"LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString(@"Delete"), delete_icon, 0, true, ExecuteVerb_Delete));
                }
            }

            // The caller reads the verb list from the Verbs argument of the same DataSet it passed
            // in.
            Utilities.SetArgValue(ref methodArgs, @"Verbs", verbs);

            return methodArgs;
        }

        #endregion

        #region Command Handlers

        bool ExecuteVerb_FindInJournal(object sender, EventArgs e)
        {
            AddInVerb v = sender as AddInVerb;

            // Does nothing when there is no verb or no DSO selected, but still reports true.
            if (v != null && v.DsoList.Count > 0)
            {
                DataSet findInJournalArgs = Utilities.GenerateArgs(@"objects", v.DsoList);
                // The method name string has to match the name the host publishes exactly.
                base.InvokeMethod(@"Host", @"*", @"DataVisualizer", @"SetSearchOjects", findInJournalArgs);
            }
            return true;
        }

        public override void Startup()
        {
            base.Startup();
        }

        bool ExecuteVerb_FindInMap(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessFindInMap(sender as AddInVerb, base.HostSystem);
        }

        bool ExecuteVerb_ShowAll(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessShowAllVerb(sender as AddInVerb, base.HostSystem);
        }

        bool ExecuteVerb_Edit(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, base.HostSystem);
        }

        bool ExecuteVerb_Delete(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
        }

        #endregion

        public override void Shutdown()
        {
            base.Shutdown();
        }

        #region IDisposable
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Shutdown is called only on an explicit Dispose. There is no finalizer path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Shutdown();
            }
        }
        #endregion
    }
}
