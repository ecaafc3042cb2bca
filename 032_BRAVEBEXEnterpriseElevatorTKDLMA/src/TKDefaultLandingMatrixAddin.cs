/*
 * Registers the landing-matrix lite type with the host add-in framework. PublishEventsAndMethods
 * publishes one method, GetVerbs, which returns a verb list chosen by the requested VerbContext.
 * UITypeNames tells the host which class supplies the editor, the toolbar and the context menu for
 * the type. AddInInfo describes the add-in's flags and role lists. Each verb handler forwards to a
 * GuiStaticLibrary helper, and Dispose ends in Shutdown.
 */
using System;
using System.AddIn;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Controls;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.AddIn;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using ManagedResources = TORLEVO.Enterprise.Client.Framework.ManagedResources;

namespace BRAVEBEX.Enterprise.Elevator.TK.DLMAddin
{
   /// <summary>
   /// The name "TKDefaultLandingMatrixAddin" is also hard-coded in GetVerbs, the method
   /// publication, ReceiverContextMenu and RibbonBarElements, so renaming it means changing every
   /// copy.
   /// </summary>
   [AddIn("TKDefaultLandingMatrixAddin")]
   public class TKDefaultLandingMatrixAddin : AddInBase, IDisposable
   {
      /// <summary>
      /// The only type this add-in serves; it is also the default Datatype in GetVerbs.
      /// </summary>
      private Type _liteObjectType = typeof (BelreRenESDefaultLandingMatrixLite);

      public override void PublishEventsAndMethods()
      {
         //Get base DataSet represting the addin's publication METHODS ONLY
         DataSet table = Utilities.CreatePublication(InstanceId);

         try
         {
            DataTable methods = table.Tables["Methods"];

            // The direction, type and name columns are comma-separated lists matched by position:
            // five parameters, the first four in and Verbs out.
            methods.Rows.Add("TKDefaultLandingMatrixAddin",
               "GetVerbs",
               "in,in,in,in,out",
               "string,string,CoreDSO,string,List<AddinVerb>",
               "Context,Datatype,Instance,ExecuteVerb,Verbs",
               "Retrieve this addins list of supported verbs."
               );

            // Ties the published method name to the GetVerbs delegate, so host calls with that
            // name reach GetVerbs.
            RegisterMethodHandler("TKDefaultLandingMatrixAddin", "GetVerbs", GetVerbs);

            // The publication DataSet is disposed in the finally block once publishing returns or
            // throws.
            PublishEventsAndMethods(InstanceId, table);
         }
         finally
         {
            table.Dispose();
         }
      }

      public override DataSet UITypeNames
      {
         get
         {
            // Each row maps a verb to a loadable class: Edit to the Edit class, Toolbar to
            // RibbonBarElements, ContextMenu to ReceiverContextMenu. Each row carries an assembly
            // path for loading that class.
            DataSet table = Utilities.GenerateArgs(
               "Type", _liteObjectType.FullName,
               "Verb", "Edit",
               "Assembly", Assembly.GetExecutingAssembly().Location,
               "Class", typeof (Edit).FullName);

            // Later rows are appended to the first table of the generated set.
            var employeeTable = table.Tables[0];

            Utilities.AddRowToTable(ref employeeTable, "Type", _liteObjectType.ToString(),
               "Verb", "Toolbar",
            "Assembly", Assembly.GetExecutingAssembly().Location,
            "Class", typeof (RibbonBarElements).FullName);

            Utilities.AddRowToTable(ref employeeTable,
               "Type", _liteObjectType.FullName,
               "Verb", "ContextMenu",
               "Assembly", typeof (ReceiverContextMenu).Assembly.Location,
               "Class", typeof (ReceiverContextMenu).FullName);
            return table;
         }
      }

      public override DataSet AddInInfo
      {
         get
         {
            string shortName = TORLEVO.Enterprise.Client.Framework.ManagedResources.FindResourceString("TKDLMAddin_Header");
            DataSet addInfoDataSet = new DataSet("AddInInfo");
            try
            {
               // The invariant locale keeps value formatting in the set independent of the user's
               // culture.
               addInfoDataSet.Locale = System.Globalization.CultureInfo.InvariantCulture;
               // The table name is "TK" plus the instance id, which keeps it distinct per instance
               // since MultiInstance is true.
               DataTable addinsInfoTable = Utilities.GenerateTable("TK" + InstanceId,
                  "AddInName", "TKDefaultLandingMatrixAddin",
                  "AddInInstance", InstanceId,
                  "DisplayName", shortName,
                  "TypeList", new[] {_liteObjectType},
                  "MultiInstance", true,
                  "Unloadable", true,
                  "IsHost", false,
                  "IsGUI", true,
                  "GUIPosition", "",
                  "HasVerbs", true,
                  "RoleBaseTypeList", new[] { _liteObjectType, typeof(BelreRenESDefaultLandingMatrixLite) },
                  "RoleTabTypeList", new[] { "TKDLMAddin_Setup" },
                  "RoleGroupTypeList", new[] { "TKDLMAddin_Group" },
                  "RoleIconTypeList", new[] { "4613-ElevatorLandingMatrix" }
                  );

               addInfoDataSet.Tables.Add(addinsInfoTable);
               return addInfoDataSet;
            }
            catch
            {
               addInfoDataSet.Dispose();
               throw;
            }
         }
      }

      public virtual DataSet GetVerbs(DataSet methodArgs)
      {
         string addinName = "TKDefaultLandingMatrixAddin";

         // A missing Datatype falls back to the lite type's full name.
         string dataType = Utilities.GetArgValue(methodArgs, "Datatype", _liteObjectType.FullName);

         string strContext = Utilities.GetArgValue(methodArgs, "Context", VerbContext.None.ToString());
         // A missing Context becomes "None". Enum.Parse is case-sensitive and throws
         // ArgumentException for a name that VerbContext lacks.
         var context = (VerbContext)Enum.Parse(typeof (VerbContext), strContext);

         object arg = null;
         // The cast leaves dsOs null when Instance is absent or is not a CoreDSO array.
         CoreDSO[] dsOs = Utilities.GetArgValue(methodArgs, "Instance", arg) as CoreDSO[];

         List<AddInVerb> verbs = new List<AddInVerb>();
         //Populate the verbs collection appropriately based on the requested context.  
         //For Excample, Journal will request all that a user can do for this addin in context of the SystemJournal.

         switch (context)
         {
            // None and Journal share one list of four verbs, built from the short constructor with
            // no image or handler.
            case VerbContext.None:
            case VerbContext.Journal:
            {
                  verbs.Add(new AddInVerb(addinName, dataType, dsOs, "LanneDex.CrossFire.Common.Core.DenyCreate", ManagedResources.FindResourceString("New")));
                  verbs.Add(new AddInVerb(addinName, dataType, dsOs, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("Show")));
                  verbs.Add(new AddInVerb(addinName, dataType, dsOs, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit")));
                  verbs.Add(new AddInVerb(addinName, dataType, dsOs, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete")));
               }
               break;
            // Any context not listed below gets no case, so an empty list is returned.
            case VerbContext.PrimaryTab:
            {
                  Image imgNew =
                     ManagedResources.FindResourceImage("4613-ElevatorLandingMatrix-NewAdd",
                        GuiStaticLibrary.SmallIconSize);
                  // Forces each icon to a square of SmallIconSize.
                  imgNew.Height = imgNew.Width = GuiStaticLibrary.SmallIconSize;
                  verbs.Add(new AddInVerb(addinName, dataType, dsOs
                     , "LanneDex.CrossFire.Common.Core.DenyCreate"
                     , ManagedResources.FindResourceString("New"), imgNew, 1, true, ExecuteVerb_New));
                  Image imgShowAll = ManagedResources.FindResourceImage("4613-ElevatorLandingMatrix-ShowAll",  GuiStaticLibrary.SmallIconSize);
                  imgShowAll.Height = imgShowAll.Width = GuiStaticLibrary.SmallIconSize;
                  var addVerb = new AddInVerb(addinName, dataType, dsOs
                                              , "LanneDex.CrossFire.Common.Core.DenyRead"
                                              , ManagedResources.FindResourceString("ShowAll"), imgShowAll,1, true, ExecuteVerb_ShowAll);
                  verbs.Add(addVerb);
               }
               break;
            // Only Edit and Delete are offered for a context menu, each with its own icon and
            // handler.
            case VerbContext.ContextMenu:
               {
                  Image imgEdit = ManagedResources.FindResourceImage("4613-ElevatorLandingMatrix-Edit",
                        GuiStaticLibrary.SmallIconSize);
                  Image imgDelete =
                     ManagedResources.FindResourceImage("4613-ElevatorLandingMatrix-Delete",
                        GuiStaticLibrary.SmallIconSize);
                  verbs.Add(new AddInVerb(addinName, dataType, dsOs, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), imgEdit,
                     0, true, ExecuteVerb_Edit));
                  verbs.Add(new AddInVerb(addinName, dataType, dsOs, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"), imgDelete,
                     0, true, ExecuteVerb_Delete));
               }
               break;
         }

         // The verbs are written back into the same argument set under "Verbs", the published out
         // parameter, and that set is returned.
         Utilities.SetArgValue(ref methodArgs, "Verbs", verbs);

         return methodArgs;
      }

      private bool ExecuteVerb_FindInJournal(object sender, EventArgs e)
      {
         AddInVerb verb = sender as AddInVerb;
         // Sends objects to the host only when the verb carries at least one; it returns true
         // either way.
         if (verb != null && verb.DsoList.Count > 0)
         {
            DataSet dataset = Utilities.GenerateArgs("objects", verb.DsoList);
            InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", dataset);
         }

         return true;
      }

      public override void Startup()
      {
         base.Startup();
      }

      private bool ExecuteVerb_FindInMap(object sender, EventArgs e)
      {
         return GuiStaticLibrary.ProcessFindInMap(sender as AddInVerb, HostSystem);
      }

      private bool ExecuteVerb_ShowAll(object sender, EventArgs e)
      {
         return GuiStaticLibrary.ProcessShowAllVerb(sender as AddInVerb, HostSystem);
      }

      private bool ExecuteVerb_New(object sender, EventArgs e)
      {
         return GuiStaticLibrary.ProcessNewVerb(sender as AddInVerb, HostSystem);
      }

      private bool ExecuteVerb_Edit(object sender, EventArgs e)
      {
         return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, HostSystem);
      }

      private bool ExecuteVerb_Delete(object sender, EventArgs e)
      {
         // Unlike the other handlers, Delete passes only the verb and not HostSystem.
         return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
      }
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
      /// disposing is true only when called from Dispose(); no finalizer is declared here, so the
      /// false path does nothing.
      /// </summary>
      protected virtual void Dispose(bool disposing)
      {
         if (disposing)
         {
            Shutdown();
         }
      }
   }
}
