/*
 * Builds a WPF context menu from the add-in verbs that apply to a selected item. Initialize
 * chooses whose verbs to use: this add-in by default, or the add-in mapped from a non-empty
 * "Datatype" argument. It fetches that verb list and turns each verb into a menu item that runs
 * the verb's Execute handler and is enabled by CanExecute. Verbs named DenyExecuteClientAction are
 * gathered under one submenu that is appended after all other items. Startup unloads this instance
 * by InstanceId, so Initialize must run before it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using ManagedResources = TORLEVO.Enterprise.Client.Framework.ManagedResources;

namespace BRAVEBEX.Enterprise.Elevator.TK.DLMAddin
{
   public class ReceiverContextMenu : ContextMenu, ISystemClient
   {
      /// <summary>
      /// Set only in Initialize; Startup reads it, so calling Startup first would dereference null.
      /// </summary>
      private IAppServices _appServices;

      public ReceiverContextMenu()
      {
      }

      public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
      {
         InstanceId = uniqueInstance;
         _appServices = appServices;

         string addin = "TKDefaultLandingMatrixAddin";

         //Datatype will be passed into us if we are passed an object that represents a true DSO object
         //in this case, we need to reference that type's addin to determine which verbs to use, not our own 
         if (Utilities.HasArg(optionalArgs, "Datatype"))
         {
            var strDatatype = Utilities.GetArgValue(optionalArgs, "Datatype", string.Empty);
            // An empty Datatype value keeps the default add-in name instead of looking up another.
            if (!string.IsNullOrEmpty(strDatatype))
               addin = GuiStaticLibrary.GetAddInFromType(strDatatype, appServices);
         }


         List<AddInVerb> verbs = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, addin);


         MenuItem groupMenuItem = null;
         int currentGroupNumber = 0;
         int verbNumber = 0;

         //Wire-Up Command Events method calls for ContextMenu
         foreach (AddInVerb verb in verbs)
         {
            // A separator goes in whenever the group number rises past the last one seen. For
            // groups 0,0,1,2 that gives separators before the first 1 and the 2, and none before
            // group 0 because the counter starts at 0. A lower number arriving later adds nothing.
            if (verb.GroupNumber > currentGroupNumber)
            {
               Items.Add(new Separator());
               currentGroupNumber = verb.GroupNumber;
            }
            //Create the ContextMenu-style item for the MainHeader
            var item = new MenuItem
            {
               Header = verb.DisplayName,
               Icon = verb.Icon,
               IsEnabled = verb.CanExecute(appServices)
            };
            item.Click += verb.Execute;
            // Keeping the verb in Tag lets code holding only the menu item get back to its verb.
            item.Tag = verb;
            // The running index keeps automation ids distinct even when two verbs share a name,
            // e.g. "Core.Event.ReceiverContextMenu.Name.3".
            AutomationProperties.SetAutomationId(item,
               "Core.Event.ReceiverContextMenu." + verb.CoreVerbFullName + "." +
               verbNumber.ToString(CultureInfo.InvariantCulture));

            if (string.Compare(verb.CoreVerbFullName, "DenyExecuteClientAction", StringComparison.OrdinalIgnoreCase) ==
                0)
            {
               // Created lazily, so the submenu exists only when at least one matching verb was
               // found.
               if (groupMenuItem == null)
               {
                  groupMenuItem = new MenuItem();
                  groupMenuItem.Header = TORLEVO.Enterprise.Client.Framework.ManagedResources.FindResourceString("ClientActions");
                  var image = TORLEVO.Enterprise.Client.Framework.ManagedResources.FindResourceImage("_05_Actions_design",
                        GuiStaticLibrary.SmallIconSize);
                  groupMenuItem.Icon = image;
               }
               groupMenuItem.Items.Add(item);
            }
            else
            {
               Items.Add(item);
            }
            // Counts grouped verbs too, so indexes stay unique across both the top level and the
            // submenu.
            verbNumber++;
         }


         // Appended after the loop, so the submenu always sits below every top-level item and
         // separator.
         if (groupMenuItem != null)
         {
            Items.Add(groupMenuItem);
         }
      }

      public void Shutdown()
      {
      }

      public void Startup()
      {
         _appServices.UnloadAddIn(InstanceId);
      }

      #region Publish Element Properties

      public string InstanceId { get; private set; }

      #endregion
   }
}
