/*
 * Wraps a data object that ties a kiosk ID to an operation mode and a schedule ID, and exposes the
 * stored fields as typed properties with defaults for absent values. The operation mode is
 * translated between the value callers see and the value stored: 2 and 3 are stored as 16 and 17,
 * and read back as 2 and 3. DisplayOperationMode casts that translated value to OperationMode.
 * Setting the mode or the schedule raises a change notice for the display property that depends on
 * it.
 */
using TORLEVO.Enterprise.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;

namespace BRAVEBEX.Enterprise.Elevator.TK.LiteObjects
{
    /// <summary>
    /// Lite
    /// </summary>
    public class BelreRenEsDecOperationModeScheduleMapLite : DsoLiteBase
    {
        public BelreRenEsDecOperationModeScheduleMapLite() : base("BRAVEBEX.Enterprise.Common.IxteRex.Objects.TKESDECOperationModeScheduleMap") { }
        public BelreRenEsDecOperationModeScheduleMapLite(CoreDSO dso) : base(dso, "BRAVEBEX.Enterprise.Common.IxteRex.Objects.TKESDECOperationModeScheduleMap") { }
        public BelreRenEsDecOperationModeScheduleMapLite(string type) : base(type) { }
        public BelreRenEsDecOperationModeScheduleMapLite(CoreDSO dso, string type) : base(dso, type) { }

        #region Properties

        /// <summary>
        /// Kiosk Reader
        /// </summary>
        public virtual Int32 KioskObjectID
        {
            get
            {
                object obj = _dataObject["KioskObjectID"];
                if (obj == null)
                    return Int32.MinValue;
                return (Int32)obj;
            }
            set { _dataObject["KioskObjectID"] = value; }
        }

        /// <summary>
        /// OperationModeID
        /// </summary>
        public virtual Int32 OperationModeID
        {
            get
            {
                object obj = _dataObject["OperationModeID"];
                // An absent mode reads as 0. The ID fields here default to Int32.MinValue instead.
                if (obj == null)
                    return 0;

                // Stored 16 and 17 map back to 2 and 3, so the property returns what its setter
                // was given. Any other stored value passes through unchanged. For example, a
                // stored 17 reads as 3.
                if ((Int32)obj == 16)
                {
                    obj = 2;
                }
                else if ((Int32)obj == 17)
                {
                    obj = 3;
                }
                return (Int32)obj;
            }
            set
            {
                // This is the inverse of the getter: 2 is stored as 16 and 3 as 17. A caller that
                // passes 16 directly gets 16 stored, which still reads back as 2.
                if (value == 2)
                {
                    _dataObject["OperationModeID"] = 16;
                }
                else if (value == 3)
                {
                    _dataObject["OperationModeID"] = 17;
                }
                else
                {
                    _dataObject["OperationModeID"] = value;
                }
                // DisplayOperationMode derives from this value, so its change is announced after
                // every write.
                this.NotifyPropertyChanged("DisplayOperationMode");
            }
        }

        public OperationMode DisplayOperationMode
        {
            get
            {
                // Reads the already translated mode. The enum cast below does not check that the
                // number is a defined OperationMode member.
                Int32 mode = OperationModeID;
                if (mode == 16)
                {
                    mode = 2;
                }
                else if (mode == 17)
                {
                    mode = 3;
                }
                return (OperationMode)mode;
            }
            set { }
        }
        /// <summary>
        /// ScheduleID to be used for validation of Schedule assigned to Kiosk.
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
            // OperationScheduleName is resolved from this ID, so it is announced as changed.
            set { _dataObject["ScheduleID"] = value; this.NotifyPropertyChanged("OperationScheduleName"); }
        }
        public string OperationScheduleName
        {
            get { return GuiStaticLibrary.GetNameOfObject("LanneDex.CrossFire.Common.Objects.TimeSpec", ScheduleID); }
            set { }
        }
        
        /// <summary>
        /// GUID
        /// </summary>
        public virtual Guid GUID
        {
            get
            {
                // This class stores the GUID under the key "GUID", while
                // BelreRenDecClearanceMapLite uses "Guid".
                object obj = _dataObject["GUID"];
                if (obj == null)
                    return new Guid("00000000000000000000000000000000");
                return (Guid)obj;
            }
            set { _dataObject["GUID"] = value; }
        }

        #endregion
    }
}
