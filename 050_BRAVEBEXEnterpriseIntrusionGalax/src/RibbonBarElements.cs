using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxySecondaryDeviceAddin
{
    /// <summary>
    /// The class wires up the addin's ribbon bar and assigns events on the ribbon buttons
    /// </summary>
    public class RibbonBarElements : IRibbonAddin, ISystemClient
    {
        private RibbonMenuButton _galaxySecondaryDeviceAddinDropDownMenuButton;
        private IAppServices _appServices;
        public RibbonBarElements()
        {
            
        }

        /// <summary>
        /// The ribbon bar elements to display
        /// </summary>
        public DependencyObject RibbonElement { get; set; }

        /// <summary>
        /// These ribbon bar items need bindings to commands
        /// </summary>
        public List<CommandBinding> bindings { get; set; }

        /// <summary>
        /// This method creates the addin's ribbon bar drop down and buttons
        /// </summary>
        private void CreateRibbonElements()
        {
            try
            {
                Ribbon ribbon = new Ribbon();
 
                // Create the ribbon tab
                RibbonTab ribbonTab = new RibbonTab()
                {
                    Name = "Setup",
                    Header = ManagedResources.FindResourceString("GalaxySecondaryDeviceAddin_Tab")
                };

                // Add the new ribbon to the client ribbon bar
                ribbon.Items.Add(ribbonTab);

                // Create the ribbon group and add it to the new ribbon tab
                RibbonGroup ribbonGroup = new RibbonGroup()
                {
                    Name = "Intrusion",
                    Header = ManagedResources.FindResourceString("GalaxySecondaryDeviceAddin_Group")
                };

                // The group's automation id is its fixed Name, "Intrusion", which is not
                // localized, so UI automation can locate it in any language.
                AutomationProperties.SetAutomationId(ribbonGroup, ribbonGroup.Name);

                ribbonTab.Items.Add(ribbonGroup);

                _galaxySecondaryDeviceAddinDropDownMenuButton = new RibbonMenuButton()
                {
                    Name = "GalaxySecondaryDeviceAddinDropDownMenuButton",
                    Label = ManagedResources.FindResourceString("GalaxySecondaryDeviceAddin_AddInDisplayName"),
                    LargeImageSource = ManagedResources.FindResourceImageSource("SecondaryDeviceDefaultIcon", GuiStaticLibrary.LargeIconSize),
                    SmallImageSource = ManagedResources.FindResourceImageSource("SecondaryDeviceDefaultIcon", GuiStaticLibrary.SmallIconSize),
                    ToolTipTitle = ManagedResources.FindResourceString("GalaxySecondaryDeviceAddin_Tooltip"),
                    ToolTipDescription = ManagedResources.FindResourceString("GalaxySecondaryDeviceAddin_TooltipDescription")
                };

                // This id comes from the localized label. It is only temporary and is overwritten
                // further down.
                AutomationProperties.SetAutomationId(_galaxySecondaryDeviceAddinDropDownMenuButton, _galaxySecondaryDeviceAddinDropDownMenuButton.Label);

                // This allows us to only rebuild menu when user wants it.
                _galaxySecondaryDeviceAddinDropDownMenuButton.PreviewMouseLeftButtonUp += ButtonPreviewMouseLeftButtonUp;


                // trick is needed to force menus to update, since we're not using menu on it's own but in ribbon
                ButtonPreviewMouseLeftButtonUp(_galaxySecondaryDeviceAddinDropDownMenuButton, null);

                // This replaces the automation id that was set from the label above. Because it is
                // assigned last, automation always finds the button under this fixed id rather
                // than under the localized label.
                AutomationProperties.SetAutomationId(_galaxySecondaryDeviceAddinDropDownMenuButton, "Addins.ToolBarCollection.Addin");

                ribbonGroup.Items.Add(_galaxySecondaryDeviceAddinDropDownMenuButton);

                // RibbonElement is only set once everything above has succeeded. If any step
                // throws, it stays null and the add-in shows no ribbon.
                RibbonElement = ribbon;
            }
            catch (Exception ex)
            {
                // Only the message is traced, without the stack, and the exception is swallowed,
                // so the client keeps loading even when this ribbon cannot be built.
                Trace.WriteLine("Exception details:" + ex.Message);
            }

        }

        /// <summary>
        /// Builds the drop down menu or updates the enabled state of its items
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                //
                // Add any verbs supported for the addin 
                //
                RibbonMenuButton button = sender as RibbonMenuButton;
                if (button != null)
                {
                    // An empty menu means the verbs have not been loaded yet. If building adds no
                    // items, every later click tries to build the menu again.
                    if (button.Items.Count == 0)
                    {
                        GuiStaticLibrary.BuildRibbonDropDown(_appServices, "GalaxySecondaryDeviceAddin",
                            typeof(GalaxySecondaryDeviceLite).FullName,
                            button);
                    }
                    else
                    {
                        // to update the enabled unselect states of all menu items we have to iterate through all of it's sub options (ribbonbuttons) and compare
                        // if their tags are the verbs that can be executed at the given moment
                        foreach (var o in button.Items)
                        {
                            var child = o as RibbonMenuItem;
                            if (child != null)
                            {
                                var tag = child.Tag as AddInVerb;
                                if (tag != null)
                                {
                                    // The enabled state is worked out again on each click, so it
                                    // follows whatever the client state is at that moment. Items
                                    // whose Tag is not an AddInVerb keep their last state.
                                    child.IsEnabled = tag.CanExecute(_appServices);
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions are swallowed here because this runs inside a mouse event. Letting
                // one escape would reach the WPF dispatcher.
                Trace.WriteLine("Exception details:" + ex.Message);
            }
        }

        private void ButtonZonePreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            RibbonMenuButton button = sender as RibbonMenuButton;
            if (button != null)
            {
                if (button.Items.Count == 0)
                {
                    // This handler is never attached to any event in this class. Unlike the
                    // handler above, it builds the menu under the "Object" name and lets
                    // exceptions escape.
                    GuiStaticLibrary.BuildRibbonDropDown(_appServices, "Object",
                        typeof(GalaxySecondaryDeviceLite).FullName,
                        button);
                    return;
                }

                // to update the enabled unselect states of all menu items we have to iterate through all of it's sub options (ribbonbuttons) and compare
                // if their tags are the verbs that can be executed at the given moment
                foreach (var o in button.Items)
                {
                    var child = o as RibbonMenuItem;
                    if (child != null)
                    {
                        var tag = child.Tag as AddInVerb;
                        if (tag != null)
                        {
                            child.IsEnabled = tag.CanExecute(_appServices);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method to wire up commands to ribbon bar elements
        /// </summary>
        private void WireUpCommands()
        {
            // No commands are bound, so bindings stays null. The menu actions run through the
            // verbs attached to each item instead.
            bindings = null;
        }

        /// <summary>
        /// Required by the IRibbonAddIn interface, called when the addin loads
        /// </summary>
        /// <param name="appServices">Client application services available to this addin</param>
        /// <param name="uniqueInstance">The instance id for this element</param>
        /// <param name="optionalArgs">Used if additional data set is required</param>
        public void Initialize(IAppServices appServices, string uniqueInstance, System.Data.DataSet optionalArgs)
        {
            // The services are stored before the ribbon is built because building the menu and
            // checking CanExecute both read _appServices.
            _appServices = appServices;

            InstanceId = uniqueInstance;

            // Creation has to come before WireUpCommands. Both run only from Initialize, so the
            // ribbon is created once per add-in instance.
            CreateRibbonElements();

            WireUpCommands();
        }

        /// <summary>
        /// Required by the ISystemClient interface, called when the addin unloads
        /// </summary>
        public void Shutdown()
        {
        }

        /// <summary>
        /// Exposes the instance id of the addin ribbon bar
        /// </summary>
        public string InstanceId { get; private set; }

        /// <summary>
        /// Required by the ISystemClient interface, used to start instances of an addin
        /// </summary>
        public void Startup()
        {
        }
    }
}
