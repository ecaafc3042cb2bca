/*
 * Publishes this add-in's client methods for GalaxyActionLite objects: a GetVerbs method that
 * answers with the verbs to show for a given menu or grid context, and a class image source
 * method, both handled here. UITypeNames tells the host which classes open the Edit and
 * ContextMenu verbs. PublishEventsAndMethods must run first so the host can call GetVerbs.
 * Shutdown, also reached through Dispose, withdraws the image source method before the base class
 * shuts down. GetVerbs stores the first passed object in dsoPoint, and that value lasts from one
 * call to the next.
 */
using System;
using System.AddIn;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;

namespace GalaxyActionsAddin
{
    /// <summary>
    /// Exposes GalaxyActionLite objects to the client: it publishes GetVerbs and the class image
    /// method, and maps the Edit and ContextMenu verbs to this assembly's classes.
    /// </summary>
    [AddIn("GalaxyActionsAddin")]
    public class GalaxyActionsAddin : AddInBase, IDisposable
    {
        /// <summary>
        /// Every verb GetVerbs builds carries this interface name, the same text the GetVerbs
        /// method is published and registered under.
        /// </summary>
        private const string IfaceName = "GalaxyActionsAddin";
        /// <summary>
        /// Each verb is paired with one of these four names by its action: New with DenyCreate,
        /// Show and ShowAll with DenyRead, Edit with DenyUpdate and Delete with DenyDelete.
        /// </summary>
        private const string DenyCreate = "LanneDex.CrossFire.Common.Core.DenyCreate";
        private const string DenyRead = "LanneDex.CrossFire.Common.Core.DenyRead";
        private const string DenyUpdate = "LanneDex.CrossFire.Common.Core.DenyUpdate";
        private const string DenyDelete = "LanneDex.CrossFire.Common.Core.DenyDelete";

        /// <summary>
        /// Set by GetVerbs from the first object in its Instance argument; a call without a CoreDSO
        /// array leaves the previous value in place.
        /// </summary>
        private DataServiceObject dsoPoint;

        private DataSet GetClassImageSource(DataSet methodArgs)
        {
            // Image lookup runs through the base class's generic helper, typed to
            // StateImageSourceBase.
            return GetClassImageSourceCore<StateImageSourceBase>(methodArgs);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Disposing withdraws the published image source method through Shutdown.
            if (disposing)
                Shutdown();
        }

        public override void PublishEventsAndMethods()
        {
            const string iface = "GalaxyActionsAddin";

            var methodsAndEvents = Utilities.CreatePublication(InstanceId);
            var methods = methodsAndEvents.Tables["Methods"];

            // The five directions and five types line up with the five argument names: Context,
            // Datatype, Instance and ExecuteVerb come in, and Verbs goes out.
            methods.Rows.Add(new object[] { iface, "GetVerbs", "in,in,in,in,out", "string,string,CoreDSO,string,List<AddinVerb>", "Context,Datatype,Instance,ExecuteVerb,Verbs", "Retrieve this addins list of supported verbs." });

            RegisterMethodHandler(iface, "GetVerbs", GetVerbs);

            // The image source row must be in the Methods table before the publication goes out in
            // the final call.
            PublishGetClassImageSourceMethod(methods, GetClassImageSource);

            PublishEventsAndMethods(InstanceId, methodsAndEvents);
        }

        public override DataSet UITypeNames
        {
            // Two rows are returned: Edit opens GalaxyActionsAddinEdit and ContextMenu opens
            // ProjectAddinContextMenu, both loaded from this assembly's file path.
            get
            {
                // Add a new Edit verb for the actions
                var args = Utilities.GenerateArgs("Type",
                    typeof(GalaxyActionLite).ToString(), "Verb", "Edit", "Assembly",
                    System.Reflection.Assembly.GetExecutingAssembly().Location, "Class",
                    typeof(GalaxyActionsAddinEdit).FullName);

                // AddRowToTable takes this table by ref and adds the ContextMenu row to it, so the
                // returned args holds both rows.
                var table = args.Tables[0];

                // Add the project context menu
                Utilities.AddRowToTable(ref table, "Type", typeof(GalaxyActionLite).FullName, "Verb", "ContextMenu",
                    "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location, "Class",
                    typeof(ProjectAddinContextMenu).FullName);


                return args;
            }
        }

        public override DataSet AddInInfo
        {
            get
            {
                var addInInfo = new DataSet("AddInInfo") { Locale = System.Globalization.CultureInfo.InvariantCulture };
                // The table name ends in InstanceId, so each of several loaded instances
                // (MultiInstance is true) has its own table.
                var addInTable = Utilities.GenerateTable("GalaxyActionAddin" + InstanceId, "AddInName", "GalaxyActionsAddin", "AddInInstance", InstanceId, "DisplayName", "Object", "TypeList", new[] { typeof(GalaxyActionLite) }, "MultiInstance", true, "Unloadable", true, "IsHost", false, "IsGUI", true, "GUIPosition", "", "HasVerbs", true, "RoleBaseTypeList", new[] { typeof(GalaxyActionLite) }, "RoleTabTypeList", new[] { "GalaxyActionAddin_Setup" }, "RoleGroupTypeList", new[] { "GalaxyActionAddin_Group" }, "RoleIconTypeList", new[] { "gpiaction" } );
                addInInfo.Tables.Add(addInTable);

                return addInInfo;
            }
        }

        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            try
            {
                var datatype = Utilities.GetArgValue(methodArgs,
                    "Datatype", string.Empty);
                // A missing Context counts as LocalMenu. Enum.Parse throws on a name VerbContext
                // does not have, and the catch below then returns null.
                var context = Utilities.GetArgValue(methodArgs,
                    "Context", VerbContext.LocalMenu.ToString());
                var contextType = (VerbContext)Enum.Parse(typeof(VerbContext), context);
                object dsoArgsCheck = null;
                // The as cast yields null when Instance is missing or is not a CoreDSO array. An
                // empty array makes dsos[0] throw, which also ends in a null result.
                var dsos = Utilities.GetArgValue(methodArgs,
                    "Instance", dsoArgsCheck) as CoreDSO[];
                if (dsos != null)
                {
                    dsoPoint = dsos[0].ToDataServiceObject();
                }
                var verbToExecute = Utilities.GetArgValue(methodArgs,
                    "ExecuteVerb", string.Empty);

                var listVerbs = new List<AddInVerb>();

                // ModifierMenu gives New and ShowAll as commands that run handlers below.
                // GridSummary gives Edit and Delete commands with small icons. LocalMenu and
                // LocalTaskBar give four plain verbs with no image and no handler. GridHeader,
                // GridItem and any other context give an empty list.
                switch (contextType)
                {
                    case VerbContext.ModifierMenu:
                        var imageAdd = ManagedResources.FindResourceImageSource("_Modifier_Add_design");
                        listVerbs.Add(new AddInCommand(IfaceName, datatype, dsos, DenyCreate, ManagedResources.FindResourceString("New"), imageAdd, 1, true, ExecuteVerbNew));

                        var imageShowAll = ManagedResources.FindResourceImageSource("_Modifier_Show_All_design");
                        var vrShowAll = new AddInCommand(IfaceName, datatype, dsos, DenyRead, ManagedResources.FindResourceString("ShowAll"), imageShowAll, 1, true, ExecuteVerbShowAll);
                        listVerbs.Add(vrShowAll);
                        break;
                    case VerbContext.GridHeader:
                        break;
                    case VerbContext.GridItem:
                        break;
                    case VerbContext.GridSummary:
                        var editImage = ManagedResources.FindResourceImageSource("_Modifier_Edit_design", GuiStaticLibrary.SmallIconSize);
                        listVerbs.Add(new AddInCommand(IfaceName, datatype, dsos, DenyUpdate, ManagedResources.FindResourceString("Edit"), editImage, 0, true, ExecuteVerbEdit));
                        var ImageDelete = ManagedResources.FindResourceImageSource("_Modifier_Remove_design", GuiStaticLibrary.SmallIconSize);
                        listVerbs.Add(new AddInCommand(IfaceName, datatype, dsos, DenyDelete, ManagedResources.FindResourceString("Delete"), ImageDelete, 0, true, ExecuteVerb_Delete));
                        break;
                    case VerbContext.LocalMenu:
                    case VerbContext.LocalTaskBar:
                        listVerbs.Add(new AddInVerb(IfaceName, datatype, dsos, DenyCreate, ManagedResources.FindResourceString("New"), null, 0, true));
                        listVerbs.Add(new AddInVerb(IfaceName, datatype, dsos, DenyRead, ManagedResources.FindResourceString("Show"), null, 0, true));
                        listVerbs.Add(new AddInVerb(IfaceName, datatype, dsos, DenyUpdate, ManagedResources.FindResourceString("Edit"), null, 0, true));
                        listVerbs.Add(new AddInVerb(IfaceName, datatype, dsos, DenyDelete, ManagedResources.FindResourceString("Delete"), null, 0, true));
                        break;
                    default:
                        break;
                }

                // Verbs is written even when the list is empty, so callers always get the argument
                // back on success.
                Utilities.SetArgValue(ref methodArgs, "Verbs", listVerbs);
                return methodArgs;
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception details:" + e.Message);
                // Any failure in reading the arguments or building the verbs gives the caller null
                // in place of the argument set.
                return null;
            }
        }

        //** Init the class **//
        public override void Startup()
        {
            base.Startup();
        }

        private bool ExecuteVerbEdit(object sender, EventArgs e)
        {
            // sender as AddInVerb passes null on to the helper when the sender is of another type;
            // the other three handlers do the same.
            return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_Delete(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
        }

        private bool ExecuteVerbNew(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessNewVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerbShowAll(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessShowAllVerb(sender as AddInVerb, HostSystem);
        }


        public override void Shutdown()
        {
            // The image source method is withdrawn before base.Shutdown runs.
            UnpublishGetClassImageSourceMethod(GetClassImageSource);

            base.Shutdown();
        }
    }
}
