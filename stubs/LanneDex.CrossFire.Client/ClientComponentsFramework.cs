// Stand-in for the LanneDex CrossFire client's component framework
// (LanneDex.CrossFire.Client.ClientComponentsFramework): the base of every client component, its
// default executors (new, edit, the view variants, delete) and the editor window an edit control is
// shown in. Objects come from and are saved to the in-memory data service (ClientServerConnection).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace LanneDex.CrossFire.Client.ClientComponentsFramework
{
    /// <summary>A client component's executors by key (the executor's full type name).</summary>
    public class ExecutorCollection : Dictionary<string, IExecutor>
    {
        public bool Contains(string key) { return ContainsKey(key); }
    }

    /// <summary>The framework's state images for the common states of a device.</summary>
    public enum CommonImageState
    {
        NoState = 1000, Unknown, Online, Offline, Disabled, Error, Timeout, Disconnected, Indeterminate, Local,
        NotAvaliable, NotUsed, OfflineRequested, SystemOffline, SystemOnline, Untriggered, ChannelWarning
    }

    /// <summary>Base of every client component: its [ClientComponent] attribute names the object type,
    /// its [ClientComponentEditUI] property builds the edit control; the client calls RegisterExecutors
    /// once after creating it and sets DataObjects to the selection before running an executor.</summary>
    public class PlatformClientComponent : IClientComponent
    {
        private readonly ExecutorCollection executors = new ExecutorCollection();
        private readonly List<IDataServiceObject> dataObjects = new List<IDataServiceObject>();

        public ExecutorCollection Executors { get { return executors; } }

        /// <summary>The selected objects.</summary>
        public List<IDataServiceObject> DataObjects { get { return dataObjects; } }

        /// <summary>The keys of the selected objects.</summary>
        public List<ObjectKey> DataObjectKeys { get { return dataObjects.Select(o => o.ObjectKey).ToList(); } }

        /// <summary>The data-service type the component handles (as ObjectType).</summary>
        public Type ObjectClass { get { return ObjectType; } }

        /// <summary>Releases the component (nothing is held here).</summary>
        public virtual void Dispose() { }

        /// <summary>Registers the framework's default executors.</summary>
        public virtual void RegisterExecutors()
        {
            executors[NewExecutor.MenuID] = new NewExecutor();
            executors[EditExecutor.MenuID] = new EditExecutor();
            executors[ViewExecutor.MenuID] = new ViewExecutor();
            executors[PopupViewExecutor.MenuID] = new PopupViewExecutor();
            executors[ViewCurrentTabExecutor.MenuID] = new ViewCurrentTabExecutor();
            executors[DeleteExecutor.MenuID] = new DeleteExecutor();
        }

        /// <summary>The framework's icon for a state; this stand-in has no state images.</summary>
        public virtual Image StateImage(int stateEnumValue, bool defaults)
        {
            return null;
        }

        private ClientComponentAttribute Attribute
        {
            get { return (ClientComponentAttribute)GetType().GetCustomAttributes(typeof(ClientComponentAttribute), true).FirstOrDefault(); }
        }

        /// <summary>The data-service type named by the [ClientComponent] attribute.</summary>
        public Type ObjectType { get { var a = Attribute; return a == null ? null : a.ObjectType; } }

        /// <summary>The executor key run on double-click, from the [ClientComponent] attribute.</summary>
        public string DefaultVerb { get { var a = Attribute; return a == null ? null : a.DefaultVerb; } }

        /// <summary>(Stand-in helper) A new edit control read from the [ClientComponentEditUI] property.</summary>
        public Control CreateEditUI()
        {
            PropertyInfo p = GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(x => x.IsDefined(typeof(ClientComponentEditUIAttribute), true));
            if (p == null) throw new InvalidOperationException(GetType().FullName + " has no [ClientComponentEditUI] property");
            return (Control)p.GetValue(this, null);
        }
    }

    /// <summary>Common part of the default executors.</summary>
    public abstract class DefaultExecutorBase : IExecutor
    {
        public IClientComponent ClientComponent { get; set; }
        public abstract string DisplayName { get; }
        public abstract object Execute(EventArgs args);
        protected PlatformClientComponent Component { get { return ClientComponent as PlatformClientComponent; } }

        /// <summary>Sets the property (where the object has it) to the value on each selected object, read afresh from
        /// the data service, and saves it.</summary>
        protected void SetOnSelection(string property, object value)
        {
            foreach (ObjectKey key in ClientComponent.DataObjectKeys)
            {
                var target = ClientServerConnection.Instance.FindObject(key) as DataServiceObject;
                PropertyInfo p = target == null ? null : target.GetType().GetProperty(property);
                if (p == null || !p.CanWrite) continue;
                object v = value;
                if (v != null && p.PropertyType.IsEnum) v = Enum.ToObject(p.PropertyType, v);
                else if (v != null && !p.PropertyType.IsInstanceOfType(v)) v = Convert.ChangeType(v, p.PropertyType);
                p.SetValue(target, v, null);
                ClientServerConnection.Instance.PersistObject(target);
            }
        }
    }

    /// <summary>Opens the editor window for the first selected object (read afresh from the data
    /// service); Save writes it back. Returns the shown window.</summary>
    public class EditExecutor : DefaultExecutorBase
    {
        public const string MenuID = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor";
        /// <summary>The executor key, as a constant (attribute DefaultVerb values name it).</summary>
        public const string VerbName = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor";
        public override string DisplayName { get { return "Edit"; } }
        protected virtual bool ReadOnly { get { return false; } }

        public override object Execute(EventArgs args)
        {
            if (Component == null || Component.DataObjects.Count == 0) return null;
            IDataServiceObject selected = Component.DataObjects[0];
            var dso = ClientServerConnection.Instance.FindObject(selected.ObjectKey) as DataServiceObject ?? selected as DataServiceObject;
            var form = new ClientComponentForm(Component.CreateEditUI(), dso, ReadOnly);
            form.Show();
            return form;
        }
    }

    /// <summary>The editor window with the fields disabled and no save.</summary>
    public class ViewExecutor : EditExecutor
    {
        public static readonly new string MenuID = typeof(ViewExecutor).FullName;
        /// <summary>The executor key, as a constant (attribute DefaultVerb values name it).</summary>
        public new const string VerbName = "LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor";
        public override string DisplayName { get { return "View"; } }
        protected override bool ReadOnly { get { return true; } }
    }

    /// <summary>As ViewExecutor (the client shows it as a pop-up).</summary>
    public class PopupViewExecutor : ViewExecutor
    {
        public static readonly new string MenuID = typeof(PopupViewExecutor).FullName;
        /// <summary>The executor key, as a constant (attribute DefaultVerb values name it).</summary>
        public new const string VerbName = "LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor";
    }

    /// <summary>As ViewExecutor (the client shows it in the current tab).</summary>
    public class ViewCurrentTabExecutor : ViewExecutor
    {
        public static readonly new string MenuID = typeof(ViewCurrentTabExecutor).FullName;
        /// <summary>The executor key, as a constant (attribute DefaultVerb values name it).</summary>
        public new const string VerbName = "LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor";
    }

    /// <summary>Opens the editor window for a new, unsaved object of the component's type; Save
    /// stores it. Returns the shown window.</summary>
    public class NewExecutor : DefaultExecutorBase
    {
        public static readonly string MenuID = typeof(NewExecutor).FullName;
        /// <summary>The executor key, as a constant (attribute DefaultVerb values name it).</summary>
        public const string VerbName = "LanneDex.CrossFire.Client.ClientComponentsFramework.NewExecutor";
        public override string DisplayName { get { return "New"; } }

        public override object Execute(EventArgs args)
        {
            if (Component == null || Component.ObjectType == null) return null;
            var dso = (DataServiceObject)ClientServerConnection.Instance.CreateObject(Component.ObjectType);
            // a component that builds no edit control (074 without its global settings) opens no editor
            Control editor = Component.CreateEditUI();
            if (editor == null) return null;
            var form = new ClientComponentForm(editor, dso, false);
            form.Show();
            return form;
        }
    }

    /// <summary>Deletes the selected objects through the data service (each object's own Delete).</summary>
    public class DeleteExecutor : DefaultExecutorBase
    {
        public static readonly string MenuID = typeof(DeleteExecutor).FullName;
        /// <summary>The executor key, as a constant (attribute DefaultVerb values name it).</summary>
        public const string VerbName = "LanneDex.CrossFire.Client.ClientComponentsFramework.DeleteExecutor";
        public override string DisplayName { get { return "Delete"; } }

        public override object Execute(EventArgs args)
        {
            if (Component == null) return null;
            foreach (IDataServiceObject o in Component.DataObjects.ToList())
                ClientServerConnection.Instance.DeleteObject(o.ObjectKey);
            return null;
        }
    }

    /// <summary>The client's editor window: the name box, the Enabled (and maintenance-mode) check box and the edit control above Save and Cancel.
    /// Save marks an existing object Modified, runs the control's Saving, stores the object (its Validate runs in the data service) and runs Saved;
    /// Cancel (or closing the window) runs Canceled and stores nothing.</summary>
    public class ClientComponentForm : Form
    {
        private readonly IClientComponentControlEvents events;
        private readonly Button saveButton;
        private readonly Button cancelButton;
        private bool done;

        public ClientComponentForm(Control editor, DataServiceObject dataObject, bool readOnly)
        {
            Editor = editor;
            DataObject = dataObject;
            events = editor as IClientComponentControlEvents;
            var builder = editor as IClientComponentControlBuilder;
            ClientComponentFormBehavior behavior = null;
            if (builder != null)
            {
                builder.DataObject = dataObject;
                behavior = builder.Behavior;
            }

            SuspendLayout();
            saveButton = new Button { Name = "saveButton", Text = "Save and Close", AutoSize = true };
            cancelButton = new Button { Name = "cancelButton", Text = "Cancel", AutoSize = true };
            saveButton.Click += (s, e) => Save();
            cancelButton.Click += (s, e) => Cancel();
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36, Padding = new Padding(4) };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(saveButton);
            editor.Dock = DockStyle.Fill;
            Controls.Add(editor);
            // The window's maintenance-mode check box (the editor sets and reads it) and its Enabled check box,
            // which writes the object's Enabled as it changes; editors find both by name.
            if (behavior != null && behavior.ShowMaintenanceMode)
                Controls.Add(new CheckBox { Name = "checkBoxMaintenanceMode", Text = "Maintenance Mode", Dock = DockStyle.Top });
            if (behavior != null && behavior.ShowDefaultControls)
            {
                var enabledCheckBox = new CheckBox { Name = "enabledCheckBox", Text = "Enabled", Checked = dataObject.Enabled, Enabled = behavior.EnabledCheckBoxEnabled && !readOnly, Dock = DockStyle.Top };
                enabledCheckBox.CheckedChanged += (s, e) => DataObject.Enabled = enabledCheckBox.Checked;
                Controls.Add(enabledCheckBox);
                // the window's name box, above it: shows the object's Name and writes it as it changes
                var nameTextBox = new TextBox { Name = "nameTextBox", Text = dataObject.Name, Enabled = !readOnly, Dock = DockStyle.Top };
                nameTextBox.TextChanged += (s, e) => DataObject.Name = nameTextBox.Text;
                Controls.Add(nameTextBox);
            }
            Controls.Add(buttons);
            ClientSize = new Size(editor.Width, editor.Height + Controls.Cast<Control>().Where(c => c != editor).Sum(c => c.Height));
            FormBorderStyle = behavior != null && behavior.Sizable ? FormBorderStyle.Sizable : FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Text = (dataObject.State == ObjectState.Added ? "New " : "") + dataObject.GetType().Name
                + (string.IsNullOrEmpty(dataObject.Name) ? "" : " - " + dataObject.Name);
            if (readOnly)
            {
                editor.Enabled = false;
                saveButton.Enabled = false;
            }
            AcceptButton = saveButton;
            CancelButton = cancelButton;
            ResumeLayout(false);
        }

        /// <summary>The edit control.</summary>
        public Control Editor { get; private set; }

        /// <summary>The object edited (the one saved).</summary>
        public DataServiceObject DataObject { get; private set; }

        /// <summary>Whether Save stored the object.</summary>
        public bool Saved { get; private set; }

        /// <summary>Runs the save (as the Save button does); false when the edit control stopped it.</summary>
        public bool Save()
        {
            // an existing object saved from its editor is a changed one, as the client marks it before the editor's Saving
            if (DataObject.State == ObjectState.Existing) DataObject.State = ObjectState.Modified;
            var args = new SaveObjectEventArgs(DataObject);
            if (events != null) events.Saving(this, args);
            if (args.CancelArgs.Cancel) return false;
            ClientServerConnection.Instance.PersistObject(DataObject);
            if (events != null) events.Saved(this, args);
            Saved = done = true;
            DialogResult = DialogResult.OK;
            Close();
            return true;
        }

        /// <summary>Closes without saving (as the Cancel button does).</summary>
        public void Cancel()
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (!done)
            {
                done = true;
                if (events != null) events.Canceled(this, EventArgs.Empty);
            }
            base.OnFormClosed(e);
        }
    }
}
