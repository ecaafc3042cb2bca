/*
 * Describes a call to dbo.JalvaroFetchZoneNumberBasedOnActiveSchedules with four input parameters:
 * the elevator ObjectID as int, the schedule and clearance values as varchar strings, and a
 * schedule status flag as bit. The reader expects three columns, PersonnelID, ActiveList and
 * InactiveList, and GrammarType reports the Credential type.
 */
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.StoredProcedures
{
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.StoredProcedures")]
    [Serializable]
    public class JalvaroFetchZoneNumberBasedOnActiveSchedules : CFStoredProcedure
    {
        /// <summary>
        /// ScheduleID and ClearenceID are sent as VarChar with no Size, so SqlClient takes the
        /// length from each value. A null string becomes a parameter whose Value is null, which
        /// SqlClient treats differently from DBNull.Value. The bool scheduleStatus goes as bit,
        /// true as 1 and false as 0.
        /// </summary>
        public JalvaroFetchZoneNumberBasedOnActiveSchedules(int elevator_object_id, string ScheduleID, string ClearenceID, bool scheduleStatus)
        {
            this.StoredProcParameters = new DbParameter[]
            {
                new System.Data.SqlClient.SqlParameter
                {
                    ParameterName="@elevator_object_id",
                    Direction=ParameterDirection.Input,
                    SqlDbType = SqlDbType.Int,
                    Value=elevator_object_id
                },
                new System.Data.SqlClient.SqlParameter
                {
                    ParameterName="@schedule_index",
                    Direction=ParameterDirection.Input,
                    SqlDbType = SqlDbType.VarChar,
                    Value=ScheduleID
                },
                new System.Data.SqlClient.SqlParameter
                {
                    ParameterName="@clearence_index",
                    Direction=ParameterDirection.Input,
                    SqlDbType = SqlDbType.VarChar,
                    Value=ClearenceID
                },
                new System.Data.SqlClient.SqlParameter
                {
                    ParameterName="@scheduleStatus",
                    Direction=ParameterDirection.Input,
                    SqlDbType = SqlDbType.Bit,
                    Value=scheduleStatus
                }
            };
        }
        public override string StoredProcedureName
        {
            get
            {
                return "dbo.JalvaroFetchZoneNumberBasedOnActiveSchedules";
            }
        }

        public override Type GrammarType
        {
            get
            {
                return typeof(LanneDex.NextGen.Common.SecurityObjects.Credential);
            }
        }
        /// <summary>
        /// A new list is built on every read. A list assigned through the setter is kept by the
        /// base property and is not returned by this getter.
        /// </summary>
        public override List<string> ReaderProperties
        {
            get
            {
                return new List<string>
                {
                    "PersonnelID", "ActiveList", "InactiveList"
                };
            }
            set
            {
                base.ReaderProperties = value;
            }
        }
    }
}
