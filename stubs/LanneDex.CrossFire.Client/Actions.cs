// Stand-in for the LanneDex CrossFire client's action framework: manual actions on the selected objects
// (ManualActionExecutor, in ClientComponentsFramework), the maintenance-mode executors, the configuration
// of a set-property action in the action picker (LanneDex.CrossFire.Client.Actions), and the client's
// registry of client components (ClientComponentsManager.GetComponent) with the operator's rights.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Objects;

namespace LanneDex.CrossFire.Client.ClientComponentsFramework
{
    /// <summary>A manual action of a client component's context menu: runs its set-property command on the
    /// selected objects when CanExecute allows (the host's action engine sets the command's property to its
    /// value on each target object and saves it, and starts a manual action holding the command for each).</summary>
    public class ManualActionExecutor : DefaultExecutorBase
    {
        private readonly string displayName;

        public ManualActionExecutor(string displayName, Icon icon, object command, bool confirm)
        {
            this.displayName = displayName;
            Icon = icon;
            Command = command;
            Confirm = confirm;
        }

        public override string DisplayName { get { return displayName; } }
        public Icon Icon { get; private set; }
        public object Command { get; private set; }
        public bool Confirm { get; private set; }

        public virtual bool ShowOnContextMenu { get { return true; } }

        protected virtual bool CanExecute()
        {
            return ClientComponentsManager.TheCurrentOperator.CanExecute(this);
        }

        public override object Execute(EventArgs args)
        {
            var command = Command as SetProperty;
            if (command == null || ClientComponent == null || !CanExecute()) return null;
            SetOnSelection(command.Property, command.Value);
            // the action engine also keeps the run as a manual action, one item a selected object carrying the command, and
            // starts it: the drivers act on that (063 secures a landing for 071's Secure Landing, gives it for Un-Secure)
            var action = new ManualAction { Name = DisplayName, Status = ManualActionStatus.Pending };
            foreach (ObjectKey key in ClientComponent.DataObjectKeys)
                action.Container.Add(new ActionItem { TargetType = key.ClassType, TargetID = key.ObjectID, ActionType = Command.GetType().FullName, ActionObject = Command });
            ClientServerConnection.Instance.PersistObject(action);
            ClientServerConnection.Instance.UpdateObject(action.ObjectKey, new[] { "Status" }, new object[] { ManualActionStatus.DoingNow });
            return null;
        }
    }

    /// <summary>Puts the selected objects in maintenance mode (their MaintenanceMode property) and saves them.</summary>
    public class MaintenanceModeOnExecutor : DefaultExecutorBase
    {
        public static readonly string MenuID = typeof(MaintenanceModeOnExecutor).FullName;
        public override string DisplayName { get { return "Maintenance Mode On"; } }
        protected virtual bool Mode { get { return true; } }

        public override object Execute(EventArgs args)
        {
            if (ClientComponent == null) return null;
            SetOnSelection("MaintenanceMode", Mode);
            return null;
        }
    }

    /// <summary>Takes the selected objects out of maintenance mode.</summary>
    public class MaintenanceModeOffExecutor : MaintenanceModeOnExecutor
    {
        public static readonly new string MenuID = typeof(MaintenanceModeOffExecutor).FullName;
        public override string DisplayName { get { return "Maintenance Mode Off"; } }
        protected override bool Mode { get { return false; } }
    }
}

namespace LanneDex.CrossFire.Client.ClientComponentsFramework
{
    /// <summary>The client's own dialogs (add to group, find in journal, export, new from template): our
    /// components only remove these from their menus; this stand-in has no such dialogs.</summary>
    public abstract class HostDialogExecutor : DefaultExecutorBase
    {
        public override object Execute(EventArgs args) { return null; }
    }

    public class AddToGroupExecutor : HostDialogExecutor
    {
        public const string MenuID = "LanneDex.CrossFire.Client.ClientComponentsFramework.AddToGroupExecutor";
        public override string DisplayName { get { return "Add to Group"; } }
    }

    public class FindInJournalLogExecutor : HostDialogExecutor
    {
        public const string MenuID = "LanneDex.CrossFire.Client.ClientComponentsFramework.FindInJournalLogExecutor";
        public override string DisplayName { get { return "Find in Journal"; } }
    }

    public class ExportSelectionExecutor : HostDialogExecutor
    {
        public const string MenuID = "LanneDex.CrossFire.Client.ClientComponentsFramework.ExportSelectionExecutor";
        public override string DisplayName { get { return "Export Selection"; } }
    }

    public class NewFromTemplateExecutor : HostDialogExecutor
    {
        public const string MenuID = "LanneDex.CrossFire.Client.ClientComponentsFramework.NewFromTemplateExecutor";
        /// <summary>The executor key, as a constant (attribute DefaultVerb values name it).</summary>
        public const string VerbName = "LanneDex.CrossFire.Client.ClientComponentsFramework.NewFromTemplateExecutor";
        public override string DisplayName { get { return "New from Template"; } }
    }
}

namespace LanneDex.CrossFire.Client.Actions
{
    /// <summary>An action type the action picker can configure.</summary>
    public interface IActionConfiguration { }

    /// <summary>A set-property action in the action picker: the command it runs and its editor (the
    /// command's properties).</summary>
    public class SetPropertyActionBase
    {
        public object ActionObject { get; set; }

        public virtual Control Editor
        {
            get { return new PropertyGrid { SelectedObject = ActionObject }; }
        }
    }
}

namespace LanneDex.CrossFire.Client.Core
{
    public static partial class ClientComponentsManager
    {
        private static readonly Dictionary<Type, IClientComponent> components = new Dictionary<Type, IClientComponent>();

        /// <summary>The client component whose [ClientComponent] attribute names the object type, from the
        /// loaded assemblies, created and registered once.</summary>
        public static IClientComponent GetComponent(Type objectType)
        {
            lock (components)
            {
                IClientComponent component;
                if (components.TryGetValue(objectType, out component)) return component;
                Type type = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                    .FirstOrDefault(t => typeof(IClientComponent).IsAssignableFrom(t) && !t.IsAbstract &&
                        t.GetCustomAttributes(typeof(ClientComponentAttribute), false).Cast<ClientComponentAttribute>().Any(c => c.ObjectType == objectType));
                if (type == null) return null;
                component = (IClientComponent)Activator.CreateInstance(type);
                var platform = component as PlatformClientComponent;
                if (platform != null) platform.RegisterExecutors();
                components[objectType] = component;
                return component;
            }
        }
    }

    public partial class CurrentOperator
    {
        /// <summary>Whether the operator may run the menu item of the component on the object (this stand-in
        /// has no operator privileges: everything is allowed).</summary>
        public bool CanDo(string clientComponentId, string menuId, ObjectKey key)
        {
            return true;
        }

        /// <summary>Whether the operator may run the executor.</summary>
        public bool CanExecute(IExecutor executor)
        {
            return true;
        }
    }
}
