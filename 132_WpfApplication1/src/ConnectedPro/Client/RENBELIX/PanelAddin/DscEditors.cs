using System.Data;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace ConnectedPro.Client.RENBELIX.PanelAddin
{
    /// <summary>
    /// Base of the panel add-in's editors (the "Edit" UI rows of PaneAddin.UITypeNames): the host
    /// creates the editor and initializes it with the edited object ("DataObject": a CoreDSO or an
    /// XML object identifier); the editor shows the object's lite in an editor container whose
    /// panels CreatePanels gives.
    /// </summary>
    public abstract class DscLiteEditor : UserControlBase
    {
        private EditorContainer _content;

        /// <summary>The lite being edited (null when the arguments named no object).</summary>
        public object DataObject { get; private set; }

        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
            CoreDSO coreDso = Utilities.GetArgValue<object>(optionalArgs, "DataObject", null) as CoreDSO;
            string identifier = Utilities.GetArgValue<object>(optionalArgs, "DataObject", null) as string;
            if (coreDso == null && !string.IsNullOrEmpty(identifier) && identifier.Contains(","))
            {
                coreDso = ClientServerConnection.Instance.FindCoreDSO(GuiStaticLibrary.XmlDeserializeObjectIdentifier(identifier), false) as CoreDSO;
            }
            if (coreDso == null)
            {
                return;
            }
            DataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDso);
            DataContext = DataObject;
            _content = EditorContainer.CreateGui(CreatePanels(), DataObject);
            _content.Initialize(appServices, uniqueInstance, optionalArgs);
            _content.ValidateCoreDSO += (sender, e) => sender is CoreDSO;
            Content = _content;
        }

        /// <summary>The editor's panels; the base shows the name and description.</summary>
        protected virtual UserControl[] CreatePanels()
        {
            return new UserControl[] { new NameDescriptionControl(true) };
        }

        public override void PublishEventsAndMethods()
        {
        }

        public override void Shutdown()
        {
            if (_content != null)
            {
                _content.Dispose();
                _content = null;
            }
            base.Shutdown();
        }
    }

    /// <summary>The "Edit" UI of a keypad: the panel's virtual keypad for that keypad object.</summary>
    public class KeypadViewer : UserControlBase
    {
        private WpfApplication1.DSCKeypad _keypad;

        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
            CoreDSO keypad = Utilities.GetArgValue<object>(optionalArgs, "DataObject", null) as CoreDSO;
            if (keypad == null)
            {
                return;
            }
            _keypad = new WpfApplication1.DSCKeypad { Keypad = keypad };
            Content = _keypad;
        }

        public override void PublishEventsAndMethods()
        {
        }

        public override void Shutdown()
        {
            if (_keypad != null)
            {
                _keypad.Close();
                _keypad = null;
            }
            base.Shutdown();
        }
    }
}

namespace ConnectedPro.Client.RENBELIX.PanelAddin.Actions
{
    /// <summary>Editor of a DSC arm command action (DSCArmedCommandLite).</summary>
    public class DSCArmedCommandEdit : DscLiteEditor { }

    /// <summary>Editor of a DSC disarm command action (DSCDisarmedCommandLite).</summary>
    public class DSCDisarmedCommandEdit : DscLiteEditor { }

    /// <summary>Editor of a DSC command-output action (DSCCommandOutputCommandLite).</summary>
    public class DSCCommandOutputCommandEdit : DscLiteEditor { }

    /// <summary>Editor of a DSC fire/auxiliary/panic alarm action (DSCFAPAlarmCommandLite).</summary>
    public class DSCFAPAlarmCommandEdit : DscLiteEditor { }
}

namespace LanneDex.NextGen.PaneAddin
{
    /// <summary>Editor of a DSC panel (PanelLite): name, description and the panel's settings as the lite holds them.</summary>
    public class Edit : ConnectedPro.Client.RENBELIX.PanelAddin.DscLiteEditor { }
}
