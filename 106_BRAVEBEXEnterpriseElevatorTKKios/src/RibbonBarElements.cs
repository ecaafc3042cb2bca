/*
 * Builds a ribbon with one tab, one kiosk group and one drop-down menu button, which a host
 * obtains through RibbonElement once Initialize has run. Initialize stores the app services and
 * instance id, then builds the ribbon and clears the command bindings. The button's mouse-up
 * handler fills the menu on first use. On later clicks it recomputes whether each verb item is
 * enabled.
 */
using System.Collections.Generic;
using System.Windows.Input;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using Microsoft.Windows.Controls.Ribbon;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using System.Windows.Automation;

namespace BRAVEBEX.Enterprise.Elevator.TK.KioskAddin
{
    public class RibbonBarElements : IRibbonAddin, ISystemClient
    {
        /// <summary>
        /// Set in Initialize. It is used both to build the drop-down and to test each verb with
        /// CanExecute, so it must be assigned before the ribbon is built.
        /// </summary>
        private IAppServices _appServices;

        public RibbonBarElements()
        {
        }

        public System.Windows.DependencyObject RibbonElement { get; set; }
        public List<System.Windows.Input.CommandBinding> bindings { get; set; }

        private void CreateRibbonElements()
        {
            Ribbon ribbon = new Ribbon();

            RibbonTab tab = new RibbonTab();
            tab.Name = ManagedResources.FindResourceString("TKKioskSystemAddin_Setup");
            tab.Header = ManagedResources.FindResourceString("TKKioskSystemAddin_Setup");
            ribbon.Items.Add(tab);

            // Kiosk group

            RibbonGroup group = new RibbonGroup();
            group.Name = ManagedResources.FindResourceString("TKKioskAddin_Header");
            group.Header = ManagedResources.FindResourceString("TKKioskAddin_Header");
            AutomationProperties.SetAutomationId(group, group.Name);
            tab.Items.Add(group);

            // Kiosk drop down menu button
            var kioskDropDown = new RibbonMenuButton();
            kioskDropDown.Tag = typeof(BelreRenESKioskLite).FullName;
            kioskDropDown.Name = "TkKioskAddinDropDownMenuButton";
            kioskDropDown.Label = ManagedResources.FindResourceString("TKKioskAddin_Label");
            kioskDropDown.LargeImageSource = ManagedResources.FindResourceImageSource("4610-ElevatorKiosk", GuiStaticLibrary.LargeIconSize);
            kioskDropDown.SmallImageSource = ManagedResources.FindResourceImageSource("4610-ElevatorKiosk", GuiStaticLibrary.SmallIconSize);
            kioskDropDown.ToolTipTitle = ManagedResources.FindResourceString("TKKioskAddin_Label");
            kioskDropDown.ToolTipDescription = ManagedResources.FindResourceString("TKKioskAddin_Description");
            kioskDropDown.PreviewMouseLeftButtonUp += button_PreviewMouseLeftButtonUp;
            // Invoking the handler directly while the menu is still empty fills the drop-down at
            // creation time. The handler never reads its event args, so passing null is harmless.
            button_PreviewMouseLeftButtonUp(kioskDropDown, null);
            AutomationProperties.SetAutomationId(kioskDropDown, kioskDropDown.Label);
            group.Items.Add(kioskDropDown);

            // The ribbon is published only after all of its children have been added.
            RibbonElement = ribbon;

        }

        private void button_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            RibbonMenuButton ribbonDropDown = sender as RibbonMenuButton;
            // First Setup the drop down
            if (ribbonDropDown != null)
            {
                // An empty menu is built once. Every later click takes the refresh branch instead.
                if (ribbonDropDown.Items.Count == 0)
                {
                    GuiStaticLibrary.BuildRibbonDropDown(_appServices, "DRATENEXKioskAddin", typeof(BelreRenESKioskLite).FullName, ribbonDropDown);
                }
                else
                {
                    // Each click re-evaluates the items against the current app services. Items
                    // that are not RibbonMenuItem, or whose Tag is not an AddInVerb, keep their
                    // current enabled state.
                    foreach (var item in ribbonDropDown.Items)
                    {
                        var btn = item as RibbonMenuItem;
                        if (btn != null)
                        {
                            var attachedVerb = btn.Tag as AddInVerb;
                            if (attachedVerb != null)
                                btn.IsEnabled = attachedVerb.CanExecute(_appServices);
                        }
                    }
                }
            }
        }

        private void WireUpCommands()
        {
            // No command bindings are offered, so bindings is always null after Initialize.
            bindings = null;
        }

        #region ISystemClient Members

        public void Initialize(IAppServices appServices, string uniqueInstance, System.Data.DataSet optionalArgs)
        {
            // Services and the instance id must be stored first, because CreateRibbonElements
            // immediately runs the handler that uses _appServices.
            _appServices = appServices;
            InstanceId = uniqueInstance;
            CreateRibbonElements();
            WireUpCommands();

        }

        public void Shutdown()
        {
          //nothing to do here
        }

        public void Startup()
        {
         //nothing to do here
        }

        /// <summary>
        /// Assigned only in Initialize, and it cannot be changed from outside the class.
        /// </summary>
        public string InstanceId { get; private set; }

        #endregion
    }
}
