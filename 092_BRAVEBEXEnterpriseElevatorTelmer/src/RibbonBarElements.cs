/*
 * Builds a ribbon add-in: once Initialize receives the app services, it creates a "Setup" tab
 * holding one resource-named group with a single menu button and exposes the ribbon through
 * RibbonElement. The button's drop-down is filled from the services on its first left-button
 * release, or eagerly while the ribbon is built, and later releases re-check each menu item's
 * enabled state against its verb. Initialize must run before RibbonElement is read, since both the
 * services and the ribbon are set there.
 */
namespace BRAVEBEX.Enterprise.Elevator.Telmerio.ActionAddin
{
    #region Using Directives

    using System.AddIn;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Input;
    using TORLEVO.Enterprise.Client.Core.Misc;
    using TORLEVO.Enterprise.Client.Framework;
    using TORLEVO.Enterprise.Client.Framework.Interfaces;
    using Microsoft.Windows.Controls.Ribbon;
    using BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects;

    #endregion

    [AddIn("")]
    public class RibbonBarElements : ISystemClient, IRibbonAddin
    {
        #region Fields and Constants

        private static RoutedCommand PaneAddinButtonCommand = new RoutedCommand("PaneAddinButtonCommand", typeof(RibbonBarElements));

        /// <summary>
        /// Set only by Initialize and used both to build the drop-down and to test each verb, so it
        /// must be assigned before the ribbon is created.
        /// </summary>
        private IAppServices _appServices;

        #endregion

        #region Constructors and Destructors

        public RibbonBarElements()
        {
        }

        #endregion

        #region Properties

        public DependencyObject RibbonElement { get; set; }

        public List<CommandBinding> bindings { get; set;}

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Assembles Ribbon, then the Setup tab, then the group, then the menu button, and only at
        /// the end publishes the Ribbon through RibbonElement.
        /// </summary>
        private void CreateRibbonElements()
        {

            bindings = new List<CommandBinding>();
            Ribbon ribbon = new Ribbon();

            const string ribbonTabControl_Setup_Name = "Setup";
            const string ribbonTabControl_Setup_Header = "Setup";

            RibbonTab ribbonTabControl_Setup = new RibbonTab();
            ribbonTabControl_Setup.Name = ribbonTabControl_Setup_Name;
            ribbonTabControl_Setup.Header = ribbonTabControl_Setup_Header;
            ribbon.Items.Add(ribbonTabControl_Setup);

            RibbonGroup ribbonGroup = new RibbonGroup();
            ribbonGroup.Name = ManagedResources.FindResourceString("OtisEsAddin_Header");
            ribbonGroup.Header = ManagedResources.FindResourceString("OtisEsAddin_Header");
            // The automation id is the localized group name, so it changes with the resource
            // string.
            AutomationProperties.SetAutomationId(ribbonGroup, ribbonGroup.Name);
            ribbonTabControl_Setup.Items.Add(ribbonGroup);

            // Tag carries the full name of TelmerioActionLite, the same type name passed to the
            // drop-down builder.
            RibbonMenuButton button = new RibbonMenuButton { Tag = typeof(TelmerioActionLite).FullName, Name = "OtisActionAddinRibbonMenuButton", 
                Label = ManagedResources.FindResourceString("BRAVEBEX.Enterprise.Elevator.Otis.LiteObjects.TelmerioActionLite"),
                LargeImageSource = ManagedResources.FindResourceImageSource("gpiaction", GuiStaticLibrary.LargeIconSize),
                SmallImageSource = ManagedResources.FindResourceImageSource("gpiaction", GuiStaticLibrary.SmallIconSize),
                ToolTipTitle = ManagedResources.FindResourceString("OtisPanelDeviceTooltip"),
                ToolTipDescription = ManagedResources.FindResourceString("OtisPanelDeviceTooltipDescription")};

            button.PreviewMouseLeftButtonUp += button_PreviewMouseLeftButtonUp;
            // Calling the handler directly with null event args fills the drop-down at once; this
            // works because the handler never reads e, and the button has no items yet, so the
            // build branch runs.
            button_PreviewMouseLeftButtonUp(button, null);

            // Runs after Label is set, so the automation id equals the localized label.
            AutomationProperties.SetAutomationId(button, button.Label);
            ribbonGroup.Items.Add(button);

            RibbonElement = ribbon;
        }

        private void button_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            RibbonMenuButton ribbonMenuButton = sender as RibbonMenuButton;
            if (ribbonMenuButton != null)
            {
                // An empty item list means the drop-down has not been built yet; once built, later
                // clicks take the refresh branch instead.
                if (ribbonMenuButton.Items.Count == 0)
                {
                    GuiStaticLibrary.BuildRibbonDropDown(_appServices, "OtisActionAddin", typeof(TelmerioActionLite).FullName, ribbonMenuButton);
                }
                else
                {

                    // Entries that are not RibbonMenuItem are skipped; every item that is one must
                    // carry an AddInVerb in Tag, or the cast yields null and the call throws.
                    foreach (object entry in ribbonMenuButton.Items)
                    {
                        RibbonMenuItem item = entry as RibbonMenuItem;
                        if (item != null)
                            item.IsEnabled = (item.Tag as AddInVerb).CanExecute(_appServices);
                    }
                }
            }
        }

        #region Methods

        public void ExecPaneAddinButton(object sender, ExecutedRoutedEventArgs e)
        {
            MessageBox.Show("SystemValues command executed by " + e.Source.ToString());
        }

        public void PaneAddinButtonCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Reports the command as always executable, whatever the sender.
            e.CanExecute = true;
        }

        private void WireUpCommands()
        {
            bindings = null;
        }

        #endregion

        #region ISystemClient Members

        /// <summary>
        /// The services are stored before CreateRibbonElements because building the ribbon
        /// immediately populates the drop-down through them.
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
        }

        public void Startup()
        {
        }

        public string InstanceId { get; private set; }

        #endregion

        #endregion
    }
}
