/*
 * Galaxy secondary-device record on IntrusionSecondaryDevice, whose one override forwards
 * ModuleStatus to the base.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects
{
    [Guid("C075D05B-9E60-4AB2-96B7-7FC06E7388F2")]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects")]
    public class SecondaryDevice : BRAVEBEX.Enterprise.Common.IntrusionObjects.IntrusionSecondaryDevice
    {
        #region Properties

        /// <summary>
        /// ModuleStatus.
        /// </summary>
        public override int ModuleStatus
        {
            // ModuleStatus is an int; this class neither maps it to GalaxyDeviceModuleStatus nor
            // range-checks it, so any integer the base accepts is kept.
            get
            {
                return base.ModuleStatus;
            }
            set
            {
                base.ModuleStatus = value;
            }
        }

        #endregion
    }
}
