/*
 * Wraps a device-controller record that is hidden from dynamic views and the object selector. Each
 * property maps one key on _dataObject and returns a fallback when the key holds null. Ids and
 * modes fall back to Int32.MinValue, the AuditLog and EnablePin settings to 0, and IpAddress to an
 * empty string. Setting OperationMode writes two keys at once.
 */
using System;
using JALBERIO.Unified.Client.Core.Misc;


namespace BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects
{
    /// <summary>
    /// Hides this type from dynamic views, default views and the object selector, so it appears
    /// only where code uses it directly.
    /// </summary>
    [ClientDisplay(DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, ExcludeFromObjectSelector = true)]
    public class TelmerioDecLite : DsoLiteBase
    {

        #region Constructors
        public TelmerioDecLite() :
            base("BRAVEBEX.Enterprise.Common.TELMERIOObjects.Objects.OTISDECObject") { }

        public TelmerioDecLite(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dso) :
            base(dso, "BRAVEBEX.Enterprise.Common.TELMERIOObjects.Objects.OTISDECObject") { }

        public TelmerioDecLite(string type) :
            base(type) { }
        #endregion

        #region Con:::Constructors::::Additional
        public TelmerioDecLite(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dso, string type)
            : base(dso, type)
        { }
        #endregion

        /// <summary>
        /// An unset value reads as Int32.MinValue.
        /// </summary>
        public virtual int KioskObjectID
        {
            get
            {
                object __val = _dataObject["KioskObjectID"];
                if (__val == null)
                {
                    return Int32.MinValue;
                }
                return (int)__val;
            }
            set
            {
                _dataObject["KioskObjectID"] = value;
            }
        }

        /// <summary>
        /// The getter reads only "OperationMode", but the setter writes the same value to both
        /// "OperationMode" and "OpMode" so the two keys stay equal. Writing either key directly on
        /// _dataObject would let them differ.
        /// </summary>
        public virtual int OperationMode
        {
            get
            {
                object __val = _dataObject["OperationMode"];
                if (__val == null)
                {
                    return Int32.MinValue;
                }
                return (int)__val;
            }
            set
            {
                _dataObject["OperationMode"] = value;
                _dataObject["OpMode"] = value;
            }
        }

        /// <summary>
        /// Kept apart from OperationMode, and an unset value reads as Int32.MinValue.
        /// </summary>
        public virtual int ScheduledOperationMode
        {
            get
            {
                object __val = _dataObject["ScheduledOperationMode"];
                if (__val == null)
                {
                    return Int32.MinValue;
                }
                return (int)__val;
            }
            set
            {
                _dataObject["ScheduledOperationMode"] = value;
            }
        }

        /// <summary>
        /// Stored as an int, and an unset value reads as 0 rather than Int32.MinValue.
        /// </summary>
        public virtual int AuditLog
        {
            get
            {
                object __val = _dataObject["AuditLog"];
                if (__val == null)
                {
                    return 0;
                }
                return (int)__val;
            }
            set
            {
                _dataObject["AuditLog"] = value;
            }
        }

        /// <summary>
        /// Follows the same int pattern as AuditLog, with 0 when unset.
        /// </summary>
        public virtual int EnablePin
        {
            get
            {
                object __val = _dataObject["EnablePin"];
                if (__val == null)
                {
                    return 0;
                }
                return (int)__val;
            }
            set
            {
                _dataObject["EnablePin"] = value;
            }
        }

        /// <summary>
        /// Stored exactly as given; nothing here checks its format.
        /// </summary>
        public virtual string IpAddress
        {
            get
            {
                object __val = _dataObject["IpAddress"];
                if (__val == null)
                {
                    return string.Empty;
                }
                return (string)__val;
            }
            set
            {
                _dataObject["IpAddress"] = value;
            }
        }

        /// <summary>
        /// An unset value reads as an empty GUID.
        /// </summary>
        public virtual Guid Guid
        {
            get
            {
                object __val = _dataObject["Guid"];
                if (__val == null)
                {
                    return new Guid("00000000000000000000000000000000");
                }
                return (Guid)__val;
            }
            set
            {
                _dataObject["Guid"] = value;
            }
        }
    }
}
