#region

using System;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Security.Permissions;
using LanneDex.CrossFire.Common.DataServiceLayer;

#endregion

namespace BRAVEBEX.Enterprise.Common.VeldadexObjects
{
	/// <summary>
	/// Stored procedure for getting Person data from Server.
	/// </summary>
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Common.VeldadexObjects")]
	public sealed class FetchVeldadexElevatorPersonDataSp : CFStoredProcedureMultipleResults
	{
		#region Properties

		/// <summary>
		///   Get the name of the stored procedure
		/// </summary>
		public override string StoredProcedureName => "usp_FetchVeldadexElevatorPersonData";

		/// <summary>
		/// Rows from the procedure are materialized as VeldadexESCOP objects, which must carry ObjectID
		/// and AlternateShunt for the mapping below.
		/// </summary>
		public override Type GrammarType => typeof (VeldadexESCOP);

		#endregion

		#region Constructors

		#region FetchVeldadexElevatorPersonDataSp Constructor

		/// <summary>
		///   This initializes a instance of FetchVeldadexElevatorPersonDataSp
		/// </summary>
		/// <param name="startVal">Beginning of range/encompass for DOP values</param>
		/// <param name="endVal">End of range/encompass for DOP values</param>
		public FetchVeldadexElevatorPersonDataSp(int startVal, int endVal)
		{
			// The range bounds go to the procedure as given; an inverted or empty range is left
			// for the procedure to handle.
			StoredProcParameters = new DbParameter[]
			{
				new System.Data.SqlClient.SqlParameter("@startval ", startVal),
				new System.Data.SqlClient.SqlParameter("@endval ", endVal)
			};

			// Set the Result Set Property Mapping
			ReaderPropertiesMultipleResults = new[] {new[] {"ObjectID", "AlternateShunt"}};
		}

		#endregion

		#endregion
	}
}
