// Stand-in for the TORLEVO client framework's Utilities class: name/value argument sets (a DataSet
// with one "Args" table, one column per name) and publication tables. It sits in the .Interfaces
// namespace because TORLEVO.Enterprise.Client.Framework.Utilities is a namespace of its own.
using System;
using System.Data;
using System.Globalization;

namespace TORLEVO.Enterprise.Client.Framework.Interfaces
{
    public static class Utilities
    {
        public const string ArgsTableName = "Args";

        public static DataSet GenerateArgs(params object[] varPairs)
        {
            var args = new DataSet(ArgsTableName) { Locale = CultureInfo.InvariantCulture };
            var table = new DataTable(ArgsTableName) { Locale = CultureInfo.InvariantCulture };
            args.Tables.Add(table);
            if (varPairs != null && varPairs.Length > 1) { AddRowToTable(ref table, varPairs); }
            return args;
        }

        public static DataTable GenerateTable(string tableName, params object[] varPairs)
        {
            var table = new DataTable(tableName) { Locale = CultureInfo.InvariantCulture };
            AddRowToTable(ref table, varPairs);
            return table;
        }

        public static void AddRowToTable(ref DataTable table, params object[] varPairs)
        {
            if (table == null) { table = new DataTable(ArgsTableName) { Locale = CultureInfo.InvariantCulture }; }
            DataRow row = table.NewRow();
            for (int i = 0; varPairs != null && i + 1 < varPairs.Length; i += 2)
            {
                string name = Convert.ToString(varPairs[i], CultureInfo.InvariantCulture);
                if (!table.Columns.Contains(name)) { table.Columns.Add(name, typeof(object)); }
                row[name] = varPairs[i + 1] ?? DBNull.Value;
            }
            table.Rows.Add(row);
        }

        public static bool HasArg(DataSet args, string name)
        {
            DataTable table = ArgsTable(args);
            return table != null && table.Columns.Contains(name);
        }

        public static T GetArgValue<T>(DataSet args, string name, T defaultValue)
        {
            DataTable table = ArgsTable(args);
            if (table == null || name == null || !table.Columns.Contains(name) || table.Rows.Count == 0) { return defaultValue; }
            object value = table.Rows[0][name];
            if (value == null || value == DBNull.Value) { return defaultValue; }
            if (value is T typed) { return typed; }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(typeof(T)))
            {
                try { return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture); }
                catch (Exception) { return defaultValue; }
            }
            return defaultValue;
        }

        public static void SetArgValue(ref DataSet args, string name, object value)
        {
            if (args == null) { args = GenerateArgs(); }
            DataTable table = ArgsTable(args);
            if (table == null) { table = new DataTable(ArgsTableName) { Locale = args.Locale }; args.Tables.Add(table); }
            if (!table.Columns.Contains(name)) { table.Columns.Add(name, typeof(object)); }
            if (table.Rows.Count == 0) { table.Rows.Add(table.NewRow()); }
            table.Rows[0][name] = value ?? DBNull.Value;
        }

        /// <summary>An empty publication: tables Events, Methods and AsyncMethods in a set named by the instance.</summary>
        public static DataSet CreatePublication(string uniqueInstance)
        {
            var publication = new DataSet(uniqueInstance) { Locale = CultureInfo.InvariantCulture };
            publication.Tables.Add(CreateTable("Events", "Type", "Event", "Directions", "ArgTypes", "ArgNames", "Description"));
            publication.Tables.Add(CreateTable("Methods", "Type", "Method", "Directions", "ArgTypes", "ArgNames", "Description"));
            publication.Tables.Add(CreateTable("AsyncMethods", "Type", "Method", "Directions", "ArgTypes", "ArgNames", "Description"));
            return publication;
        }

        internal static DataTable ArgsTable(DataSet args)
        {
            if (args == null) { return null; }
            if (args.Tables.Contains(ArgsTableName)) { return args.Tables[ArgsTableName]; }
            return args.Tables.Count > 0 ? args.Tables[0] : null;
        }

        private static DataTable CreateTable(string tableName, params string[] columns)
        {
            var table = new DataTable(tableName) { Locale = CultureInfo.InvariantCulture };
            foreach (string column in columns) { table.Columns.Add(column, typeof(string)); }
            return table;
        }
    }
}
