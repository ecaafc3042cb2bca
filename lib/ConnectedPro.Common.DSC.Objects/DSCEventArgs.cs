using System;
using System.Globalization;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.Core;

namespace ConnectedPro.Common.DSC.Objects
{
    /// <summary>
    /// The command of the panel's IT-100 interface a reply answers (OperationResultEventArgs).
    /// </summary>
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public enum IT100IssuedCommandType
    {
        [EnumMember] Unknown = 0,
        [EnumMember] RequestForPartitionStatus = 1,
        [EnumMember] PartitionStateStatus = 2,
        [EnumMember] AwayArm = 3,
        [EnumMember] Armed = 4,
        [EnumMember] ArmedWithAccessCode = 5,
        [EnumMember] Disarm = 6,
        [EnumMember] DisarmWithAccessCode = 7,
        [EnumMember] SendKeyPress = 8,
        [EnumMember] KeybusPartiton = 9,
    }

    /// <summary>
    /// Base of the DSC panel notifications: the panel (ObjectId) and partition they concern. Sent
    /// from the client to the panel's server component (arm, disarm, code, command output) or back
    /// (operation result, code required, invalid code, system error); receivers match them by type
    /// and sender.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public abstract class DSCPartitionEventArgs : EventArgs, IWSNotification
    {
        protected DSCPartitionEventArgs(Type objectType, int objectId, int partitionNumber)
        {
            ObjectType = objectType;
            ObjectId = objectId;
            PartitionNumber = partitionNumber;
        }

        /// <summary>Type of the object the notification is about (may be null).</summary>
        public Type ObjectType { get; set; }

        [DataMember]
        public int ObjectId { get; set; }

        [DataMember]
        public int PartitionNumber { get; set; }

        WSNotification IWSNotification.ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, GetType().FullName);
        }
    }

    /// <summary>Arm or disarm a partition in the given mode (with the access code when the mode needs one).</summary>
    [Serializable]
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public class PartitionArmedDisArmedEventArgs : DSCPartitionEventArgs
    {
        public PartitionArmedDisArmedEventArgs(Type objectType, int objectId, int partitionNumber, PartitionOperationMode mode, string accessCode)
            : base(objectType, objectId, partitionNumber)
        {
            Mode = mode;
            AccessCode = accessCode;
        }

        [DataMember]
        public PartitionOperationMode Mode { get; set; }

        [DataMember]
        public string AccessCode { get; set; }
    }

    /// <summary>The access code the panel asked for (after CodeRequiredEventArgs).</summary>
    [Serializable]
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public class CodeSendEventArgs : DSCPartitionEventArgs
    {
        public CodeSendEventArgs(Type objectType, int objectId, int partitionNumber, string accessCode)
            : base(objectType, objectId, partitionNumber)
        {
            AccessCode = accessCode;
        }

        [DataMember]
        public string AccessCode { get; set; }
    }

    /// <summary>Activate a command output of a partition.</summary>
    [Serializable]
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public class SetPartitionOutputEventArgs : DSCPartitionEventArgs
    {
        public SetPartitionOutputEventArgs(Type objectType, int objectId, int partitionNumber, int output)
            : base(objectType, objectId, partitionNumber)
        {
            Output = output;
        }

        [DataMember]
        public int Output { get; set; }
    }

    /// <summary>The panel acknowledged a command for a partition.</summary>
    [Serializable]
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public class OperationResultEventArgs : DSCPartitionEventArgs
    {
        public OperationResultEventArgs(Type objectType, int objectId, int partitionNumber, IT100IssuedCommandType issuedCommandType)
            : base(objectType, objectId, partitionNumber)
        {
            IT100IssuedCommandType = issuedCommandType;
        }

        [DataMember]
        public IT100IssuedCommandType IT100IssuedCommandType { get; set; }
    }

    /// <summary>The panel needs an access code to carry out the command for the partition.</summary>
    [Serializable]
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public class CodeRequiredEventArgs : DSCPartitionEventArgs
    {
        public CodeRequiredEventArgs(Type objectType, int objectId, int partitionNumber)
            : base(objectType, objectId, partitionNumber)
        {
        }
    }

    /// <summary>The panel refused the access code given for the partition.</summary>
    [Serializable]
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public class InvalidAccesCodeEventArgs : DSCPartitionEventArgs
    {
        public InvalidAccesCodeEventArgs(Type objectType, int objectId, int partitionNumber)
            : base(objectType, objectId, partitionNumber)
        {
        }
    }

    /// <summary>The panel rejected a command with an IT-100 system error code (three digits, e.g. "024").</summary>
    [Serializable]
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public class SystemErrorEventArgs : DSCPartitionEventArgs
    {
        public SystemErrorEventArgs(Type objectType, int objectId, int partitionNumber, string errorCode)
            : base(objectType, objectId, partitionNumber)
        {
            ErrorCode = errorCode;
        }

        [DataMember]
        public string ErrorCode { get; set; }
    }

    /// <summary>Ask the panel (ObjectId) for its partition-zone mapping; progress comes back as GetRelationShipFeedbackEventArgs.</summary>
    [Serializable]
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public class GetPartitionZoneMappingEventArgs : EventArgs, IWSNotification
    {
        public GetPartitionZoneMappingEventArgs(Type objectType, int objectId)
        {
            ObjectType = objectType;
            ObjectId = objectId;
        }

        public Type ObjectType { get; set; }

        [DataMember]
        public int ObjectId { get; set; }

        WSNotification IWSNotification.ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, GetType().FullName);
        }
    }
}

namespace ConnectedPro.Common.RENBELIX.Objects
{
    /// <summary>
    /// Progress of a panel's partition-zone mapping read (answer to GetPartitionZoneMappingEventArgs):
    /// the partition being read, how many are done, how many there are, and whether it finished. -1
    /// in all three counts means the panel did not answer.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "ConnectedPro.Common.RENBELIX.Objects")]
    public class GetRelationShipFeedbackEventArgs : EventArgs, IWSNotification
    {
        public GetRelationShipFeedbackEventArgs(Type objectType, int objectId, int currentPartitionNumber, int currentPartitionCount, int totalPartitionCount, bool isFinish)
        {
            ObjectType = objectType;
            ObjectId = objectId;
            CurrentPartitionNumber = currentPartitionNumber;
            CurrentPartitionCount = currentPartitionCount;
            TotalPartitionCount = totalPartitionCount;
            IsFinish = isFinish;
        }

        public Type ObjectType { get; set; }

        [DataMember]
        public int ObjectId { get; set; }

        [DataMember]
        public int CurrentPartitionNumber { get; set; }

        [DataMember]
        public int CurrentPartitionCount { get; set; }

        [DataMember]
        public int TotalPartitionCount { get; set; }

        [DataMember]
        public bool IsFinish { get; set; }

        WSNotification IWSNotification.ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, GetType().FullName);
        }
    }
}
