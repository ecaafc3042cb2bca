using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Common.OTISObjects.StoredProcedures
{
    /// <summary>
    /// The OTISFetch stored procedure, intended to found a set of clearances based on the given schedules.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.OTISObjects.StoredProcedures")]
    public class OTISFetchClearancesBasedOnActiveSchedules : CFStoredProcedure
    {
        /// <summary>
        /// Constructor for the OTISFetchClearancesBasedOnActiveSchedules class.
        /// </summary>
        /// <param name="clearanceIds">A comma-separated list of clearances that should be used in this query.</param>
        /// <param name="kioskObjectId">The ID of the kiosk being queried for. Used in the select to ensure the clearance belongs to this kiosk.</param>
        public OTISFetchClearancesBasedOnActiveSchedules(string clearanceIds, int kioskObjectId)
        {
            // clearanceIds goes to the procedure as a single VarChar string, so splitting the
            // comma-separated list happens on the server side, not here.
            SqlParameter parClearanceIds = new SqlParameter { ParameterName = "@clearanceIds", Direction = ParameterDirection.Input, SqlDbType = SqlDbType.VarChar, Value = clearanceIds };
            SqlParameter parKioskObjectId = new SqlParameter { ParameterName = "@kioskObjectId", Direction = ParameterDirection.Input, SqlDbType = SqlDbType.Int, Value = kioskObjectId };

            // The array order is the order the parameters are passed in; names are set on each, so
            // "@clearanceIds" and "@kioskObjectId" must match the procedure's declared parameter
            // names.
            StoredProcParameters = new DbParameter[] { parClearanceIds, parKioskObjectId };

        }
        /// <summary>
        /// Gets the Stored Procedure name.
        /// </summary>
        public override string StoredProcedureName
        {
            // The schema-qualified name must match the procedure deployed in the database;
            // renaming either side breaks this query.
            get { return "dbo.GetClearancesForActiveSchedules"; }
        }

        /// <summary>
        /// Gets the Credential type.
        /// </summary>
        public override Type GrammarType
        {
            // Result rows are built as Credential objects even though the columns describe
            // clearances and schedules.
            get { return typeof(Credential); }
        }

        /// <summary>
        /// Gets or sets the Reader Properties.
        /// </summary>
        public override List<string> ReaderProperties
        {
            // These columns are what are returned from the stored procedure.
            get { return new List<string> { "ClearanceID", "ScheduleID", "Name" }; }
            // The getter always returns a fresh fixed list, so a value given to the setter is
            // stored in the base but never read back through this property.
            set { base.ReaderProperties = value; }
        }
    }
}
