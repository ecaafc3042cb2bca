namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using LanneDex.CrossFire.Client.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;

    // The partition, zone and virtual-zone client components use these editors. The object's name,
    // description and enabled flag are the editor window's own fields; these show what the panel
    // reports for the object (read only: partitions and zones come from the panel's synchronization)
    // and save nothing more.

    /// <summary>Shows named read-only properties of the edited object.</summary>
    public class DalroMexObjectEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {
        private readonly TableLayoutPanel fields = new TableLayoutPanel { Name = "fields", Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
        private readonly string[] properties;
        private IDataServiceObject dataObject;

        protected DalroMexObjectEditor(params string[] properties)
        {
            this.properties = properties;
            Size = new Size(420, 220);
            Controls.Add(fields);
            foreach (string property in properties)
            {
                int row = fields.RowCount++;
                fields.Controls.Add(new Label { Text = property, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
                fields.Controls.Add(new TextBox { Name = "txt" + property, ReadOnly = true, Width = 200 }, 1, row);
            }
        }

        public ClientComponentFormBehavior Behavior
        {
            get { return new ClientComponentFormBehavior { ShowDefaultControls = true, ShowToolBar = true, ShowMaintenanceMode = true, EnabledCheckBoxEnabled = true }; }
        }

        public IDataServiceObject DataObject
        {
            get
            {
                return dataObject;
            }

            set
            {
                dataObject = value;
                foreach (string property in properties)
                {
                    object v = value == null ? null : value[property];
                    fields.Controls["txt" + property].Text = v == null ? string.Empty : Convert.ToString(v);
                }
            }
        }

        public void Saving(object sender, SaveObjectEventArgs args)
        {
        }

        public void Saved(object sender, SaveObjectEventArgs args)
        {
        }

        public void Canceled(object sender, EventArgs args)
        {
        }
    }

    /// <summary>The editor of an ITV2 partition.</summary>
    public class DalroMexPartitionEditor : DalroMexObjectEditor
    {
        public DalroMexPartitionEditor() : base("GroupNumber", "PartitionArmedState", "AlarmState", "ReadyState")
        {
        }
    }

    /// <summary>The editor of an ITV2 zone.</summary>
    public class DalroMexZoneEditor : DalroMexObjectEditor
    {
        public DalroMexZoneEditor() : base("ZoneNumber", "ZoneDefinition", "ZoneStatus", "BypassStatus")
        {
        }
    }

    /// <summary>The editor of an ITV2 virtual zone.</summary>
    public class DalroMexVirtualZoneEditor : DalroMexObjectEditor
    {
        public DalroMexVirtualZoneEditor() : base("ZoneNumber", "ZoneStatus")
        {
        }
    }
}
