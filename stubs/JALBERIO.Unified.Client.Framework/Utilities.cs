// Stand-in for JALBERIO.Unified.Client.Framework.Utilities: the name/value argument sets
// (a DataSet with one "Args" table, one column per name), publication/subscription tables,
// id lists and traces that add-ins and 029 use.
using System;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace JALBERIO.Unified.Client.Framework
{
    public static class Utilities
    {
        /// <summary>The host traces the exception; so does the stand-in.</summary>
        public static void ExceptionTrace(Exception exception)
        {
            if (exception != null) { Trace.WriteLine("Exception: " + exception); }
        }

        public const string ArgsTableName = "Args";
        private const char ListSeparator = ';';

        /// <summary>Builds an argument set from name/value pairs: table "Args", one column per name, one row.</summary>
        public static DataSet GenerateArgs(params object[] varPairs)
        {
            var args = new DataSet(ArgsTableName) { Locale = CultureInfo.InvariantCulture };
            var table = new DataTable(ArgsTableName) { Locale = CultureInfo.InvariantCulture };
            args.Tables.Add(table);
            if (varPairs != null && varPairs.Length > 1)
            {
                AddRowToTable(ref table, varPairs);
            }
            return args;
        }

        /// <summary>A table of the given name holding one row of the name/value pairs.</summary>
        public static DataTable GenerateTable(string tableName, params object[] varPairs)
        {
            var table = new DataTable(tableName) { Locale = CultureInfo.InvariantCulture };
            AddRowToTable(ref table, varPairs);
            return table;
        }

        /// <summary>Adds one row of name/value pairs, adding any column not there yet.</summary>
        public static void AddRowToTable(ref DataTable table, params object[] varPairs)
        {
            if (table == null) { table = new DataTable(ArgsTableName) { Locale = CultureInfo.InvariantCulture }; }
            DataRow row = table.NewRow();
            for (int i = 0; varPairs != null && i + 1 < varPairs.Length; i += 2)
            {
                string name = Convert.ToString(varPairs[i], CultureInfo.InvariantCulture);
                EnsureColumn(table, name);
                row[name] = varPairs[i + 1] ?? DBNull.Value;
            }
            table.Rows.Add(row);
        }

        public static bool HasArg(this DataSet args, string name)
        {
            DataTable table = ArgsTable(args);
            return table != null && table.Columns.Contains(name);
        }

        public static T GetArgValue<T>(this DataSet args, string name, T defaultValue)
        {
            return GetArgValue(ArgsTable(args), 0, name, defaultValue);
        }

        public static T GetArgValue<T>(DataTable table, int rowIndex, string name, T defaultValue)
        {
            if (table == null || name == null || !table.Columns.Contains(name) || rowIndex < 0 || rowIndex >= table.Rows.Count)
            {
                return defaultValue;
            }
            object value = table.Rows[rowIndex][name];
            if (value == null || value == DBNull.Value)
            {
                return defaultValue;
            }
            if (value is T typed)
            {
                return typed;
            }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(typeof(T)))
            {
                try { return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture); }
                catch (Exception) { return defaultValue; }
            }
            return defaultValue;
        }

        /// <summary>Sets (adding if needed) the named value in the argument set's first row.</summary>
        public static void SetArgValue(ref DataSet args, string name, object value)
        {
            if (args == null) { args = GenerateArgs(); }
            DataTable table = ArgsTable(args);
            if (table == null)
            {
                table = new DataTable(ArgsTableName) { Locale = args.Locale };
                args.Tables.Add(table);
            }
            EnsureColumn(table, name);
            if (table.Rows.Count == 0) { table.Rows.Add(table.NewRow()); }
            table.Rows[0][name] = value ?? DBNull.Value;
        }

        public static void AddToArgs(ref DataSet args, string name, object value)
        {
            SetArgValue(ref args, name, value);
        }

        /// <summary>An empty publication: tables Events, Methods and AsyncMethods in a set named by the instance.</summary>
        public static DataSet CreatePublication(string uniqueInstance)
        {
            var publication = new DataSet(uniqueInstance) { Locale = CultureInfo.InvariantCulture };
            publication.Tables.Add(CreateEventPublicationTable("Events"));
            publication.Tables.Add(CreateMethodPublicationTable("Methods"));
            publication.Tables.Add(CreateMethodPublicationTable("AsyncMethods"));
            return publication;
        }

        /// <summary>Columns: type, event, argument directions, argument types, argument names, description.</summary>
        public static DataTable CreateEventPublicationTable(string tableName)
        {
            return CreateTable(tableName, "Type", "Event", "Directions", "ArgTypes", "ArgNames", "Description");
        }

        /// <summary>Columns: type, method, argument directions, argument types, argument names, description.</summary>
        public static DataTable CreateMethodPublicationTable(string tableName)
        {
            return CreateTable(tableName, "Type", "Method", "Directions", "ArgTypes", "ArgNames", "Description");
        }

        /// <summary>Columns: type, event, subscribe (Add, Replace, Remove or Clear).</summary>
        public static DataTable CreateSubscribeEventTable(string tableName)
        {
            return CreateTable(tableName, "Type", "Event", "Subscribe");
        }

        /// <summary>Whether the item is one of the ';'-separated entries of the list.</summary>
        public static bool IsInList(string list, string item)
        {
            return !string.IsNullOrEmpty(list) && list.Split(ListSeparator).Contains(item);
        }

        public static string AddToList(string list, string item)
        {
            return string.IsNullOrEmpty(list) ? item : list + ListSeparator + item;
        }

        /// <summary>Sets each public writable property of the target named by an argument to the argument's value.</summary>
        public static void ApplyProperties(object target, DataSet args)
        {
            DataTable table = ArgsTable(args);
            if (target == null || table == null || table.Rows.Count == 0) { return; }
            foreach (DataColumn column in table.Columns)
            {
                PropertyInfo property = target.GetType().GetProperty(column.ColumnName, BindingFlags.Public | BindingFlags.Instance);
                object value = table.Rows[0][column];
                if (property != null && property.CanWrite && value != DBNull.Value && property.PropertyType.IsInstanceOfType(value))
                {
                    property.SetValue(target, value, null);
                }
            }
        }

        public static void DebugTrace(string format, params object[] args) { Write("Debug", format, args); }
        public static void WarningTrace(string format, params object[] args) { Write("Warning", format, args); }
        public static void ErrorTrace(string format, params object[] args) { Write("Error", format, args); }

        /// <summary>The host shows this in a box in debug builds; the stand-in only traces it.</summary>
        public static void DebugMessageBox(string message) { Write("DebugMessageBox", "{0}", new object[] { message }); }

        private static void Write(string level, string format, object[] args)
        {
            string text;
            try { text = args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args); }
            catch (FormatException) { text = format; }
            Trace.WriteLine(level + ": " + text);
        }

        private static DataTable ArgsTable(DataSet args)
        {
            if (args == null) { return null; }
            if (args.Tables.Contains(ArgsTableName)) { return args.Tables[ArgsTableName]; }
            return args.Tables.Count > 0 ? args.Tables[0] : null;
        }

        private static void EnsureColumn(DataTable table, string name)
        {
            if (!table.Columns.Contains(name)) { table.Columns.Add(name, typeof(object)); }
        }

        private static DataTable CreateTable(string tableName, params string[] columns)
        {
            var table = new DataTable(tableName) { Locale = CultureInfo.InvariantCulture };
            foreach (string column in columns) { table.Columns.Add(column, typeof(string)); }
            return table;
        }
    }
}
