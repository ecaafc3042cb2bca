/*
 * Wraps one action-item data object and exposes its device and action fields, each read from and
 * written to _dataObject by key. When a key holds null, the getter returns a fallback instead: an
 * empty string, Int32.MinValue, 0 or a new GUID. DeviceType and DeviceType2 share one stored key;
 * one returns it raw and the other translated through ManagedResources. TelmerioActionLite reads
 * rows of this type by ParentObjectID to fill its device and action columns.
 */
using System;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects
{
    public class TelmerioActionItemsLite : DsoLiteBase
    {
        #region Con::: Constructors
        /// <summary>
        /// The parameterless and data-object constructors bind to a fixed type name, while the
        /// string overloads let a caller bind the same wrapper to a different type.
        /// </summary>
        public TelmerioActionItemsLite() :
            base("BRAVEBEX.Enterprise.TELMERIODataServiceObjects.TelmerioActionItems") { }

        public TelmerioActionItemsLite(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dataObject) :
            base(dataObject, "BRAVEBEX.Enterprise.TELMERIODataServiceObjects.TelmerioActionItems") { }

        public TelmerioActionItemsLite(string type) :
            base(type) { }
        #endregion

        #region Con::::Constructors::::Additional
        public TelmerioActionItemsLite(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dso, string type)
            : base(dso, type)
        { }
        #endregion

        #region Con::::Properties::::DeviceType
        public virtual string DeviceType
        {
            get
            {
                object __val = _dataObject["DeviceType"];
                if (__val == null)
                    return "";

                return (string)__val;
            }
            set
            {
                _dataObject["DeviceType"] = value;
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, ReadOnly = true)]
        public virtual string DeviceType2
        {
            get
            {
                object __val = _dataObject["DeviceType"];
                if (__val == null)
                    return "";

                return ManagedResources.FindResourceString((string)__val);
            }
            set
            {
                _dataObject["DeviceType"] = value;
            }
        }

        [ClientDisplay(DisplayInDynamicView = false)]
        public virtual int DeviceID
        {
            get
            {
                object __val = _dataObject["DeviceID"];
                if (__val == null)
                    return Int32.MinValue;

                return (int)__val;
            }
            set
            {
                _dataObject["DeviceID"] = value;
            }
        }

        [ClientDisplay(DisplayInDynamicView = false)]
        public virtual Guid DeviceGUID
        {
            get
            {
                object __val = _dataObject["DeviceGUID"];
                if (__val == null)
                    return Guid.NewGuid();

                return (Guid)__val;
            }
            set
            {
                _dataObject["DeviceGUID"] = value;
            }
        }
        #endregion

        #region Con::::Properties::::ActionType
        /// <summary>
        /// The getter localizes the stored key but the setter stores the raw key, so the value read
        /// back after a set differs from the value written unless no translation exists.
        /// </summary>
        public virtual string ActionType
        {
            get
            {
                object __val = _dataObject["ActionType"];
                if (__val == null)
                    return "";

                return ManagedResources.FindResourceString((string)__val);
            }
            set
            {
                _dataObject["ActionType"] = value;
            }
        }

        [ClientDisplay(DisplayInDynamicView = false)]
        public virtual int ActionID
        {
            get
            {
                object __val = _dataObject["ActionID"];
                if (__val == null)
                    return 0;

                return (int)__val;
            }
            set
            {
                _dataObject["ActionID"] = value;
            }
        }

        [ClientDisplay(DisplayInDynamicView = false)]
        public virtual Guid ActionGUID
        {
            get
            {
                object __val = _dataObject["ActionGUID"];
                if (__val == null)
                    return Guid.NewGuid();

                return (Guid)__val;
            }
            set
            {
                _dataObject["ActionGUID"] = value;
            }
        }

        public override string ToString()
        {
            return base.ToString();
        }
        #endregion
    }
}
