namespace BRAVEBEX.Intrusion.Common.ITV2Objects {
	using System.Collections.Generic;
	using System.Linq;


	#region UDTs


	/// <summary>
	/// Utility function to help with creating object for MSSQL UDT object.
	/// </summary>
	public static class Util
	{
		/// <summary>
		/// bulk copy data from the list into the adapter
		/// </summary>
		/// <param name="items"></param>
		/// <returns></returns>
		public static udtCollection ToDataTable(List<int> items)
		{
			// The returned collection is never empty: null or empty input yields one row with
			// ObjectID 0, since a table-valued parameter with no rows would be sent as no table.
			udtCollection result = new udtCollection();
			if ((items != null) && items.Any())
			{
					foreach (var item in items)
					{
						result.Add(new udt_ObjectIds() { ObjectID = item });
					}
			}
			else
			{
				// This placeholder row means 0 must not be treated as a real object ID downstream.
				result.Add(new udt_ObjectIds());
			}
			return result;
		}

	}
	#endregion
}
