/*
 * Builds a WPF context menu from the verbs registered for an add-in. Initialize picks the add-in
 * name, fetches its verb list and turns each verb into a menu item wired to that verb's Execute
 * handler. Verbs named DenyExecuteClientAction are gathered into one client-actions submenu; all
 * other verbs go straight into the menu in list order. Startup asks the host to unload this
 * instance by InstanceId, so Initialize must run first to set both InstanceId and _appServices.
 */
using System;
using System.AddIn;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using TORLEVO.Enterprise.Client.Framework.Utilities;

using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using Utilities = TORLEVO.Enterprise.Client.Framework.Interfaces.Utilities;

namespace BRAVEBEX.Enterprise.Elevator.TK.CLMAddin
{
    public class ReceiverContextMenu : ContextMenu, ISystemClient
    {
        /// <summary>
        /// Assigned only in Initialize; Startup dereferences it, so calling Startup first throws a
        /// NullReferenceException.
        /// </summary>
        IAppServices _appServices;

        #region ISystemClient Members
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            InstanceId = uniqueInstance;
            _appServices = appServices;

            //Get the name of the verb
            string addinFullName = @"TKClearanceLandingMatrixAddin";
            string liteFullTypeName;
            // The default add-in name is kept when the Datatype argument is missing or empty;
            // otherwise GetAddInFromType resolves the name from the type.
            if (Utilities.HasArg(optionalArgs, @"Datatype"))
            {
                liteFullTypeName = Utilities.GetArgValue<string>(optionalArgs, @"Datatype", string.Empty);
                if (!string.IsNullOrEmpty(liteFullTypeName))
                {
                    addinFullName = GuiStaticLibrary.GetAddInFromType(liteFullTypeName, appServices);
                }
            }

            //Get the Verbs that were registered
            List<AddInVerb> addinVerbs = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, addinFullName);

            MenuItem actionsMenu = null;
            // Starting at 0 means group-0 verbs get no separator. A separator is added only when
            // the group number rises, so groups 0,0,1,2 put separators before the third and fourth
            // verbs.
            int lastGroupNumber = 0;
            // Counts every verb, including those placed in the submenu, so each automation id gets
            // a distinct numeric suffix 0, 1, 2 and so on.
            int menuItemCount = 0;

            //Loop through the AddInVerbs to create the context menu.
            foreach (AddInVerb addInVerb in addinVerbs)
            {//Process each AddInVerb object
                
                if (addInVerb.GroupNumber > lastGroupNumber)
                {
                    // The separator always goes into the top-level Items, even when the verb that
                    // follows is moved into the submenu.
                    Items.Add(new Separator());
                    lastGroupNumber = addInVerb.GroupNumber;
                }

                MenuItem item = new MenuItem() {
                                         Header = addInVerb.DisplayName,
                                         Icon = addInVerb.Icon,
                                         IsEnabled = addInVerb.CanExecute(appServices)
                                         };

                item.Click += addInVerb.Execute;
                item.Tag = addInVerb;
                AutomationProperties.SetAutomationId(item, @"Core.Event.ReceiverContextMenu." + addInVerb.CoreVerbFullName + @"." + menuItemCount.ToString(CultureInfo.InvariantCulture));

                if (String.Compare(addInVerb.CoreVerbFullName, @"DenyExecuteClientAction", StringComparison.OrdinalIgnoreCase) == 0)
                {//Sub menu
                    // The submenu is created lazily, so it exists only when at least one matching
                    // verb is present.
                    if (actionsMenu == null)
                    {
                        actionsMenu = new MenuItem();
                        actionsMenu.Header = ManagedResources.FindResourceString(@"ClientActions");
                        Image img = ManagedResources.FindResourceImage(@"_05_Actions_design", GuiStaticLibrary.SmallIconSize);
                        actionsMenu.Icon = img;
                    }
                    actionsMenu.Items.Add(item);
                }
                else
                {//Regular AddInVerb item
                    Items.Add(item);
                }
                ++menuItemCount;
            }

            // The submenu is appended after all regular items, whatever the group numbers of its
            // verbs.
            if (actionsMenu != null)
            {
                Items.Add(actionsMenu);
            }
        }

        public void Shutdown()
        {

        }

        public void Startup()
        {
            this._appServices.UnloadAddIn(this.InstanceId);
        }

        #endregion

        #region ISystemClient Implementation
        /// <summary>
        /// This is a unique number given by the system whenever this GUI ContextMenu has been created.
        /// </summary>
        public string InstanceId { get; private set; }
        #endregion
    }
}
