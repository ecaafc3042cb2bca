/*
 * Ribbon add-in that keeps the host's services and instance id in Initialize. It declares a routed
 * command with two handlers: one shows a message box naming the element that raised the command,
 * and one always lets the command run.
 */
using System;
using System.AddIn;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Input;


using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework.Interfaces;

namespace PartitionAddIn
{
    [AddIn(null, Version = "1.0.0.0")]
    public class RibbonBarElements : ISystemClient, IRibbonAddin
    {
        #region Declaration
        private IAppServices _appServices;
		#endregion Declaration
		#region Constructors
		public RibbonBarElements()
        {
        }
		#endregion Constructors

		#region Properties
		/// <summary>
		/// Because the field is static, every instance shares one command object, with
		/// RibbonBarElements as its owner type.
		/// </summary>
		private static RoutedCommand PartitionAddinButtonCommand = new RoutedCommand("PartitionAddinButtonCommand", typeof(RibbonBarElements));

        public DependencyObject RibbonElement { get; set; }

        public List<CommandBinding> bindings { get; set; }

        public void ExecPartitionAddinButton(object sender, ExecutedRoutedEventArgs e)
        {           
            // The message text uses the ToString of the element that raised the command.
            GuiStaticLibrary.DisplayMessageBox("SystemValues command executed by " + e.Source.ToString());
        }
        public void PartitionAddinButtonCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Setting this to true unconditionally keeps any source bound to this handler enabled.
            e.CanExecute = true;
        }

		#endregion Properties
		#region Methods
		private void WireUpCommands()
        {
        }

        /// <summary>
        /// The host services and instance string are stored; optionalArgs is not read.
        /// </summary>
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            this._appServices = appServices;
            this.InstanceId = uniqueInstance;                        
           
            this.WireUpCommands();
        }
        public void Shutdown()
        {
        }
        public void Startup()
        {
        }
		#endregion Methods
		#region Properties
		/// <summary>
		/// This is set only by Initialize, so it stays null until that call.
		/// </summary>
		public string InstanceId { get; private set; }

       
		#endregion Properties
	}
}
