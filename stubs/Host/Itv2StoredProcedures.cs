// Stand-in for the CrossFire database's ITV2 stored procedures (GetItv2Partitions, GetItv2Zones, ...) that the
// ITV2 driver (144) loads its caches with: each answers with the stored objects of the procedure's type, one
// row an object, the columns the procedure's reader names read from the object's stored values (or its properties).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace Host
{
    public static class Itv2StoredProcedures
    {
        private static readonly Dictionary<string, string> Types = new Dictionary<string, string>
        {
            { "GetItv2Partitions", "BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionPartition" },
            { "GetItv2Zones", "BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionZone" },
            { "GetItv2VirtualZones", "BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2VirtualZone" },
            { "GetItv2Outputs", "BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionOutput" },
            { "GetItv2Users", "BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionUsers" },
            { "GetItv2Personnels", "LanneDex.NextGen.Common.SecurityObjects.Personnel" },
        };

        /// <summary>Makes the data-service stand-in answer the ITV2 procedures from the stored objects.</summary>
        public static void Register()
        {
            lock (CFStoredProcedureMultipleResults.Resolvers)
                foreach (var name in Types.Keys)
                    CFStoredProcedureMultipleResults.Resolvers[name] = Answer;
        }

        private static List<CoreDSO>[] Answer(CFStoredProcedureMultipleResults procedure)
        {
            string name = procedure.StoredProcedureName.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase) ? procedure.StoredProcedureName.Substring(4) : procedure.StoredProcedureName;
            Type type = ServerComponentHost.FindType(Types[name]);
            string[] columns = procedure.ReaderPropertiesMultipleResults != null && procedure.ReaderPropertiesMultipleResults.Length > 0
                ? procedure.ReaderPropertiesMultipleResults[0] : new string[0];
            var rows = new List<CoreDSO>();
            if (type != null)
            {
                foreach (DataServiceObject stored in (DataServiceCollection)ClientServerConnection.Instance.FindCollection(type, null))
                {
                    var row = new DataServiceObject();
                    foreach (string column in columns)
                    {
                        PropertyInfo p = type.GetProperty(column, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                        object value;
                        // the column as the database holds it (a user's PIN encrypted, as 144 decrypts it), else the property's value
                        try { value = stored[column] == null && p != null && p.GetIndexParameters().Length == 0 ? p.GetValue(stored, null) : stored[column]; }
                        catch (TargetInvocationException) { value = stored[column]; }
                        row[column] = value;
                    }
                    rows.Add(new CoreDSO(row));
                }
            }
            return new[] { rows };
        }
    }
}
