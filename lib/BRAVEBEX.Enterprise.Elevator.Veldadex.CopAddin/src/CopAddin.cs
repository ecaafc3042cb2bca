/*
 * Plugs a COP add-in into the client framework. PublishEventsAndMethods announces and registers
 * one method, GetVerbs, which the host calls with a context to get the verbs for CopLite objects.
 * UITypeNames points the host at this assembly's Edit class for the type's Edit verb, and
 * AddInInfo describes the add-in and its icon. Toolbar and action-pane verbs carry handlers that
 * pass the chosen verb to GuiStaticLibrary; context-menu and map verbs carry none.
 */
using System;
using System.AddIn;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Windows.Media;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects;
using ManagedResources = JALBERIO.Unified.Client.Framework.ManagedResources;
using Framework = JALBERIO.Unified.Client.Framework;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.CopAddin
{
    /// <summary>
    /// The VELDADEX COP add-in (090 names it for "New VELDADEX COP"): its verbs, and its Edit screen for CopLite.
    /// </summary>
    [AddIn("CopAddin")]
    public class CopAddin : AddInBase, IDisposable
    {
        /// <summary>
        /// Single source of the lite type: UITypeNames, both type lists in AddInInfo and the
        /// default Datatype of GetVerbs all read it, so changing it changes all four.
        /// </summary>
        private Type _liteObjectType = typeof(CopLite);

        /// <summary>Publishes GetVerbs.</summary>
        public override void PublishEventsAndMethods()
        {
            var publicationArgs = Framework.Utilities.CreatePublication(InstanceId);
            DataTable methods = publicationArgs.Tables["Methods"];
            // Columns are add-in, method, directions, types, names and description. The three
            // comma lists line up by position, so Verbs is the one out parameter and must stay
            // last in each list.
            methods.Rows.Add("CopAddin", "GetVerbs", "in,in,in,in,out", "string,string,CoreDSO,string,List<AddinVerb>", "Context,Datatype,Instance,ExecuteVerb,Verbs", "Retrieve this addins list of supported verbs.");
            RegisterMethodHandler("CopAddin", "GetVerbs", new ACVSMethodHandler(GetVerbs));
            PublishEventsAndMethods(InstanceId, publicationArgs);
        }

        /// <summary>The Edit verb of the lite type opens Edit.</summary>
        public override DataSet UITypeNames
        {
            get
            {
                // Name/value pairs: the Edit verb of the lite type maps to the Edit class, loaded
                // from the file of the assembly running this code.
                return Framework.Utilities.GenerateArgs("Type", _liteObjectType.FullName,
                    "Verb", "Edit", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(Edit).FullName);
            }
        }

        public override DataSet AddInInfo
        {
            get
            {
                var dsRetVal = new DataSet("AddInInfo");
                dsRetVal.Locale = CultureInfo.InvariantCulture;
                // Putting InstanceId in the table name keeps each instance's table distinct, since
                // MultiInstance allows several instances.
                var tblReceiver = Framework.Utilities.GenerateTable("Receiver" + InstanceId,
                    "AddInName", "CopAddin", "AddInInstance", InstanceId,
                    "DisplayName", "VELDADEX", "TypeList", new Type[] { _liteObjectType },
                    "MultiInstance", true,
                    "Unloadable", true,
                    "IsHost", false,
                    "IsGUI", true,
                    "GUIPosition", "",
                    "HasVerbs", true,
                    "RoleBaseTypeList", new Type[] { _liteObjectType },
                    "RoleIconTypeList", new string[] { "4608-ElevatorCOP" });
                dsRetVal.Tables.Add(tblReceiver);
                return dsRetVal;
            }
        }

        /// <summary>
        /// Reads Context, Datatype and Instance from methodArgs and writes the verb list into Verbs: the context
        /// menu's Show/Edit/Delete, the toolbar's Edit and Delete (which run), and Show All.
        /// </summary>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            string addinName = nameof(CopAddin);
            // A missing Datatype falls back to the lite type's full name, and a missing Context
            // falls back to ContextMenu. Enum.Parse throws on a Context that names no VerbContext
            // member.
            string execName = Framework.Utilities.GetArgValue(methodArgs, "Datatype", _liteObjectType.FullName);
            VerbContext vc = (VerbContext)Enum.Parse(typeof(VerbContext), Framework.Utilities.GetArgValue(methodArgs, "Context", VerbContext.ContextMenu.ToString()));
            // The as-cast gives null for anything that is not a CoreDSO array, and the verbs are
            // then built with null instances.
            CoreDSO[] coreDso = Framework.Utilities.GetArgValue(methodArgs, "Instance", (object)null) as CoreDSO[];

            List<AddInVerb> retVal = new List<AddInVerb>();
            // Any context not listed leaves the list empty, and the empty list is still written to
            // Verbs.
            switch (vc)
            {
                case VerbContext.ContextMenu:
                case VerbContext.Map:
                    // These verbs get no image and no execute handler (both null). Each is paired
                    // with the deny string of its operation: read for Show, update for Edit,
                    // delete for Delete.
                    retVal.Add(new AddInVerb(addinName, execName, coreDso, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("Show"), null, 0, true, null));
                    retVal.Add(new AddInVerb(addinName, execName, coreDso, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), null, 0, true, null));
                    retVal.Add(new AddInVerb(addinName, execName, coreDso, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"), null, 0, true, null));
                    break;

                case VerbContext.ActionPane:
                    // ShowAll uses the add-in's role icon at its default size, while the toolbar
                    // commands below ask for SmallIconSize.
                    retVal.Add(new AddInCommand(addinName, execName, coreDso, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("ShowAll"),
                        ManagedResources.FindResourceImageSource("4608-ElevatorCOP"), 1, true, new AddInVerb.ExecuteEventHandler(ExecuteVerb_ShowAll), false, null));
                    break;

                case VerbContext.Toolbar:
                    retVal.Add(new AddInCommand(addinName, execName, coreDso, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"),
                        ManagedResources.FindResourceImageSource("4608-ElevatorCOP-Edit", GuiStaticLibrary.SmallIconSize), 0, true, new AddInVerb.ExecuteEventHandler(ExecuteVerb_Edit), false, null));
                    retVal.Add(new AddInCommand(addinName, execName, coreDso, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"),
                        ManagedResources.FindResourceImageSource("4608-ElevatorCOP-Delete", GuiStaticLibrary.SmallIconSize), 0, true, new AddInVerb.ExecuteEventHandler(ExecuteVerb_Delete), false, null));
                    break;
            }

            // methodArgs is both input and output: the list goes back in it under Verbs, the out
            // parameter published for GetVerbs.
            Framework.Utilities.SetArgValue(ref methodArgs, "Verbs", retVal);
            return methodArgs;
        }

        /// <summary>
        /// sender is cast with as, so a sender that is not an AddInVerb reaches the library as
        /// null. Edit and ShowAll also pass HostSystem; Delete does not.
        /// </summary>
        private bool ExecuteVerb_ShowAll(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessShowAllVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_Edit(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_Delete(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
        }

        public void Dispose()
        {
            // Calls Shutdown and releases nothing else itself.
            Shutdown();
        }
    }
}
