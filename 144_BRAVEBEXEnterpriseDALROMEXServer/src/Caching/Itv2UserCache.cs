/*
 * Keeps an in-memory map from intrusion-user ObjectID to Itv2User snapshots, which carry the user
 * code, index, panel id, name, enabled state and six integer permission flags. Load fills the map
 * from a stored procedure and decrypts each stored UserPin, while AddOrUpdate copies UserPin from
 * the incoming object unchanged. Writes take the write side of a ReaderWriterLockSlim and lookups
 * by ObjectID, GUID or panel position take the read side, while Load runs without the lock.
 * Failures in Load and AddOrUpdate are logged rather than thrown, and Unload clears the dictionary
 * and drops it.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching
{
    #region References

    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;

    #endregion References

    internal class Itv2UserCache
    {
        internal Itv2UserCache()
        {
            // The constructor is the only place the dictionary is created.
            _userCache = new ConcurrentDictionary<int, Itv2User>();
        }

        /// <summary>
        ///     Adds or updates user cache.
        /// </summary>
        /// <param name="user">
        ///     The user.
        /// </param>
        internal void AddOrUpdate(Itv2IntrusionUsers user)
        {
            // A null user returns without logging anything.
            if (user == null)
            {
                return;
            }

            try
            {
                // Builds the snapshot. The six permission flags are read by column name through
                // the indexer and converted with Convert.ToInt32, so a missing or non-numeric
                // value throws to the catch below and nothing is cached. IsBellSquawk is read from
                // the column named "IsBellSquack".
                var itv2User = new Itv2User
                {
                    ObjectID = user.ObjectID,
                    UserCode = user.UserPin,
                    UserIndex = user.UserIndex,
                    PanelId = user.DeviceID,
                    GUID = user.GUID,
                    Name = user.Name,
                    IsEnabled = user.Enabled,
                    IsSupervisor = Convert.ToInt32(user["IsSupervisor"]),
                    IsDuressCode = Convert.ToInt32(user["IsDuressCode"]),
                    IsZoneBypass = Convert.ToInt32(user["IsZoneBypass"]),
                    IsRemoteAccess = Convert.ToInt32(user["IsRemoteAccess"]),
                    IsBellSquawk = Convert.ToInt32(user["IsBellSquack"]),
                    IsOneTimeUse = Convert.ToInt32(user["IsOneTimeUse"])
                };
                // This is null after Unload, and then the update is skipped.
                if (_userCache != null)
                {
                    this.AddOrUpdateCache(user, itv2User);
                }
            }
            catch (Exception ex)
            {
                string message = $"Exception: Itv2Cache.AddOrUpdateUserCache().  Exception Details: {ex.Message}";
                ITV2ServerHelper.WriteErrorLog(message);
            }
        }

        /// <summary>
        /// The add or update cache.
        /// </summary>
        /// <param name="user">
        /// The user.
        /// </param>
        /// <param name="newItv2User">
        /// The new Itv2 user.
        /// </param>
        private void AddOrUpdateCache(Itv2IntrusionUsers user, Itv2User newItv2User)
        {
            try
            {
                // Holds the write lock for the whole check-then-act, so lookups and Remove cannot
                // see a half-done change.
                _userLock.EnterWriteLock();
                Itv2User itv2User;
                if (_userCache.ContainsKey(user.ObjectID))
                {
                    // Retries the read while the key exists. If it vanishes, the loop breaks and
                    // itv2User stays null.
                    while (!_userCache.TryGetValue(user.ObjectID, out itv2User))
                    {
                        if (!_userCache.ContainsKey(user.ObjectID))
                        {
                            break;
                        }
                    }

                    // Swaps in the new snapshot only if the stored value still equals the one just
                    // read. The boolean result is ignored, so a failed swap leaves the old entry.
                    this._userCache.TryUpdate(user.ObjectID, newItv2User, itv2User);
                }
                else
                {
                    // Loops until the key exists. If another writer adds it first, this snapshot
                    // is not stored.
                    while (!this._userCache.ContainsKey(newItv2User.ObjectID))
                    {
                        if (this._userCache.TryAdd(newItv2User.ObjectID, newItv2User))
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var message = $"Exception: Itv2UserCache.AddOrUpdateCache().  Exception Details: {ex.Message}";
                ITV2ServerHelper.WriteErrorLog(message);
            }
            finally
            {
                // Runs on every path, including when an exception has been logged.
                _userLock.ExitWriteLock();
            }
        }

        /// <summary>
        ///     Remove the user from cache.
        /// </summary>
        /// <param name="user">
        ///     The user.
        /// </param>
        public void Remove(Itv2IntrusionUsers user)
        {
            _userLock.EnterWriteLock();
            try
            {
                Itv2User result = null;
                // Stops after removing the entry or once the key is absent, so an unknown ObjectID
                // is a no-op. A null user throws to the caller, and finally still releases the
                // lock.
                while (!_userCache.TryRemove(user.ObjectID, out result))
                {
                    if (!_userCache.ContainsKey(user.ObjectID))
                    {
                        break;
                    }
                }
            }
            finally
            {
                _userLock.ExitWriteLock();
            }
        }

        /// <summary>
        ///     Gets the user from cache.
        /// </summary>
        /// <param name="objectId">
        ///     The object id.
        /// </param>
        /// <returns>
        ///     The user.
        /// </returns>
        internal Itv2User Get(int objectId)
        {
            _userLock.EnterReadLock();
            Itv2User itv2User = null;
            try
            {
                // Returns null for an absent id, or when the entry disappears between the two
                // checks.
                if (_userCache.ContainsKey(objectId))
                {
                    while (!_userCache.TryGetValue(objectId, out itv2User))
                    {
                        if (!_userCache.ContainsKey(objectId))
                        {
                            break;
                        }
                    }
                }

                return itv2User;
            }
            finally
            {
                _userLock.ExitReadLock();
            }
        }

        /// <summary>
        ///     Gets the user by guid from cache.
        /// </summary>
        /// <param name="userGuid">
        ///     The user unique id.
        /// </param>
        /// <returns>
        ///     The user.
        /// </returns>
        internal Itv2User Get(Guid userGuid)
        {
            _userLock.EnterReadLock();
            try
            {
                // Uses a linear scan and returns null if no cached user has this GUID.
                return _userCache.Values.Where(p => p.GUID == userGuid).FirstOrDefault();
            }
            finally
            {
                _userLock.ExitReadLock();
            }
        }

        /// <summary>
        ///     Gets the user by index and panel id from cache.
        /// </summary>
        /// <param name="userIndex">
        ///     The user index.
        /// </param>
        /// <param name="panelId">
        ///     The panel id.
        /// </param>
        /// <returns>
        ///     The user.
        /// </returns>
        internal Itv2User Get(int userIndex, int panelId)
        {
            _userLock.EnterReadLock();
            try
            {
                // A user is found by its position on a panel, so both UserIndex and PanelId must
                // match. For example, Get(5, 2) returns the first user with index 5 on panel 2, or
                // null if there is none.
                return _userCache.Values.Where(p => p.UserIndex == userIndex && p.PanelId == panelId).FirstOrDefault();
            }
            finally
            {
                _userLock.ExitReadLock();
            }
        }

        /// <summary>
        ///     Load the cache from database.
        /// </summary>
        internal void Load()
        {
            try
            {
                var sp = new Itv2UserDataSp();
                // Executes the stored procedure remotely. Each of the three null or empty checks
                // below returns with the cache unchanged.
                var obj = ClientServerConnection.Instance.ServiceRequest(
                    typeof(IDataServiceEngine).FullName,
                    "ExecuteStoredProcedure",
                    new object[] { sp });
                var result = obj?.OperationResult as Itv2UserDataSp;
                if (result == null)
                {
                    return;
                }

                var multipleResults = result.DataReturnMultipleResults;
                if (!multipleResults.Any())
                {
                    return;
                }

                // Only the first result set is read.
                var users = multipleResults[0];
                if (users == null)
                {
                    return;
                }

                foreach (CoreDSO user in users)
                {
                    var code = user["UserPin"].ToString();
                    // Stored pins are passed through EncryptDecryptEngine.Decrypt, so UserCode
                    // holds the decrypted value after a load.
                    code = EncryptDecryptEngine.Decrypt(code, true);
                    // Any conversion failure in a row, such as a bad GUID or a non-numeric flag,
                    // jumps to the catch. That stops the load, and earlier rows remain cached.
                    var itv2User = new Itv2User
                    {
                        ObjectID = Convert.ToInt32(user["ObjectID"]),
                        UserCode = code,
                        UserIndex = Convert.ToInt32(user["UserIndex"]),
                        GUID = Guid.Parse(user["GUID"].ToString()),
                        Name = user["Name"].ToString(),
                        PanelId = Convert.ToInt32(user["DeviceID"]),
                        IsEnabled = Convert.ToBoolean(user["Enabled"]),
                        IsSupervisor = Convert.ToInt32(user["IsSupervisor"]),
                        IsDuressCode = Convert.ToInt32(user["IsDuressCode"]),
                        IsZoneBypass = Convert.ToInt32(user["IsZoneBypass"]),
                        IsRemoteAccess = Convert.ToInt32(user["IsRemoteAccess"]),
                        IsBellSquawk = Convert.ToInt32(user["IsBellSquack"]),
                        IsOneTimeUse = Convert.ToInt32(user["IsOneTimeUse"])
                    };

                    // Rows whose ObjectID is already cached are skipped: TryAdd fails, ContainsKey
                    // is true, and the loop breaks. This means existing entries win over loaded
                    // rows.
                    while (!_userCache.TryAdd(itv2User.ObjectID, itv2User))
                    {
                        if (_userCache.ContainsKey(itv2User.ObjectID))
                        {
                            break;
                        }
                    }
                }

                // Logs the size that Itv2Cache.GetObjectSize reports for the dictionary.
                int length = Itv2Cache.GetObjectSize<Itv2User>(this._userCache);
                ITV2ServerHelper.WriteTraceLog(
                    $"Type: '{typeof(Itv2User).FullName}' objects are loaded with size: {length}");
            }
            catch (Exception ex)
            {
                var message = $"Exception: Itv2UserCache.LoadUserCache().  Exception Details: {ex.Message}";
                ITV2ServerHelper.WriteErrorLog(message);
            }
        }

        /// <summary>
        ///     Unloads the cache.
        /// </summary>
        internal void Unload()
        {
            this._userCache.Clear();
            // After this only AddOrUpdate checks for null, through its guard.
            this._userCache = null;
        }

        private ConcurrentDictionary<int, Itv2User> _userCache;

        /// <summary>
        /// This lock is shared by AddOrUpdate, Remove and the three Get overloads.
        /// </summary>
        private readonly ReaderWriterLockSlim _userLock = new ReaderWriterLockSlim();
    }
}
