// Stand-in for the CrossFire database's procedure usp_FetchElevatorData that the OTIS driver (117) loads its
// personnel, credential and clearance caches with: three result sets answered from the stored objects —
// personnel-clearance pairs, personnel and credentials — each row holding the columns the procedure's reader
// names, read from the object's properties (or its values); CardNumber as the database's decimal.
using System;
using System.Collections.Generic;
using System.Reflection;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace Host
{
    public static class OtisStoredProcedures
    {
        /// <summary>The three result sets' types (064's procedure returns the same three).</summary>
        internal static readonly string[] SetTypes =
        {
            "LanneDex.NextGen.Common.SecurityObjects.PersonnelClearancePair",
            "LanneDex.NextGen.Common.SecurityObjects.Personnel",
            "LanneDex.NextGen.Common.SecurityObjects.Credential",
        };

        /// <summary>Makes the data-service stand-in answer usp_FetchElevatorData from the stored objects.</summary>
        public static void Register()
        {
            lock (CFStoredProcedureMultipleResults.Resolvers)
                CFStoredProcedureMultipleResults.Resolvers["usp_FetchElevatorData"] = Answer;
        }

        private static List<CoreDSO>[] Answer(CFStoredProcedureMultipleResults procedure)
        {
            // The card number is a numeric (decimal) column in the database, as the driver reads it.
            return Rows(procedure, SetTypes, (column, value) => value != null && string.Equals(column, "CardNumber", StringComparison.OrdinalIgnoreCase)
                ? Convert.ToDecimal(value, System.Globalization.CultureInfo.InvariantCulture) : value);
        }

        /// <summary>One result set for each type: a row for each stored object, holding the columns the procedure's
        /// reader names, read from the object's properties (or its values) and passed through <paramref name="column"/>.</summary>
        public static List<CoreDSO>[] Rows(CFStoredProcedureMultipleResults procedure, string[] setTypes, Func<string, object, object> column)
        {
            var sets = new List<CoreDSO>[setTypes.Length];
            for (int i = 0; i < setTypes.Length; i++)
            {
                sets[i] = new List<CoreDSO>();
                Type type = ServerComponentHost.FindType(setTypes[i]);
                string[] columns = procedure.ReaderPropertiesMultipleResults != null && procedure.ReaderPropertiesMultipleResults.Length > i
                    ? procedure.ReaderPropertiesMultipleResults[i] : new string[0];
                if (type == null) continue;
                foreach (DataServiceObject stored in (DataServiceCollection)ClientServerConnection.Instance.FindCollection(type, null))
                {
                    var row = new DataServiceObject();
                    foreach (string name in columns)
                    {
                        PropertyInfo p = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                        object value;
                        try { value = p != null && p.GetIndexParameters().Length == 0 ? p.GetValue(stored, null) : stored[name]; }
                        catch (TargetInvocationException) { value = stored[name]; }
                        row[name] = column(name, value);
                    }
                    sets[i].Add(new CoreDSO(row));
                }
            }
            return sets;
        }
    }
}
