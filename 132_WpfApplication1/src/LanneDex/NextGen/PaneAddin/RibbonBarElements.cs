using System.AddIn.Pipeline;
using System.Data;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Controls.Ribbon;
using System.Windows.Resources;
using System.Windows.Markup;
using System.Xaml;

//
// You must reference the following assemblies - 
//
// WindowsBase
// PresentationCore
//
// These providde support for the System.Windows.Media namespace
// 

using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

using JALBERIO.Unified.Client.Core.Misc;
using System.Windows.Forms;
using System.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Framework;
using BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite;

namespace LanneDex.NextGen.PaneAddin
{
    /// <summary>
    /// This class defines the ribbon bar addin, it is used to create any static buttons that need to be added. This
    /// can include the home, add device, personalize etc icons that might need to be added.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public class RibbonBarElements : ISystemClient, IRibbonAddin
    {
        /// <summary>
        /// The command is static, so every instance of this add-in shares one routed command; its
        /// name and owner type identify it to any binding.
        /// </summary>
        private static RoutedCommand PaneAddinButtonCommand = new RoutedCommand("PaneAddinButtonCommand", typeof(RibbonBarElements));
        private IAppServices _appServices = null;
        /// <summary>
        /// Ribbon menu elements for the intrusion actions.
        /// </summary>
        private RibbonMenuItem DSCArmedCommandAction;
        private RibbonMenuItem DSCCommandOutputCommandAction;
        private RibbonMenuButton IntursionActionButton;
        private RibbonMenuItem DSCFAPAlarmCommandAction;
        private RibbonMenuItem DSCDisarmedCommandAction;

        public DependencyObject RibbonElement { get; set; }

        /// <summary>
        /// Enables each ribbon menu item according to the add-in verb held in its tag.
        /// </summary>
        /// <param name="itemsControl">the control whose items are checked</param>
        private void UpdateAuthorization(ItemsControl itemsControl)
        {
            // Only ribbon menu items whose tag holds an add-in verb are touched; any other child
            // keeps its current enabled state.
            foreach (var child in itemsControl.Items)
            {
                var ribbonButton = child as RibbonMenuItem;
                if (ribbonButton == null)
                    continue;

                var addInVerb = ribbonButton.Tag as AddInVerb;
                if (addInVerb == null)
                    continue;
                
                // The verb decides against the application services stored at initialization, so
                // this must run after Initialize or it is asked with null.
                ribbonButton.IsEnabled = addInVerb.CanExecute(_appServices);
            }
        }

        /// <summary>
        /// Command bindings for the ribbon are held here for the host to read.
        /// </summary>
        public List<CommandBinding> bindings { get; set; }
        /// <summary>
        /// This method is called when the addin's ribbon bar button is pressed. It displays a message
        /// naming the source of the command.
        /// </summary>
        /// <param name="sender">reference to the ribbon bar button</param>
        /// <param name="e">specifics related to this command binding</param>
        public void ExecPaneAddinButton(object sender, ExecutedRoutedEventArgs e)
        {
            // The source is whatever element raised the routed command, so the text names that
            // element's type or content.
            GuiStaticLibrary.DisplayMessageBox("SystemValues command executed by " + e.Source.ToString());
        }

        /// <summary>
        /// This method is called to check whether the command is currently valid - always return true
        /// (it would be unlikely that a command could not be run)
        /// </summary>
        /// <param name="sender">reference to the ribbon bar button</param>
        /// <param name="e">specifics related to this command binding</param>
        public void PaneAddinButtonCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command never depends on state, so the button is always enabled.
            e.CanExecute = true;
        }

        /// <summary>
        /// This method is the place to wire up the commands of this addin; none are wired up at present.
        /// </summary>
        private void WireUpCommands()
        {
        }

        /// <summary>
        /// This method is called to startup this addin, it calls the method to wire up the ribbon bar commands
        /// included in this addin.
        /// </summary>
        /// <param name="appServices">the application services</param>
        /// <param name="uniqueInstance">the unique identifier of the application</param>
        /// <param name="optionalArgs">any optional arguments that may be required by this method</param>
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            // Kept so that later authorization checks can ask each verb whether it may run.
            _appServices = appServices;
            InstanceId = uniqueInstance;

            // Commands are wired only after the services and instance id are set.
            WireUpCommands();
        }

        ///<summary> 
        /// This method is called to clean up this addin
        /// </summary>
        public void Shutdown()
        {
        }
        public void Startup()
        {
        }
        public string InstanceId {get; private set;}

    }
}
