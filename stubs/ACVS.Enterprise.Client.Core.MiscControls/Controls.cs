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
    public class EditorContainer : UserControl, IDisposable
    {
        public event ValidateCoreDsoHandler ValidateCoreDSO;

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

        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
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
        public ObjectSelectorWindow(List<Type> liteTypes, bool showAll)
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
    public class StateImageBase : Image
    {
        public string[] StateImageKeys { get; set; }
        public string[] StateImageDescriptionKeys { get; set; }
    }
}
