/*
 * Wraps a map record that ties a kiosk to a clearance and a schedule. It stores the related
 * objects as ids and resolves their display names through GuiStaticLibrary.GetNameOfObject on
 * every read. Each id setter raises a change notification for the matching name property, so bound
 * views refresh the derived text. Unset ids read as Int32.MinValue.
 */
using System;

using JALBERIO.Unified.Client.Core.Misc;


namespace BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects
{
    /// <summary>
    /// This is used for storing widget-able properties for the mapping of clearance
    /// and TELMERIO/ACVS kiosk to the appropriate clearance matrix on the KIOSK.
    /// </summary>
    public class TelmerioDecClearanceMapLite : DsoLiteBase
    {
        #region Con::: Constructors
        public TelmerioDecClearanceMapLite() :
            base("BRAVEBEX.Enterprise.Common.TELMERIOObjects.Objects.TelmerioDecClearanceMapObject") { }

        public TelmerioDecClearanceMapLite(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dso) :
            base(dso, "BRAVEBEX.Enterprise.Common.TELMERIOObjects.Objects.TelmerioDecClearanceMapObject") { }

        public TelmerioDecClearanceMapLite(string type) :
            base(type) { }
        #endregion

        #region Con:::Constructors::::Additional
        public TelmerioDecClearanceMapLite(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dso, string type)
            : base(dso, type)
        { }
        #endregion

        #region Con:::Properties::::TelmerioDecClearanceMapObject-Specific
        /// <summary>
        /// An unset value reads as Int32.MinValue rather than 0.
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
        /// The setter also notifies ClearanceName, because that name is derived from this id.
        /// Without the notification, a bound view would keep showing the previous clearance name.
        /// </summary>
        public virtual int ClearanceObjectID
        {
            get
            {
                object __val = _dataObject["ClearanceObjectID"];
                if (__val == null)
                {
                    return Int32.MinValue;
                }
                return (int)__val;
            }
            set
            {
                _dataObject["ClearanceObjectID"] = value;
                this.NotifyPropertyChanged("ClearanceName");
            }
        }

        /// <summary>
        /// Looked up on every read from the Clearance object with ClearanceObjectID. The empty
        /// setter discards writes, so the property only serves binding and display.
        /// </summary>
        public string ClearanceName
        {
            get
            {
                return GuiStaticLibrary.GetNameOfObject("LanneDex.NextGen.Common.SecurityObjects.Clearance", ClearanceObjectID);
            }
            set { }
        }

        /// <summary>
        /// An unset value reads as an empty GUID built from its string form, not a new GUID as in
        /// TelmerioActionItemsLite.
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

        /// <summary>
        /// The setter notifies ScheduleName for the same reason ClearanceObjectID notifies
        /// ClearanceName.
        /// </summary>
        public virtual int ScheduleID
        {
            get
            {
                object __val = _dataObject["ScheduleID"];
                if (__val == null)
                {
                    return Int32.MinValue;
                }
                return (int)__val;
            }
            set
            {
                _dataObject["ScheduleID"] = value;
                this.NotifyPropertyChanged("ScheduleName");
            }
        }

        /// <summary>
        /// Resolves the TimeSpec name on every read, and the empty setter ignores writes.
        /// </summary>
        public string ScheduleName
        {
            get
            {
                return GuiStaticLibrary.GetNameOfObject("LanneDex.CrossFire.Common.Objects.TimeSpec", ScheduleID);
            }
            set { }
        }
        #endregion
    }
}
