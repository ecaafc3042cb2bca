/*
 * Initialize resolves the lite from the "DataObject" argument and keeps the services, instance
 * name and arguments. The Loaded handler later builds the editor container from these, so
 * Initialize must run before the control loads or the screen stays empty. Serialize writes the
 * same lite back into the arguments, and Shutdown disposes the container.
 */
using System;
using System.Data;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.DlmAddin
{
    /// <summary>
    /// Edit screen TelmerioDlmAddin registers for the default landing matrix (UITypeNames, verb "Edit").
    /// Built as the other Telmerio editors (034, 045): the DataObject argument (a CoreDSO or an object
    /// identifier in XML) gives the lite; its name and description are edited in the editor container,
    /// whose save writes the lite's data object. The matrix values are kept as they are.
    /// </summary>
    public partial class Edit : UserControlBase, IDisposable
    {
        private TelmerioEsDefaultLandingMatrixLite _dataObject;
        private IAppServices _appServices;
        private string _uniqueInstance;
        private DataSet _optionalArgs;
        private EditorContainer _content;

        public Edit()
        {
            InitializeComponent();
            Loaded += Edit_Loaded;
        }

        /// <summary>The default landing matrix being edited.</summary>
        public object DataObject
        {
            get { return _dataObject; }
        }

        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
            _appServices = appServices;
            _uniqueInstance = uniqueInstance;
            _optionalArgs = optionalArgs;

            // The argument is tried twice: first as a CoreDSO, then as an XML object identifier
            // that is looked up through the server connection.
            CoreDSO coreDso = Utilities.GetArgValue<object>(optionalArgs, "DataObject", null) as CoreDSO;
            if (coreDso == null)
            {
                string identifier = Utilities.GetArgValue<object>(optionalArgs, "DataObject", null) as string;
                if (!string.IsNullOrEmpty(identifier))
                {
                    coreDso = ClientServerConnection.Instance.FindCoreDSO(GuiStaticLibrary.XmlDeserializeObjectIdentifier(identifier), false) as CoreDSO;
                }
            }
            // If neither form resolves, _dataObject stays null and DataContext is left untouched.
            // If the resolved object is not this lite type, both become null.
            if (coreDso != null)
            {
                _dataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDso) as TelmerioEsDefaultLandingMatrixLite;
                DataContext = _dataObject;
            }
        }

        private void Edit_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Unsubscribing first means the container is built only once, even if the control is
            // loaded again after leaving the visual tree.
            Loaded -= Edit_Loaded;
            if (_dataObject == null)
            {
                return;
            }
            var nameDescription = new NameDescriptionControl(true) { ShowEnabled = false, IsEnabled = true };
            _content = EditorContainer.CreateGui(new UserControl[] { nameDescription }, _dataObject);
            // The container gets the same services, instance name and arguments that Initialize
            // stored, so it works on the lite shown here.
            _content.Initialize(_appServices, _uniqueInstance, _optionalArgs);
            _grid.Children.Add(_content);
        }

        public override System.Xml.XPath.IXPathNavigable Serialize(System.Xml.XPath.IXPathNavigable doc)
        {
            return GuiStaticLibrary.SerializeOptionalArgs(doc, _dataObject);
        }

        public override void Shutdown()
        {
            base.Shutdown();
            Dispose();
        }

        public void Dispose()
        {
            // Nulling the field makes a second call do nothing, for example an explicit Dispose
            // after Shutdown.
            if (_content != null)
            {
                _content.Dispose();
                _content = null;
            }
        }
    }
}
