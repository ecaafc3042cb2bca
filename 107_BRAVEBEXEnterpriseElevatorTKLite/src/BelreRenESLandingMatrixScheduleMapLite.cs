/*
 * Links a kiosk, a landing matrix and a schedule in one lite record built on DsoLiteBase. The
 * three IDs are stored in _dataObject. LandingMatrixName and ScheduleName are looked up from those
 * IDs on every read, and the ID setters raise change notices for the matching name properties.
 * CopyTo writes only the three IDs into another CoreDSO.
 */
using TORLEVO.Enterprise.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;

namespace BRAVEBEX.Enterprise.Elevator.TK.LiteObjects
{
    public class BelreRenESLandingMatrixScheduleMapLite : DsoLiteBase
    {
        /// <summary>
        /// A null entry reads as int.MinValue, while the other two IDs default to 0.
        /// </summary>
        public virtual int KioskObjectID
        {
            get
            {
                object obj = this._dataObject["KioskObjectID"];
                return ConvertToType<int>(obj, int.MinValue);
            }
            set
            {
                this._dataObject["KioskObjectID"] = value;
            }
        }
        /// <summary>
        /// The setter raises a change notice for LandingMatrixName so that views re-read the
        /// derived name.
        /// </summary>
        public virtual int LandingMatrixID
        {
            get
            {
                object obj = this._dataObject["LandingMatrixID"];
                return ConvertToType<int>(obj, 0);
            }
            set
            {
                this._dataObject["LandingMatrixID"] = value;
                this.NotifyPropertyChanged("LandingMatrixName");
            }
        }
        /// <summary>
        /// Resolved from LandingMatrixID against the default landing matrix type on each read. The
        /// setter discards any value assigned to it.
        /// </summary>
        public virtual string LandingMatrixName
        {
            get
            {
                return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESDefaultLandingMatrix", this.LandingMatrixID);
            }
            set
            {
            }
        }
        /// <summary>
        /// Resolved from ScheduleID against the TimeSpec type on each read. The setter discards any
        /// value assigned to it.
        /// </summary>
        public virtual string ScheduleName
        {
            get
            {
                return GuiStaticLibrary.GetNameOfObject("LanneDex.CrossFire.Common.Objects.TimeSpec", this.ScheduleID);
            }
            set
            {
            }
        }
        public virtual int ScheduleID
        {
            get
            {
                object obj = this._dataObject["ScheduleID"];
                return ConvertToType<int>(obj, 0);
            }
            set
            {
                this._dataObject["ScheduleID"] = value;
                this.NotifyPropertyChanged("ScheduleName");
            }
        }
        /// <summary>
        /// GetType is not virtual, so base.GetType() still returns the runtime type. An instance of
        /// a subclass reports the subclass.
        /// </summary>
        public virtual Type ClassType
        {
            get
            {
                return base.GetType();
            }
        }
        /// <summary>
        /// A null entry yields Guid.NewGuid(), so each read of an unset GUID returns a different
        /// value.
        /// </summary>
        public virtual Guid GUID
        {
            get
            {
                object obj = this._dataObject["GUID"];
                return ConvertToType<Guid>(obj, Guid.NewGuid());
            }
            set
            {
                this._dataObject["GUID"] = value;
            }
        }


        /// <summary>
        /// The parameterless and dso-only constructors pass the schedule-map type name as a literal
        /// string rather than as a BelreRenLiteType constant.
        /// </summary>
        public BelreRenESLandingMatrixScheduleMapLite()
            : base("BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESLandingMatrixScheduleMap")
        {
        }

        public BelreRenESLandingMatrixScheduleMapLite(string type)
              : base(type)
        {
        }

        public BelreRenESLandingMatrixScheduleMapLite(CoreDSO dso, string type)
             : base(dso, type)
        {
        }

        public BelreRenESLandingMatrixScheduleMapLite(CoreDSO dso)
             : base(dso, "BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESLandingMatrixScheduleMap")
        {
        }

        /// <summary>
        /// Returns true without saving anything or setting errMessage.
        /// </summary>
        public override bool InternalSave(ref string errMessage)
        {
            return true;
        }

        public override void SetCoreDso(CoreDSO dso)
        {
            base.SetCoreDso(dso);
        }
        /// <summary>
        /// A null dso is ignored. Unset IDs are written as their defaults: int.MinValue for
        /// KioskObjectID and 0 for the others.
        /// </summary>
        public void CopyTo(CoreDSO dso)
        {
            if (dso != null)
            {
                dso["KioskObjectID"] = this.KioskObjectID;
                dso["LandingMatrixID"] = this.LandingMatrixID;
                dso["ScheduleID"] = this.ScheduleID;
            }
        }

        /// <summary>
        /// Only a null entry yields defaultvalue. Any other value must already be boxed as T,
        /// because the unboxing cast throws InvalidCastException otherwise.
        /// </summary>
        private static T ConvertToType<T>(object obj, T defaultvalue)
        {
            if (obj != null)
            {
                return (T)obj;
            }

            return defaultvalue;
        }
    }
}
