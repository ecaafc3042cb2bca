namespace BRAVEBEX.Intrusion.Common.ITV2Objects {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using System.Runtime.Serialization;
	using LanneDex.CrossFire.Common.DataServiceLayer;
	using Microsoft.SqlServer.Server;
	using System.Data.SqlClient;



	#region UDTs

	/// <summary>
	/// UDT Object - Holder of Integer values
	/// </summary>
	[DataContract()]
	public class udt_ObjectIds
	{
        /// <summary>
        /// A parameterless constructor is kept for data contract serialization.
        /// </summary>
        public udt_ObjectIds() 
		{
		}
		/// <summary>
		/// Item
		/// </summary>
		[DataMember()]
		public int ObjectID
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Delivers the items as rows of SQL data records.
	/// </summary>
	[CollectionDataContract]
	public class udtCollection : List<udt_ObjectIds>, IEnumerable<SqlDataRecord>
	{
		/// <summary>
		/// Rows are streamed for a table-valued parameter with a single int column named ObjectID.
		/// </summary>
		IEnumerator<SqlDataRecord> IEnumerable<SqlDataRecord>.GetEnumerator()
		{
			// One record is reused and overwritten for each item, so a consumer must read each row
			// before moving to the next.
			SqlDataRecord ret = new SqlDataRecord
					(
						new SqlMetaData("ObjectID", SqlDbType.Int)
					);

			foreach (udt_ObjectIds item in this)
			{
				ret.SetInt32((0), item.ObjectID);
				yield return ret;
			}
		}


	}
	#endregion

	/// <summary>
	/// This stored procedure inserts a mapping between a user and a partition.
	/// </summary>
	[Serializable]
	[DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public class Itv2InsertPartitionUserMappingDataSp : CFStoredProcedure
    {
		/// <summary>
		/// Insert a mapping between a user and a partition
		/// </summary>
		/// <param name="inUserDeviceId"></param>
		/// <param name="inUserNumber"></param>
		public Itv2InsertPartitionUserMappingDataSp(int inUserDeviceId, int inUserNumber)
		{
            // Both values go in as int input parameters; their names must match the procedure's
            // parameter names.
            StoredProcParameters = new DbParameter[]
                {	
                        new SqlParameter
						{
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
            // The procedure is named with its schema; the link itself is made by the procedure.
            get { return @"dbo.InsertPartitionUserFromCollection"; }
        }

        public override Type GrammarType
        {
			get { return typeof(Itv2IntrusionPanel); }
		}

		#endregion


	}
}
