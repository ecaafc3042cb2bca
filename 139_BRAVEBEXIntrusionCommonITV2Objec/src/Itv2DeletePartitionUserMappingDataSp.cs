/*
 * Wraps a call to the database procedure that deletes one user-to-partition mapping. The
 * constructor fills StoredProcParameters with two Int input parameters, the user device id and the
 * user number. The two overrides give the base class CFStoredProcedure the procedure name and the
 * grammar type.
 */
namespace BRAVEBEX.Intrusion.Common.ITV2Objects {
	using System;
	using System.Data;
	using System.Data.Common;
	using System.Runtime.Serialization;
	using LanneDex.CrossFire.Common.DataServiceLayer;
	using Microsoft.SqlServer.Server;
	using System.Data.SqlClient;



	/// <summary>
    /// This stored procedure deletes a mapping between a user and a partition.
	/// </summary>
	[Serializable]
	[DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public class Itv2DeletePartitionUserMappingDataSp : CFStoredProcedure
	{
		/// <summary>
		/// Delete a mapping between a user and a partition
		/// </summary>
		/// <param name="inUserDeviceId"></param>
		/// <param name="inUserNumber"></param>
		public Itv2DeletePartitionUserMappingDataSp(int inUserDeviceId, int inUserNumber)
		{
            StoredProcParameters = new DbParameter[]
                {	
                        new SqlParameter
						{
							// The @ prefix is part of the name, which must match the parameter
							// name declared by the procedure.
							ParameterName = @"@inUserDeviceId",
							Direction = ParameterDirection.Input,
							SqlDbType = SqlDbType.Int,
							Value = inUserDeviceId
						},
                        new SqlParameter
						{
							ParameterName = @"@inUserNumber",
							Direction = ParameterDirection.Input,
							SqlDbType = SqlDbType.Int,
							Value = inUserNumber
						}
                };
		}

        #region StoredProcedure Implementations
        public override string StoredProcedureName
        {
            // The name is schema-qualified with dbo, so it resolves the same whatever the caller's
            // default schema.
            get { return @"dbo.DeletePartitionUserFromCollection"; }
        }

        public override Type GrammarType
        {
			// The same panel type is returned by every procedure wrapper in this namespace.
			get { return typeof(Itv2IntrusionPanel); }
		}

		#endregion
	}
}
