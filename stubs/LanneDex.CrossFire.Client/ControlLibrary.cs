// Stand-in for the LanneDex CrossFire client's control library
// (LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary): the WinForms controls the client's
// editors are built from (plain WinForms controls with the few extra properties our editors set), the
// object-selection control, the selection and checkbox-with-text grid cells, and the triggers control.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary
{
    public class TextBox : System.Windows.Forms.TextBox
    {
        /// <summary>Whether the box follows the bound object's live value (BelreRen client 074).</summary>
        public bool LiveData { get; set; }
    }
    public class CheckBox : System.Windows.Forms.CheckBox
    {
        /// <summary>Whether the box is read-only (Veldadex client 071; kept as set).</summary>
        public bool ReadOnlyProperty { get; set; }
    }
    public class RadioButton : System.Windows.Forms.RadioButton { }

    /// <summary>A group box; ExtValue is a value the editor keeps with it.</summary>
    public class GroupBox : System.Windows.Forms.GroupBox
    {
        public long ExtValue { get; set; }
    }

    /// <summary>A grid; ControlChanged tells whether the user changed it.</summary>
    public class DataGridView : System.Windows.Forms.DataGridView
    {
        public bool ControlChanged { get; set; }
        /// <summary>Messages the grid shows for a value it can't take or one out of range.</summary>
        public string InvalidValueText { get; set; }
        public string OutOfRangeErrorText { get; set; }
        /// <summary>Whether the user may clear a cell (BelreRen client 074).</summary>
        public bool AllowUserToCleanCell { get; set; }
        protected override void OnCellValueChanged(DataGridViewCellEventArgs e) { ControlChanged = true; base.OnCellValueChanged(e); }
    }

    public class NumericUpDown : System.Windows.Forms.NumericUpDown
    {
        public bool ControlChanged { get; set; }
        protected override void OnValueChanged(EventArgs e) { ControlChanged = true; base.OnValueChanged(e); }
    }

    public class DataGridViewCell : DataGridViewTextBoxCell { }
    public class DataGridViewComboBoxCell : System.Windows.Forms.DataGridViewComboBoxCell { }

    /// <summary>A checkbox cell whose value is a bool (null when unset).</summary>
    public class DataGridViewCheckBoxTextCell : DataGridViewCheckBoxCell { }

    public class DataGridViewCheckBoxTextColumn : DataGridViewCheckBoxColumn
    {
        public DataGridViewCheckBoxTextColumn() { CellTemplate = new DataGridViewCheckBoxTextCell(); }
    }

    /// <summary>How a selection control picks: objects, groups, lists, single or multiple.</summary>
    public enum SelectionControlType { Default, Select, SingleSelect, List, ExecutorList, GroupOnly, GroupSingleSelect, ObjectGroup }

    /// <summary>Picks one data-service object of ObjectType (matching WhereClause/WhereArgs); Value is
    /// its key and Text its name.</summary>
    public class SelectionControl : UserControl
    {
        private readonly ComboBox list = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name" };
        private ObjectKey value;

        public SelectionControl()
        {
            Height = list.Height;
            Controls.Add(list);
            list.DropDown += (s, e) => Fill();
            list.SelectionChangeCommitted += (s, e) => Commit();
            // An object's key bound to Text shows as that object's name (its type is what the control picks
            // from) and is read back as the key picked.
            DataBindings.CollectionChanged += (s, e) =>
            {
                var b = e.Element as Binding;
                if (b == null || b.PropertyName != "Text" || e.Action != System.ComponentModel.CollectionChangeAction.Add) return;
                b.Format += (o, a) =>
                {
                    var key = a.Value as ObjectKey;
                    if (key == null) return;
                    if (ObjectType == null) ObjectType = key.ClassType;
                    Value = key;
                    a.Value = SelectedText.Text;
                };
                b.Parse += (o, a) => { if (a.DesiredType == typeof(ObjectKey)) a.Value = Value; };
            };
        }

        public event EventHandler ValueChanged;

        /// <summary>The operator opens the list and picks the object at the index (the host's --input).</summary>
        public void Pick(int index)
        {
            Fill();
            list.SelectedIndex = index;
            Commit();
        }

        private void Commit()
        {
            var o = list.SelectedItem as DataServiceObject;
            Value = o == null ? null : o.ObjectKey;
            base.Text = o == null ? string.Empty : o.Name;
            var h = ValueChanged;
            if (h != null) h(this, EventArgs.Empty);
        }

        public Type ObjectType { get; set; }
        public string WhereClause { get; set; }
        public object[] WhereArgs { get; set; }
        public string GroupWhereClause { get; set; }
        public SelectionControlType DialogType { get; set; }
        public ObjectKey Value
        {
            get { return value; }
            set
            {
                this.value = value;
                // The picked object's name shows in SelectedText (ITV2 client 124 reads it).
                var picked = value == null ? null : ClientServerConnection.Instance.FindObject(value) as DataServiceObject;
                SelectedText.Text = picked == null ? string.Empty : picked.Name ?? string.Empty;
                // ... and in the list, picked, before the list is opened.
                var shown = list.SelectedItem as DataServiceObject;
                if (shown != null && Equals(shown.ObjectKey, value)) return;
                list.Items.Clear();
                if (picked != null) list.SelectedIndex = list.Items.Add(picked);
            }
        }
        public override string Text { get { return base.Text; } set { base.Text = value; list.Text = value; } }
        public bool ReadOnly { get { return !list.Enabled; } set { list.Enabled = !value; } }
        public IClientComponent ClientComp { get; set; }
        public string[] ValidPropertyList { get; set; }
        public object ValidProperties { get; set; }
        public object SelectionColumns { get; set; }
        public object StaticDisplayList { get; set; }
        public object Info { get; set; }
        public int ObjectCountThreshold { get; set; }
        public bool GroupsEnabled { get; set; }
        public bool ObjectsEnabled { get; set; }
        public bool GlobalOnlyOverride { get; set; }
        public bool ShowHelp { get; set; }
        public bool EnableGroupToolbar { get; set; }
        public bool EnableGroupButton { get; set; }
        public bool EnableObjectsButton { get; set; }
        public bool EnableNewButton { get; set; }
        public bool DisableNewOption { get; set; }
        public bool NoFilter { get; set; }
        public bool LocalOnly { get; set; }
        public bool IsTemplate { get; set; }
        /// <summary>Raised when a pick is accepted; the grid hosting the control as a cell editor (BelreRen client 074).</summary>
        public event EventHandler AcceptHandler;
        public System.Windows.Forms.DataGridView EditingControlDataGridView { get; set; }
        /// <summary>The picked objects' text box and keys, which an editor may clear (Veldadex client 071).</summary>
        public System.Windows.Forms.TextBox SelectedText { get; } = new System.Windows.Forms.TextBox();
        public List<ObjectKey> SelectedList { get; } = new List<ObjectKey>();
        // Members the ITV2 client's personnel association (124) uses: the picker dialog (a list of the objects of the type
        // matching WhereClause, OK and Cancel); OK keeps the objects picked in SelectedList.
        public bool ObjectsShown { get; set; }
        public bool MultiSelect { get; set; }
        public bool EnableToolbar { get; set; }
        public HelpProvider FormHelpProvider { get; set; }
        public ErrorProvider FormErrorProvider { get; set; }
        public void SetCollectionArgs(object args) { }
        public DialogResult DoSelectionControl(Type objectType)
        {
            ObjectType = objectType;
            using (var dialog = new Form { Name = "selectionDialog", Text = objectType.Name })
            {
                var found = new ListBox { Name = "selectionList", Dock = DockStyle.Fill, DisplayMember = "Name", SelectionMode = MultiSelect ? SelectionMode.MultiExtended : SelectionMode.One };
                found.Items.AddRange(Found().ToArray());
                var ok = new Button { Name = "selectionOK", Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                var cancel = new Button { Name = "selectionCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
                dialog.Controls.AddRange(new Control[] { found, ok, cancel });
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                DialogResult result = dialog.ShowDialog();
                SelectedList.Clear();
                if (result == DialogResult.OK) SelectedList.AddRange(found.SelectedItems.Cast<DataServiceObject>().Select(o => o.ObjectKey));
                return result;
            }
        }
        public int SelectedCount { get { return SelectedList.Count; } }
        public ListViewItem this[int index]
        {
            get
            {
                var o = ClientServerConnection.Instance.FindObject(SelectedList[index]) as DataServiceObject;
                return new ListViewItem(o == null ? string.Empty : o.Name) { Tag = SelectedList[index] };
            }
        }

        private void Fill()
        {
            list.Items.Clear();
            list.Items.AddRange(Found().ToArray());
        }

        private IEnumerable<DataServiceObject> Found()
        {
            if (ObjectType == null) return new DataServiceObject[0];
            var found = ClientServerConnection.Instance.FindCollection(ObjectType, WhereClause ?? string.Empty, WhereArgs ?? new object[0]) as System.Collections.IEnumerable;
            return found == null ? new DataServiceObject[0] : found.OfType<DataServiceObject>();
        }
    }

    /// <summary>A grid column of selection cells, picking objects of ObjectType (matching WhereClause/WhereArgs).</summary>
    public class DataGridViewSelectionColumn : DataGridViewColumn
    {
        public DataGridViewSelectionColumn() : base(new DataGridViewSelectionCell()) { }
        public Type ObjectType { get; set; }
        public string WhereClause { get; set; }
        public object[] WhereArgs { get; set; }
        public SelectionControlType DialogType { get; set; }
        public object SelectionColumns { get; set; }
        public string GroupWhereClause { get; set; }
        public object ValidProperties { get; set; }
        public bool EnableGroupButton { get; set; }
        public bool EnableNewButton { get; set; }
        public bool GlobalOnlyOverride { get; set; }
        public bool IsTemplate { get; set; }
        public bool LocalOnly { get; set; }
        public bool NoFilter { get; set; }
    }

    /// <summary>A grid cell whose value is the picked object as a ListViewItem (its name, Tag = its key), edited with a
    /// SelectionControl of the column's object type; a stored object's key set as the value becomes that item. The key, set
    /// or picked, is the cell's Tag too (as 071's DOP editor reads a loaded row's matrices, 124's panel editor a slot's zone).</summary>
    public class DataGridViewSelectionCell : DataGridViewTextBoxCell
    {
        public ObjectKey ObjectKey { get { var item = Value as ListViewItem; return item == null ? null : item.Tag as ObjectKey; } }
        public override Type EditType { get { return typeof(DataGridViewSelectionEditingControl); } }
        public override Type ValueType { get { return typeof(ListViewItem); } }

        protected override bool SetValue(int rowIndex, object value)
        {
            var key = value as ObjectKey ?? (value is ListViewItem ? ((ListViewItem)value).Tag as ObjectKey : null);
            if (key != null) Tag = key;
            return base.SetValue(rowIndex, value is ObjectKey ? Item(key) : value);
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            var item = value as ListViewItem;
            return item == null ? string.Empty : item.Text;
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            var picker = (SelectionControl)DataGridView.EditingControl;
            var column = OwningColumn as DataGridViewSelectionColumn;
            if (column != null)
            {
                picker.ObjectType = column.ObjectType;
                picker.WhereClause = column.WhereClause;
                picker.WhereArgs = column.WhereArgs;
                picker.DialogType = column.DialogType;
            }
            picker.Value = ObjectKey;
        }

        /// <summary>The value committed from the editing control: the object picked there.</summary>
        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter formattedValueTypeConverter, System.ComponentModel.TypeConverter valueTypeConverter)
        {
            var picker = DataGridView == null ? null : DataGridView.EditingControl as SelectionControl;
            return picker == null ? Value : picker.Value == null ? null : Item(picker.Value);
        }

        private static ListViewItem Item(ObjectKey key)
        {
            var picked = ClientServerConnection.Instance.FindObject(key) as DataServiceObject;
            return new ListViewItem(picked == null ? key.ToString() : picked.Name) { Tag = key };
        }
    }

    /// <summary>The selection cell's editing control: a SelectionControl that marks the cell changed when an object is picked.</summary>
    public class DataGridViewSelectionEditingControl : SelectionControl, IDataGridViewEditingControl
    {
        public DataGridViewSelectionEditingControl()
        {
            ValueChanged += (s, e) =>
            {
                EditingControlValueChanged = true;
                if (EditingControlDataGridView != null) EditingControlDataGridView.NotifyCurrentCellDirty(true);
            };
        }

        public object EditingControlFormattedValue { get { return SelectedText.Text; } set { } }
        public int EditingControlRowIndex { get; set; }
        public bool EditingControlValueChanged { get; set; }
        public Cursor EditingPanelCursor { get { return Cursors.Default; } }
        public bool RepositionEditingControlOnValueChange { get { return false; } }
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle) { }
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            return (keyData & Keys.KeyCode) == Keys.Up || (keyData & Keys.KeyCode) == Keys.Down || !dataGridViewWantsInputKey;
        }
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) { return SelectedText.Text; }
        public void PrepareEditingControlForEdit(bool selectAll) { }
    }

    /// <summary>Args of the triggers control's SelectedPropertyValueChanging.</summary>
    public class ActionControlEventArgs : EventArgs
    {
        public string Property { get; set; }
        public object Value { get; set; }
        public bool Cancel { get; set; }
    }

    /// <summary>The triggers control: rows of (property, value, action) for the object being edited, the
    /// actions allowed being those added by AddActionConstraint.</summary>
    public class ActionControl : UserControl
    {
        public delegate void SelectedPropertyValueChangingHandler(object sender, ActionControlEventArgs e);
        public event SelectedPropertyValueChangingHandler SelectedPropertyValueChanging;

        private readonly System.Windows.Forms.DataGridView grid = new System.Windows.Forms.DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };
        private readonly List<Tuple<Type, bool, string, object[], bool>> constraints = new List<Tuple<Type, bool, string, object[], bool>>();

        public ActionControl()
        {
            grid.Columns.Add("Property", "Property");
            grid.Columns.Add("Value", "Value");
            grid.Columns.Add("Action", "Action");
            Controls.Add(grid);
            grid.CellValueChanged += (s, e) =>
            {
                var h = SelectedPropertyValueChanging;
                if (h != null && e.RowIndex >= 0 && e.ColumnIndex == 1)
                    h(this, new ActionControlEventArgs { Property = Convert.ToString(grid.Rows[e.RowIndex].Cells[0].Value), Value = grid.Rows[e.RowIndex].Cells[1].Value });
            };
        }

        public List<string> ValidProperties { get; set; }
        public ActionFilterTypes ActionFilterType { get; set; }
        public bool EnablePropertyValueColumns { get; set; }
        public bool EnableScheduleColumn { get; set; }
        public bool Resettable { get; set; }

        /// <summary>The action types that can be picked, with their where-clauses.</summary>
        public IList<Tuple<Type, bool, string, object[], bool>> ActionConstraints { get { return constraints; } }

        public void AddActionConstraint(Type actionType, bool allowed, string whereClause, object[] whereArgs, bool outsideTimeSpec)
        {
            constraints.Add(Tuple.Create(actionType, allowed, whereClause, whereArgs, outsideTimeSpec));
        }
    }
}

namespace LanneDex.CrossFire.Client.Actions
{
    /// <summary>The action "activate an event" a trigger row can run.</summary>
    public class ActivateEvent { }

    /// <summary>The action "activate an event outside a time specification".</summary>
    public class ActivateEventOutsideTimeSpec { }
}
