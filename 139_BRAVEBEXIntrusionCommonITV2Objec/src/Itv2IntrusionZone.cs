/*
 * Holds the settings and live state of one ITV2 panel zone, extending IntrusionZone and exposing
 * image and brush values through Interfaces.IZone for display. Most overrides pass straight
 * through to the base class. Name, Description, Enabled, Itv2ZoneDefinition and the ITV2 options
 * are read and written through the object's string indexer. Their getters turn a null entry into
 * an empty string, false, or a chosen enum member. The display members read the status properties
 * on every call, so they follow any change to fault, tamper, open/close or bypass state and build
 * a new image or brush each time.
 */
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Data;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using Interfaces = BRAVEBEX.Intrusion.Common.Interfaces;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;

namespace BRAVEBEX.Intrusion.Common.ITV2Objects
{
    /// <summary>
    /// The DataContract namespace, the Guid and the "ITV2Zone" persistence name are identifiers
    /// other code can match on, so changing any of them changes how this type is recognized outside
    /// the class.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    [Guid("3DBA1708-54DF-4E9A-82A2-C8B362C5BB2E")]
    [PersistentClassAttribute("ITV2Zone", false)]
    public class Itv2IntrusionZone : IntrusionZone, Interfaces.IZone
    {
        #region Constructors
        /// <summary>
        /// Adds no setup of its own; all initial state comes from the base constructor.
        /// </summary>
        public Itv2IntrusionZone() : base()
        {
        }
        #endregion Constructors
        #region IZone Members
        /// <summary>
        /// Explicit interface member, so it is reachable only through an Interfaces.IZone reference
        /// and does not clash with the enum-typed OpenCloseStatus property that it reads. The
        /// images are loaded by pack URI from the ITV2VirtualKeyPad assembly's resources, and a new
        /// BitmapImage is created on every read.
        /// </summary>
        ImageSource Interfaces.IZone.OpenCloseStatus
        {
            get
            {
                // The test is against Close, not Open, so every value other than Close gets the
                // open.png image and only Close gets opendoor.PNG.
                if (OpenCloseStatus != ZoneOpenCloseStatus.Close)
                {
                    return new BitmapImage(new Uri("pack://application:,,,/BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad;component/Images/open.png", UriKind.Absolute));
                }
                else
                {
                    return new BitmapImage(new Uri("pack://application:,,,/BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad;component/Images/opendoor.PNG", UriKind.Absolute));
                }
            }
        }

        /// <summary>
        /// Only the getter is overridden here, and it returns the base value unchanged.
        /// </summary>
        public override int ObjectID
        {
            get
            { return (base.ObjectID); }
        }

        /// <summary>
        /// Indicator colour for the bypass state: NotBypassed gives ForestGreen, and any other
        /// bypass status gives Red. A new brush is built on every read.
        /// </summary>
        public SolidColorBrush ZoneBypassResetColor
        {
            get
            {
                if (BypassStatus == ZoneBypassStatusEnum.NotBypassed)
                {
                    return new SolidColorBrush(Colors.ForestGreen);
                }
                else
                {
                    return new SolidColorBrush(Colors.Red);
                }
            }
        }
        #endregion

        #region Implement IObject Members

        /// <summary>
        /// Straight pass-through overrides of the base identifiers; storage stays in the base
        /// class.
        /// </summary>
        public override Guid DeviceGUID
        {
            get
            {
                return base.DeviceGUID;
            }
            set
            {
                base.DeviceGUID = value;
            }
        }

        public override Guid GUID
        {
            get
            {
                return base.GUID;
            }
            set
            {
                base.GUID = value;
            }
        }

        /// <summary>
        /// A null indexer entry reads as an empty string, so callers never get null. A stored value
        /// that is not a string makes the cast throw InvalidCastException.
        /// </summary>
        public override string Name
        {
            get
            {
                var value = this["Name"];
                if (value == null)
                {
                    return "";
                }
                else
                {
                    return (string)value;
                }
            }
            set
            {
                // The value is stored as given, null included; the getter then reports a stored
                // null as "".
                this["Name"] = value;
            }
        }

        /// <summary>
        /// Same pattern as Name, using the "Description" key: null reads as "" and a non-string
        /// entry throws on the cast.
        /// </summary>
        public override string Description
        {
            get
            {
                var value = this["Description"];
                if (value == null)
                {
                    return "";
                }
                else
                {
                    return (string)value;
                }
            }
            set
            {
                this["Description"] = value;
            }
        }

        /// <summary>
        /// Null reads as false. The (Boolean) cast is an unboxing conversion, so the entry must
        /// hold a boxed bool; a boxed int, for example, throws InvalidCastException.
        /// </summary>
        public override bool Enabled
        {
            get
            {

                var value = this["Enabled"];
                if (value == null)
                {
                    return false;
                }
                else
                {
                    return (Boolean)value;
                }
            }
            set
            {
                this["Enabled"] = value;
            }
        }

        #endregion

        #region IZone Members

        /// <summary>
        /// Integer zone definition kept by the base class. Itv2ZoneDefinition below reads the
        /// "ZoneDefinition" indexer entry directly instead of going through this property.
        /// </summary>
        public override int ZoneDefinition
        {
            get
            {
                return (base.ZoneDefinition);
            }
            set
            {
                base.ZoneDefinition = value;
            }
        }

        /// <summary>
        /// Typed view of the "ZoneDefinition" entry. The setter stores the enum as a boxed int, and
        /// the getter unboxes it back to the enum, which works because unboxing an int to an
        /// int-based enum is allowed. For example, setting a member whose value is 5 stores the int
        /// 5, and the next read returns that member again. A null entry reads as NullZone.
        /// </summary>
        public virtual ZoneDefinitionEnum Itv2ZoneDefinition
        {
            get
            {
                var value = this["ZoneDefinition"];
                if (value == null)
                {
                    return ZoneDefinitionEnum.NullZone;
                }
                else
                {
                    return ((ZoneDefinitionEnum)value);
                }
            }
            set { this["ZoneDefinition"] = (int)value; }
        }

        /// <summary>
        /// Pass-through to the base alarm status.
        /// </summary>
        public override ZoneAlarmStatus AlarmStatus
        {
            get
            {
                return (base.AlarmStatus);
            }
            set
            {
                base.AlarmStatus = value;
            }
        }
        /// <summary>
        /// Fault takes precedence over tamper: a zone that is both faulted and tampered shows only
        /// Fault.PNG. When neither applies, an empty BitmapImage with no source is returned instead
        /// of null, so bindings still get an ImageSource object.
        /// </summary>
        ImageSource Interfaces.IZone.FaultStatus
        {
            get
            {
                BitmapImage source;
                if (FaultStatus == ZoneFaultStatusEnum.Fault)
                {
                    source = new BitmapImage(new Uri("pack://application:,,,/BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad;component/Images/Fault.PNG", UriKind.Absolute));
                }
                else if (TamperStatus == ZoneTamperStatusEnum.Tamper)
                {
                    source = new BitmapImage(new Uri("pack://application:,,,/BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad;component/Images/Tamper.PNG", UriKind.Absolute));
                }
                else
                {
                    source = new BitmapImage();
                }
                return (source);
            }
        }

        /// <summary>
        /// Text the UI shows for the action available on this zone, worked out from IsBypassable
        /// and BypassStatus.
        /// </summary>
        public string AllowedAction
        {
            get
            {
                // The empty starting value is always overwritten, because both branches assign
                // action.
                string action = string.Empty;

                // IsBypassable is checked first, so a zone whose flag is false reports "Not
                // Bypassable" even when its BypassStatus is already bypassed.
                if (!IsBypassable)
                {
                    action = "Not Bypassable";
                }
                else
                {
                    // The returned text is the enum member name, "Bypass" or "Reset". Renaming
                    // those members changes what callers and the keypad receive. Any bypass status
                    // other than NotBypassed maps to Reset.
                    action = BypassStatus == ZoneBypassStatusEnum.NotBypassed ? Interfaces.BypassReset.Bypass.ToString() : Interfaces.BypassReset.Reset.ToString();
                }

                return action;
            }
        }

        /// <summary>
        /// Pass-through. The IZone FaultStatus image above reads this property, so its value
        /// decides which image is shown.
        /// </summary>
        public override ZoneFaultStatusEnum FaultStatus
        {
            get
            {
                return (base.FaultStatus);
            }
            set
            {
                base.FaultStatus = value;
            }
        }


        /// <summary>
        /// Map placement values (Altitude, Latitude, Longitude, Zoom) are plain strings held by the
        /// base class. Nothing here parses or range-checks them.
        /// </summary>
        public override string Altitude
        {
            get
            {
                return (base.Altitude);
            }
            set
            {
                base.Altitude = value;
            }
        }

        /// <summary>
        /// Pass-through. Both ZoneBypassResetColor and AllowedAction read this value on every call.
        /// </summary>
        public override ZoneBypassStatusEnum BypassStatus
        {
            get
            {
                return (base.BypassStatus);
            }
            set
            {
                base.BypassStatus = value;
            }
        }

        public override CommunicationStateEnum CommunicationStatus
        {
            get
            {
                return (base.CommunicationStatus);
            }
            set
            {
                base.CommunicationStatus = value;
            }
        }

        public override string Device
        {
            get
            {
                return (base.Device);
            }
            set
            {
                base.Device = value;
            }
        }

        public override int FolderID
        {
            get
            {
                return (base.FolderID);
            }
            set
            {
                base.FolderID = value;
            }
        }

        public override string Latitude
        {
            get
            {
                return (base.Latitude);
            }
            set
            {
                base.Latitude = value;
            }
        }

        public override string Longitude
        {
            get
            {
                return (base.Longitude);
            }
            set
            {
                base.Longitude = value;
            }
        }


        /// <summary>
        /// Pass-through flag held by the base class. This class does not act on it itself.
        /// </summary>
        public override bool MarkForDeletion
        {
            get
            {
                return (base.MarkForDeletion);
            }
            set
            {
                base.MarkForDeletion = value;
            }
        }


        /// <summary>
        /// Pass-through. It is the value tested by the IZone open/close image getter.
        /// </summary>
        public override ZoneOpenCloseStatus OpenCloseStatus
        {
            get
            {
                return (base.OpenCloseStatus);
            }
            set
            {
                base.OpenCloseStatus = value;
            }
        }


        public override int PartitionID
        {
            get
            {
                return (base.PartitionID);
            }
            set
            {
                base.PartitionID = value;
            }
        }


        /// <summary>
        /// Pass-through. The fault image getter looks at it only when FaultStatus is not Fault.
        /// </summary>
        public override ZoneTamperStatusEnum TamperStatus
        {
            get
            {
                return (base.TamperStatus);
            }
            set
            {
                base.TamperStatus = value;
            }
        }


        /// <summary>
        /// Pass-through. This class does not check the zone number for range or uniqueness.
        /// </summary>
        public override int ZoneNumber
        {
            get
            {
                return (base.ZoneNumber);
            }
            set
            {
                base.ZoneNumber = value;
            }
        }


        public override int ZoneStatus
        {
            get
            {
                return (base.ZoneStatus);
            }
            set
            {
                base.ZoneStatus = value;
            }
        }


        public override string Zoom
        {
            get
            {
                return (base.Zoom);
            }
            set
            {
                base.Zoom = value;
            }
        }


        public override int DeviceID
        {
            get
            {
                return (base.DeviceID);
            }
            set
            {
                base.DeviceID = value;
            }
        }


        public override bool Template
        {
            get
            {
                return (base.Template);
            }
            set
            {
                base.Template = value;
            }
        }


        /// <summary>
        /// The persistence attribute and the indexer use the same key string, as in every flag
        /// below, so both must change together when renaming. The attribute declares a default of
        /// false, and the getter also returns false for a null entry, so an unset flag and an
        /// explicit false read the same. The entry must be a boxed bool, or the unboxing cast
        /// throws.
        /// </summary>
        [PersistentProperty("IsFastLoopResponse", DbType.Boolean
          , Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsFastLoopResponse
        {
            get
            {

                var value = this["IsFastLoopResponse"];
                if (value == null)
                {
                    return false;
                }
                else
                {
                    return (Boolean)value;
                }
            }
            set
            {
                this["IsFastLoopResponse"] = value;
            }
        }

        /// <summary>
        /// Kept independently of IsDoubleEOLResistor; this class does not tie the two flags
        /// together.
        /// </summary>
        [PersistentProperty("IsSingleEOLResistor", DbType.Boolean
          , Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsSingleEOLResistor
        {
            get
            {

                var value = this["IsSingleEOLResistor"];
                if (value == null)
                {
                    return false;
                }
                else
                {
                    return (Boolean)value;
                }
            }
            set
            {
                this["IsSingleEOLResistor"] = value;
            }
        }

        /// <summary>
        /// Same null-to-false pattern as the other flags, under its own key.
        /// </summary>
        [PersistentProperty("IsDoubleEOLResistor", DbType.Boolean
          , Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsDoubleEOLResistor
        {
            get
            {

                var value = this["IsDoubleEOLResistor"];
                if (value == null)
                {
                    return false;
                }
                else
                {
                    return (Boolean)value;
                }
            }
            set
            {
                this["IsDoubleEOLResistor"] = value;
            }
        }

        /// <summary>
        /// Independent flag; nothing in this class reads it besides its own getter.
        /// </summary>
        [PersistentProperty("IsCrossZone", DbType.Boolean
          , Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsCrossZone
        {
            get
            {

                var value = this["IsCrossZone"];
                if (value == null)
                {
                    return false;
                }
                else
                {
                    return (Boolean)value;
                }
            }
            set
            {
                this["IsCrossZone"] = value;
            }
        }

        [PersistentProperty("IsNormallyClosedLoop", DbType.Boolean
          , Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsNormallyClosedLoop
        {
            get
            {

                var value = this["IsNormallyClosedLoop"];
                if (value == null)
                {
                    return false;
                }
                else
                {
                    return (Boolean)value;
                }
            }
            set
            {
                this["IsNormallyClosedLoop"] = value;
            }
        }

        [PersistentProperty("IsAudible", DbType.Boolean
          , Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsAudible
        {
            get
            {

                var value = this["IsAudible"];
                if (value == null)
                {
                    return false;
                }
                else
                {
                    return (Boolean)value;
                }
            }
            set
            {
                this["IsAudible"] = value;
            }
        }

        [PersistentProperty("IsDoorChime", DbType.Boolean
          , Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsDoorChime
        {
            get
            {

                var value = this["IsDoorChime"];
                if (value == null)
                {
                    return false;
                }
                else
                {
                    return (Boolean)value;
                }
            }
            set
            {
                this["IsDoorChime"] = value;
            }
        }

        /// <summary>
        /// AllowedAction reads this flag. When it is false, the zone reports "Not Bypassable"
        /// whatever its bypass state.
        /// </summary>
        [PersistentProperty("IsBypassable", DbType.Boolean
          , Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsBypassable
        {
            get
            {

                var value = this["IsBypassable"];
                if (value == null)
                {
                    return false;
                }
                else
                {
                    return (Boolean)value;
                }
            }
            set
            {
                this["IsBypassable"] = value;
            }
        }

        /// <summary>
        /// Same null-to-false pattern under the "IsForceArmable" key.
        /// </summary>
        [PersistentProperty("IsForceArmable", DbType.Boolean
          , Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsForceArmable
        {
            get
            {

                var value = this["IsForceArmable"];
                if (value == null)
                {
                    return false;
                }
                else
                {
                    return (Boolean)value;
                }
            }
            set
            {
                this["IsForceArmable"] = value;
            }
        }

        [PersistentProperty("IsSwingerShutdown", DbType.Boolean
          , Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsSwingerShutdown
        {
            get
            {

                var value = this["IsSwingerShutdown"];
                if (value == null)
                {
                    return false;
                }
                else
                {
                    return (Boolean)value;
                }
            }
            set
            {
                this["IsSwingerShutdown"] = value;
            }
        }

        [PersistentProperty("IsTransmissionDelay", DbType.Boolean
          , Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsTransmissionDelay
        {
            get
            {

                var value = this["IsTransmissionDelay"];
                if (value == null)
                {
                    return false;
                }
                else
                {
                    return (Boolean)value;
                }
            }
            set
            {
                this["IsTransmissionDelay"] = value;
            }
        }

        /// <summary>
        /// Declared to the persistence layer as Int32 with default 0. Unlike Itv2ZoneDefinition,
        /// the setter stores the enum value itself rather than an int cast. The getter's unboxing
        /// accepts either form as long as the enum is int-based. A null entry reads as Pulsed.
        /// </summary>
        [PersistentProperty("PulsedOrSteady", DbType.Int32, Nullable = false, IsIndex = false, DefaultValue = 0)]
        public virtual PulsedOrSteady PulsedOrSteady
        {
            get
            {
                var value = this["PulsedOrSteady"];
                if (value == null)
                {
                    return PulsedOrSteady.Pulsed;
                }
                else
                {
                    return ((PulsedOrSteady)value);
                }
            }
            set { this["PulsedOrSteady"] = value; }
        }

        /// <summary>
        /// Same null-to-false pattern under the "IsWireless" key.
        /// </summary>
        [PersistentProperty("IsWireless", DbType.Boolean
          , Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsWireless
        {
            get
            {

                var value = this["IsWireless"];
                if (value == null)
                {
                    return false;
                }
                else
                {
                    return (Boolean)value;
                }
            }
            set
            {
                this["IsWireless"] = value;
            }
        }

        /// <summary>
        /// Same null-to-false pattern; the getter must unbox a stored bool.
        /// </summary>
        [PersistentProperty("IsBurglaryVerified", DbType.Boolean
          , Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsBurglaryVerified
        {
            get
            {

                var value = this["IsBurglaryVerified"];
                if (value == null)
                {
                    return false;
                }
                else
                {
                    return (Boolean)value;
                }
            }
            set
            {
                this["IsBurglaryVerified"] = value;
            }
        }

        [PersistentProperty("IsTwoWayAudio", DbType.Boolean
          , Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsTwoWayAudio
        {
            get
            {

                var value = this["IsTwoWayAudio"];
                if (value == null)
                {
                    return false;
                }
                else
                {
                    return (Boolean)value;
                }
            }
            set
            {
                this["IsTwoWayAudio"] = value;
            }
        }

        /// <summary>
        /// Last flag in the region. A null entry reads as false, like the rest.
        /// </summary>
        [PersistentProperty("IsHoldupVerified", DbType.Boolean
          , Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsHoldupVerified
        {
            get
            {

                var value = this["IsHoldupVerified"];
                if (value == null)
                {
                    return false;
                }
                else
                {
                    return (Boolean)value;
                }
            }
            set
            {
                this["IsHoldupVerified"] = value;
            }
        }

        #endregion

        /// <summary>
        /// Unlike the flags above, this one is declared Nullable = true, so a null entry is an
        /// expected stored state and not only an unset one.
        /// </summary>
        [PersistentProperty("NotifyOpenClose", DbType.Boolean, Nullable = true, IsIndex = false, DefaultValue = false)]
        public virtual Boolean NotifyOpenClose
        {
            // Casting to bool? lets a null entry pass through, and GetValueOrDefault turns it into
            // false. A stored value that is not a bool still throws InvalidCastException.
            get { return ((Boolean?)this["NotifyOpenClose"]).GetValueOrDefault(); }
            set { this["NotifyOpenClose"] = value; }
        }
    }
}
