/*
 * Wraps a data object record that links a kiosk ID to a clearance ID and a schedule ID, and
 * exposes each stored field as a typed property. Fields that are absent read back as
 * Int32.MinValue, or as a fixed default Guid. The two name properties turn the stored IDs into
 * display names through GuiStaticLibrary on every read. For that reason, setting either ID raises
 * a change notice for its name.
 */
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Core.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;

namespace BRAVEBEX.Enterprise.Elevator.TK.LiteObjects
{
    public class BelreRenDecClearanceMapLite : DsoLiteBase
    {
        /// <summary>
        /// The parameterless and dso-only constructors bind to a fixed DSO type name. The other two
        /// let the caller supply the type name.
        /// </summary>
        public BelreRenDecClearanceMapLite() : base("BRAVEBEX.Enterprise.Common.IxteRex.Objects.TKDecClearanceMapObject") { }
        public BelreRenDecClearanceMapLite(CoreDSO dso) : base(dso, "BRAVEBEX.Enterprise.Common.IxteRex.Objects.TKDecClearanceMapObject") { }
        public BelreRenDecClearanceMapLite(string type) : base(type) { }
        public BelreRenDecClearanceMapLite(CoreDSO dso, string type) : base(dso, type) { }

        #region Properties

        /// <summary>
        /// Kiosk Reader
        /// </summary>
        public virtual Int32 KioskObjectID
        {
            get
            {
                object obj = _dataObject["KioskObjectID"];
                // A missing ID reads as Int32.MinValue rather than 0, so an unset ID stays apart
                // from a real one. The direct cast below throws if the stored value is not a boxed
                // Int32.
                if (obj == null)
                    return Int32.MinValue;
                return (Int32)obj;
            }
            set { _dataObject["KioskObjectID"] = value; }
        }

        /// <summary>
        /// Clearance Index for DEC Kiosk Reader
        /// </summary>
        public virtual Int32 ClearanceObjectID
        {
            get
            {
                object obj = _dataObject["ClearanceObjectID"];
                if (obj == null)
                    return Int32.MinValue;
                return (Int32)obj;
            }
            set 
            {
                _dataObject["ClearanceObjectID"] = value;
                // ClearanceName is derived from this ID, so bound views are told to re-read it
                // whenever the ID changes.
                this.NotifyPropertyChanged("ClearanceName");
            }
        }
        public string ClearanceName
        {
            // The name is looked up again on every read. With an unset ID, the lookup receives
            // Int32.MinValue.
            get { return GuiStaticLibrary.GetNameOfObject("LanneDex.NextGen.Common.SecurityObjects.Clearance", ClearanceObjectID); }
            set { }
        }

        /// <summary>
        /// GUID
        /// </summary>
        public virtual Guid Guid
        {
            get
            {
                object obj = _dataObject["Guid"];
                if (obj == null)
                    return new Guid("00000000000000000000000000000000");
                return (Guid)obj;
            }
            set { _dataObject["Guid"] = value; }
        }

        /// <summary>
        /// ScheduleID to be used for validation of Schedule assigned to Kiosk
        /// </summary>
        public virtual Int32 ScheduleID
        {
            get
            {
                object obj = _dataObject["ScheduleID"];
                if (obj == null)
                    return Int32.MinValue;
                return (Int32)obj;
            }
            // ScheduleName is derived from this ID in the same way, so its change is announced
            // together with the write.
            set { _dataObject["ScheduleID"] = value; this.NotifyPropertyChanged("ScheduleName"); }
        }
        public string ScheduleName
        {
            get { return GuiStaticLibrary.GetNameOfObject("LanneDex.CrossFire.Common.Objects.TimeSpec", ScheduleID); }
            set { }
        }

        #endregion
    }
}
