/*
 * Wraps two SQL Server stored procedures for the OTIS data service. CredentialSp passes a DEC Guid
 * and card data to Access.OTISCardSwipe. It gets a person id and a credential id back as output
 * parameters, and reads ObjectID and PersonnelId into Credential objects. FetchElevatorDataSp
 * calls usp_FetchElevatorData with no parameters set here. It maps the procedure's three result
 * sets, in order, onto OTISDEC using one column list per set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;

namespace BRAVEBEX.Enterprise.OTISDataServiceObjects
{
    [DataContract(Namespace = "BRAVEBEX.Enterprise.OTISDataServiceObjects")]
    [Serializable]
    public class CredentialSp : CFStoredProcedure
    {
        /// <summary>
        /// Sets the DEC Guid and HexCardData for the CredentialSp
        /// </summary>
        /// <param name="decGuid">The DEC Guid</param>
        /// <param name="hexCardData">The Hex Card Data</param>
        public CredentialSp(Guid decGuid, string hexCardData)
        {
            // The four parameters are two inputs followed by two Int outputs. The outputs carry no
            // Value and are filled by the procedure. The card data is sent as text with "0x" put
            // in front, so "1A2B" reaches the procedure as "0x1A2B".
            StoredProcParameters = new DbParameter[]
            {
                new SqlParameter
                {
                    // Typed as UniqueIdentifier so the Guid is sent as a SQL uniqueidentifier
                    // rather than as text.
                    ParameterName = "@DecGuid",
                    Direction = ParameterDirection.Input,
                    SqlDbType = SqlDbType.UniqueIdentifier,
                    Value = decGuid
                },
                new SqlParameter
                {
                    ParameterName = "@HexCardDataString",
                    Direction = ParameterDirection.Input,
                    SqlDbType = SqlDbType.VarChar,
                    Value = "0x" + hexCardData
                },
                new SqlParameter
                {
                    ParameterName = "@personId",
                    Direction = ParameterDirection.Output,
                    SqlDbType = SqlDbType.Int
                },
                new SqlParameter
                {
                    ParameterName = "@credentialId",
                    Direction = ParameterDirection.Output,
                    SqlDbType = SqlDbType.Int
                }

            };
        }

        /// <summary>
        /// Name of the stored procedure to execute when this object is used
        /// </summary>
        public override string StoredProcedureName
        {
            // The schema-qualified name places the procedure in the Access schema.
            get { return "Access.OTISCardSwipe"; }
        }

        /// <summary>
        /// Type of Object returned
        /// </summary>
        public override Type GrammarType
        {
            // Rows the procedure returns are built as Credential objects.
            get { return typeof(Credential); }
        }

        /// <summary>
        /// Overrides the reader properties
        /// </summary>
        public override List<string> ReaderProperties
        {
            // Each get builds a new list of these two column names. The setter stores its value in
            // the base property, which this getter does not read.
            get
            {
                return new List<string>
                {
                    "ObjectID",
                    "PersonnelId"
                };
            }
            set
            {
                base.ReaderProperties = value;
            }
        }
    }

    [DataContract(Namespace = "BRAVEBEX.Enterprise.OTISDataServiceObjects")]
    public sealed class FetchElevatorDataSp : CFStoredProcedureMultipleResults
    {
        public override string StoredProcedureName
        {
            get { return "usp_FetchElevatorData"; }
        }

        /// <summary>
        /// Rows from every result set are built against OTISDEC.
        /// </summary>
        public override Type GrammarType
        {
            get { return typeof(OTISDEC); }
        }

        /// <summary>
        /// No StoredProcParameters are assigned here, only the per-result-set column lists.
        /// </summary>
        public FetchElevatorDataSp()
        {
            // Array i names the columns read from result set i. The first set reads PersonnelID
            // and ClearanceID, the second reads six columns starting with PIN, and the third reads
            // nineteen columns. Changing the procedure's result order requires reordering these
            // arrays.
            ReaderPropertiesMultipleResults = new[]
			{
				new [] { "PersonnelID", "ClearanceID" },
                new [] { "PIN", "ObjectID", "Name", "Disabled", "Noticed", "AlternateShunt" },
				new[]
				{
					"PersonnelID",
					"ObjectID",
					"GUID",
					"AccessType",
					"ChuidFormatID",
					"FacilityCode",
					"CardNumber",
					"IssueCode",
					"ActivationDateTime",
					"ExpirationDateTime",
					"Stolen",
					"Lost",
					"Disabled",
					"LastModifiedTime",
					"PIN",
					"Active",
					"Expired",
					"DisabledByInactivity",
					"CHUID"
				}
			};
        }
    }
}
