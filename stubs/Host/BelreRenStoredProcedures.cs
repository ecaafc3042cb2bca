// Stand-in for the CrossFire database's procedure usp_FetchTkElevatorData that the BelreRen/TK driver (064) loads its
// personnel, credential and clearance caches with: three result sets answered from the stored objects —
// personnel-clearance pairs, personnel and credentials — each row holding the columns the procedure's reader names,
// read from the object's properties (or its values) and typed as the database's columns; a PIN as the database keeps
// it, encoded with the driver's own encoder (its Helper.EncryptPIN) under the one key its decoder reads every PIN
// with (8861, whatever the row's id; 0: no PIN).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace Host
{
    public static class BelreRenStoredProcedures
    {
        /// <summary>Makes the data-service stand-in answer usp_FetchTkElevatorData from the stored objects.</summary>
        public static void Register()
        {
            lock (CFStoredProcedureMultipleResults.Resolvers)
                CFStoredProcedureMultipleResults.Resolvers["usp_FetchTkElevatorData"] = Answer;
        }

        private static List<CoreDSO>[] Answer(CFStoredProcedureMultipleResults procedure)
        {
            Type b = typeof(bool), i32 = typeof(int), time = typeof(DateTime);
            var columnTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
            {
                { "PersonnelID", i32 }, { "ClearanceID", i32 }, { "PIN", i32 }, { "ObjectID", i32 }, { "Name", typeof(string) },
                { "Disabled", b }, { "Noticed", b }, { "AlternateShunt", b }, { "GUID", typeof(Guid) },
                { "AccessType", ServerComponentHost.FindType("LanneDex.NextGen.Common.SecurityObjectDefinitions.PersonnelAccessTypes") },
                { "ChuidFormatID", i32 }, { "FacilityCode", typeof(long) }, { "CardNumber", typeof(decimal) }, { "IssueCode", i32 },
                { "ActivationDateTime", time }, { "ExpirationDateTime", time }, { "Stolen", b }, { "Lost", b }, { "LastModifiedTime", time },
                { "Active", b }, { "Expired", b }, { "DisabledByInactivity", b }, { "CHUID", typeof(string) },
            };
            MethodInfo encrypt = ServerComponentHost.FindType("BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities.Helper").GetMethod("EncryptPIN");
            return OtisStoredProcedures.Rows(procedure, OtisStoredProcedures.SetTypes, (column, value) =>
            {
                Type t = columnTypes[column];
                if (value == null) value = t.IsValueType ? Activator.CreateInstance(t) : null;
                else value = t.IsEnum ? Enum.ToObject(t, value) : Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
                if (string.Equals(column, "PIN", StringComparison.OrdinalIgnoreCase) && (int)value != 0)
                    value = encrypt.Invoke(null, new object[] { value, 8861 });
                return value;
            });
        }
    }
}
