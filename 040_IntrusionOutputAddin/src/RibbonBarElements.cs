/*
 * Builds a ribbon with one tab, one group and one drop-down output menu button, and keeps the menu
 * items' enabled states current. Initialize stores the app services and instance id, then builds
 * the ribbon and clears the command bindings. The drop-down items are built by a shared library
 * helper the first time the button's item list is empty, which happens once during construction.
 * Later left-button releases only re-check each item's verb against the stored services, so
 * _appServices must be set before the ribbon is built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;

using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Core.Objects;

using LanneDex.CrossFire.Common.ClientInterfaceLayer;


namespace IntrusionOutputAddin
{
    public class RibbonBarElements : IRibbonAddin, ISystemClient
    {
       

        public RibbonBarElements()
        {

        }

        // IAmAnAddIn parts

        /// <summary>
        /// Get or set the resource element that this plugin is holding
        /// </summary>
        /// <remarks>
        /// If this plugin isn't designed to provide its own ribbon element then this just returns null
        /// </remarks>
        public DependencyObject RibbonElement { get; set; }

        public List<CommandBinding> bindings { get; set; }

        // RibbonBarElements parts
        RibbonMenuButton itv2OutputDropDownMenuButton;
        /// <summary>
        /// Set in Initialize before CreateRibbonElements runs; both the first item build and every
        /// CanExecute check read it.
        /// </summary>
        private IAppServices _appServices;

        private void CreateRibbonElements()
        {
            try
            {
                Ribbon rb = new Ribbon();
                RibbonTab rt = new RibbonTab()
                {
                    Name = "Setup",
                    Header = ManagedResources.FindResourceString("OutputAddin_AddInDisplayName")
                };
                rb.Items.Add(rt);
                
                RibbonGroup rg = new RibbonGroup()
                {
                    Name = "Setup",
                    Header = ManagedResources.FindResourceString("OutputAddin_AddInDisplayName")
                };
                 AutomationProperties.SetAutomationId(rg, rg.Name);
                rt.Items.Add(rg);

                itv2OutputDropDownMenuButton = new RibbonMenuButton
                    {
                        Name = "itv2OutputDropDownMenuButton",
                        Label = ManagedResources.FindResourceString("OutputAddin_Label"),
                        LargeImageSource =
                            ManagedResources.FindResourceImageSource("_4216_Output",
                                                                     GuiStaticLibrary.LargeIconSize),
                        SmallImageSource =
                            ManagedResources.FindResourceImageSource("_4216_Output",
                                                                     GuiStaticLibrary.SmallIconSize),
                        ToolTipTitle = ManagedResources.FindResourceString("OutputAddin_ToolTip"),
                        ToolTipDescription = ManagedResources.FindResourceString("OutputAddin_ToolTipDescription")
                    };
                AutomationProperties.SetAutomationId(itv2OutputDropDownMenuButton,
                                                     itv2OutputDropDownMenuButton.Label);
                itv2OutputDropDownMenuButton.PreviewMouseLeftButtonUp += button_PreviewMouseLeftButtonUp;

                // Calling the handler directly fills the menu before it is first opened. Items is
                // empty here, so the build branch runs, and the handler never reads the event
                // args, so passing null is harmless.
                button_PreviewMouseLeftButtonUp(itv2OutputDropDownMenuButton, null);
                // This call replaces the label-based id set above, so UI automation sees this
                // fixed string.
                AutomationProperties.SetAutomationId(itv2OutputDropDownMenuButton,
                                                     "Intrusion.Output.ToolBarCollection.itv2OutputDropDownMenuButton");
                rg.Items.Add(itv2OutputDropDownMenuButton);
                // Assigned only after every step succeeds. If any step throws, the catch only
                // writes the message to the trace and RibbonElement keeps its previous value.
                RibbonElement = rb;
            }
            catch (Exception eGeneral)
            {
                Trace.WriteLine("Exception details:" + eGeneral.Message);
            }
        }

        private void button_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Senders that are not a RibbonMenuButton are ignored.
                RibbonMenuButton m = sender as RibbonMenuButton;
                if (m != null)
                {
                    // An empty item list is the only trigger for building. If the helper adds no
                    // items, each later release tries the build again.
                    if (m.Items.Count == 0) // then this is the one time we have to create the list
                    {
                        GuiStaticLibrary.BuildRibbonDropDown(_appServices, "ITV2OutputAddin", typeof(IntrusionLiteObjects.Itv2OutputLite).FullName, m);
                    }
                    else // just fix the enabled states
                    {
                        foreach (object ob in m.Items)
                        {
                            var rmi = ob as RibbonMenuItem;
                            if (rmi != null)
                            {
                                // Entries that are not RibbonMenuItems, or whose Tag is not an
                                // AddInVerb, keep their current enabled state.
                                var v = rmi.Tag as AddInVerb;
                                if (v != null)
                                {
                                    rmi.IsEnabled = v.CanExecute(_appServices);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception eGeneral)
            {
                Trace.WriteLine("Exception details:" + eGeneral.Message);
            }
        }

        private void WireUpCommands()
        {
            // The add-in registers no command bindings of its own, so the host sees null.
            bindings = null;
        }

        // ISystemClient parts
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            _appServices = appServices;
            // optionalArgs is not used.
            InstanceId = uniqueInstance;
            CreateRibbonElements();
            WireUpCommands();
        }

        /// <summary>
        /// Shutdown and Startup do nothing, because all setup happens in Initialize.
        /// </summary>
        public void Shutdown()
        {

        }

        public void Startup()
        {

        }

        public string InstanceId { get; private set; }


    }
}
