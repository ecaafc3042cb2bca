/*
 * Models an intrusion output whose state is kept in the base class's keyed value bag. Attributes
 * map it to the "ITV2Output" persistent class and make it a data contract. The overridden
 * inherited properties only forward to the base, so their storage and rules are the base class's.
 * OutputID, AllowedAction, OutputTypeName and OutputStatusColor are recomputed on every read from
 * ActiveStatus and ITV2OutputType. The ITV2-specific properties read their own key from the bag
 * and return a fallback when that key holds null: NullPGM for the type, false for the sixteen
 * flags and Int32.MinValue for ZoneFollower.
 */
using System;
using System.Runtime.InteropServices;
using System.Data;
using System.Runtime.Serialization;
using System.Windows.Media;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Common.Interfaces;

#pragma warning disable 1591
namespace BRAVEBEX.Intrusion.Common.ITV2Objects
{
    /// <summary>
    /// The Guid attribute gives the class a fixed interop identity, so changing the string changes
    /// the identity that COM sees.
    /// </summary>
    [PersistentClass("ITV2Output", false)]
    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    [Guid("5918A340-4471-47AD-83CF-BD2783C61B3D")]
    public class Itv2IntrusionOutput : IntrusionOutput, IOutput
    {
        #region Irreplaceable Inherited properties

        /// <summary>
        /// Each override here calls straight through to base in both accessors and adds no checks,
        /// so reads and writes behave exactly as in IntrusionOutput.
        /// </summary>
        public override OutputActiveStatusEnum ActiveStatus { get { return base.ActiveStatus; } set { base.ActiveStatus = value; } }

        public override string Description { get { return base.Description; } set { base.Description = value; } }

        public override Guid DeviceGUID { get { return base.DeviceGUID; } set { base.DeviceGUID = value; } }

        public override bool Enabled { get { return base.Enabled; } set { base.Enabled = value; } }

        public override Guid GUID { get { return base.GUID; } set { base.GUID = value; } }

        #endregion

        #region IOutput Implementations interface implementations

        /// <summary>
        /// OutputID is the integer behind the current ITV2OutputType, so when no type is stored it
        /// is the numeric value of NullPGM.
        /// </summary>
        public int OutputID => (int) ITV2OutputType;

        public string AllowedAction
        {
            get
            {
                // The action offered is the opposite of the current state. Active gives
                // "Deactivate", and any other status, Inactive included, gives "Activate". The
                // text is the enum member's name from ToString.
                return ActiveStatus == OutputActiveStatusEnum.Active ? ActivateDeactivate.Deactivate.ToString() : ActivateDeactivate.Activate.ToString();
            }
        }

        public string OutputTypeName
        {
            // Enum ToString returns the member name, or the plain number if the stored value
            // matches no defined member.
            get { return ITV2OutputType.ToString(); }
        }

        public SolidColorBrush OutputStatusColor
        {
            // Only Inactive shows ForestGreen, and every other status, Active included, shows Red.
            // Each read builds a new brush, so two reads never return the same object.
            get { return ActiveStatus == OutputActiveStatusEnum.Inactive ? new SolidColorBrush(Colors.ForestGreen) : new SolidColorBrush(Colors.Red); }
        }

        #endregion

        #region Replacable Inherited properties

        public override string Name { get { return base.Name; } set { base.Name = value; } }

        /// <summary>
        /// ObjectID has only a getter here, so callers of this class cannot assign it through this
        /// property.
        /// </summary>
        public override int ObjectID => base.ObjectID;

        public override int PartitionID { get { return base.PartitionID; } set { base.PartitionID = value; } }

        public override int DeviceID { get { return base.DeviceID; } set { base.DeviceID = value; } }

        public override int OutputNumber { get { return base.OutputNumber; } set { base.OutputNumber = value; } }

        public override bool Template { get { return base.Template; } set { base.Template = value; } }

        #endregion

        #region Virtual ITV2 Specific addtional properties

        /// <summary>
        /// Stored as a nullable Int32 column. The enum is kept in the bag under the same key string
        /// that the attribute names.
        /// </summary>
        [PersistentProperty("ITV2OutputType", DbType.Int32, IsIndex = false, Nullable = true, Size = 50)]
        public virtual ITV2OutputTypeEnum ITV2OutputType
        {
            get
            {
                // The indexer returns the raw boxed object, or null when nothing has been stored
                // under this key.
                object value = this["ITV2OutputType"];

                if (value == null)
                {
                    // An unset type reads as NullPGM and never as null, so callers cannot tell an
                    // unset type from one explicitly set to NullPGM.
                    return ITV2OutputTypeEnum.NullPGM;
                }

                // Unboxing succeeds for the enum or a boxed value of its underlying integer type.
                // Any other stored type throws InvalidCastException.
                return ((ITV2OutputTypeEnum)value);
            }

            // The value is stored as given, with no check that it is a defined member of the enum.
            set { this["ITV2OutputType"] = value; }
        }

        /// <summary>
        /// The sixteen option flags share this pattern. The column is declared non-nullable with
        /// default false, and the getter also maps a missing value to false, so an unset flag reads
        /// as false.
        /// </summary>
        [PersistentProperty("IsOption1", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsOption1
        {
            get
            {
                // The key must stay identical to the attribute's name string, because the getter
                // and the setter both address the bag by that literal.
                object value = this["IsOption1"];

                if (value == null)
                {
                    return false;
                }

                // The cast throws InvalidCastException if the bag holds anything other than a
                // boxed bool under this key.
                return (bool)value;
            }

            set
            {
                // Writing false stores an explicit false, which reads the same as never having
                // written the flag.
                this["IsOption1"] = value;
            }
        }

        [PersistentProperty("IsOption2", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsOption2
        {
            get
            {
                object value = this["IsOption2"];

                if (value == null)
                {
                    return false;
                }

                return (bool)value;
            }

            set
            {
                this["IsOption2"] = value;
            }
        }

        [PersistentProperty("IsOption3", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsOption3
        {
            get
            {
                object value = this["IsOption3"];

                if (value == null)
                {
                    return false;
                }

                return (bool)value;
            }

            set
            {
                this["IsOption3"] = value;
            }
        }

        [PersistentProperty("IsOption4", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsOption4
        {
            get
            {
                object value = this["IsOption4"];

                if (value == null)
                {
                    return false;
                }

                return (bool)value;
            }

            set
            {
                this["IsOption4"] = value;
            }
        }

        [PersistentProperty("IsOption5", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsOption5
        {
            get
            {
                object value = this["IsOption5"];

                if (value == null)
                {
                    return false;
                }

                return (bool)value;
            }

            set
            {
                this["IsOption5"] = value;
            }
        }


        /// <summary>
        /// Same null-to-false read and direct write as the flags above. Only the key string
        /// differs.
        /// </summary>
        [PersistentProperty("IsOption6", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsOption6
        {
            get
            {
                object value = this["IsOption6"];

                if (value == null)
                {
                    return false;
                }

                return (bool)value;
            }

            set
            {
                this["IsOption6"] = value;
            }
        }

        [PersistentProperty("IsOption7", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsOption7
        {
            get
            {
                object value = this["IsOption7"];

                if (value == null)
                {
                    return false;
                }

                return (bool)value;
            }

            set
            {
                this["IsOption7"] = value;
            }
        }

        [PersistentProperty("IsOption8", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsOption8
        {
            get
            {
                object value = this["IsOption8"];

                if (value == null)
                {
                    return false;
                }

                return (bool)value;
            }

            set
            {
                this["IsOption8"] = value;
            }
        }

        [PersistentProperty("IsOption9", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsOption9
        {
            get
            {
                object value = this["IsOption9"];

                if (value == null)
                {
                    return false;
                }

                return (bool)value;
            }

            set
            {
                this["IsOption9"] = value;
            }
        }


        /// <summary>
        /// The key here is "IsOption10", matching the attribute. A copy-paste slip in either
        /// literal would silently read or write a different flag.
        /// </summary>
        [PersistentProperty("IsOption10", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsOption10
        {
            get
            {
                object value = this["IsOption10"];

                if (value == null)
                {
                    return false;
                }

                return (bool)value;
            }

            set
            {
                this["IsOption10"] = value;
            }
        }

        [PersistentProperty("IsOption11", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsOption11
        {
            get
            {
                object value = this["IsOption11"];

                if (value == null)
                {
                    return false;
                }

                return (bool)value;
            }

            set
            {
                this["IsOption11"] = value;
            }
        }

        [PersistentProperty("IsOption12", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsOption12
        {
            get
            {
                object value = this["IsOption12"];

                if (value == null)
                {
                    return false;
                }

                return (bool)value;
            }

            set
            {
                this["IsOption12"] = value;
            }
        }


        /// <summary>
        /// Same pattern as IsOption1. An unset value reads false, and a non-bool value throws on
        /// the cast.
        /// </summary>
        [PersistentProperty("IsOption13", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsOption13
        {
            get
            {
                object value = this["IsOption13"];

                if (value == null)
                {
                    return false;
                }

                return (bool)value;
            }

            set
            {
                this["IsOption13"] = value;
            }
        }

        [PersistentProperty("IsOption14", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsOption14
        {
            get
            {
                object value = this["IsOption14"];

                if (value == null)
                {
                    return false;
                }

                return (bool)value;
            }

            set
            {
                this["IsOption14"] = value;
            }
        }

        [PersistentProperty("IsOption15", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsOption15
        {
            get
            {
                object value = this["IsOption15"];

                if (value == null)
                {
                    return false;
                }

                return (bool)value;
            }

            set
            {
                this["IsOption15"] = value;
            }
        }

        /// <summary>
        /// IsOption16 is the last flag in the series and follows the same read and write rules.
        /// </summary>
        [PersistentProperty("IsOption16", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsOption16
        {
            get
            {
                object value = this["IsOption16"];

                if (value == null)
                {
                    return false;
                }

                return (bool)value;
            }

            set
            {
                this["IsOption16"] = value;
            }
        }

        /// <summary>
        /// Unlike the flags, this column is nullable Int32 with no declared default.
        /// </summary>
        [PersistentProperty("ZoneFollower", DbType.Int32, IsIndex = false, Nullable = true)]
        public virtual Int32 ZoneFollower
        {
            get
            {
                object value = this["ZoneFollower"];

                if (value == null)
                {
                    // Int32.MinValue (-2147483648) stands for "no value stored", so callers test
                    // for that number rather than for null.
                    return Int32.MinValue;
                }

                // The unboxing cast requires a boxed Int32. A boxed long or short stored under
                // this key would throw.
                return (Int32)value;
            }

            set
            {
                // The setter stores whatever integer it is given. Assigning Int32.MinValue stores
                // that number rather than clearing the key, yet it reads back exactly like an
                // unset value.
                this["ZoneFollower"] = value;
            }
        }

        #endregion
    }
}
#pragma warning restore 1591
