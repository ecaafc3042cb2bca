/*
 * Builds the OtisEsLite edit screen in code. Initialize accepts a CoreDSO or any non-empty string,
 * which it deserializes as an object identifier and looks up on the server. The result becomes the
 * lite DataContext. On the first Loaded event, it places three panels (name/description,
 * communication, status) in an EditorContainer inside a grid made here, and hooks the save check
 * to the communication panel. Initialize has to precede Loaded. Shutdown and Dispose both release
 * the container, at most once.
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

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.ElevatorAddin
{
    /// <summary>
    /// Edit screen TelmerioElevatorAddin registers for the elevator system (UITypeNames, verb "Edit"): the
    /// name/description panel, ElevatorReceiverCommunication (DEC type, server A/B addresses, exemption
    /// group) and ElevatorSystemStatus over the OtisEsLite the DataObject argument names (a CoreDSO, or an
    /// object identifier in XML). The editor container's save runs ElevatorReceiverCommunication.SaveReceiver
    /// on the object being saved; a failed check stops the save.
    /// </summary>
    public class Edit : UserControlBase, IDisposable
    {
        private readonly Grid _grid = new Grid();
        private OtisEsLite _dataObject;
        private ElevatorReceiverCommunication _details;
        private EditorContainer _content;
        private IAppServices _appServices;
        private string _uniqueInstance;
        private DataSet _optionalArgs;

        public Edit()
        {
            // The grid is empty until Loaded adds the container to it.
            Content = _grid;
            Loaded += Edit_Loaded;
        }

        /// <summary>The elevator system being edited.</summary>
        public object DataObject
        {
            // Null until Initialize finds a CoreDSO whose lite form is an OtisEsLite.
            get { return _dataObject; }
        }

        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
            _appServices = appServices;
            _uniqueInstance = uniqueInstance;
            _optionalArgs = optionalArgs;
            object argument = Utilities.GetArgValue<object>(optionalArgs, "DataObject", null);
            CoreDSO coreDso = argument as CoreDSO;
            // Unlike a comma test, any non-empty text is tried as an identifier; an empty string,
            // null or another object type skips the lookup, leaving the screen blank.
            if (coreDso == null && argument is string && ((string)argument).Length > 0)
            {
                coreDso = ClientServerConnection.Instance.FindCoreDSO(GuiStaticLibrary.XmlDeserializeObjectIdentifier((string)argument), false) as CoreDSO;
            }
            if (coreDso != null)
            {
                _dataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDso) as OtisEsLite;
                DataContext = _dataObject;
            }
        }

        private void Edit_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Unhooking keeps a repeated Loaded event from building a second container.
            Loaded -= Edit_Loaded;
            if (_dataObject == null)
            {
                return;
            }
            _details = new ElevatorReceiverCommunication(true);
            var nameDescription = new NameDescriptionControl(true) { ShowEnabled = false, IsEnabled = true };
            _content = EditorContainer.CreateGui(new UserControl[] { nameDescription, _details, new ElevatorSystemStatus(true) }, _dataObject);
            _content.Initialize(_appServices, _uniqueInstance, _optionalArgs);
            _content.ValidateCoreDSO += new EditorContainer.ValidateEventHandler(ValidateCoreDSO);
            _grid.Children.Add(_content);
        }

        /// <summary>The container's save check: ElevatorReceiverCommunication checks and writes the communication settings.</summary>
        private bool ValidateCoreDSO(object sender, EventArgs e)
        {
            var coreDso = sender as CoreDSO;
            // The save is refused when the sender is not a CoreDSO or the panel was never built;
            // SaveReceiver runs only when both are present.
            return coreDso != null && _details != null && _details.SaveReceiver(coreDso);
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
            if (_content != null)
            {
                _content.Dispose();
                // Clearing the field makes a second Dispose, for example after Shutdown, a no-op
                // instead of disposing the container twice.
                _content = null;
            }
        }
    }
}
