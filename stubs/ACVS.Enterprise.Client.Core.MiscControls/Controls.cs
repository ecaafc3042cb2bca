// Stand-ins for the TORLEVO client's editor controls our add-ins place: the editor container, the
// loading placeholder, the name/description and object-group panels, the object selector, the
// data grid (TORLEVO.Enterprise.Client.Core.Misc) and the class state image
// (TORLEVO.Enterprise.Client.Core.MiscControls). Plain WPF elements with the members called.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using TORLEVO.Enterprise.Client.Framework.Interfaces;

namespace TORLEVO.Enterprise.Client.Core.Misc
{
    public delegate bool ValidateCoreDsoHandler(object sender, EventArgs e);

    /// <summary>Hosts an editor's panels over one data object; the host's save raises ValidateCoreDSO.</summary>
    public class EditorContainer : TORLEVO.Enterprise.Client.Framework.AddIn.UserControlBase, IDisposable
    {
        /// <summary>The handler the host's save calls (the TK elevator add-ins name this nested type).</summary>
        public delegate bool ValidateEventHandler(object sender, EventArgs e);

        public event ValidateEventHandler ValidateCoreDSO;

        /// <summary>The container's save buttons (an editor may hide them).</summary>
        public Button SaveButton { get; } = new Button();
        public Button SaveNewButton { get; } = new Button();

        public IList<UserControl> Panels { get; private set; } = new List<UserControl>();

        public static EditorContainer CreateGui(UserControl[] panels, object dataObject)
        {
            var container = new EditorContainer { DataContext = dataObject };
            var stack = new StackPanel();
            foreach (UserControl panel in panels)
            {
                // Each panel that has a DataObject property edits the container's object.
                var dataObjectProperty = panel.GetType().GetProperty("DataObject");
                if (dataObjectProperty != null && dataObjectProperty.CanWrite) { dataObjectProperty.SetValue(panel, dataObject, null); }
                container.Panels.Add(panel);
                stack.Children.Add(panel);
            }
            container.Content = stack;
            return container;
        }

        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            foreach (UserControl panel in Panels)
            {
                var client = panel as ISystemClient;
                if (client != null) { client.Initialize(appServices, uniqueInstance, optionalArgs); }
            }
        }

        public void Dispose() { }
    }

    public class LoadingControl : UserControl
    {
        public string LoadingText { get; set; }
    }

    public class NameDescriptionControl : UserControl
    {
        public NameDescriptionControl(bool innerControl) { }
        public bool ShowEnabled { get; set; }
    }

    public class ObjectGroupControl : UserControl
    {
        public ObjectGroupControl(bool expanded) { }
        public void OnDataObjectInitialized() { }
    }

    /// <summary>A dialog listing objects of the given lite types to pick from.</summary>
    public class ObjectSelectorWindow : Window
    {
        public ObjectSelectorWindow(IEnumerable<Type> liteTypes, bool showAll)
        {
        }
        /// <summary>A selector over the objects of one lite type matching a where-clause (108).</summary>
        public ObjectSelectorWindow(Type liteType, string whereClause, object[] arguments, bool showAll)
        {
        }
        public SelectionMode ObjectSelectionMode { get; set; }
        public List<object> SelectedObjectList { get; } = new List<object>();
    }

    public class CustomDataGrid : DataGrid
    {
    }
}

namespace TORLEVO.Enterprise.Client.Core.MiscControls
{
    /// <summary>The image of a class (and its states), by resource keys.</summary>
    public partial class StateImageBase : Image
    {
        public string[] StateImageKeys { get; set; }
        public string[] StateImageDescriptionKeys { get; set; }
    }
}
