/*
 * Builds a ribbon with one tab, one group and one drop-down menu button for the landing-matrix
 * lite type, and exposes the ribbon through RibbonElement. Initialize stores the app services and
 * instance id, then builds the elements. The button's items come from a shared helper the first
 * time the handler runs, and later runs only refresh their enabled state. The handler is also
 * called once while the ribbon is built, so the drop-down is filled before the user first opens
 * it. No command bindings are published: bindings is set to null.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using ManagedResources = TORLEVO.Enterprise.Client.Framework.ManagedResources;

namespace BRAVEBEX.Enterprise.Elevator.TK.DLMAddin
{
   public class RibbonBarElements : IRibbonAddin, ISystemClient
   {
      private IAppServices _appServices;

      public RibbonBarElements()
      {
      }

      /// <summary>
      /// Holds the Ribbon root after CreateRibbonElements; stays null until Initialize has run.
      /// </summary>
      public DependencyObject RibbonElement { get; set; }

      public List<CommandBinding> bindings { get; set; }

      #region Methods

      private void CreateRibbonElements()
      {
         Ribbon ribbon = new Ribbon();
         RibbonTab ribbonTab = new RibbonTab();
         // The tab's Name and Header come from the same resource string.
         ribbonTab.Name = ManagedResources.FindResourceString("TKDLMAddin_Setup");
         ribbonTab.Header = ManagedResources.FindResourceString("TKDLMAddin_Setup");
         ribbon.Items.Add(ribbonTab);
         RibbonGroup ribbonGroup = new RibbonGroup();
         ribbonGroup.Name = ManagedResources.FindResourceString("TKDLMAddin_Header");
         ribbonGroup.Header = ManagedResources.FindResourceString("TKDLMAddin_Header");
         // The group's automation id reuses its localized name, so it changes with the resource
         // text.
         AutomationProperties.SetAutomationId(ribbonGroup, ribbonGroup.Name);
         ribbonTab.Items.Add(ribbonGroup);


         RibbonMenuButton dropDownMenuButton = new RibbonMenuButton();
         // Tag records the full type name of the lite object this button acts on.
         dropDownMenuButton.Tag = typeof(BelreRenESDefaultLandingMatrixLite).FullName;

         dropDownMenuButton.Name =  "TkDlmAddinDropDownMenuButton";
         dropDownMenuButton.Label = ManagedResources.FindResourceString("TKDLMAddin_Label");

         dropDownMenuButton.LargeImageSource = ManagedResources.FindResourceImageSource("4613-ElevatorLandingMatrix",
            GuiStaticLibrary.LargeIconSize);
         dropDownMenuButton.SmallImageSource = ManagedResources.FindResourceImageSource("4613-ElevatorLandingMatrix",
            GuiStaticLibrary.SmallIconSize);
         dropDownMenuButton.ToolTipTitle = ManagedResources.FindResourceString("TKDLMAddin_Label");
         dropDownMenuButton.ToolTipDescription = ManagedResources.FindResourceString("TKDLMAddin_Tooltip");

         dropDownMenuButton.PreviewMouseLeftButtonUp += button_PreviewMouseLeftButtonUp;
         // Calling the handler directly with null event args works because the handler never reads
         // them. This fills the drop-down right away, which needs _appServices to be set already.
         button_PreviewMouseLeftButtonUp(dropDownMenuButton, null);
         AutomationProperties.SetAutomationId(dropDownMenuButton, dropDownMenuButton.Label);
         ribbonGroup.Items.Add(dropDownMenuButton);


         RibbonElement = ribbon;
      }


      /// <summary>
      /// A preview event runs before the button handles the release, so enablement is refreshed
      /// before the drop-down shows.
      /// </summary>
      private void button_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
      {
         //Get Dropdown Menu Buttons' items
         RibbonMenuButton button = sender as RibbonMenuButton;
         if (button != null)
         {
            // An empty item list marks the first build. Once items exist, the set is only
            // re-evaluated for IsEnabled and never rebuilt here.
            if (button.Items.Count == 0)
            {
               //Build first-time drop-downs
               GuiStaticLibrary.BuildRibbonDropDown(_appServices, "TKDefaultLandingMatrixAddin", typeof (BelreRenESDefaultLandingMatrixLite).FullName, button);
            }
            else
            {
               //previously-built drop-downs.  rebuild to reflect current state, enabled/disabled
               foreach (object item in button.Items)
               {
                  RibbonMenuItem menuItem = item as RibbonMenuItem;
                  if (menuItem != null)
                  {
                     // Items whose Tag is not an AddInVerb, and non-menu items such as separators,
                     // are skipped.
                     AddInVerb verb = menuItem.Tag as AddInVerb;
                     if (verb != null)
                     {
                        menuItem.IsEnabled = verb.CanExecute(_appServices);
                     }
                  }
               }
            }
         }
      }

      private void WireUpCommands()
      {
         bindings = null;
      }

      #endregion

      #region Publish Element Properties

      public string InstanceId { get; private set; }

      #endregion

      public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
      {
         // Assigned before CreateRibbonElements because building the ribbon calls the handler,
         // which uses _appServices.
         _appServices = appServices;
         InstanceId = uniqueInstance;

         CreateRibbonElements();
         WireUpCommands();
      }

      public void Shutdown()
      {
      }

      public void Startup()
      {
      }
   }
}
