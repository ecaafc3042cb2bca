/*
 * Presents an elevator zone as three properties over the record's string-keyed indexer. ZoneIndex
 * and the read-only ObjectID return int.MinValue when nothing is stored, and ZoneName returns an
 * empty string.
 */
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects
{
    public class JalvaroZoneObject : JalvaroElevatorZone
    {
        /// <summary>
        /// Unboxes the stored value as int, so a value of another numeric type stored under this
        /// key throws InvalidCastException.
        /// </summary>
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
                // An unset ObjectID reads as int.MinValue, like the index.
                object obj = this["ObjectID"];
                return obj == null ? int.MinValue : (int)obj;
            }
        }
        /// <summary>
        /// Never returns null: a missing value or a stored null reads as string.Empty.
        /// </summary>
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
