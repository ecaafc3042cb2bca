/*
 * Builds the floor add-in's ribbon and keeps the verb drop-down's enabled states current.
 * Initialize stores the app services and then builds a Ribbon holding one tab, one group and one
 * drop-down menu button tagged with the floor lite type name, publishing it through RibbonElement.
 * The button's handler has two jobs: when the menu has no items it asks GuiStaticLibrary to build
 * the drop-down, and otherwise it re-checks CanExecute for every item that carries an AddInVerb.
 * The handler is both wired to the button and called once while the ribbon is built.
 */
namespace BRAVEBEX.Enterprise.Elevator.TK.FloorAddin
{
    #region--Using Directives

    using System.Collections.Generic;
    using System.Data;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Ribbon;
    using System.Windows.Input;
    using TORLEVO.Enterprise.Client.Core.Misc;
    using TORLEVO.Enterprise.Client.Framework;
    using TORLEVO.Enterprise.Client.Framework.AddIn;
    using TORLEVO.Enterprise.Client.Framework.Interfaces;
    using IAppServices = TORLEVO.Enterprise.Client.Framework.Interfaces.IAppServices;

    #endregion

    /// <summary>
    /// Builds the ribbon elements of the floor add-in
    /// </summary>
    public class RibbonBarElements : IRibbonAddin, ISystemClient
    {
        #region DATA MEMBERS

        /// <summary>
        /// Shared by Initialize and the button handler; it is the only state this class keeps
        /// besides its three public properties.
        /// </summary>
        private IAppServices _appServices;

        #endregion

        #region CTORS / DTORS

        public RibbonBarElements()
        {
           
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Null until Initialize has run CreateRibbonElements; after that it holds the Ribbon with
        /// one tab, one group and one menu button.
        /// </summary>
        public DependencyObject RibbonElement { get; set; }

        #endregion

        #region HELPERS

        private void CreateRibbonElements()
        {
            //***** Create Ribbontab/Elements *******/

            // Create Ribbon
            Ribbon ribbon = new Ribbon();

            // Create Ribbon Tab
            RibbonTab ribbonTab = new RibbonTab
            {
                Name = ManagedResources.FindResourceString("TKFloorAddin_Setup"),
                Header = ManagedResources.FindResourceString("TKFloorAddin_Setup")
            };

            // Add Tab to Ribbon
            ribbon.Items.Add(ribbonTab);

            // Create Ribbon Group
            RibbonGroup ribbonGroup = new RibbonGroup
            {
                Name = ManagedResources.FindResourceString("TKFloorAddin_Header"),
                Header = ManagedResources.FindResourceString("TKFloorAddin_Header")
            };

            // The group's Automation ID is its name.
            AutomationProperties.SetAutomationId(ribbonGroup, ribbonGroup.Name);

            // Add Group to Tab
            ribbonTab.Items.Add(ribbonGroup);

            // Create Button
            RibbonMenuButton ribbonButton = new RibbonMenuButton
            {
                Tag = typeof(BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.BelreRenESFloorLite).FullName,
                Name = "TkFloorAddinDropDownMenuButton",
                Label = ManagedResources.FindResourceString("TKFloorAddin_Label"),
                LargeImageSource =
                    ManagedResources.FindResourceImageSource("4612-ElevatorLanding",
                        GuiStaticLibrary.LargeIconSize),

                SmallImageSource =
                    ManagedResources.FindResourceImageSource("4612-ElevatorLanding",
                        GuiStaticLibrary.SmallIconSize),

                ToolTipTitle = ManagedResources.FindResourceString("TKFloorAddin_Label"),
                ToolTipDescription = ManagedResources.FindResourceString("TKFloorAddin_Description")
            };

            // Create Preview Mouse Left Mouse Button Up
            ribbonButton.PreviewMouseLeftButtonUp += button_PreviewMouseLeftButtonUp;
            // Calls the handler directly with null event args, which it never reads; the new
            // button has no items yet, so this takes the build branch and fills the drop-down when
            // the ribbon is created instead of on the first click.
            button_PreviewMouseLeftButtonUp(ribbonButton, null);

            // Used for automated testing; the ID is the button's label.
            AutomationProperties.SetAutomationId(ribbonButton, ribbonButton.Label);

            // Add Button to Group
            ribbonGroup.Items.Add(ribbonButton);

            RibbonElement = ribbon;
        }

        /// <summary>
        /// Runs on each left-button release over the button, as a preview event, before the button
        /// itself handles the release.
        /// </summary>
        private void button_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var ribbonMenu = sender as RibbonMenuButton;

            // Any sender that is not a RibbonMenuButton is ignored.
            if (ribbonMenu != null)
            {
                // This will build the ribbon if it doesn't exist
                if (ribbonMenu.Items.Count == 0)
                {
                    GuiStaticLibrary.BuildRibbonDropDown(_appServices, "TKFloorAddin", typeof(BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.BelreRenESFloorLite).FullName, ribbonMenu);
                }
                else
                {
                    // This is here in case there was nothing selected when 
                    // the RibbonMenu was built the first time, this is 
                    // supposed to take care of disabling ribbon items if items
                    // are selected as nonapplicable
                    foreach (var item in ribbonMenu.Items)
                    {
                        // Entries that are not RibbonMenuItem, or whose Tag is not an AddInVerb,
                        // keep their current enabled state.
                        var ribbonMenuItem = item as RibbonMenuItem;
                        if (ribbonMenuItem != null)
                        {
                            var addInVerb = ribbonMenuItem.Tag as AddInVerb;
                            if (addInVerb != null)
                            {
                                // Re-evaluated on every click, so if CanExecute returns false for
                                // the current selection the item is disabled, until a later click
                                // finds it applicable again.
                                ribbonMenuItem.IsEnabled = addInVerb.CanExecute(_appServices);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region IRIBBONADDIN IMPLEMENTATION

        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            _appServices = appServices;

            InstanceId = uniqueInstance;
            // Must come after the _appServices assignment, because building the ribbon already
            // calls the drop-down builder with it.
            CreateRibbonElements();

        }



        public void Shutdown()
        {
            
        }

        public void Startup()
        {
            
        }

        #endregion

        #region ISYSTEMCLIENT IMPLEMENTATION

        public string InstanceId { get; private set; }

        #endregion


        #region Properties

        public List<CommandBinding> bindings { get; set; }

        #endregion
    }
}
