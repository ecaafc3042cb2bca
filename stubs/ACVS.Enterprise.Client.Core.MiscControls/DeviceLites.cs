// Stand-ins for the TORLEVO client's device and action-item lite bases as the DSC lite objects (135)
// use them (TORLEVO.Enterprise.Client.Core.Objects): property-change notification on every lite,
// the device lite's common properties, health and save-time check, edge devices (zones, partitions,
// keypads) and event action items. Values live in the wrapped CoreDSO under the property's name.
using System;
using System.ComponentModel;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.Misc;

namespace TORLEVO.Enterprise.Client.Core.Misc
{
    public abstract partial class DsoLiteBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Set by editors when a child (e.g. an alert's action source) changed, so the object is saved.</summary>
        public bool ObjectModified { get; set; }

        /// <summary>Tells bound views that the named property changed.</summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) { handler(this, new PropertyChangedEventArgs(propertyName)); }
        }
    }
}

namespace TORLEVO.Enterprise.Client.Core.Objects
{
    public abstract partial class CoreDeviceLite
    {
        public virtual string Name { get { return _dataObject["Name"] as string ?? string.Empty; } set { _dataObject["Name"] = value; } }
        public virtual string Description { get { return _dataObject["Description"] as string ?? string.Empty; } set { _dataObject["Description"] = value; } }
        public virtual Guid GUID { get { object v = _dataObject["GUID"]; return v == null ? Guid.Empty : (Guid)v; } set { _dataObject["GUID"] = value; } }
        public virtual bool Enabled { get { object v = _dataObject["Enabled"]; return v != null && (bool)v; } set { _dataObject["Enabled"] = value; } }
        public virtual int PartitionID { get { object v = _dataObject["PartitionID"]; return v == null ? 0 : (int)v; } set { _dataObject["PartitionID"] = value; } }

        /// <summary>The device's health as the health dashboard shows it; a lite that knows its states overrides it.</summary>
        public virtual HealthStates HealthStatus { get { return HealthStates.Unknown; } }

        /// <summary>Runs the lite's save-time checks (AssertObjectProperties), as the host does before saving; throws on a failed check.</summary>
        public void ValidateForSave()
        {
            AssertObjectProperties();
        }

        /// <summary>Save-time checks; throws with the message to show when one fails. The base checks nothing.</summary>
        protected virtual void AssertObjectProperties()
        {
        }
    }

    /// <summary>Base of the lites of devices that hang off another device (zones, partitions, keypads).</summary>
    public abstract class CoreEdgeDeviceLite : CoreDeviceLite
    {
        protected CoreEdgeDeviceLite(string dsoType) : base(dsoType) { }
        protected CoreEdgeDeviceLite(CoreDSO dataObject, string dsoType) : base(dataObject, dsoType) { }

        public virtual CommunicationStateEnum CommunicationStatus
        {
            get { object v = _dataObject["CommunicationStatus"]; return v == null ? CommunicationStateEnum.Unknown : (CommunicationStateEnum)v; }
        }

        /// <summary>The name of the device this one hangs off.</summary>
        public virtual string Device { get { return _dataObject["Device"] as string ?? string.Empty; } }

        public virtual string ExternalID { get { return _dataObject["ExternalID"] as string ?? string.Empty; } set { _dataObject["ExternalID"] = value; } }

        /// <summary>The GUID of the device this one hangs off.</summary>
        public virtual Guid DeviceGUID { get { object v = _dataObject["DeviceGUID"]; return v == null ? Guid.Empty : (Guid)v; } set { _dataObject["DeviceGUID"] = value; } }
    }

    /// <summary>An action a client may start by itself (without an event).</summary>
    public interface IClientAction
    {
        bool Automatic { get; }
    }

    /// <summary>An event action item (TORLEVO.Enterprise.Common.EventManagement.CoreActionItem and its kinds).</summary>
    public class ActionItemLite : JALBERIO.Unified.Client.Core.Misc.DsoLiteBase, IDisposable
    {
        public const string ActionItemDsoType = "TORLEVO.Enterprise.Common.EventManagement.CoreActionItem";

        public ActionItemLite() : base(ActionItemDsoType) { }
        public ActionItemLite(CoreDSO dataObject) : base(dataObject, ActionItemDsoType) { }
        protected ActionItemLite(string dsoType) : base(dsoType) { }
        protected ActionItemLite(CoreDSO dataObject, string dsoType) : base(dataObject, dsoType) { }

        public virtual string Name { get { return _dataObject["Name"] as string ?? string.Empty; } set { _dataObject["Name"] = value; } }
        public virtual string Description { get { return _dataObject["Description"] as string ?? string.Empty; } set { _dataObject["Description"] = value; } }

        public Guid GUID { get { object v = _dataObject["GUID"]; return v == null ? Guid.Empty : (Guid)v; } }

        /// <summary>The action's name in the operator's language; the stand-in has no translations and gives the name.</summary>
        public string LocalizedName { get { return Name; } }

        public void Dispose() { }
    }

    /// <summary>An alert of an object: which property value (PropertyName = PropertyValue) starts which action item (ActionGUID).</summary>
    public partial class ActionSourceLite
    {
        public string PropertyName { get { return _dataObject["PropertyName"] as string; } }
        public string PropertyValue { get { return _dataObject["PropertyValue"] as string; } }
        public Guid ActionGUID { get { object v = _dataObject["ActionGUID"]; return v == null ? Guid.Empty : (Guid)v; } }
    }

    /// <summary>An event (TORLEVO.Enterprise.Common.EventManagement.CoreEvent) as the client edits it.</summary>
    public class EventLite : JALBERIO.Unified.Client.Core.Misc.DsoLiteBase
    {
        public const string EventDsoType = "TORLEVO.Enterprise.Common.EventManagement.CoreEvent";

        public EventLite() : base(EventDsoType) { }
        public EventLite(CoreDSO dataObject) : base(dataObject, EventDsoType) { }
    }
}
