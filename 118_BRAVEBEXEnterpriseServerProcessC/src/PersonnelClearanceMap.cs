/*
 * Finds the clearance pairs held by one person through the client-server connection, then matches
 * their clearance IDs against cached landing-matrix rows for one elevator object and returns the
 * matching rows. FindAllClearanceLandingMatrixForPersonnel calls FindAllClearanceForPersonnel
 * first and returns null as soon as either lookup finds nothing. The Helper created in the
 * constructor supplies the cache lookup. Both methods rethrow an exception's inner exception when
 * it has one.
 */
namespace BRAVEBEX.Enterprise.Server.ProcessClearanceLandingMatrix
{
    using System;
    using System.Linq;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.NextGen.Common.SecurityObjects;
    using BRAVEBEX.Enterprise.Elevator.Common;

    /// <summary>
    /// Represent PersonnelClearanceMap class
    /// </summary>
    public class PersonnelClearanceMap
    {
        #region Fields
        private readonly Helper helper;
        #endregion Fields

        #region Constructors
        public PersonnelClearanceMap()
        {
            this.helper = new Helper();
        }
        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// Find all Clearance For Personnel
        /// </summary>
        /// <param name="personnelID">personnel ID</param>
        /// <returns>list of personnel clearance pair base</returns>
        public PersonnelClearancePair[] FindAllClearanceForPersonnel(uint personnelID)
        {
            try
            {
                var properties = new[] { "ObjectID", "PersonnelID", "ClearanceID" };
                var value = new object[] { personnelID };

                // The "?" placeholder is filled from the value array; the "as" cast yields null if
                // the result is not a DataServiceCollection.
                var collection = ClientServerConnection.Instance.FindCollection(typeof(PersonnelClearancePair), "PersonnelID = ?", value, properties) as DataServiceCollection;
                if (collection != null && collection.Count > 0)
                {
                    return collection.Cast<PersonnelClearancePair>().ToArray();
                }

                // No matches give null rather than an empty array, so callers test for null.
                return null;
            }
            catch (Exception exception)
            {
                throw exception.InnerException ?? exception;
            }
        }

        /// <summary>
        /// Find all clearanceLanding Matrix For Personnel
        /// </summary>
        /// <param name="personID">persons ID</param>
        /// <param name="esObjectID">Elevator Object Id</param>
        /// <param name="clearanceLandingMatrix">type or clearanceLandingMatrix table </param>
        /// <returns>list of core DS objects</returns>
        public CoreDSO[] FindAllClearanceLandingMatrixForPersonnel(uint personID, int esObjectID, Type clearanceLandingMatrix)
        {
            try
            {
                var pair = this.FindAllClearanceForPersonnel(personID);
                if (pair == null || !pair.Any())
                {
                    return null;
                }

                // A null table type gives null without touching the cache.
                if (clearanceLandingMatrix != null)
                {
                    // Only rows whose ElevatorObjectID equals esObjectID come back.
                    var objects = this.helper.FindAnyObjectFromCache(clearanceLandingMatrix, new[] { "ElevatorObjectID" }, new object[] { esObjectID });
                    if (objects == null || !objects.Any())
                    {
                        return null;
                    }
                    // Keeps each row whose ClearanceIndex equals a pair's ClearanceID; for
                    // example, pairs with clearances 3 and 5 against rows indexed 3, 4 and 5
                    // return rows 3 and 5.
                    var dutyClearanceData = pair.Join(objects, q => q.ClearanceID, c => c["ClearanceIndex"], (q, c) => c);
                    return dutyClearanceData.ToArray();
                }

                return null;
            }
            catch (Exception exception)
            {
                throw exception.InnerException ?? exception;
            }
        }
        #endregion Public Methods
    }
}
