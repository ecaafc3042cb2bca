/*
 * Describes a call to the stored procedure dbo.JalvaroFetchPersonnelRecords for one elevator. The
 * constructor binds the elevator's ObjectID to the single input parameter @object_id. The
 * overrides supply the procedure name, the Credential type reported as GrammarType, and the twelve
 * column names the reader expects.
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
    public class JalvaroFetchPersonnelRecords : CFStoredProcedure
    {
        /// <summary>
        /// The argument is sent as a SQL int input and is the only parameter the procedure
        /// receives.
        /// </summary>
        public JalvaroFetchPersonnelRecords(int elevtaorObjectID)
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
                return "dbo.JalvaroFetchPersonnelRecords";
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
        /// Each read builds a new list, so changing a returned list does not affect later reads. A
        /// list assigned through the setter is kept by the base property and is not what this
        /// getter returns.
        /// </summary>
        public override List<string> ReaderProperties
        {
            get
            {
                return new List<string>
                {
                    "PersonnelId", "LastName", "FirstName", "CompanyName", "ClearanceName", "Batch1", "Batch2", "Batch3",
                    "ActivationDateTime", "ExpirationDateTime", "PhoneNumber", "HomeFloor"
                };
            }
            set
            {
                base.ReaderProperties = value;
            }
        }
    }
}
