/*
 * Defines serializable event-argument classes that carry intrusion-panel requests and results as
 * plain property bags: firmware downloads, keypad traffic, output and partition actions, user
 * mappings, serviceability actions, and zone and system operations. Each constructor only copies
 * its arguments into public read/write properties, with no validation. Properties marked
 * DataMember form the data contract that a data contract serializer writes and reads. Most classes
 * also implement IWSNotification, and every one of those implementations passes the same two
 * values to WSNotification: the sender's OptimizedObject and the event object's full runtime type
 * name, which is the only event-specific value the notification receives. No class shares state
 * with another.
 */
using System;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.Core;
using System.Runtime.Serialization;
using System.Globalization;
using System.Collections.ObjectModel;

namespace BRAVEBEX.Enterprise.Common.IntrusionEventArgs
{
    #region Serializable Event arguments

    /// <summary>
    /// Notification that a firmware download should be cancelled for a set of objects. ObjectIds
    /// keeps the caller's list by reference, so later changes the caller makes to that list show up
    /// here.
    /// </summary>
    [Serializable]
    [DataContractAttribute(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionEventArgs")]
    public class CancelFirmwareDownloadEventArgs : EventArgs, IWSNotification
    {
        /// <summary>
        /// A null or empty list is stored as given. Consumers that iterate ObjectIds must allow for
        /// both.
        /// </summary>
        public CancelFirmwareDownloadEventArgs(Type objectType, List<int> objectIds)
        {
            ObjectIds = objectIds;
        }

        /// <summary>
        /// The setter is needed because a data contract serializer fills members without running
        /// this constructor.
        /// </summary>
        [DataMember]
        public List<int> ObjectIds
        {
            get; set;
        }


        /// <summary>
        /// This is an explicit interface implementation, so it can only be called through an
        /// IWSNotification reference. GetType() returns the runtime type, so a subclass would
        /// report its own name rather than this one. A null sender throws NullReferenceException
        /// when OptimizedObject is read.
        /// </summary>
        WSNotification IWSNotification.ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
    /// <summary>
    /// Carries a firmware file name and size together with the list of target objects for a
    /// download.
    /// </summary>
    [Serializable]
    [DataContractAttribute(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionEventArgs")]
    public class FirmwareDownloadEventArgs : EventArgs, IWSNotification
    {
        /// <summary>
        /// FileSize is an int, so sizes above int.MaxValue (2,147,483,647) cannot be represented.
        /// No argument is checked, so a negative size or a null name passes through unchanged.
        /// </summary>
        public FirmwareDownloadEventArgs(Type objectType, List<int> objectIds, int fileSize, string fileName)
        {
            ObjectIds = objectIds;
            FileSize = fileSize;
            FileName = fileName;
        }

        [DataMember]
        public List<int> ObjectIds
        {
            get; set;
        }
        [DataMember]
        public int FileSize
        {
            get; set;
        }

        [DataMember]
        public string FileName
        {
            get; set;
        }

        /// <summary>
        /// Produces the same kind of notification as every other IWSNotification class here.
        /// FileName and FileSize are not passed to WSNotification; only the type name distinguishes
        /// this event.
        /// </summary>
        WSNotification IWSNotification.ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }

    }
    /// <summary>
    /// The single-object form of the firmware event: one ObjectId instead of a list, plus the file
    /// name and size.
    /// </summary>
    [Serializable]
    [DataContractAttribute(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionEventArgs")]
    public class FirmwareAvailableCriticalEventArgs : EventArgs, IWSNotification
    {
        public FirmwareAvailableCriticalEventArgs(Type objectType, int objectId, int fileSize, string fileName)
        {
            ObjectId = objectId;
            FileSize = fileSize;
            FileName = fileName;
        }

        [DataMember]
        public int ObjectId
        {
            get; set;
        }
        [DataMember]
        public int FileSize
        {
            get; set;
        }

        [DataMember]
        public string FileName
        {
            get; set;
        }

        /// <summary>
        /// Explicit implementation; call it through IWSNotification. The result depends only on the
        /// sender and this class's full name.
        /// </summary>
        WSNotification IWSNotification.ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }

    }
    /// <summary>
    /// Carries a keypad message for one panel and one virtual keypad, plus a loose collection of
    /// extra items. The fields live behind ordinary properties rather than auto-properties, but the
    /// behaviour is the same plain get and set.
    /// </summary>
    [Serializable]
    [DataContractAttribute(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionEventArgs")]
    public class KeypadClientEventArg : EventArgs, IWSNotification
    {
        /// <summary>
        /// The misc collection is stored by reference, not copied, and a null collection is kept as
        /// null.
        /// </summary>
        public KeypadClientEventArg(Type objectType, Guid virtualKeypadGuid, int panelID, string msg, Collection<object> misc)
        {
            _panelID = panelID;
            _message = msg;
            _miscItems = misc;
            _virtualKeypadGuid = virtualKeypadGuid;
        }
        private int _panelID;
        private string _message;
        private Collection<object> _miscItems;
        /// <summary>
        /// This field is captured by [Serializable] field-based serialization. Under the data
        /// contract, however, its property carries no DataMember, so a data contract serializer
        /// neither writes nor reads it, and on the receiving side it stays Guid.Empty.
        /// </summary>
        private Guid _virtualKeypadGuid;

        public Guid VirtualKeypadGuid
        {
            get { return _virtualKeypadGuid; }
            set { _virtualKeypadGuid = value; }
        }
        [DataMember]
        public int PanelID
        {
            get { return _panelID; }
            set { _panelID = value; }
        }
        [DataMember]
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
        /// <summary>
        /// Items typed as object can only be serialized through the data contract if their concrete
        /// types are known to the serializer, for example through known-type configuration.
        /// </summary>
        [DataMember]
        public Collection<object> MiscItems
        {
            get { return _miscItems; }
            set { _miscItems = value; }
        }

        /// <summary>
        /// Declared public, unlike most classes here, so it can also be called directly on the
        /// class as well as through IWSNotification.
        /// </summary>
        public WSNotification ExtractWSNotification(INotifier sender, System.Globalization.CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }


    /// <summary>
    /// A simple pair of string properties with no serialization attributes and no interface. Both
    /// values start out null until they are set.
    /// </summary>
    public class KeypadInfoObject
    {
        private string _someString;
        public string SomeString
        {
            get { return _someString; }
            set { _someString = value; }
        }
        private string _someMoreString;
        public string SomeMoreString
        {
            get { return _someMoreString; }
            set { _someMoreString = value; }
        }
    }
    /// <summary>
    /// Has the same members and constructor as KeypadClientEventArg. Only the class name, and
    /// therefore the type name placed in the notification, tells the two apart.
    /// </summary>
    [Serializable]
    [DataContractAttribute(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionEventArgs")]
    public class KeypadServerEventArg : EventArgs, IWSNotification
    {
        public KeypadServerEventArg(Type objectType, Guid virtualKeypadGuid, int panelID, string msg, Collection<object> misc)
        {
            _panelID = panelID;
            _message = msg;
            _miscItems = misc;
            _virtualKeypadGuid = virtualKeypadGuid;
        }
        private int _panelID;
        private string _message;
        private Collection<object> _miscItems;
        /// <summary>
        /// As in the client class, VirtualKeypadGuid has no DataMember, so it is left out of
        /// data-contract serialization.
        /// </summary>
        private Guid _virtualKeypadGuid;

        public Guid VirtualKeypadGuid
        {
            get { return _virtualKeypadGuid; }
            set { _virtualKeypadGuid = value; }
        }
        [DataMember]
        public int PanelID
        {
            get { return _panelID; }
            set { _panelID = value; }
        }
        [DataMember]
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
        [DataMember]
        public Collection<object> MiscItems
        {
            get { return _miscItems; }
            set { _miscItems = value; }
        }


        /// <summary>
        /// Public implementation. The culture argument does not affect the result.
        /// </summary>
        public WSNotification ExtractWSNotification(INotifier sender, System.Globalization.CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
    /// <summary>
    /// Reports the sync outcome for one object. Its contract namespace is the core one rather than
    /// the intrusion namespace, and changing either namespace changes the serialized XML names,
    /// which breaks compatibility with peers built against the old contract.
    /// </summary>
    [Serializable]
    [DataContractAttribute(Namespace = "LanneDex.CrossFire.Common.Core")]
    public class OperationResultEventArgs : EventArgs, IWSNotification
    {
        /// <summary>
        /// SyncStatus is a plain bool, so the event can report only success or failure, with no
        /// detail.
        /// </summary>
        public OperationResultEventArgs(Type objectType, int objectId, bool syncStatus)
        {
            ObjectId = objectId;
            SyncStatus = syncStatus;
        }

        [DataMember]
        public int ObjectId { get; set; }

        [DataMember]
        public bool SyncStatus { get; set; }

       WSNotification IWSNotification.ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }

    /// <summary>
    /// Request to activate an output on a given partition, with a numeric access code.
    /// </summary>
    [Serializable]
    [DataContractAttribute(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionEventArgs")]
    public class OutputActivateEventArgs : EventArgs, IWSNotification
    {
        public OutputActivateEventArgs(Type objectType, int objectId, int outputId, int partitionId, int accessCode)
        {
            ObjectId = objectId;
            PartitionId = partitionId;
            AccessCode = accessCode;
            OutputId = outputId;
        }
        /// <summary>
        /// The short form sets only ObjectId. OutputId, PartitionId and AccessCode keep the int
        /// default of 0, so consumers cannot tell a real 0 from a value that was never supplied.
        /// </summary>
        public OutputActivateEventArgs(int objectId)
        {
            ObjectId = objectId;
        }

        [DataMember]
        public int ObjectId
        {
            get; set;
        }
        [DataMember]
        public int PartitionId
        {
            get; set;
        }

        /// <summary>
        /// AccessCode is numeric, so leading zeros are lost: a code entered as "0123" arrives as
        /// 123. The partition classes below keep it as a string instead.
        /// </summary>
        [DataMember]
        public int AccessCode
        {
            get; set;
        }
        [DataMember]
        public int OutputId
        {
            get; set;
        }

       WSNotification IWSNotification.ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }

    /// <summary>
    /// Mirror of OutputActivateEventArgs for deactivation. It has the same members, the same two
    /// constructors and the same zero defaults in the short form.
    /// </summary>
    [Serializable]
    [DataContractAttribute(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionEventArgs")]
    public class OutputDeactivateEventArgs : EventArgs, IWSNotification
    {
        public OutputDeactivateEventArgs(Type objectType, int objectId, int outputId, int partitionId, int accessCode)
        {
            ObjectId = objectId;
            PartitionId = partitionId;
            AccessCode = accessCode;
            OutputId = outputId;
        }
        /// <summary>
        /// Only ObjectId is set here; the other three properties stay 0.
        /// </summary>
        public OutputDeactivateEventArgs(int objectId)
        {
            ObjectId = objectId;
        }

        [DataMember]
        public int ObjectId
        {
            get; set;
        }

        [DataMember]
        public int PartitionId
        {
            get; set;
        }
        [DataMember]
        public int AccessCode
        {
            get; set;
        }
        [DataMember]
        public int OutputId
        {
            get; set;
        }

       WSNotification IWSNotification.ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }

    /// <summary>
    /// Request to arm one partition with a given arm mode. The access code is a string, so a value
    /// such as "0123" keeps its leading zero.
    /// </summary>
    [Serializable]
    [DataContractAttribute(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionEventArgs")]
    public class PartitionArmEventArgs : EventArgs, IWSNotification
    {
        /// <summary>
        /// ArmMode is a raw int with no range check, so any value the caller passes is stored.
        /// </summary>
        public PartitionArmEventArgs(Type objectType, int objectId, int partitionNumber, string accessCode, int armMode)
        {
            ObjectId = objectId;
            PartitionNumber = partitionNumber;
            AccessCode = accessCode;
            ArmMode = armMode;
        }

        [DataMember]
        public int ObjectId
        {
            get; set;
        }
        [DataMember]
        public int PartitionNumber
        {
            get; set;
        }

        [DataMember]
        public string AccessCode
        {
            get; set;
        }

        [DataMember]
        public int ArmMode
        {
            get; set;
        }

       WSNotification IWSNotification.ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }


    /// <summary>
    /// Request to disarm one partition. It carries the same fields as the arm request, minus
    /// ArmMode.
    /// </summary>
    [Serializable]
    [DataContractAttribute(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionEventArgs")]
    public class PartitionDisarmEventArgs : EventArgs, IWSNotification
    {
        public PartitionDisarmEventArgs(Type objectType, int objectId, int partitionNumber, string accessCode)
        {
            ObjectId = objectId;
            PartitionNumber = partitionNumber;
            AccessCode = accessCode;
        }

        [DataMember]
        public int ObjectId
        {
            get; set;
        }

        [DataMember]
        public int PartitionNumber
        {
            get; set;
        }

        [DataMember]
        public string AccessCode
        {
            get; set;
        }

       WSNotification IWSNotification.ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }

    /// <summary>
    /// Carries, for one object, a dictionary from int keys to int values named for user numbers and
    /// user objects. The dictionary is stored by reference; a Dictionary cannot hold duplicate
    /// keys, so each key maps to exactly one value.
    /// </summary>
    [Serializable]
    [DataContractAttribute(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionEventArgs")]
    public class PartitionUserMappingEventArgs : EventArgs,IWSNotification
    {
        /// <summary>
        /// A null map is stored as null, and no copy is taken, so later changes the caller makes to
        /// the dictionary are visible here.
        /// </summary>
        public PartitionUserMappingEventArgs(Type objectType,int objectId, Dictionary<int, int>  userNumberAndUserObjectMap)
        {
            ObjectId = objectId;
            UserNumberAndUserObjectMap = userNumberAndUserObjectMap;
        }

        [DataMember]
        public int ObjectId { get; set; }

        [DataMember]
        public Dictionary<int,int>  UserNumberAndUserObjectMap { get; set; }

       WSNotification IWSNotification.ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
    /// <summary>
    /// Carries a single char for a panel's visual keypad, the client keypad's Guid, and a flag for
    /// whether the keypad is closing. Unlike the keypad message classes, its Guid is a DataMember
    /// and does travel with the data contract.
    /// </summary>
    [Serializable]
    [DataContractAttribute(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionEventArgs")]
    public class PanelVisualKeypadEventArgs : EventArgs, IWSNotification
    {
        /// <summary>
        /// SendMessage holds exactly one UTF-16 char, so a multi-character keypad input needs one
        /// event per character.
        /// </summary>
        public PanelVisualKeypadEventArgs(Type objectType, int panelID, char sendMessage, Guid clientVisualKeyPadGUID, bool isKeypadClose)
        {
            PanelID = panelID;
            SendMessage = sendMessage;
            ClientVisualKeyPadGUID = clientVisualKeyPadGUID;
            IsKeypadClose = isKeypadClose;
        }

        [DataMember]
        public int PanelID { get; set; }
        [DataMember]
        public char SendMessage { get; set; }
        [DataMember]
        public Guid ClientVisualKeyPadGUID { get; set; }
        [DataMember]
        public bool IsKeypadClose { get; set; }

        /// <summary>
        /// Public implementation; neither SendMessage nor IsKeypadClose is passed to
        /// WSNotification.
        /// </summary>
        public WSNotification ExtractWSNotification(INotifier sender, System.Globalization.CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
    /// <summary>
    /// Names a serviceability action to run on the panel identified by a Guid, with a string array
    /// of parameters. It does not implement IWSNotification, so it cannot go through the
    /// notification path the other classes use.
    /// </summary>
    [Serializable]
    [DataContractAttribute(Namespace = "LanneDex.CrossFire.Common.Core")]
    public class ServiceabilityActionEventArgs : EventArgs
    {
        /// <summary>
        /// The parameters array is stored by reference, so it can be null, and the caller can still
        /// change its elements after construction.
        /// </summary>
        public ServiceabilityActionEventArgs(int objectId, Guid panelId, string actionName, string[] parameters)
        {
            ObjectId = objectId;
            PanelId = panelId;
            ActionName = actionName;
            Parameters = parameters;
        }


        [DataMember]
        public int ObjectId { get; set; }
        [DataMember]
        public Guid PanelId { get; set; }
        [DataMember]
        public string ActionName { get; set; }
        [DataMember]
        public string[] Parameters { get; set; }
    }
    /// <summary>
    /// Returns serviceability results as a string array for one object. Like the action class, it
    /// uses the core contract namespace and does not implement IWSNotification.
    /// </summary>
    [Serializable]
    [DataContractAttribute(Namespace = "LanneDex.CrossFire.Common.Core")]
    public class ServiceabilityResultNotificationEventArgs : EventArgs
    {
        public ServiceabilityResultNotificationEventArgs(int objectId, string[] parameters)
        {
            ObjectId = objectId;
            Parameters = parameters;
        }

        [DataMember]
        public int ObjectId { get; set; }
        [DataMember]
        public string[] Parameters { get; set; }

    }

    /// <summary>
    /// Request to silence troubles on one partition, using a numeric access code.
    /// </summary>
    [Serializable]
    [DataContractAttribute(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionEventArgs")]
    public class SilenceTroublesEventArgs : EventArgs, IWSNotification
    {
        public SilenceTroublesEventArgs(Type objectType, int objectId, int partitionNumber, int accessCode)
        {
            ObjectId = objectId;
            PartitionNumber = partitionNumber;
            AccessCode = accessCode;
        }

        [DataMember]
        public int ObjectId
        {
            get; set;
        }

        [DataMember]
        public int PartitionNumber
        {
            get; set;
        }

        [DataMember]
        public int AccessCode
        {
            get; set;
        }

       WSNotification IWSNotification.ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }


    /// <summary>
    /// Asks for synchronization of several objects. SynchronizationType is a raw int with no check,
    /// so any value the caller passes is stored.
    /// </summary>
    [Serializable]
    [DataContractAttribute(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionEventArgs")]
    public class SynchronizeEventArgs : EventArgs, IWSNotification
    {
        /// <summary>
        /// The id list is kept by reference; an empty or null list is stored without complaint.
        /// </summary>
        public SynchronizeEventArgs(Type objectType, List<int> objectIds, int synchronizationType)
        {
            ObjectIds = objectIds;
            SynchronizationType = synchronizationType;
        }

        [DataMember]
        public List<int> ObjectIds
        {
            get; set;
        }
        [DataMember]
        public int SynchronizationType
        {
            get; set;
        }

       WSNotification IWSNotification.ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }

    }


    /// <summary>
    /// Request for a system test on one partition. Its fields are identical to
    /// SilenceTroublesEventArgs, so only the class name separates the two in the notification.
    /// </summary>
    [Serializable]
    [DataContractAttribute(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionEventArgs")]
    public class SystemTestEventArgs : EventArgs, IWSNotification
    {
        public SystemTestEventArgs(Type objectType, int objectId, int partitionNumber, int accessCode)
        {
            ObjectId = objectId;
            PartitionNumber = partitionNumber;
            AccessCode = accessCode;
        }

        [DataMember]
        public int ObjectId
        {
            get; set;
        }
        [DataMember]
        public int PartitionNumber
        {
            get; set;
        }

        [DataMember]
        public int AccessCode
        {
            get; set;
        }

       WSNotification IWSNotification.ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }

    /// <summary>
    /// Identifies a single zone object to bypass. ObjectId is the only data it carries.
    /// </summary>
    [Serializable]
    [DataContractAttribute(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionEventArgs")]
    public class ZoneBypassEventArgs : EventArgs, IWSNotification
    {
        public ZoneBypassEventArgs(Type objectType, int objectId)
        {
            ObjectId = objectId;
        }

        [DataMember]
        public int ObjectId
        {
            get; set;
        }

       /// <summary>
       /// Explicit implementation. The notification holds the sender's object and this type name,
       /// but not ObjectId.
       /// </summary>
       WSNotification IWSNotification.ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }

    /// <summary>
    /// Identifies a single zone object to reset. It has the same shape as the bypass event and is
    /// distinguished only by its type name.
    /// </summary>
    [Serializable]
    [DataContractAttribute(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionEventArgs")]
    public class ZoneResetEventArgs : EventArgs, IWSNotification
    {
        public ZoneResetEventArgs(Type objectType, int objectId)
        {
            ObjectId = objectId;
        }

        [DataMember]
        public int ObjectId
        {
            get; set;
        }

       /// <summary>
       /// Call it through IWSNotification. As in every implementing class here, a null sender
       /// throws when OptimizedObject is read.
       /// </summary>
       WSNotification IWSNotification.ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }


    #endregion
}
