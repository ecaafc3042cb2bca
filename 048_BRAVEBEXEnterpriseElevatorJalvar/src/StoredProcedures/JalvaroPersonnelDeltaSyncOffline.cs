/*
 * Describes a call to dbo.JalvaroPersonnelDeltaSyncOffline for one elevator, binding its ObjectID
 * to @object_id as an int. The expected columns are those of JalvaroFetchPersonnelRecords plus
 * Disabled, HardDelete and LastModifiedTime, fifteen names in all. GrammarType reports the
 * Credential type.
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
    public class JalvaroPersonnelDeltaSyncOffline : CFStoredProcedure
    {
        public JalvaroPersonnelDeltaSyncOffline(int elevtaorObjectID)
        {
            this.StoredProcParameters = new DbParameter[]
            {
                new System.Data.SqlClient.SqlParameter
                {
                    ParameterName="@object_id",
                    Direction = ParameterDirection.Input,
                    SqlDbType = SqlDbType.Int,
                    Value=elevtaorObjectID
                }
            };
        }
        public override string StoredProcedureName
        {
            get
            {
                return "dbo.JalvaroPersonnelDeltaSyncOffline";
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
        /// Each read returns a new list. A list assigned through the setter is stored on the base
        /// property and is not returned here.
        /// </summary>
        public override List<string> ReaderProperties
        {
            get
            {
                return new List<string>
                {
                    "PersonnelId", "LastName", "FirstName", "CompanyName","Disabled", "HardDelete","ClearanceName", "Batch1", "Batch2", "Batch3","ActivationDateTime", "ExpirationDateTime", "PhoneNumber", "HomeFloor", "LastModifiedTime"
                };
            }
            set
            {
                base.ReaderProperties = value;
            }
        }
    }
}
