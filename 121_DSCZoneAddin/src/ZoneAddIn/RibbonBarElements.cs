using System.AddIn;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Input;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.Core;

namespace ZoneAddIn
{
    /// <summary>
    /// Ribbon bar elements of the zone add-in.
    /// Need to implement both as bar elements are invoked from a different call
    /// </summary>
    public class RibbonBarElements : ISystemClient, IRibbonAddin
    {
        private IAppServices _appServices;
        #region Constructor, Get and Set properties

        public DependencyObject RibbonElement { get; set; }
        public string InstanceId { get; private set; }

        /// <summary>
        /// arrange them in one place and easy to call and easy to remove
        /// </summary>
        public List<CommandBinding> bindings { get; set; }
        #endregion

        /// <summary>
        /// One routed command is shared by every instance of this class.
        /// </summary>
        static RoutedCommand ZoneAddinButtonCommand = new RoutedCommand("ZoneAddinButtonCommand", typeof(RibbonBarElements));
        public RibbonBarElements()
        {
        }

        public void ExecZoneAddinButton(object sender, ExecutedRoutedEventArgs e)
        {
            // Shows a message naming the element that raised the command.
            GuiStaticLibrary.DisplayMessageBox("SystemValues command executed by " + e.Source.ToString());
        }

        public void ZoneAddinButtonCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command is always enabled.
            e.CanExecute = true;
        }

        #region CommandBinding (stuff if we need it)
        private void WireUpCommands()
        {
            // Wire up the commands. At this point the buttons are available
            // if you need to do some specialized handling for a particular

            //command button, function, etc the do it here!
        }

        #endregion

        #region ISystemClient
        /// <summary>
        /// Only stores the services and instance id; no command bindings are created, so bindings
        /// stays null.
        /// </summary>
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            _appServices = appServices;

            InstanceId = uniqueInstance;

            WireUpCommands();
        }

        public void Shutdown()
        {
        }

        public void Startup()
        {
        }
        #endregion
    }
}
