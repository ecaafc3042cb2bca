using System.AddIn;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;


namespace ZoneAddIn
{
    /// <summary>
    /// Context menu built from the verbs supplied for the selected zones.
    /// </summary>
    public class ContextMenuCollection : ContextMenu, ISystemClient
    {
        #region Instance Variables
        private IAppServices _appServices;
        #endregion

        #region Access Properties
        public string InstanceId { get; private set; }
        #endregion

        public ContextMenuCollection()
            : base()
        {
        }

        #region ISystemClient

        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            _appServices = appServices;
            InstanceId = uniqueInstance;

            //define the verbs and get the app services from the appServices
            //this id the first step to support the new verb support

            //new AddIn methord just for the context menu, those  amenu that have contex depndence, like selection
            var Verbs = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, typeof(ZoneAddin).Name);

            // Groups are expected in ascending order; a verb whose group number is lower than the
            // previous one gets no separator.
            int lastGroupNumber = 0;
            foreach (AddInVerb Verb in Verbs)
            {
                // put a separator between the groups
                if (Verb.GroupNumber > lastGroupNumber)
                {
                    // Because lastGroupNumber starts at 0, a first verb in group 1 or above also
                    // gets a leading separator.
                    this.Items.Add(new Separator());
                    lastGroupNumber = Verb.GroupNumber;
                }

                // now add a menu item for the below command
                MenuItem item = new MenuItem();
                item.Header = Verb.DisplayName;
                item.Icon = Verb.Icon;

                // Enabled state is fixed when the menu is built and is not reevaluated while it is
                // open.
                item.IsEnabled = Verb.CanExecute(appServices);
                item.Click += new RoutedEventHandler(Verb.Execute);
                // The verb is kept in Tag so handlers can reach it from the menu item.
                item.Tag = Verb;
                // add the commands to the menu
                this.Items.Add(item);
            }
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
