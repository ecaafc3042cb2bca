/*
 * Reads the clearance pairs linked to one personnel ID straight from the data service through
 * ClientServerConnection, not from the cache. The pairs come back as an array, or null when there
 * are none or the query fails.
 */
using System;
using System.Linq;
using System.Diagnostics;

using Nullable = System.Nullable;

using LanneDex.NextGen.Common;
using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.NextGen.Common.LogMessageFormats;

using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Shared;

using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.EventServer;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia
{
    // Looks up the clearances assigned to a personnel record.
    public class PersonnelClearanceMap
    {
        public static PersonnelClearancePairBase[] FindAllClearanceForPersonnel(uint personnelID)
        {
            try
            {
                // The ? placeholder is filled from propertyValues, so the single personnelID value
                // binds to it.
                string selectCriteria = "PersonnelID = ?";

                string[] propertyNames =
                                        {
                                            "ObjectID", "PersonnelID", "ClearanceID"
                                        };

                object[] propertyValues =
                                          {
                                              personnelID
                                          };

                // The result is cast with as, so a non-DataServiceCollection result becomes null
                // and takes the null return.
                DataServiceCollection clearances = ClientServerConnection.Instance.FindCollection(typeof(PersonnelClearancePairBase),
                                                                                        selectCriteria, propertyValues, propertyNames) as DataServiceCollection;

                if (clearances != null && clearances.Count > 0)
                {
                    // Cast throws if any item is not a PersonnelClearancePairBase; that exception
                    // is caught below, and the method returns null.
                    return clearances.Cast<PersonnelClearancePairBase>().ToArray();
                }

                // Null means no clearances were found; an empty array is never returned.
                return null;
            }
            catch (Exception exception)
            {
                string sMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: PersonnelClearanceMap.FindAllClearanceForPersonnel()." +
                                                "Exception Details: {0}", exception.Message);

                // Failures are logged as errors but not traced, and the caller only sees null.
                ElleTia._errorHandler.WriteLogEntry((sMessage), EventLogEntryType.Error);

                return null;
            }
        }
    }
}
