// Stand-in for the LanneDex CrossFire server's stored-procedure calls (LanneDex.CrossFire.Common.DataServiceLayer:
// CFStoredProcedure, IDataServiceEngine.ExecuteStoredProcedure). There is no database here: a call is answered
// with the rows seeded for that procedure (StoredProcedureRow objects in the in-memory data service, input data
// of the run), each handed back as a light copy of the procedure's GrammarType.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;

namespace LanneDex.CrossFire.Common.DataServiceLayer
{
    /// <summary>A stored procedure call: name, parameters, the type its rows are read as; DataReturn holds the rows.</summary>
    [DataContract]
    [Serializable]
    public abstract class CFStoredProcedure
    {
        private List<string> readerProperties;

        public DbParameter[] StoredProcParameters { get; set; }
        public abstract string StoredProcedureName { get; }
        public virtual Type GrammarType { get { return null; } }
        public virtual List<string> ReaderProperties { get { return readerProperties; } set { readerProperties = value; } }

        /// <summary>The rows the call returned.</summary>
        public ObservableDSOCollection DataReturn { get; set; }
    }

    /// <summary>The host's data-service engine, reached through ServiceRequest by its full name.</summary>
    public interface IDataServiceEngine
    {
        CFStoredProcedure ExecuteStoredProcedure(CFStoredProcedure procedure);
    }

    /// <summary>One row a stored procedure returns, seeded as input of the run. ProcedureName names the
    /// procedure ("dbo." optional); a value named "@param" must equal that call parameter for the row to be
    /// returned; every other stored value is a column of the row.</summary>
    [Serializable]
    public class StoredProcedureRow : DataServiceObject
    {
        public string ProcedureName { get { return this["ProcedureName"] as string; } set { this["ProcedureName"] = value; } }
    }

    /// <summary>Answers ExecuteStoredProcedure from the seeded StoredProcedureRow objects.</summary>
    public class DataServiceEngine : IDataServiceEngine
    {
        private static readonly HashSet<string> RowKeys = new HashSet<string> { "ProcedureName", "ObjectID", "GUID" };

        public CFStoredProcedure ExecuteStoredProcedure(CFStoredProcedure procedure)
        {
            string name = Plain(procedure.StoredProcedureName);
            var parameters = (procedure.StoredProcParameters ?? new DbParameter[0])
                .ToDictionary(p => p.ParameterName.TrimStart('@'), p => p.Value, StringComparer.OrdinalIgnoreCase);
            var rows = new List<CoreDSO>();
            foreach (StoredProcedureRow row in (DataServiceCollection)ClientServerConnection.Instance.FindCollection(typeof(StoredProcedureRow), null, null))
            {
                if (!string.Equals(Plain(row.ProcedureName), name, StringComparison.OrdinalIgnoreCase)) continue;
                var values = row.Values.Where(kv => !RowKeys.Contains(kv.Key)).ToList();
                if (values.Where(kv => kv.Key.StartsWith("@", StringComparison.Ordinal)).Any(kv =>
                    {
                        object want;
                        return !parameters.TryGetValue(kv.Key.TrimStart('@'), out want) ||
                               !string.Equals(Convert.ToString(want, CultureInfo.InvariantCulture), Convert.ToString(kv.Value, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
                    })) continue;
                Type type = procedure.GrammarType != null && typeof(DataServiceObject).IsAssignableFrom(procedure.GrammarType) ? procedure.GrammarType : typeof(DataServiceObject);
                var dso = (DataServiceObject)Activator.CreateInstance(type, true);
                foreach (var kv in values.Where(kv => !kv.Key.StartsWith("@", StringComparison.Ordinal))) dso[kv.Key] = kv.Value;
                rows.Add(new CoreDSO(dso));
            }
            procedure.DataReturn = new ObservableDSOCollection(new CollectionCriteria(name, null), rows);
            return procedure;
        }

        private static string Plain(string procedureName)
        {
            procedureName = procedureName ?? string.Empty;
            return procedureName.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase) ? procedureName.Substring(4) : procedureName;
        }
    }
}
