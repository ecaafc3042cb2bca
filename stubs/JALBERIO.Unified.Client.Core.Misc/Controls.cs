// Stand-ins for the JALBERIO client's editor controls our add-ins place: the editor container, the
// loading placeholder, the name/description panel and the object selector. Plain WPF elements with
// the members called.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Framework.Interfaces;

namespace JALBERIO.Unified.Client.Core.Misc
{
    public delegate bool ValidateCoreDsoHandler(object sender, EventArgs e);

    /// <summary>Hosts an editor's panels over one data object; the host's save raises ValidateCoreDSO.</summary>
    public class EditorContainer : UserControl, IDisposable
    {
        public delegate bool ValidateEventHandler(object sender, EventArgs e);

        public event ValidateEventHandler ValidateCoreDSO;

        /// <summary>The container's save buttons (an editor may hide them).</summary>
        public Button SaveButton { get; } = new Button();
        public Button SaveNewButton { get; } = new Button();
        public Button CloseButton { get; } = new Button();

        public IList<UserControl> Panels { get; private set; } = new List<UserControl>();
        /// <summary>The object the container edits.</summary>
        public object DataObject { get; set; }

        public static EditorContainer CreateGui(UserControl[] panels, object dataObject)
        {
            var container = new EditorContainer { DataContext = dataObject, DataObject = dataObject };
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

        /// <summary>Initialises each panel that is a system client, with the editor's services and arguments.</summary>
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

    public class NameDescriptionControl : EditorSprite
    {
        public NameDescriptionControl(bool innerControl) { }
        public bool ShowEnabled { get; set; }
        /// <summary>Whether the name and description entered pass the host's checks; the stand-in checks nothing (058).</summary>
        public bool IsValid { get { return true; } }
        /// <summary>The longest description the panel accepts (020).</summary>
        public int MaxDescriptionLength { get; set; }
        public int MaxNameLength { get; set; }
        public bool ReadOnlyName { get; set; }
    }

    /// <summary>A dialog listing objects of a type (filtered by a where-clause) to pick from.</summary>
    public class ObjectSelectorWindow : Window
    {
        public ObjectSelectorWindow(Type liteType, string whereClause, object[] arguments, bool showAll)
        {
        }
        /// <summary>A selector over the objects of the given lite types.</summary>
        public ObjectSelectorWindow(IEnumerable<Type> liteTypes, bool showAll)
        {
        }
        public SelectionMode ObjectSelectionMode { get; set; }
        public List<object> SelectedObjectList { get; } = new List<object>();
    }
}
