/*
 * Describes a call to dbo.JalvaroWiegandPersonnelRecords for one elevator, binding its ObjectID to
 * @object_id as an int. It expects the columns of JalvaroFetchPersonnelRecords with Batch1 to
 * Batch3 replaced by B1CN, B1FC, B2CN, B2FC, B3CN and B3FC, fifteen names in all. GrammarType
 * reports the Credential type.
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
    public class JalvaroWiegandPersonnelRecords : CFStoredProcedure
    {
        /// <summary>
        /// The argument is sent as a SQL int input and is the only parameter the procedure
        /// receives.
        /// </summary>
        public JalvaroWiegandPersonnelRecords(int elevtaorObjectID)
        {
            this.StoredProcParameters = new DbParameter[]
            {
                new System.Data.SqlClient.SqlParameter
                {
                    ParameterName="@object_id",
                    Direction = ParameterDirection.Input,
                    SqlDbType = SqlDbType.Int,
                    Value = elevtaorObjectID
                }
            };
        }
        public override string StoredProcedureName
        {
            get
            {
                return "dbo.JalvaroWiegandPersonnelRecords";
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
        /// A new list is built on every read, so callers can change the returned list freely. A
        /// list assigned through the setter is kept by the base property and is not returned here.
        /// </summary>
        public override List<string> ReaderProperties
        {
            get
            {
                // The column list must match dbo.JalvaroWiegandPersonnelRecords exactly.
                return new List<string>
                {
                    "PersonnelId", "LastName", "FirstName", "CompanyName", "ClearanceName", "B1CN", "B1FC", "B2CN", "B2FC",
                    "B3CN","B3FC","ActivationDateTime", "ExpirationDateTime", "PhoneNumber", "HomeFloor"
                };
            }
            set
            {
                base.ReaderProperties = value;
            }
        }
    }

   
}
