// Stand-ins for the TORLEVO client members the TK (BelreRen) elevator add-ins (032 103 104 105 108) call:
// GuiStaticLibrary helpers (object identifiers, the CoreDSO behind a lite, show-all verb) and the state
// image's refresh hook.
using System;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Client.Framework.Contracts;

namespace TORLEVO.Enterprise.Client.Core.Misc
{
    public static partial class GuiStaticLibrary
    {
        /// <summary>The object identifier an editor argument carries as XML.</summary>
        public static ObjectIdentifier XmlDeserializeObjectIdentifier(string xml)
        {
            return TORLEVO.Enterprise.Client.Framework.Utilities.CoreExtensions.XmlDeserializeObjectIdentifier(xml);
        }

        /// <summary>The CoreDSO behind a lite (or the object itself when it is one).</summary>
        public static CoreDSO GetDataObject(object dataObject)
        {
            var lite = dataObject as DsoLiteBase;
            return lite != null ? lite.GetCoreDso() : dataObject as CoreDSO;
        }

        public static bool ProcessShowAllVerb(AddInVerb verb, IHost host)
        {
            if (verb == null || host == null) { return false; }
            return host.InvokeMethod(verb.AddInName, "*", "LayoutManager", "DisplayContent",
                TORLEVO.Enterprise.Client.Framework.Interfaces.Utilities.GenerateArgs("Type", verb.DataType, "Verb", "ShowAll")) != null;
        }
    }
}

namespace TORLEVO.Enterprise.Client.Core.MiscControls
{
    using LanneDex.CrossFire.Common.DataServiceLayer;

    public partial class StateImageBase
    {
        protected StateImageBase() { }

        protected StateImageBase(string[] stateImageKeys)
        {
            StateImageKeys = stateImageKeys;
        }

        protected CoreDSO _dataObject;
        protected int _currentKey;

        /// <summary>The object shown; setting it picks the state image.</summary>
        public CoreDSO DataObject
        {
            get { return _dataObject; }
            set { _dataObject = value; LoadCustomImage(); }
        }

        public int CurrentKey { get { return _currentKey; } }

        /// <summary>Sets _currentKey from _dataObject's state; the base keeps the class image.</summary>
        public virtual void LoadCustomImage() { }

        public virtual bool RequiresImageRefresh(CoreDSO dataObject) { return false; }
    }
}

namespace TORLEVO.Enterprise.Client.Core.Misc.HealthMonitoring
{
    using System.Collections.Generic;
    using JALBERIO.Unified.Client.Core.Misc;

    // The TORLEVO client's health-dashboard records as the TK elevator add-in (104) publishes them from
    // GetHealthInfo and GetJournalToAlertMaps: plain data holders, as the JALBERIO ones.

    public class HealthInfo
    {
        public List<DeviceInfoProperty> DeviceInfo { get; } = new List<DeviceInfoProperty>();
        public List<StatusInfoProperty> StatusInfo { get; } = new List<StatusInfoProperty>();
    }

    public class DeviceInfoProperty
    {
        public string PropertyName { get; set; }
        public string DisplayName { get; set; }
        public object PropertyValue { get; set; }
    }

    public class StatusInfoProperty
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public Type Type { get; set; }
        public Dictionary<int, StateInfo> States { get; set; }
        public StateInfo CurrentState { get; set; }
    }

    public class StateInfo
    {
        public object Value { get; set; }
        public HealthStates HealthState { get; set; }
        public string ResourceImageKey { get; set; }
        public string DisplayName { get; set; }
    }

    public class EnumInfo
    {
        public Type EnumType { get; set; }
        public string[] EnumValueNames { get; set; }
        public string[] TranslatedEnumValueNames { get; set; }
        public string TranslatedEnumTypeName { get; set; }
    }

    public static class HealthMonitoringHelper
    {
        /// <summary>The health-dashboard record of a communication state (value, health, "enum full name_member" key).</summary>
        public static StateInfo GetHealthStateInfo(CommunicationStateEnum state)
        {
            var info = JALBERIO.Unified.Client.Core.Misc.HealthMonitoringHelper.GetHealthStateInfo(state);
            return new StateInfo { Value = info.Value, HealthState = info.HealthState, ResourceImageKey = info.ResourceImageKey, DisplayName = info.DisplayName };
        }
    }
}

namespace TORLEVO.Enterprise.Client.Core.Misc
{
    using System.Windows;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using TORLEVO.Enterprise.Client.Framework.Contracts;

    public partial class AddInVerb
    {
        /// <summary>The handler a verb runs when chosen (the verb is the sender), as the TK add-ins (104) give it.</summary>
        public delegate bool ExecuteEventHandler(object sender, EventArgs e);

        // (the execute parameter of the full constructor has this type)
    }

    public static partial class GuiStaticLibrary
    {
        /// <summary>Asks the host's layout manager to show the editor of the object.</summary>
        public static bool DisplayEditor(IHost host, CoreDSO dataObject)
        {
            if (host == null || dataObject == null) { return false; }
            return host.InvokeMethod("*", "*", "LayoutManager", "DisplayContent",
                TORLEVO.Enterprise.Client.Framework.Interfaces.Utilities.GenerateArgs("Type", dataObject.TypeFullName, "Verb", "Edit", "DataObject", dataObject)) != null;
        }

        /// <summary>The host shows a message box; the stand-in traces the message and answers OK.</summary>
        public static MessageBoxResult DisplayMessageBox(string message)
        {
            return DisplayMessageBox(message, string.Empty, MessageBoxButton.OK);
        }
    }
}

namespace TORLEVO.Enterprise.Client.Core.Misc
{
    /// <summary>Lites are disposable (the TK kiosk schedule grid, 106, disposes one it failed to add); nothing is held.</summary>
    public abstract partial class DsoLiteBase : IDisposable
    {
        public void Dispose() { }
    }
}
