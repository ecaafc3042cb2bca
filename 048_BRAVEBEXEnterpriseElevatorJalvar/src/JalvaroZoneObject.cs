using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects
{
    /// <summary>
    /// Typed wrapper for one elevator zone. A missing index reads as int.MinValue and a missing
    /// name as empty.
    /// </summary>
    public class JalvaroZoneObject : JalvaroElevatorZone
    {
        public override int ZoneIndex
        {
            get
            {
                object obj = this["ZoneIndex"];
                if (obj == null)
                {
                    return int.MinValue;
                }
                else
                {
                    return (int)obj;
                }

            }
            set
            {
                this["ZoneIndex"] = value;
            }
        }
        public override int ObjectID
        {
            get
            {
                // Throws if ObjectID is unset, because the bag value is cast without a null check.
                return (int)this["ObjectID"];
            }
        }
        public override string ZoneName
        {
            get
            {
                object obj = this["ZoneName"];
                if (obj == null)
                    return string.Empty;
                else
                    return (string)obj;
            }
            set
            {
                this["ZoneName"] = value;
            }
        }
    }
}
