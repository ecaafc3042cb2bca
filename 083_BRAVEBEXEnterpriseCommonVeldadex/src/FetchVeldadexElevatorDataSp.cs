#region

using System;
using System.Data.Common;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Security.Permissions;
using LanneDex.CrossFire.Common.DataServiceLayer;

#endregion

namespace BRAVEBEX.Enterprise.Common.VeldadexObjects
{
	/// <summary>
	/// Stored procedure for fetching personnel clearance data for Veldadex elevator DOPs.
	/// </summary>
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Common.VeldadexObjects")]
	public sealed class FetchVeldadexElevatorDataSp : CFStoredProcedureMultipleResults
	{
		#region Properties

		/// <summary>
		///   Get the name of the stored procedure
		/// </summary>
		public override string StoredProcedureName => "usp_FetchVeldadexElevatorData";

		/// <summary>
		/// Rows from the procedure are materialized as VeldadexESDOP objects, so the mapped column
		/// names must exist as properties on that type.
		/// </summary>
		public override Type GrammarType => typeof (VeldadexESDOP);

		#endregion

		#region Constructors

		#region FetchVeldadexElevatorDataSp Constructor

		/// <summary>
		///   This initializes a instance of FetchVeldadexElevatorDataSp
		/// </summary>
		/// <param name="startVal">Beginning of range/encompass for DOP values</param>
		/// <param name="endVal">End of range/encompass for DOP values</param>
		public FetchVeldadexElevatorDataSp(int startVal, int endVal)
		{
			// Both values are passed to the procedure unchanged; nothing here checks that startVal
			// is not greater than endVal.
			StoredProcParameters = new DbParameter[]
			{
				new System.Data.SqlClient.SqlParameter("@startval ", startVal),
				new System.Data.SqlClient.SqlParameter("@endval ", endVal)
			};

			// Set the Result Set Property Mapping
			ReaderPropertiesMultipleResults = new[] {new[] {"PersonnelID", "ClearanceID"}};
		}

		#endregion

		#endregion
	}
}
