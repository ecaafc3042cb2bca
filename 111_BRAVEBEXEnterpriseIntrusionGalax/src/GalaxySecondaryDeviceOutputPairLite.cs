/*
 * Exposes one link between a secondary device and an output to the client as typed properties over
 * the inherited _dataObject store. Getters fall back to a fixed Guid literal, Int32.MinValue or
 * String.Empty when an entry is missing, except ObjectID, which casts directly. ObjectID and GUID
 * have no setter, so they keep whatever the wrapped data object already holds. The other
 * properties write the store without raising a change notification.
 */
using System;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects
{
    /// <summary>
    /// Pairs the secondary device (SecondaryDeviceGUID, SecondaryDeviceObjectType) with the output
    /// (OutputGUID, OutputObjectType).
    /// </summary>
    public class GalaxySecondaryDeviceOutputPairLite : DsoLiteBase
    {
        /// <summary>
        /// The parameterless and data-object constructors use the SecondaryDeviceOutputLink type
        /// name; the string overloads accept any type name.
        /// </summary>
        public GalaxySecondaryDeviceOutputPairLite()
            : base("BRAVEBEX.Enterprise.Common.IntrusionObjects.SecondaryDeviceOutputLink")
        {
        }

        public GalaxySecondaryDeviceOutputPairLite(CoreDSO dataObject)
            : base(dataObject, "BRAVEBEX.Enterprise.Common.IntrusionObjects.SecondaryDeviceOutputLink")
        {
        }

        public GalaxySecondaryDeviceOutputPairLite(string type)
            : base(type)
        {
        }

        public GalaxySecondaryDeviceOutputPairLite(CoreDSO dataObject, string type)
            : base(dataObject, type)
        {
        }

        /// <summary>
        /// Expects the ObjectID entry to be present and to hold a boxed int, because there is no
        /// fallback for a missing value. It also has no setter and, unlike the other properties, no
        /// ClientDisplay attribute.
        /// </summary>
        public virtual Int32 ObjectID { get { return (Int32)_dataObject["ObjectID"]; } }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 1)]
        public virtual Guid GUID
        {
            get
            {
                var value = _dataObject["GUID"];
                // GUID is read-only here. A missing entry returns the fixed Guid literal.
                if (value == null)
                    return new Guid("00000000000000000000000000000000");
                return (Guid)value;
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 2)]
        public virtual String Name
        {
            get
            {
                var value = _dataObject["Name"];
                if (value == null)
                    return String.Empty;
                return (String)value;
            }
            set { _dataObject["Name"] = value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 3)]
        public virtual String SecondaryDeviceObjectType
        {
            get
            {
                var value = _dataObject["SecondaryDeviceObjectType"];
                // A missing type name reads as an empty string, never null.
                if (value == null)
                    return String.Empty;
                return (String)value;
            }
            set { _dataObject["SecondaryDeviceObjectType"] = value; }
        }
		
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 4)]
		public virtual Guid SecondaryDeviceGUID
        {
            get {
                var value = _dataObject["SecondaryDeviceGUID"];
                // SecondaryDeviceGUID and OutputGUID share the GUID fallback but, unlike GUID, can
                // be written.
                if (value == null)
                    return new Guid("00000000000000000000000000000000");
                return (Guid)value;
            }
            set { _dataObject["SecondaryDeviceGUID"] = value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 5)]
        public virtual String OutputObjectType
        {
            get
            {
                var value = _dataObject["OutputObjectType"];
                if (value == null)
                    return String.Empty;
                return (String)value;
            }
            set { _dataObject["OutputObjectType"] = value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 6)]
        public virtual Guid OutputGUID
        {
            get {
                var value = _dataObject["OutputGUID"];
                if (value == null)
                    return new Guid("00000000000000000000000000000000");
                return (Guid)value;
            }
            set { _dataObject["OutputGUID"] = value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 7)]
        public virtual Int32 DeviceID
        {
            get {
                var value = _dataObject["DeviceID"];
                // Int32.MinValue marks a missing DeviceID, so a stored 0 stays distinct from no
                // value.
                if (value == null)
                    return Int32.MinValue;
                return (Int32)value;
            }
            set {_dataObject["DeviceID"] = value; }
        }
    }
}
