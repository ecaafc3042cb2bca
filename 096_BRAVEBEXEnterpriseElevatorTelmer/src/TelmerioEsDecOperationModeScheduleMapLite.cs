/*
 * Maps a kiosk to an operation mode and a schedule, storing both as ids. DisplayOperationMode and
 * OperationScheduleName are computed from those ids on every read and ignore writes. The id
 * setters raise change notifications for them so bound views update.
 */
using System;

using JALBERIO.Unified.Client.Core.Misc;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects
{
    /// <summary>
    /// Hidden from dynamic views and the object selector in the same way as TelmerioDecLite.
    /// </summary>
    [ClientDisplay(DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, ExcludeFromObjectSelector = true)]
    public class TelmerioEsDecOperationModeScheduleMapLite : DsoLiteBase
    {

        #region Constructors
        public TelmerioEsDecOperationModeScheduleMapLite() :
            base("BRAVEBEX.Enterprise.Common.TELMERIOObjects.Objects.OTISESDECOperationModeScheduleMap") { }

        public TelmerioEsDecOperationModeScheduleMapLite(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dso) :
            base(dso, "BRAVEBEX.Enterprise.Common.TELMERIOObjects.Objects.OTISESDECOperationModeScheduleMap") { }

        public TelmerioEsDecOperationModeScheduleMapLite(string type) :
            base(type) { }
        #endregion

        #region Con:::Constructors::::Additional
        public TelmerioEsDecOperationModeScheduleMapLite(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dso, string type)
            : base(dso, type)
        { }
        #endregion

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
        /// An unset value reads as 0. The setter notifies DisplayOperationMode, which is derived
        /// from this id.
        /// </summary>
        public virtual int OperationModeID
        {
            get
            {
                object __val = _dataObject["OperationModeID"];
                if (__val == null)
                {
                    return 0;
                }
                return (int)__val;
            }
            set
            {
                _dataObject["OperationModeID"] = value;
                NotifyPropertyChanged("DisplayOperationMode");
            }
        }

        /// <summary>
        /// Stored ids are one higher than the OperationMode value: stored 1 gives value 0 and
        /// stored 3 gives value 2. An unset id, read as 0, gives -1.
        /// </summary>
        public OperationMode DisplayOperationMode
        {
            get
            {
                int d = OperationModeID;
                return (OperationMode)(d - 1);
            }
            set { }
        }

        /// <summary>
        /// The setter notifies OperationScheduleName, which is computed from this id.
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
                this.NotifyPropertyChanged("OperationScheduleName");
            }
        }

        /// <summary>
        /// Resolved from the TimeSpec object on every read, and writes are ignored.
        /// </summary>
        public string OperationScheduleName
        {
            get
            {
                return GuiStaticLibrary.GetNameOfObject("LanneDex.CrossFire.Common.Objects.TimeSpec", ScheduleID);
            }
            set { }
        }

        /// <summary>
        /// The key is spelled "GUID" here, whereas the sibling map classes use "Guid". The spelling
        /// must match the stored field name.
        /// </summary>
        public virtual Guid GUID
        {
            get
            {
                object __val = _dataObject["GUID"];
                if (__val == null)
                {
                    return new Guid("00000000000000000000000000000000");
                }
                return (Guid)__val;
            }
            set
            {
                _dataObject["GUID"] = value;
            }
        }
    }
}
