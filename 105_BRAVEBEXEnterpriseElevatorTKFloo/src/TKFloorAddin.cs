/*
 * Registers the TK landing add-in. UITypeNames points five verbs of the landing lite type (Edit,
 * Toolbar, ContextMenu, ClassImage and HealthImage) at classes in this assembly. AddInInfo
 * describes the add-in with a localized display name, plus setup tab and header group roles.
 * GetVerbs answers the host by context: the permission verbs for a null or group-create request,
 * Show All for the general group view, and runnable Edit and Delete for item details or a right
 * click. Every handler hands the raising verb to GuiStaticLibrary.
 */
using System;
using System.AddIn;
using System.Collections.Generic;
using System.Data;
using System.Windows.Controls;

using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework.AddIn;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.Interfaces;

using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using Utilities = TORLEVO.Enterprise.Client.Framework.Interfaces.Utilities;

namespace BRAVEBEX.Enterprise.Elevator.TK.FloorAddin
{
    /// <summary>
    /// The TK (BelreRen) landing add-in, which 104 names for its "New landing" verb. It publishes GetVerbs and
    /// maps the landing lite's verbs to this part's views (Edit, ribbon, context menu, class and health images).
    /// </summary>
    [AddIn("TKFloorAddin")]
    public class TKFloorAddin : AddInBase, IDisposable
    {
        /// <summary>
        /// The landing lite type, used as the default Datatype and as the Type in every UITypeNames
        /// row and type list.
        /// </summary>
        private Type _liteObjectType = typeof(BelreRenESFloorLite);

        public override void PublishEventsAndMethods()
        {
            DataSet methodSignatures = Utilities.CreatePublication(InstanceId);
            DataTable methods = methodSignatures.Tables[@"Methods"];
            // The row lists GetVerbs' five parameters, with direction, type and name in matching
            // positions. The names must equal those registered with the handler on the next line.
            methods.Rows.Add(@"TKFloorAddin", @"GetVerbs", @"in,in,in,in,out", @"string,string,CoreDSO,string,List<AddinVerb>", @"Context,Datatype,Instance,ExecuteVerb,Verbs", @"Retrieve this addins list of supported verbs.");
            RegisterMethodHandler(@"TKFloorAddin", @"GetVerbs", new ACVSMethodHandler(this.GetVerbs));
            PublishEventsAndMethods(InstanceId, methodSignatures);
        }

        public override DataSet UITypeNames
        {
            get
            {
                // Every row points at this assembly's file, read once here.
                string location = System.Reflection.Assembly.GetExecutingAssembly().Location;
                DataSet ds = Utilities.GenerateArgs(@"Type", _liteObjectType.FullName, @"Verb", @"Edit", @"Assembly", location, @"Class", typeof(Edit).FullName);
                // The remaining rows go into the same first table, so the set ends with five rows:
                // Edit first, then Toolbar, ContextMenu, ClassImage and HealthImage.
                DataTable table = ds.Tables[0];
                Utilities.AddRowToTable(ref table, @"Type", _liteObjectType.FullName, @"Verb", @"Toolbar", @"Assembly", location, @"Class", typeof(RibbonBarElements).FullName);
                Utilities.AddRowToTable(ref table, @"Type", _liteObjectType.FullName, @"Verb", @"ContextMenu", @"Assembly", location, @"Class", typeof(FloorContextMenu).FullName);
                Utilities.AddRowToTable(ref table, @"Type", _liteObjectType.FullName, @"Verb", @"ClassImage", @"Assembly", location, @"Class", typeof(ClassImage).FullName);
                Utilities.AddRowToTable(ref table, @"Type", _liteObjectType.FullName, @"Verb", @"HealthImage", @"Assembly", location, @"Class", typeof(ServerHealthImage).FullName);
                return ds;
            }
        }

        public override DataSet AddInInfo
        {
            get
            {
                // The invariant locale keeps comparisons in the set culture-independent.
                var ds = new DataSet(@"AddInInfo") { Locale = System.Globalization.CultureInfo.InvariantCulture };
                // The table name is "TK" followed by InstanceId, which keeps tables from several
                // instances apart. The tab and group entries are resource keys, and the group key
                // is also the one the display name is loaded from.
                DataTable dt = Utilities.GenerateTable(@"TK" + InstanceId,
                    @"AddInName", @"TKFloorAddin",
                    @"AddInInstance", InstanceId,
                    @"DisplayName", ManagedResources.FindResourceString(@"TKFloorAddin_Header"),
                    @"TypeList", new System.Type[] { _liteObjectType },
                    @"MultiInstance", true,
                    @"Unloadable", true,
                    @"IsHost", false,
                    @"IsGUI", true,
                    @"GUIPosition", String.Empty,
                    @"HasVerbs", true,
                    @"RoleBaseTypeList", new System.Type[] { _liteObjectType },
                    @"RoleTabTypeList", new string[] { @"TKFloorAddin_Setup" },
                    @"RoleGroupTypeList", new string[] { @"TKFloorAddin_Header" },
                    @"RoleIconTypeList", new string[] { @"4612-ElevatorLanding" });
                ds.Tables.Add(dt);
                return ds;
            }
        }

        /// <summary>
        /// The landing's verbs: the permission verbs (Null, GroupCreate), Show All in its own view
        /// (GroupGeneralEdit), and Edit/Delete on a selected landing (ItemDetails, RightClick).
        /// </summary>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            string addinFullName = @"TKFloorAddin";
            string liteFullTypeName = Utilities.GetArgValue(methodArgs, @"Datatype", this._liteObjectType.FullName);
            // Unlike a missing ContextMenu, a missing Context here means Null, so a bare request
            // gets the four permission verbs. An unknown name throws in Enum.Parse.
            VerbContext context = (VerbContext)Enum.Parse(typeof(VerbContext), Utilities.GetArgValue<string>(methodArgs, @"Context", VerbContext.Null.ToString()));
            // Anything not a CoreDSO array, including no argument at all, yields null instances.
            CoreDSO[] dsos = Utilities.GetArgValue<object>(methodArgs, @"Instance", null) as CoreDSO[];

            List<AddInVerb> verbs = new List<AddInVerb>();
            // New, Show, Edit and Delete pair with DenyCreate, DenyRead, DenyUpdate and
            // DenyDelete, and are built without icon or handler.
            if (context == VerbContext.Null || context == VerbContext.GroupCreate)
            {
                verbs.Add(new AddInVerb(addinFullName, liteFullTypeName, dsos, @"LanneDex.CrossFire.Common.Core.DenyCreate", ManagedResources.FindResourceString(@"New"), null, 0, true, null));
                verbs.Add(new AddInVerb(addinFullName, liteFullTypeName, dsos, @"LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString(@"Show"), null, 0, true, null));
                verbs.Add(new AddInVerb(addinFullName, liteFullTypeName, dsos, @"LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString(@"Edit"), null, 0, true, null));
                verbs.Add(new AddInVerb(addinFullName, liteFullTypeName, dsos, @"LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString(@"Delete"), null, 0, true, null));
            }
            else if (context == VerbContext.GroupGeneralEdit)
            {
                // The icon is a WPF Image control loaded at the small size, not an image source.
                Image img = ManagedResources.FindResourceImage(@"4612-ElevatorLanding-ShowAll", GuiStaticLibrary.SmallIconSize);
                // Show All is the only verb built for this context, and ExecuteVerb_ShowAll runs
                // it.
                verbs.Add(new AddInVerb(addinFullName, liteFullTypeName, dsos, @"LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString(@"ShowAll"), img, 1, true, ExecuteVerb_ShowAll));
            }
            else if (context == VerbContext.ItemDetails || context == VerbContext.RightClick)
            {
                // Item details and right click share the same two runnable verbs, each with its
                // own small icon.
                Image editIcon = ManagedResources.FindResourceImage(@"4612-ElevatorLanding-Edit", GuiStaticLibrary.SmallIconSize);
                Image deleteIcon = ManagedResources.FindResourceImage(@"4612-ElevatorLanding-Delete", GuiStaticLibrary.SmallIconSize);
                verbs.Add(new AddInVerb(addinFullName, liteFullTypeName, dsos, @"LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString(@"Edit"), editIcon, 0, true, ExecuteVerb_Edit));
                verbs.Add(new AddInVerb(addinFullName, liteFullTypeName, dsos, @"LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString(@"Delete"), deleteIcon, 0, true, ExecuteVerb_Delete));
            }

            // The list goes into the caller's own set, which is passed by ref, and that set is
            // returned.
            Utilities.SetArgValue(ref methodArgs, @"Verbs", verbs);
            return methodArgs;
        }

        bool ExecuteVerb_ShowAll(object sender, EventArgs e)
        {
            // sender is the verb being run; any other sender reaches the library as null.
            return GuiStaticLibrary.ProcessShowAllVerb(sender as AddInVerb, base.HostSystem);
        }

        bool ExecuteVerb_Edit(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, base.HostSystem);
        }

        bool ExecuteVerb_Delete(object sender, EventArgs e)
        {
            // Delete, unlike Show All and Edit, is processed without HostSystem.
            return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
        }

        public void Dispose()
        {
            // Disposing shuts the add-in down.
            Shutdown();
        }
    }
}
