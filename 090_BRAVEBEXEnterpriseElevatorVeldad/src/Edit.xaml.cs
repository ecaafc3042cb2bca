/*
 * Builds an edit screen for an ElevatorLite. Initialize turns the "DataObject" argument into a
 * CoreDSO, either taken directly or looked up on the server connection from a serialized
 * identifier. It then converts that to the lite object, which becomes the DataContext. On the
 * first Loaded event, it stacks the header panel and the communication panel in an
 * EditorContainer, passes on the same initialization arguments, and hooks the save check.
 * Initialize must run before Loaded; otherwise _dataObject is still null, the handler has already
 * unhooked itself, and the grid stays empty. Shutdown disposes the container.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects;
using Utilities = JALBERIO.Unified.Client.Framework.Utilities;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.ElevatorAddin
{
    /// <summary>
    /// The elevator system editor the Edit verb opens: the name/description header and the communication panel.
    /// The host's save raises ValidateCoreDSO: group id, poll time, server addresses and a unique name are
    /// checked, then the addresses and flags are written into the elevator lite.
    /// </summary>
    public partial class Edit : UserControlBase, IDisposable
    {
        private IAppServices _appServices;
        private string _uniqueInstance;
        private DataSet _optionalArgs;
        private ElevatorLite _dataObject;
        private ElevatorReceiverCommunication _elevatorReceiverCommunication;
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

            // The fallback is a fresh plain object, so a missing argument makes the CoreDSO cast
            // below yield null instead of throwing.
            var dataObjectId = Utilities.GetArgValue(_optionalArgs, "DataObject", new object());
            CoreDSO coreDso = dataObjectId as CoreDSO;
            // Only a text value containing a comma is treated as a serialized identifier; a
            // missing argument reads as "0", which has no comma, so no lookup is made.
            if (coreDso == null && Utilities.GetArgValue(_optionalArgs, "DataObject", "0").Contains(","))
            {
                var os = GuiStaticLibrary.XmlDeserializeObjectIdentifier(Utilities.GetArgValue(_optionalArgs, "DataObject", "0"));
                coreDso = ClientServerConnection.Instance.FindCoreDSO(os, false) as CoreDSO;
            }

            if (coreDso != null)
            {
                // If the lite object is not an ElevatorLite, _dataObject stays null and Loaded
                // shows nothing.
                _dataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDso) as ElevatorLite;
                DataContext = _dataObject;
            }
        }

        private void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            // Unhooking first means a later Loaded event, such as after re-parenting, cannot add a
            // second container.
            Loaded -= Edit_Loaded;
            if (_dataObject == null)
            {
                return;
            }

            var headerEditor = new NameDescriptionControl(true);
            _elevatorReceiverCommunication = new ElevatorReceiverCommunication(true);
            _content = EditorContainer.CreateGui(new UserControl[] { headerEditor, _elevatorReceiverCommunication }, _dataObject);
            _content.Initialize(_appServices, _uniqueInstance, _optionalArgs);
            _content.ValidateCoreDSO += ValidateCoreDSO;
            _grid.Children.Add(_content);
        }

        /// <summary>The host's save: the panels write their values into the object, or the save is refused.</summary>
        private bool ValidateCoreDSO(object sender, EventArgs e)
        {
            var coreDso = sender as CoreDSO;
            // A sender that is not a CoreDSO refuses the save without calling SaveReceiver; the
            // panel field is always set here, because this handler is hooked only after it is
            // created.
            return (coreDso != null) && _elevatorReceiverCommunication.SaveReceiver(coreDso);
        }

        public override bool Compare(DataSet args, bool subset)
        {
            // The subset flag is ignored; comparison is against the current lite object only.
            return GuiStaticLibrary.EditorCompare(_dataObject, args);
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
            // _content stays null when Loaded never built the editor, so Shutdown on an empty
            // screen does nothing.
            if (_content != null)
            {
                _content.Dispose();
            }
        }
    }
}
