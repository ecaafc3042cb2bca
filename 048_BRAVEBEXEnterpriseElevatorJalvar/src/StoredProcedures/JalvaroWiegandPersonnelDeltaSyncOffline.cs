/*
 * Describes a call to dbo.JalvaroWiegandPersonnelDeltaSyncOffline for one elevator, with its
 * ObjectID bound to @object_id as an int. Its columns match JalvaroPersonnelDeltaSyncOffline
 * except that Batch1 to Batch3 are replaced by the six columns B1CN, B1FC, B2CN, B2FC, B3CN and
 * B3FC. GrammarType reports the Credential type.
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
    public class JalvaroWiegandPersonnelDeltaSyncOffline : CFStoredProcedure
    {
        public JalvaroWiegandPersonnelDeltaSyncOffline(int elevtaorObjectID)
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
                return "dbo.JalvaroWiegandPersonnelDeltaSyncOffline";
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
        /// Eighteen names in total. Each read builds a new list, and a list assigned through the
        /// setter goes to the base property, not to this getter.
        /// </summary>
        public override List<string> ReaderProperties
        {
            get
            {
                return new List<string>
                {
                    "PersonnelId", "LastName", "FirstName", "CompanyName","Disabled", "HardDelete","ClearanceName", "B1CN","B1FC","B2CN","B2FC","B3CN","B3FC", "ActivationDateTime", "ExpirationDateTime", "PhoneNumber", "HomeFloor", "LastModifiedTime"
                };
            }
            set
            {
                base.ReaderProperties = value;
            }
        }
    }
}
