using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using IntrusionLiteObjects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using NameDescriptionControl = JALBERIO.Unified.Client.Core.Misc.NameDescriptionControl;

namespace IntrusionPanelAddin
{
    /// <summary>
    /// The edit screen of an ITV2 panel: name and description, the panel's connection settings
    /// (IntrusionPanelExpander), its status, troubles, virtual zones and late-to-open settings,
    /// over one Itv2PanelLite. A save is refused while the panel synchronizes; otherwise the panel
    /// expander checks and writes the panel details and its result decides the save.
    /// </summary>
    public partial class IntrusionPanelEdit : UserControlBase, INotifyPropertyChanged, IDisposable
    {
        public static readonly DependencyProperty TabDisplayNameProperty = DependencyProperty.Register("TabDisplayName",
            typeof(object), typeof(IntrusionPanelEdit), new UIPropertyMetadata(""));

        public static readonly DependencyProperty TabImageProperty = DependencyProperty.Register("TabImage",
            typeof(ImageSource), typeof(IntrusionPanelEdit), new UIPropertyMetadata(null));

        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject",
            typeof(object), typeof(IntrusionPanelEdit));

        private Itv2PanelLite dataObject;
        private IAppServices appServices;
        private string uniqueInstance;
        private DataSet optionalArgs;
        private NameDescriptionControl nameDescriptionControl;
        private IntrusionPanelExpander panelExpander;
        private LateToOpenExpander lateToOpenExpander;
        private EditorContainer content = new EditorContainer();
        private LoadingControl loadingControl;
        private string header;

        public IntrusionPanelEdit()
        {
            InitializeComponent();
            this.Loaded += EditLoaded;
        }

        public override void PublishEventsAndMethods()
        {
        }

        public override void Shutdown()
        {
            loadingControl = null;
            base.Shutdown();
            Dispose();
        }

        /// <summary>
        /// The "DataObject" argument is the panel's CoreDSO or its serialised object identifier
        /// (recognised by a comma); with neither, the screen stays on the loading placeholder.
        /// </summary>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
            this.appServices = appServices;
            this.uniqueInstance = uniqueInstance;
            this.optionalArgs = optionalArgs;

            object obj = null;
            CoreDSO dso = Utilities.GetArgValue<object>(optionalArgs, "DataObject", obj) as CoreDSO;
            if (dso == null && Utilities.GetArgValue<string>(optionalArgs, "DataObject", "0").Contains(","))
            {
                var objectId = GuiStaticLibrary.XmlDeserializeObjectIdentifier(Utilities.GetArgValue<string>(optionalArgs, "DataObject", "0"));
                dso = ClientServerConnection.Instance.FindCoreDSO(objectId, false) as CoreDSO;
            }

            if (dso != null)
            {
                dataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(dso) as Itv2PanelLite;
                var tabImage = appServices.CreateUIElement(GuiStaticLibrary.GetClientTypeFromDsoType(dso.TypeFullName), "ClassImage", null) as Image;
                if (tabImage != null)
                {
                    TabImage = tabImage.Source;
                }
                if (dataObject != null)
                {
                    TabDisplayName = string.IsNullOrEmpty(dataObject.Name) ? ManagedResources.FindResourceString("ITV2Addin_NewPanelTab") : dataObject.Name;
                    DataObject = dataObject;
                    DataContext = dataObject;
                }
            }
            header = Utilities.GetArgValue<string>(optionalArgs, "Header", string.Empty);
        }

        private void EditLoaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= EditLoaded;
            if (DataObject != null)
            {
                nameDescriptionControl = new NameDescriptionControl(true) { ShowEnabled = true, IsEnabled = true };
                panelExpander = new IntrusionPanelExpander(false);
                UserControl[] panels =
                {
                    nameDescriptionControl,
                    panelExpander,
                    new PanelStatusExpander(false),
                    new PanelSystemTroublesStatusExpander(false),
                    new PanelServiceTroublesStatusExpander(false),
                    new VirtualZonesExpander(false),
                    lateToOpenExpander = new LateToOpenExpander(false)
                };
                content = EditorContainer.CreateGui(panels, DataObject);
                content.Initialize(appServices, uniqueInstance, optionalArgs);
                content.ValidateCoreDSO += ValidateCoreDSO;
                _grid.Children.Add(content);

                // While the panel synchronizes its settings cannot be edited.
                bool synchronizing = IsSynchronizing();
                foreach (UserControl panel in panels)
                {
                    panel.IsEnabled = !synchronizing;
                }
                content.Visibility = Visibility.Visible;
            }
            else
            {
                loadingControl = new LoadingControl { LoadingText = header };
                _grid.Children.Add(loadingControl);
            }
            content.SaveNewButton.Visibility = Visibility.Collapsed;
        }

        private bool IsSynchronizing()
        {
            return dataObject != null
                && (dataObject.SynchronizationStatus == SynchronizationStatusLiteEnum.Synchronizing
                    || dataObject.SynchronizationStatus == SynchronizationStatusLiteEnum.StartSynchronization);
        }

        /// <summary>
        /// Runs before the container saves: false (with a message) while the panel synchronizes,
        /// false for a sender that is not a CoreDSO, else each expander's save: the panel's
        /// check-and-write, then the late-to-open hours' check.
        /// </summary>
        private bool ValidateCoreDSO(object sender, EventArgs e)
        {
            if (IsSynchronizing())
            {
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2PanelSynchronizationInProgressError"),
                    ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            var coreDso = sender as CoreDSO;
            if (coreDso == null || panelExpander == null)
            {
                return false;
            }
            return panelExpander.SavePanelDetails(coreDso) && lateToOpenExpander.SaveObject(coreDso);
        }

        public object TabDisplayName
        {
            get { return GetValue(TabDisplayNameProperty); }
            set { SetValue(TabDisplayNameProperty, value); }
        }

        public ImageSource TabImage
        {
            get { return (ImageSource)GetValue(TabImageProperty); }
            set { SetValue(TabImageProperty, value); }
        }

        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set { SetValue(DataObjectProperty, value); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public override System.Xml.XPath.IXPathNavigable Serialize(System.Xml.XPath.IXPathNavigable doc)
        {
            return GuiStaticLibrary.SerializeOptionalArgs(doc, dataObject);
        }

        public void Dispose()
        {
            if (content != null) content.Dispose();
            GC.SuppressFinalize(this);
        }
    }
}
