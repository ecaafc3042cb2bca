/*
 * Builds the right-click menu for a partition from the verbs the application reports for the
 * add-in. `Initialize` resolves which add-in name to ask for, then creates one menu item per verb.
 * It inserts separators where the group number rises and collects client-action verbs into a
 * single submenu placed last. `Startup` asks the app services to unload this instance by its id,
 * so `Initialize` must have run first to set `appServices` and `InstanceId`.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Automation;
using System.Windows;
using System.Data;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework.Interfaces;
using JALBERIO.Unified.Client.Framework;

namespace PartitionAddin
{
    public class Itv2PartitionContextMenu : ContextMenu, ISystemClient
    {
        public void Initialize(IAppServices appServicesParam, string uniqueInstance, System.Data.DataSet optionalArgs)
        {
            // `Startup` needs this id and the stored services to unload the instance.
            InstanceId = uniqueInstance;
            this.appServices = appServicesParam;

            // This is the default add-in name. It is replaced only when a non-empty `Datatype`
            // argument is supplied.
            string fullName = "ITV2PartitionAddin";
            // Get the full name of the add-in
            if (optionalArgs.HasArg("Datatype"))
            {
                string type = optionalArgs.GetArgValue<string>("Datatype", string.Empty);
                if (!string.IsNullOrEmpty(type))
                {
                    fullName = GuiStaticLibrary.GetAddInFromType(type, appServicesParam);
                }
            }


            // Get the verbs which apply to the context menu for this add-in full name
            List<AddInVerb> addInVerbs = GuiStaticLibrary.GetListVerbsForContextMenu(appServicesParam, optionalArgs, fullName);

            // `clientMenu` is created lazily, on the first client-action verb. `previousGroup`
            // starts at 0, so verbs in group 0 get no separator.
            MenuItem clientMenu = null;
            int previousGroup = 0;
            int idx = 0;
            foreach (AddInVerb addinVerb in addInVerbs)
            {
                // A separator is added each time the group number increases. Example: groups
                // 0,0,1,2 give items v0, v0, separator, v1, separator, v2. If the first verb is in
                // group 1, the menu begins with a separator.
                if (addinVerb.GroupNumber > previousGroup) 
                { 
                    this.Items.Add(new Separator()); 
                    previousGroup = addinVerb.GroupNumber; 
                } 

                var miVerb = new MenuItem
                {
                    Header = addinVerb.DisplayName,
                    Icon = addinVerb.Icon,
                    IsEnabled = addinVerb.CanExecute(appServicesParam),
                };
                miVerb.Click += addinVerb.Execute;
                miVerb.Tag = addinVerb;

                // The automation id ends with `idx`, which counts every verb, including those
                // moved into the client-actions submenu. The ids therefore stay unique even when
                // two verbs share a name.
                AutomationProperties.SetAutomationId(miVerb, "Core.Event.DSCPartitionContextMenu." + addinVerb.CoreVerbFullName + "." + idx.ToString(System.Globalization.CultureInfo.InvariantCulture));

                // The name is compared without regard to case. Every matching verb goes into one
                // shared submenu instead of the top level.
                if ((string.Compare(addinVerb.CoreVerbFullName, "DenyExecuteClientAction", StringComparison.OrdinalIgnoreCase) == 0))
                {
                    if (clientMenu == null)
                    {
                        clientMenu = new MenuItem { Header = ManagedResources.FindResourceString("ClientActions") };
                        var clientActionsImage = ManagedResources.FindResourceImage("_05_Actions_design", GuiStaticLibrary.SmallIconSize);
                        clientMenu.Icon = clientActionsImage;
                    }

                    clientMenu.Items.Add(miVerb);
                }
                else
                {
                    this.Items.Add(miVerb);
                }
                ++idx;
            }

            // The client-actions submenu is appended after all other items and separators, so it
            // is always the last entry when present.
            if (clientMenu != null)
            {
                this.Items.Add(clientMenu);
            }
        }

        public void Shutdown()
        {
        }

        public void Startup()
        {
            // `Initialize` must have run before this call; otherwise `appServices` is null.
            appServices.UnloadAddIn(this.InstanceId);
        }

        public string InstanceId { get; private set; }

        private IAppServices appServices;
    }
}
