/*
 * Describes a call to dbo.JalvaroFetchZoneNumberBasedOnActiveSchedulesnClearances for one person
 * and one elevator, passing both IDs as int inputs. It reads the same three columns as
 * JalvaroFetchZoneNumberBasedOnActiveSchedules: PersonnelID, ActiveList and InactiveList.
 * GrammarType reports the Credential type.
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
    public class JalvaroFetchZoneNumberBasedOnActiveSchedulesnClearances : CFStoredProcedure
    {
        public JalvaroFetchZoneNumberBasedOnActiveSchedulesnClearances(int Personnel_ID, int EsObjectID)
        {
            this.StoredProcParameters = new DbParameter[]
            {
                new System.Data.SqlClient.SqlParameter
                {
                    ParameterName="@Personnel_ID",
                    Direction=ParameterDirection.Input,
                    SqlDbType = SqlDbType.Int,
                    Value=Personnel_ID
                },
                new System.Data.SqlClient.SqlParameter
                {
                    ParameterName="@Elevator_ID",
                    Direction=ParameterDirection.Input,
                    SqlDbType = SqlDbType.Int,
                    Value=EsObjectID
                }
            };
        }
        public override string StoredProcedureName
        {
            get
            {
                return "dbo.JalvaroFetchZoneNumberBasedOnActiveSchedulesnClearances";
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
        /// Each read returns a fresh list. A list assigned through the setter goes to the base
        /// property rather than to this getter.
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
