/*
 * Console tool that takes a database server name and rewrites the PINs in the ACVSCore ITV2User
 * table in two passes, each logging through Console into its own file. The first pass runs only
 * while ITV2PanelUserMap exists: it decodes each stored PIN, re-encrypts it with
 * EncryptDecryptEngine, saves, then drops that table. Main starts the second pass only if the
 * first did not throw, tracked in the static reEncryptionFailed flag. The second pass gives each
 * linked user the decoded PIN of its Personnel row when the PIN lengths agree, caching decoded
 * PINs by GUID.
 */
using System;
using System.Linq;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using LanneDex.NextGen.Common.SecurityObjectDefinitions;
using NeoPanelMigrationTool;
using System.IO;
using System.Collections.Generic;
using System.Data.Entity.Core.EntityClient;
using LanneDex.NextGen.Common.SecurityObjects;

namespace NeoPanelMigrationTool
{
    class Program
    {
        /// <summary>
        /// Set only in the first pass's catch block; Main reads it to skip the personnel update. A
        /// log file that cannot be opened returns early without setting it, so the second pass
        /// still runs.
        /// </summary>
        private static bool reEncryptionFailed;
        static void Main(string[] args)
        {
            // The server name is the only argument; with none, or an empty one, the tool exits
            // without touching the database.
            if (args.Length > 0 && !string.IsNullOrEmpty(args[0]))
            {
                string DBServerName = args[0];

                DecryptAndEncryptITV2Users(DBServerName);

                if (!reEncryptionFailed)
                {
                    // This pass reads UserPin through EncryptDecryptEngine.Decrypt, the form the
                    // first pass writes, which is why it waits on the first pass succeeding.
                    UpdateITV2UsersWithPersonnelRecords(DBServerName);
                }
            }

        }


        /// <summary>
        /// Checks if the CCureUserMasterUser and UseGeneralPINForPINOnly system variables are enabled 
        /// </summary>
        /// <returns>Returns if the master user and length feature is enabled for all users</returns>
        internal static bool isCCureMasterAndPINFeatureEnabled()
        {
            // Both variables must read true for a true result; either one false returns false.
            if ((CCureSystemVariables.GetSystemVariableBool("Personnel", "UseCCureAsMasterUser") == false)
                || (CCureSystemVariables.GetSystemVariableBool("Personnel", "UseGeneralPINForPINOnly") == false))
            {
                return false;
            }

            return true;
        }


        private static void DecryptAndEncryptITV2Users(string DBServerName)
        {
            string ConnectionStr = BuildConnectionString(DBServerName);
            // Kept so the finally block can point Console back at the screen after logging to the
            // file.
            TextWriter Console_out = Console.Out;
            FileStream ostrm;
            StreamWriter writer;

            try
            {
                // OpenOrCreate writes from the start of an existing file without truncating it, so
                // text from a longer earlier run can remain after this run's output. If opening
                // fails, the method returns before the try/finally and leaves reEncryptionFailed
                // false.
                ostrm = new FileStream("./MigrationToolLog.txt", FileMode.OpenOrCreate, FileAccess.Write);
                writer = new StreamWriter(ostrm);
            }
            catch (Exception e)
            {
                Console.WriteLine("Cannot open MigrationToolLog.txt for writing");
                Console.WriteLine(e.Message);
                return;
            }
            // From here on, every Console.WriteLine in this method, error messages included, goes
            // into the log file rather than the console.
            Console.SetOut(writer);

            // For trace 
            Console.WriteLine("DB Server Name: " + DBServerName);


            try
            {
                using (var context = new ACVSCoreEntities(ConnectionStr))
                {
                    Console.WriteLine("Connected to ACVSCore Database");
                    // A nonzero count means the map table is still present; since it is dropped
                    // after a successful save, a later run finds zero and leaves every PIN
                    // untouched.
                    var value = context.Database.SqlQuery<int?>("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES " +
                                                         " WHERE TABLE_NAME = 'ITV2PanelUserMap'").FirstOrDefault();
                    // The query returns int?; a null result compares false and skips the pass.
                    if (value > 0)
                    {
                        Console.WriteLine("Panel User Map Exists");
                        // Enumerating the DbSet loads every ITV2User row; the entities are
                        // change-tracked, so the assignments below are written by SaveChanges.
                        foreach (var result in context.ITV2User)
                        {
                            if (!string.IsNullOrEmpty(result.UserPin))
                            {
                                Console.WriteLine("==========================================================================");
                                // Read again for each user, with a default of 4, and passed to
                                // decodePIN as the PIN length.
                                int PinLength = CCureSystemVariables.GetSystemVariableInt("Personnel", "PINLength", 4, false);

                                // For trace 
                                Console.WriteLine("Personnel PIN: " + new string('*', result.UserPin.Length));

                                // UserPin must be a decimal integer here; a non-numeric value
                                // makes Convert.ToInt32 throw, which lands in the catch, sets
                                // reEncryptionFailed and skips both SaveChanges and the DROP. The
                                // decoded int carries no leading zeros, so a decoded 42 is
                                // re-encrypted as "42", never "0042".
                                int decryptedPin = SecurityObjectUtilities.decodePIN(0, Convert.ToInt32(result.UserPin), PinLength, true);
                                // For trace 
                                Console.WriteLine("Orignal PIN: " + new string('*', decryptedPin.ToString().Length));

                                // Overwrites the tracked entity's PIN with the re-encrypted form;
                                // nothing reaches the database until SaveChanges.
                                result.UserPin = EncryptDecryptEngine.Encrypt(decryptedPin.ToString(), true);

                                // For trace
                                Console.WriteLine("ITV2 User PIN: " + result.UserPin);

                            }
                        }

                        // Saved before the table is dropped, so if saving fails the table remains
                        // and a rerun retries the re-encryption.
                        context.SaveChanges();

                        // Runs only after SaveChanges succeeded; once the table is gone, it no
                        // longer triggers this pass.
                        context.Database.ExecuteSqlCommand("DROP TABLE ITV2PanelUserMap");

                        // Closed explicitly because the context constructor opened it.
                        context.Database.Connection.Close();
                    }
                }
                return;
            }
            catch (Exception e)
            {
                // The message is appended straight to the method name with no separator; the flag
                // stops Main from starting the personnel update.
                Console.WriteLine("Error Occured in Migration Tool : DecryptAndEncryptITV2Users" + e.Message);
                reEncryptionFailed = true;
                return;
            }
            finally
            {
                // Console is restored before the writer is closed; closing the writer flushes the
                // buffered log text into the file.
                Console.SetOut(Console_out);
                writer.Close();
                ostrm.Close();
            }
        }

        private static void UpdateITV2UsersWithPersonnelRecords(string DBServerName)
        {
            string strDataSource = DBServerName;
            string ConnectionStr = BuildConnectionString(strDataSource);
            TextWriter Console_out = Console.Out;
            FileStream ostrm;
            StreamWriter writer;

            try
            {
                // Same redirection as the first pass but into MigrationToolLog1.txt; an open
                // failure again returns before the try/finally.
                ostrm = new FileStream("./MigrationToolLog1.txt", FileMode.OpenOrCreate, FileAccess.Write);
                writer = new StreamWriter(ostrm);
            }
            catch (Exception e)
            {
                Console.WriteLine("Cannot open MigrationToolLog1.txt for writing");
                Console.WriteLine(e.Message);
                return;
            }
            Console.SetOut(writer);

            // For trace 
            Console.WriteLine("DB Server Name: " + DBServerName);


            // The dictionary caches the decoded personnel PIN per personnel GUID, so each
            // Personnel row is queried and decoded once. A GUID is cached only after its length
            // check passes, so a GUID that fails is queried again for every user that carries it.
            try
            {

                //temporary dictionary to hold the personnel records data.
                Dictionary<Guid, personnelrecords> personnelRecordsDict = new Dictionary<Guid, personnelrecords>();

                using (var context = new ACVSCoreEntities(ConnectionStr))
                {
                    Console.WriteLine("Connected to ACVSCore Database");

                    // A second context on the same server, built with the Personnel metadata,
                    // queries Personnel rows on its own connection while ITV2User rows are being
                    // enumerated on the first.
                    using (var personnelContext = new ACVSCoreEntities1(BuildConnectionStringForPersonnel(strDataSource)))
                    {
                        var value = personnelContext.Database.SqlQuery<int?>("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES " +
                                                        " WHERE TABLE_NAME = 'Personnel'").FirstOrDefault();
                        bool PersonnelFound = value > 0;

                        value = context.Database.SqlQuery<int?>("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES " +
                                                        " WHERE TABLE_NAME = 'ITV2User'").FirstOrDefault();
                        bool ITv2UserFound = value > 0;

                        // With either table missing, the method falls through without reading or
                        // saving anything and returns normally.
                        if (PersonnelFound)
                        {
                            if (ITv2UserFound)
                            {
                                Console.WriteLine("Personnel Table Exists");
                                Console.WriteLine("ITv2 user table Exists");

                                // get personnel records for each itv2user.
                                foreach (var result in context.ITV2User)
                                {

                                    if (result != null)
                                    {
                                        // Users with no personnel link, null or Guid.Empty, keep
                                        // their PIN unchanged.
                                        if (result.PersonnelGuid != null && result.PersonnelGuid != Guid.Empty)
                                        {

                                            // check whetherpersonnelrecords dictionary contains the personnel data
                                            if (personnelRecordsDict.ContainsKey(result.PersonnelGuid.Value))
                                            {
                                                personnelrecords presult = new personnelrecords();
                                                // On a cache hit, the cached decoded PIN is
                                                // encrypted onto this user without a fresh length
                                                // check; the check that admitted the entry compared
                                                // against the panel PIN of the first user with this
                                                // GUID.
                                                personnelRecordsDict.TryGetValue(result.PersonnelGuid.Value, out presult);
                                                // this check extra suppose to stay same, because inedxing is by person gid
                                                if (result.PersonnelGuid == presult._Personnelguid)
                                                {
                                                    result.UserPin = EncryptDecryptEngine.Encrypt(presult._PersonnelPin.ToString(), true);
                                                }
                                            }
                                            else// if not available, then add it to the dictionary from the personnel table
                                            {
                                                // One database query per cache miss; a GUID with no
                                                // Personnel row leaves the user unchanged and is not
                                                // cached.
                                                var personrecord = personnelContext.Personnels.FirstOrDefault(person => person.GUID == result.PersonnelGuid);

                                                if (personrecord != null)
                                                {
                                                    // check again whetherpersonnelrecords dictionary contains the personnel data
                                                    if (!personnelRecordsDict.ContainsKey(result.PersonnelGuid.Value))
                                                    {
                                                        string strPersonnelPin = string.Empty;

                                                        // get the current NEO panel Pin
                                                        string panelPin = string.IsNullOrEmpty(result.UserPin) ? string.Empty : EncryptDecryptEngine.Decrypt(result.UserPin.ToString(), true);

                                                        int nPinLength = CCureSystemVariables.GetSystemVariableInt("Personnel", "PINLength", 4, false);
                                                        // personrecord.PIN must be numeric for
                                                        // Convert.ToInt32; a failure throws out of the loop
                                                        // to the catch, so no change from this pass is
                                                        // saved.
                                                        int decryptedPersonnelPin = SecurityObjectUtilities.decodePIN(0,
                                                                                            Convert.ToInt32(personrecord.PIN), nPinLength, true);

                                                        // strPersonnelPin stays empty unless the personnel
                                                        // PIN decodes above zero and the panel PIN is not
                                                        // empty; it serves only the length comparison below.
                                                        if (decryptedPersonnelPin > 0 && panelPin.Length > 0)
                                                        {
                                                            strPersonnelPin = decryptedPersonnelPin.ToString();
                                                        }
                                                        // Worked cases: panel "1234" with personnel 5678
                                                        // gives lengths 4 and 4, so the PIN is replaced;
                                                        // panel "1234" with personnel 567 gives 4 and 3, so
                                                        // it is skipped; an empty panel PIN gives 0 and 0,
                                                        // so the user receives the personnel PIN whatever
                                                        // its length.
                                                        if (panelPin.Length != strPersonnelPin.Length)
                                                        {
                                                            Console.WriteLine("Personnel Table pin and panel pin Exists and pin lengths do not match, Ignoring the Update");
                                                        }
                                                        else
                                                        {
                                                            // add personnel recsord to the dictionary.
                                                            personnelRecordsDict.Add(result.PersonnelGuid.Value, new personnelrecords
                                                            {
                                                                _Personnelguid = personrecord.GUID,
                                                                _PersonnelFName = personrecord.FirstName,
                                                                _PersonnelLname = personrecord.LastName,
                                                                _PersonnelPin = decryptedPersonnelPin,
                                                                _PersonnelPinLength = nPinLength
                                                            });

                                                            // update the itv2 user pin with personnel table pin.
                                                            if (result.PersonnelGuid == personrecord.GUID)
                                                            {
                                                                // The user's PIN becomes the encrypted form of the
                                                                // decoded personnel PIN; for example, 5678 is stored
                                                                // as Encrypt("5678").
                                                                result.UserPin = EncryptDecryptEngine.Encrypt(decryptedPersonnelPin.ToString(), true);
                                                                // UserIndex and DeviceID are nullable; a null value
                                                                // prints as an empty string.
                                                                Console.WriteLine("Personnel Table pin Updated for userindex- {0} for panel -{1}",
                                                                    result.UserIndex.ToString(), result.DeviceID.ToString());
                                                            }

                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }


                                }

                                // Only the ITV2User context has changes to save, so the Personnel
                                // connection is closed first.
                                personnelContext.Database.Connection.Close();

                                // Every PIN change from the loop is written in this single call;
                                // an exception anywhere earlier leaves the table as it was.
                                context.SaveChanges();

                                context.Database.Connection.Close();
                            }
                        }
                    }
                }

                return;
            }
            catch (Exception e)
            {
                // Unlike the first pass, no flag is set here; the error is only logged.
                Console.WriteLine("Error Occured in Migration Tool : UpdateITV2UsersWithPersonnelRecords" + e.Message);
                return;
            }
            finally
            {
                // Restores the console and flushes the log, as in the first pass.
                Console.SetOut(Console_out);
                writer.Close();
                ostrm.Close();
            }
        }
        /// <summary>
        /// Wraps a SQL Server connection string for the ACVSCore catalog, using Windows integrated
        /// security, in an Entity Framework connection string. Its metadata points at the embedded
        /// ITV2DataModel resources, which supply the model because the context's OnModelCreating
        /// throws. The server name is inserted as given.
        /// </summary>
        private static string BuildConnectionString(string DataSource)
        {
            string providerConnectionString = "data source=" + DataSource + ";" +
                "initial catalog= ACVSCore;" +
                "integrated security=True;MultipleActiveResultSets=True;App=EntityFramework;";

            var entityConnectionStringBuilder = new EntityConnectionStringBuilder();
            //Set the provider name
            entityConnectionStringBuilder.Provider = "System.Data.SqlClient";

            //Set the provider-specific connection string
            entityConnectionStringBuilder.ProviderConnectionString = providerConnectionString;

            //Set the Metadata location to the current directory.
            entityConnectionStringBuilder.Metadata =
              "res://*/ITV2DataModel.csdl|" +
              "res://*/ITV2DataModel.ssdl|" +
              "res://*/ITV2DataModel.msl";

            return entityConnectionStringBuilder.ToString();

        }

        /// <summary>
        /// Builds the same connection as BuildConnectionString except for the PersonnelDataModel
        /// metadata, which maps the Personnel entities used by ACVSCoreEntities1.
        /// </summary>
        private static string BuildConnectionStringForPersonnel(string DataSource)
        {
            string providerConnectionString = "data source=" + DataSource + ";" +
                "initial catalog= ACVSCore;" +
                "integrated security=True;MultipleActiveResultSets=True;App=EntityFramework;";

            var entityConnectionStringBuilder = new EntityConnectionStringBuilder();
            //Set the provider name
            entityConnectionStringBuilder.Provider = "System.Data.SqlClient";

            //Set the provider-specific connection string
            entityConnectionStringBuilder.ProviderConnectionString = providerConnectionString;

            //Set the Metadata location to the current directory.
            entityConnectionStringBuilder.Metadata =
              "res://*/PersonnelDataModel.csdl|" +
              "res://*/PersonnelDataModel.ssdl|" +
              "res://*/PersonnelDataModel.msl";

            return entityConnectionStringBuilder.ToString();
        }
    }
}
