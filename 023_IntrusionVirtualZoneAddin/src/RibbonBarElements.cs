using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using IntrusionLiteObjects;
using System;
using System.Data;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Windows.Controls.Ribbon;
using System.Collections.Generic;
using System.Diagnostics;

namespace IntrusionVirtualZoneAddin
{
    /// <summary>
    /// This file creates the Ribbon Menu of this Addin. It also creates the objects which are part of the RibbonMenu.
    /// </summary>
    public class RibbonBarElements : IRibbonAddin, ISystemClient
    {
        /// <summary>
        /// This button is created in CreateRibbonElements and is the only sender ever wired to
        /// ButtonPreviewMouseLeftButtonUp.
        /// </summary>
        private RibbonMenuButton itv2VirtualZoneDropDownMenuButton;
        /// <summary>
        /// These are the app services passed to Initialize. They are used both to build the
        /// drop-down and to check each verb's CanExecute.
        /// </summary>
        private IAppServices appServices;

        /// <summary>
        /// Initializes a new instance of the RibbonBarElements class.
        /// </summary>

        public RibbonBarElements()
        {
            
        }

        /// <summary>
        /// Creates the Ribbon Menu that is attached to the AddinFramework Ribbon Menu.
        /// </summary>
        private void CreateRibbonElements()
        {
            // Any exception is only traced. In that case RibbonElement is never assigned and stays
            // null, so the add-in supplies no ribbon.
            try
            {
                //Create the Ribbon element..
                Ribbon iv2VirtualRibbon = new Ribbon();

                //Create the Setup Tab on Ribbon
                RibbonTab iv2VirtualRibbonTab = new RibbonTab()
                {
                    Name = "Setup",
                    Header = ManagedResources.FindResourceString("VirtualZoneAddin_AddInDisplayName")
                };

                //Add the Setup Tab to the Ribbon
                iv2VirtualRibbon.Items.Add(iv2VirtualRibbonTab);

                // Create the Virtual Zones ribbon group.
                //
                RibbonGroup itv2ZonesRibbonGroup = new RibbonGroup
                {
                    Name = "Setup",
                    Header = ManagedResources.FindResourceString("Addin_AddInDisplayName")
                };

                // The group's automation id comes from its Name, "Setup", which is also the tab's
                // Name.
                AutomationProperties.SetAutomationId(itv2ZonesRibbonGroup, itv2ZonesRibbonGroup.Name);

                // Add the Zones ribbon group to the Setup ribbon tab.
                //
                iv2VirtualRibbonTab.Items.Add(itv2ZonesRibbonGroup);

                //Create the 'Intrusion Zone'DropDown Ribbon Button for List+Types Command
                itv2VirtualZoneDropDownMenuButton = new RibbonMenuButton()
                {
                    Name = "itv2VirtualZoneDropDownMenuButton",
                    Label = ManagedResources.FindResourceString("VirtualZoneAddin_Label"),
                    LargeImageSource = ManagedResources.FindResourceImageSource("_4232_Zone", GuiStaticLibrary.LargeIconSize),
                    SmallImageSource = ManagedResources.FindResourceImageSource("_4232_Zone", GuiStaticLibrary.SmallIconSize),
                    ToolTipTitle = ManagedResources.FindResourceString("VirtualZoneAddin_Tooltip"),
                    ToolTipDescription = ManagedResources.FindResourceString("VirtualZoneAddin_TooltipDescription"),
                };
                    
                // Populate the menu button, matching up the commands from our action bindings with verbs
                // configured in the perform command service configured in the addin configuration file.

                AutomationProperties.SetAutomationId(itv2VirtualZoneDropDownMenuButton, itv2VirtualZoneDropDownMenuButton.Label);

                //Preview and generate MenuButton events as and when mouse is pressed on it.
                itv2VirtualZoneDropDownMenuButton.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(ButtonPreviewMouseLeftButtonUp);
                
                //Fire once to build the MenuItems
                ButtonPreviewMouseLeftButtonUp(itv2VirtualZoneDropDownMenuButton, null);
     
                // This replaces the automation id set earlier from the Label, so the button's
                // final id is this fixed path and does not depend on the localized label text.
                AutomationProperties.SetAutomationId(itv2VirtualZoneDropDownMenuButton, "Addins.ToolBarCollection.itv2VirtualZoneDropDownMenuButton");
                    
                //Add the 'Intrusion Zone' DropDown Ribbonbutton to the Ribbon
                itv2ZonesRibbonGroup.Items.Add(itv2VirtualZoneDropDownMenuButton);

                //Set the 'RibbonElement' with the iv2VirtualRibbon
                RibbonElement = iv2VirtualRibbon;
            }
            catch (Exception ex)
            {
                // Only the message is written to the trace, not the stack trace.
                Trace.WriteLine("Exception details:" + ex.Message);
            }
        }

        /// <summary>
        /// It creates the dropDown MenuItems of the MenuButton on MousePress.
        /// </summary>
        private void ButtonPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Exceptions are only traced, so a failure while building or checking verbs never
            // leaves the mouse handler, and the menu keeps its previous state.
            try
            {
                // When called directly from CreateRibbonElements, e is null and sender is the menu
                // button. The handler never reads e, so that is fine.
                RibbonMenuButton rmb = sender as RibbonMenuButton;

                if (rmb != null)
                {
                    //Get the Dropdown Items of MenuButton
                    if (rmb.Items.Count == 0)
                    {
                        //Build the DropDown items by an existing utility function.'IntrusionVirtualZoneAddin' is the 'DeclaringType' 
                        //which ties the MenuButton to the perform command service. To complete the menu, 'Items' and 'ItemsControl' are passed.
                        GuiStaticLibrary.BuildRibbonDropDown(appServices, "ITV2VirtualZoneAddin", typeof(Itv2VirtualZoneLite).FullName, rmb);
                    }
                    else
                    {
                        //Enable/Disable the main Context menu items depending on the user permission
                        if (rmb != null)
                        {
                            // Items exist once the first call has built them, so every later click
                            // only refreshes enabled state. Permission changes therefore show up
                            // the next time the menu is opened, without rebuilding the items.
                            foreach (object obj in rmb.Items)
                            {
                                RibbonMenuItem menuItem = obj as RibbonMenuItem;
                                if (menuItem != null)
                                {
                                    // Only items whose Tag holds an AddInVerb are touched.
                                    // Separators and items without a verb keep whatever IsEnabled
                                    // they already had.
                                    AddInVerb verb = menuItem.Tag as AddInVerb;
                                    if (verb != null)
                                    {
                                        // CanExecute is checked against the current app services
                                        // on each click, so an item's state reflects the user's
                                        // permissions at that moment.
                                        menuItem.IsEnabled = verb.CanExecute(appServices);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is only traced, and the click still completes.
                Trace.WriteLine("Exception details:" + ex.Message);
            }
        }

        /// <summary>
        /// This uses the same build-then-refresh logic as ButtonPreviewMouseLeftButtonUp, but with
        /// "Object" as the declaring type and without catching exceptions.
        /// </summary>
        private void ButtonZonePreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            RibbonMenuButton rmb = sender as RibbonMenuButton;

            if (rmb != null)
            {
                //Get the Dropdown Items of MenuButton
                if (rmb.Items.Count == 0)
                {
                    //Build the DropDown items by an existing utility function.'Object' is the 'DeclaringType' 
                    //which ties the MenuButton to the perform command service. To complete the menu, 'Items' and 'ItemsControl' are passed.
                    GuiStaticLibrary.BuildRibbonDropDown(appServices, "Object", typeof(Itv2VirtualZoneLite).FullName, rmb);
                }
                else
                {
                    //Enable/Disable the main Context menu items depending on the user permission
                    if (rmb != null)
                    {
                        foreach (object obj in rmb.Items)
                        {
                            RibbonMenuItem menuItem = obj as RibbonMenuItem;
                            if (menuItem != null)
                            {
                                AddInVerb verb = menuItem.Tag as AddInVerb;
                                if (verb != null)
                                {
                                    menuItem.IsEnabled = verb.CanExecute(appServices);
                                }
                            }                        
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method to wire up the commands for the buttons on the Ribbon.
        /// </summary>
        private void WireUpCommands()
        {
            // No command bindings are supplied, so bindings is null after Initialize.
            bindings = null;
        }

        /// <summary>
        /// Implements the interface method Initialize.
        /// </summary>
        /// <returns>Nothing</returns>
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            // appServices must be assigned before CreateRibbonElements runs, because building the
            // ribbon fills the drop-down at once and passes appServices to BuildRibbonDropDown.
            this.appServices = appServices;
            // InstanceId keeps the unique instance string passed in by the framework for this
            // add-in.
            this.InstanceId = uniqueInstance;
            this.CreateRibbonElements();
            this.WireUpCommands();
        }

        /// <summary>
        /// Implements the interface method Shutdown.
        /// </summary>
        /// <returns>Nothing</returns>
        public void Shutdown()
        {
        }

        /// <summary>
        /// Implements the interface method startup.
        /// </summary>
        /// <returns>Nothing</returns>
        public void Startup()
        {
        }

        /// <summary>
        /// Gets the unique instance id of this addin
        /// </summary>
        public string InstanceId { get; private set; }

        /// <summary>
        /// Gets or sets the 'RibbonElement' of this class
        /// </summary>
        public DependencyObject RibbonElement { get; set; }

        /// <summary>
        /// Gets or sets the list of 'CommandBinding' for this class
        /// </summary>
        public List<CommandBinding> bindings { get; set; }
    }
}
