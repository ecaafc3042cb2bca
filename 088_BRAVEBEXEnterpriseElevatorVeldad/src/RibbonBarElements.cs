/*
 * Builds a WPF ribbon for an add-in and hands it to the host through RibbonElement. Initialize
 * stores the app services and instance id, then builds a Ribbon containing a Setup tab, a VELDADEX
 * group and one menu button, and finally runs WireUpCommands. The button's drop-down is filled by
 * GuiStaticLibrary.BuildRibbonDropDown while the Items collection is empty. Once it has items,
 * each mouse-up re-checks every menu item's enabled state through the AddInVerb in its Tag.
 * _appServices must be set before the ribbon is built, because the click handler is called
 * directly during construction.
 */
using TORLEVO.Enterprise.Client.Core.MiscControls;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using TORLEVO.Enterprise.Client.Core.Misc;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using TORLEVO.Enterprise.Client.Core.Objects;
using TORLEVO.Enterprise.Client.Framework;
using System.Windows.Automation;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.ActionAddin
{
    /// <summary>
    /// Builds a ribbon with a Setup tab holding a VELDADEX group, and exposes it through RibbonElement
    /// once Initialize has run.
    /// </summary>
    public class RibbonBarElements : ISystemClient, IRibbonAddin
    {
        public DependencyObject RibbonElement { get; set; }

        /// <summary>
        /// CreateRibbonElements sets this to an empty list, and WireUpCommands then sets it to
        /// null, so after Initialize it is null.
        /// </summary>
        public List<System.Windows.Input.CommandBinding> bindings { get; set; }

        private void CreateRibbonElements()
        {
            // Bindings
            bindings = new List<System.Windows.Input.CommandBinding>();

            // The Ribbon itself. Where everything lives.
            Ribbon ribbon = new Ribbon();

            // Our tab!
            RibbonTab SetupTab = new RibbonTab();
            SetupTab.Name = "Setup";
            SetupTab.Header = "Setup";

            ribbon.Items.Add(SetupTab);

            // Set up a ribbon group with its button
            RibbonGroup gadDllRibbonGroup = new RibbonGroup();
            gadDllRibbonGroup.Name = "VELDADEX";
            gadDllRibbonGroup.Header = "VELDADEX";
            // The group's automation id is its Name, "VELDADEX", which is a fixed string.
            AutomationProperties.SetAutomationId(gadDllRibbonGroup, gadDllRibbonGroup.Name);
            SetupTab.Items.Add(gadDllRibbonGroup);

            var ribbonMenuButton = new RibbonMenuButton
            {
                Tag = typeof(VeldadexActionLite).FullName,
                                     Name = "veldadexESActionAddinRibbonMenuButton",
                                     Label = ManagedResources.FindResourceString("BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects.VeldadexActionLite"),
                                     LargeImageSource = ManagedResources.FindResourceImageSource("gpiaction", GuiStaticLibrary.LargeIconSize),
                                     SmallImageSource = ManagedResources.FindResourceImageSource("gpiaction", GuiStaticLibrary.SmallIconSize),
                                     ToolTipTitle = ManagedResources.FindResourceString("PanelVeldadexDeviceTooltip"),
                                     ToolTipDescription = ManagedResources.FindResourceString("PanelVeldadexDeviceTooltipDescription"),
                                 };
            ribbonMenuButton.PreviewMouseLeftButtonUp += button_PreviewMouseLeftButtonUp;
            // Calling the handler directly with null event args fills the drop-down right away.
            // Items is empty at this point, so the BuildRibbonDropDown branch runs, using the
            // _appServices that Initialize already stored.
            button_PreviewMouseLeftButtonUp(ribbonMenuButton, null);
            // This automation id comes from the resource-looked-up Label, so it follows whatever
            // that resource string returns.
            AutomationProperties.SetAutomationId(ribbonMenuButton, ribbonMenuButton.Label);
            gadDllRibbonGroup.Items.Add(ribbonMenuButton);

            // Store the ribbon object
            RibbonElement = ribbon;
        }

        /// <summary>
        /// The event args are never read, which is why the direct call with null works. The first
        /// call on an empty button builds its menu, and later calls only refresh the IsEnabled
        /// state of its items.
        /// </summary>
        private void button_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var clicked = sender as RibbonMenuButton;

            if (clicked != null)
            {
                if (clicked.Items.Count == 0)
                {
                    GuiStaticLibrary.BuildRibbonDropDown(_appServices, "VeldadexActionAddin", typeof(VeldadexActionLite).FullName, clicked);
                }
                else
                {
                    foreach (var item in clicked.Items)
                    {
                        // Items that are not RibbonMenuItem are skipped, for example separators,
                        // if any are present.
                        var menuItem = item as RibbonMenuItem;

                        if (menuItem != null)
                        {
                            // Each RibbonMenuItem's Tag must be an AddInVerb; otherwise the
                            // as-cast gives null and the CanExecute call throws.
                            menuItem.IsEnabled = (menuItem.Tag as AddInVerb).CanExecute(_appServices);
                        }
                    }
                }
            }
        }

        // Command Handlers
        public void ExecPaneAddinButton(object sender, ExecutedRoutedEventArgs e)
        {
            MessageBox.Show("SystemValues command executed by " + e.Source.ToString());
        }

        public void PaneAddinButtonCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command is enabled unconditionally.
            e.CanExecute = true;
        }

        // App Services
        private IAppServices _appServices = null;

        // Attached Commands
        private static RoutedCommand PaneAddinButtonCommand =
        new RoutedCommand("PaneAddinButtonCommand", typeof(RibbonBarElements));

        private void WireUpCommands()
        {
            bindings = null;
        }

        /// <summary>
        /// Order matters here: services and id first, then ribbon creation, then WireUpCommands,
        /// which clears the bindings list that creation made.
        /// </summary>
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            _appServices = appServices;
            InstanceId = uniqueInstance;
            CreateRibbonElements();
            WireUpCommands();
        }

        public void Shutdown()
        {
            return;
        }

        public void Startup()
        {
            return;
        }

        /// <summary>
        /// InstanceId is assigned only by Initialize and stays null before Initialize is called.
        /// </summary>
        public string InstanceId
        {
            get; private set;
        }
    }
}
