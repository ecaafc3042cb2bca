/*
 * Edits a DRATENEXElevatorDirectCallLite with a name/description header and a UserTypeDetails
 * panel. Initialize must run first: it stores the host arguments and resolves the data object.
 * Edit_Loaded then builds the editor container once, using those arguments. The container's
 * ValidateCoreDSO event routes saving to the details panel. Compare and Serialize work on the same
 * resolved object, and Shutdown disposes the container.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework.AddIn;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using Utilities = TORLEVO.Enterprise.Client.Framework.Interfaces.Utilities;

namespace BRAVEBEX.Enterprise.Elevator.TK.UserTypeAddin
{
    /// <summary>
    /// The TK user type editor the Edit verb opens: the name/description header and the user type details (VIP
    /// group). The host's save raises ValidateCoreDSO, which runs the details' SaveReceiver.
    /// </summary>
    public partial class Edit : UserControlBase, IDisposable
    {
        private IAppServices _appServices;
        private string _uniqueInstance;
        private DataSet _optionalArgs;
        private DRATENEXElevatorDirectCallLite _dataObject;
        private UserTypeDetails _userTypeDetails;
        private EditorContainer _content;

        public Edit()
        {
            InitializeComponent();
            Loaded += Edit_Loaded;
        }

        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>Reads the object from the "DataObject" argument (a CoreDSO or its identifier as XML).</summary>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
            _appServices = appServices;
            _uniqueInstance = uniqueInstance;
            _optionalArgs = optionalArgs;

            // The default is a plain object, so a missing argument is not a CoreDSO and falls
            // through to the string check.
            var dataObjectId = Utilities.GetArgValue(_optionalArgs, "DataObject", new object());
            CoreDSO coreDso = dataObjectId as CoreDSO;
            // A non-CoreDSO value is read as a string, and only a string containing a comma is
            // treated as a serialized identifier. The default "0" has no comma, so a missing
            // argument skips the lookup.
            if (coreDso == null && Utilities.GetArgValue(_optionalArgs, "DataObject", "0").Contains(","))
            {
                var os = GuiStaticLibrary.XmlDeserializeObjectIdentifier(Utilities.GetArgValue(_optionalArgs, "DataObject", "0"));
                // The as cast gives null when nothing usable is found, and the editor then stays
                // empty.
                coreDso = ClientServerConnection.Instance.FindCoreDSO(os, false) as CoreDSO;
            }

            if (coreDso != null)
            {
                // An object that is not a DRATENEXElevatorDirectCallLite leaves _dataObject null,
                // and Edit_Loaded then builds nothing.
                _dataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDso) as DRATENEXElevatorDirectCallLite;
                DataContext = _dataObject;
            }
        }

        private void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            // Unhooking first means a later Loaded event, such as one raised when the control
            // re-enters the visual tree, cannot build a second container.
            Loaded -= Edit_Loaded;
            if (_dataObject == null)
            {
                return;
            }

            var headerEditor = new NameDescriptionControl(true);
            _userTypeDetails = new UserTypeDetails(true);
            // The header and details panels are passed in that order and bound to the same object.
            _content = EditorContainer.CreateGui(new UserControl[] { headerEditor, _userTypeDetails }, _dataObject);
            _content.Initialize(_appServices, _uniqueInstance, _optionalArgs);
            // Saving is wired only after the container is initialized, and only here, so
            // _userTypeDetails is always set whenever ValidateCoreDSO can run.
            _content.ValidateCoreDSO += ValidateCoreDSO;
            _grid.Children.Add(_content);
        }

        /// <summary>The host's save: the panels write their values into the object, or the save is refused.</summary>
        private bool ValidateCoreDSO(object sender, EventArgs e)
        {
            var coreDso = sender as CoreDSO;
            // A sender that is not a CoreDSO refuses the save without calling SaveReceiver.
            return (coreDso != null) && _userTypeDetails.SaveReceiver(coreDso);
        }

        public override bool Compare(DataSet args, bool subset)
        {
            return GuiStaticLibrary.EditorCompare(_dataObject, args);
        }

        public override System.Xml.XPath.IXPathNavigable Serialize(System.Xml.XPath.IXPathNavigable doc)
        {
            return GuiStaticLibrary.SerializeOptionalArgs(doc, _dataObject);
        }

        public override void Shutdown()
        {
            base.Shutdown();
            // Shutdown runs the base shutdown before disposing the container.
            Dispose();
        }

        public void Dispose()
        {
            // _content is null when Loaded never ran or found no data object.
            if (_content != null)
            {
                _content.Dispose();
            }
        }
    }
}
