using System;
using System.Runtime.Serialization;
using BRAVEBEX.Enterprise.Common.IxteRex;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Common.IxteRex.Objects
{
    /// <summary>
    /// This class implements an CFStoredProcedureObject, allowing the client and server to execute a SQL Stored Procedure.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IxteRex.Objects")]
    public class FetchTkElevatorDataSp : CFStoredProcedureMultipleResults
    {
        /// <summary>
        /// The Stored Procedure name
        /// </summary>
        /// <remarks>
        /// In any aggregate, the name of the SP should match the value of this property exactly
        /// or an empty string when the object does not need to define this property. If the object
        /// returns XML, the name must be precceded by "XML:" to indicate such.
        /// </remarks>
        public override string StoredProcedureName
        {
            get
            {
                // The name must match the database procedure exactly, because the data layer calls
                // the procedure by this string.
                return "usp_FetchTkElevatorData";
            }
        }

        /// <summary>
        /// SP Execute Grammar Name
        /// </summary>
        /// <remarks>
        /// In any aggregate, the name of Execute Grammar should match the value of this property exactly.
        /// This is the name of the grammar used when calling the stored procedure from the NCM Use Terminal
        /// </remarks>
        public override Type GrammarType
        {
            get
            {
                // The grammar type ties the procedure call to the kiosk grammar used when it runs.
                return (typeof(BelreRenESKiosk));
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public FetchTkElevatorDataSp()
            : base()
        {
            //Define the list of fields to retrieve
            this.ReaderPropertiesMultipleResults =
                new string[3][]
                {
                new string[2]{"PersonnelID", "ClearanceID"},
                new string[6]{"PIN", "ObjectID", "Name", "Disabled", "Noticed", "AlternateShunt"},
                new string[19]{
                    "PersonnelID", "ObjectID", "GUID", "AccessType",
                    "ChuidFormatID", "FacilityCode", "CardNumber", "IssueCode",
                    "ActivationDateTime", "ExpirationDateTime", "Stolen", "Lost", "Disabled",
                    "LastModifiedTime", "PIN", "Active", "Expired",
                    "DisabledByInactivity", "CHUID"}
                };
        }
    }
}
