/*
 * Maps a zone and floor for an elevator as typed properties over the record's string-keyed
 * indexer, and fills in the owning elevator's ObjectID when the record is validated. Integer
 * getters return int.MinValue for a missing value, string getters return an empty string, and
 * PersonnelGroupID returns null. Validate checks the Aggregate; when it is a JalvaroElevator,
 * Validate overwrites ElevatorObjectID. A value set earlier through the setter therefore lasts
 * only when the record has no such aggregate.
 */
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects
{
    public class JalvaroZoneFloorMapObject : JalvaroZoneFloorMap
    {
        /// <summary>
        /// int.MinValue means unset. Validate may replace whatever is assigned here with the
        /// aggregate elevator's ObjectID.
        /// </summary>
        public override int ElevatorObjectID
        {
            get
            {
                object obj = this["ElevatorObjectID"];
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
                this["ElevatorObjectID"] = value;
            }
        }

        /// <summary>
        /// ZoneNumber and FloorNumber both use int.MinValue as the unset marker, so check for it
        /// before using either one as an index or in arithmetic.
        /// </summary>
        public override int ZoneNumber
        {
            get
            {
                object obj = this["ZoneNumber"];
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
                this["ZoneNumber"] = value;
            }
        }

        public override int FloorNumber
        {
            get
            {
                object obj = this["FloorNumber"];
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
                this["FloorNumber"] = value;
            }
        }

        public override string Name
        {
            get
            {
                object obj = this["Name"];
                if (obj == null)
                {
                    return String.Empty;
                }
                else
                {
                    return (string)obj;
                }


            }
            set
            {
                this["Name"] = value;
            }
        }

        public override string ZoneName
        {
            get
            {
                object obj = this["ZoneName"];
                if (obj == null)
                {
                    return String.Empty;
                }
                else
                {
                    return (string)obj;
                }


            }
            set
            {
                this["ZoneName"] = value;
            }
        }

        public override int TimePatternNumber
        {
            get
            {
                object obj = this["TimePatternNumber"];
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
                this["TimePatternNumber"] = value;
            }
        }
        /// <summary>
        /// Nullable, so a missing group reads as null rather than a sentinel. Assigning null boxes
        /// to a null reference, so the key reads back as unset. A non-null value is stored as a
        /// boxed int and unboxed on read.
        /// </summary>
        public override int? PersonnelGroupID
        {
            get
            {
                object obj = this["PersonnelGroupID"];
                if (obj == null)
                {
                    return null;
                }
                else
                {
                    return (int)obj;
                }
                
            }
            set
            {
                this["PersonnelGroupID"] = value;
            }
        }
        /// <summary>
        /// Like the other properties, an ObjectID not set yet reads as int.MinValue.
        /// </summary>
        public override int ObjectID
        {
            get { return (int)(this["ObjectID"] ?? int.MinValue); }
        }

        /// <summary>
        /// Copies the owning elevator's ObjectID into the row when it is validated, so a mapping
        /// saved under an elevator always points back to it. Rows without a JalvaroElevator
        /// aggregate keep whatever value they already had.
        /// </summary>
        protected override void Validate()
        {
            if (this.Aggregate is JalvaroElevator)
            {
                // The elevator's ObjectID is read at validation time, so the mapping takes the
                // value the elevator has at that moment.
                this.ElevatorObjectID = ((JalvaroElevator)(this.Aggregate as JalvaroElevator)).ObjectID;
            }
        }
        /// <summary>
        /// Goes straight to the base class, unlike the indexer-backed properties above.
        /// </summary>
        public override Guid GUID
        {
            get
            {
                return base.GUID;
            }
            set
            {
                base.GUID = value;
            }
        }
    }

}
