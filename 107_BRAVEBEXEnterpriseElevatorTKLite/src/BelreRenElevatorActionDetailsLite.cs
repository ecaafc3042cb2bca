using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework.Utilities;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using TORLEVO.Enterprise.Client.Core.Objects;
using TORLEVO.Enterprise.Client.Framework;

namespace BRAVEBEX.Enterprise.Elevator.TK.LiteObjects
{
    /// <summary>
    /// ElevatorActionDetailsLite Class
    /// </summary>
    public class BelreRenElevatorActionDetailsLite : DsoLiteBase
    {
        /// <summary>
        /// Initializes a new instance of the ElevatorActionDetailsLite class.
        /// </summary>
        public BelreRenElevatorActionDetailsLite() : base("BRAVEBEX.Enterprise.Common.IxteRex.BelreRenActionItems") { }

        /// <summary>
        /// Initializes a new instance of the ElevatorActionDetailsLite class with data object.
        /// </summary>
        /// <param name="dataObject">Instance of CoreDSO</param>
        public BelreRenElevatorActionDetailsLite(CoreDSO dataObject) : base(dataObject, "BRAVEBEX.Enterprise.Common.IxteRex.BelreRenActionItems") { }

        /// <summary>
        /// Initializes a new instance of the ElevatorActionDetailsLite class with type full name.
        /// </summary>
        /// <param name="type">Full name of the action details DSO.</param>
        public BelreRenElevatorActionDetailsLite(string type) : base(type) { }

        /// <summary>
        /// Initializes a new instance of the ElevatorActionDetailsLite class with data object and type full name.
        /// </summary>
        /// <param name="dso">Instance of CoreDSO</param>
        /// <param name="type">Full name of the action details DSO.</param>
        public BelreRenElevatorActionDetailsLite(CoreDSO dso, string type) : base(dso, type) { }

        #region Properties
        /// <summary>
        /// Device Type
        /// </summary>
        public virtual string DeviceType
        {
            // DeviceType holds the raw stored key, and DeviceType2 shows the same field as a
            // localized string.
            get
            {
                object obj = _dataObject["DeviceType"];
                if (obj == null)
                    return "";
                return (string)obj;
            }
            set { _dataObject["DeviceType"] = value; }
        }

        [ClientDisplayAttribute(DisplayInDynamicView = false)]
        public virtual string DeviceType2
        {
            get
            {
                object obj = _dataObject["DeviceType"];
                if (obj == null)
                    return "";
                // The stored text is used as a resource key, so it is shown localized.
                return ManagedResources.FindResourceString((string)obj); 
            }
            // Writing here stores the given text as-is into the same DeviceType field that
            // DeviceType reads and writes.
            set { _dataObject["DeviceType"] = value; }
        }

        /// <summary>
        /// Device ID
        /// </summary>
        [ClientDisplayAttribute(DisplayInDynamicView = false)]
        public virtual Int32 DeviceID
        {
            get
            {
                object obj = _dataObject["DeviceID"];
                if (obj == null)
                    return Int32.MinValue;
                return (Int32)obj;
            }
            set { _dataObject["DeviceID"] = value; }
        }

        /// <summary>
        /// Device GUID
        /// </summary>
        [ClientDisplayAttribute(DisplayInDynamicView = false)]
        public virtual Guid DeviceGUID
        {
            get
            {
                object obj = _dataObject["DeviceGUID"];
                if (obj == null)
                    return Guid.NewGuid();
                return (Guid)obj;
            }
            set { _dataObject["DeviceGUID"] = value; }
        }

        /// <summary>
        /// Action mode.
        /// </summary>
        public virtual string ActionType
        {
            get
            {
                object obj = _dataObject["ActionType"];
                if (obj == null)
                    return "";
                // Returns the localized text, not the stored key, so reading and writing back this
                // property can replace the key with its translation.
                return ManagedResources.FindResourceString((string)obj);
            }
            set { _dataObject["ActionType"] = value; }
        }

        /// <summary>
        /// Action mode ID.
        /// </summary>
        [ClientDisplayAttribute(DisplayInDynamicView = false)]
        public virtual Int32 ActionID
        {
            get
            {
                object obj = _dataObject["ActionID"];
                // Unset reads as 0 here, unlike the Int32.MinValue used for DeviceID.
                if (obj == null)
                    return 0;
                return (Int32)obj;
            }
            set { _dataObject["ActionID"] = value; }
        }

        /// <summary>
        /// Action GUID.
        /// </summary>
        [ClientDisplayAttribute(DisplayInDynamicView = false)]
        public virtual Guid ActionGUID
        {
            get
            {
                object obj = _dataObject["ActionGUID"];
                if (obj == null)
                    return Guid.NewGuid();
                return (Guid)obj;
            }
            set { _dataObject["ActionGUID"] = value; }
        }
        #endregion

        public override string ToString()
        {
            return base.ToString();
        }
    }
}
