/*
 * Holds one queued bulk request: a panel object id, the operation to run, and a parameter
 * dictionary that every entry from the same enqueue call shares.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.BulkOperations
{
	using System.Collections.Generic;
	
	class BatchOperationEntry
	{
		public int ObjectId { get; set; }
		public OperationEnums Operation { get; set; }
		public Dictionary<string, object> Parameters { get; set; }
	}
}
