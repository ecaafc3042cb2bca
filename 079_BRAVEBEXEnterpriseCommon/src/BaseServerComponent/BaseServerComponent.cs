/*
 * Keeps one process-wide cache of observable data-object collections, keyed by type full name, and
 * forwards journal messages to the shared journal proxy. LoadCache passes each CacheFilter to
 * RegisterforCacheUpdates. That method asks CacheCollection to fetch a collection from
 * ClientServerConnection, stores it under the filter's TypeFullName and, when KeepLive is set,
 * turns on live updates with the filter's callbacks. GetObjectFromCache and
 * GetObjectFromCacheByType read that dictionary, while UnLoadCache and UnLoadAllCache dispose
 * entries. Subclasses supply the factory and installer members, and JournalMessage checks a
 * JournalHelper and may repack its parameters before sending it on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRAVEBEX.Enterprise.Common.BSCHosting.Definitions;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using System.Globalization;
using System.Linq.Expressions;
using BRAVEBEX.Intrusion.Common.IjournalProxy;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;

namespace BRAVEBEX.Enterprise.Common.BaseServerComponent
{
    public abstract class BaseServerComponent:ServerComponent, IServerComponentFactory, IJournalProxy
    {
        /// <summary>
        /// Static, so every subclass and instance in the process shares it. It holds at most one
        /// collection per type full name, and no lock is taken around it here.
        /// </summary>
        private static Dictionary<string, ObservableDSOCollection> _dsoCache = new Dictionary<string, ObservableDSOCollection>();

        public static void LoadCache(CacheFilter Criteria)
        {          
            RegisterforCacheUpdates(Criteria);
        }
        public static void LoadCache(CacheFilter[] Criteria)
        {

            // Filters are registered in order. The first one that throws stops the loop, and the
            // filters before it stay cached.
            foreach (CacheFilter ctr in Criteria)
            {
                RegisterforCacheUpdates(ctr);
            }
        }
       

        public static CoreDSO[] GetObjectFromCache(Type objectType, string[] propertyName, object[] propertyValue)
        {
            try
            {
                if (_dsoCache.ContainsKey(objectType.FullName))
                {
                    ObservableDSOCollection dsoCollection = _dsoCache[objectType.FullName];
                    if (dsoCollection == null)
                    {
                        return null;
                    }
                    else
                    {
                        // Filtering starts from a snapshot array, so the pairs below narrow a
                        // copy, not the live collection.
                        IEnumerable<CoreDSO> CachedsoCollection = dsoCollection.ToArray();

                        if (propertyName != null)
                        {
                            for (int i = 0; i < propertyName.Length; i++)
                            {
                                // Each pair narrows the result with a case-insensitive string
                                // match. For example, propertyName {"Name"} with propertyValue
                                // {"ABC"} keeps objects whose Name is "abc". Objects whose
                                // property is null are dropped. ToArray runs inside the loop
                                // because the lambda captures the shared loop variable i;
                                // deferring evaluation would read i after the loop ends.
                                // propertyValue needs at least as many elements as propertyName.
                                CachedsoCollection = CachedsoCollection.Where(u => u[propertyName[i]] != null && u[propertyName[i]].ToString().ToLower().Equals(propertyValue[i].ToString().ToLower())).ToArray();
                            }
                        
                        }
                        return CachedsoCollection.ToArray();
                    }
                    
                }
                // A type that was never loaded gives null, not an empty array, so callers must
                // check for null.
                return null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static CoreDSO[] GetObjectFromCacheByType(Type objectType)
        {
            try
            {
                if (_dsoCache.ContainsKey(objectType.FullName))
                {
                    ObservableDSOCollection dsoCollection = _dsoCache[objectType.FullName];
                    return dsoCollection.ToArray();
                }
                else
                    return null;
            }
            catch (Exception)
            {
               // Unlike GetObjectFromCache, any failure here is swallowed and reported as null,
               // the same result as an unloaded type.
               return null;
            }
        }

        /// <summary>
        /// Disposes the collection and removes its key from the cache, so a later LoadCache for the
        /// same type loads it again. A type never loaded
        /// throws KeyNotFoundException.
        /// </summary>
        public static void UnLoadCache( Type type)
        {
            try
            {
                _dsoCache[type.FullName].Dispose();
                _dsoCache.Remove(type.FullName);
            }
            catch (Exception)
            {
                throw;
            }
        }
        public static void UnLoadAllCache()
        {
            try
            {

                // Keys stay in the dictionary after disposal.
                foreach (string strType in _dsoCache.Keys)
                {
                    // Because the keys stay, a later LoadCache for any of these types finds the
                    // key and returns early. The disposed collection is not replaced until
                    // UnLoadCache removes its key.
                    _dsoCache[strType].Dispose();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        private static void RegisterforCacheUpdates(CacheFilter Criteria)
        {
            try
            {
                {
                    ObservableDSOCollection obsdsocol = CacheCollection(Criteria);
                    if (obsdsocol != null)
                    {
                        // The collection is fetched before this check, so a second filter for an
                        // already cached type still queries the server. Its result is then
                        // dropped, and its KeepLive and callbacks are never applied.
                        if (!_dsoCache.ContainsKey(Criteria.TypeFullName))
                        {
                            _dsoCache.Add(Criteria.TypeFullName, obsdsocol);
                        }
                        else
                        {
                            //already exist in chache
                            return;
                        }
                        if (Criteria.KeepLive)
                        {
                            // The callbacks take effect only here, on the first registration of a
                            // type, and only when KeepLive is true.
                            obsdsocol.LiveData(Criteria.KeepLive, Criteria.customCreatedCallback, Criteria.customChangedCallback, Criteria.customDeletedCallback);
                        }
                    }
                    else
                    {
                        // This is reached when CacheCollection returns null, for example when the
                        // criteria object's exact type is not CacheFilter or the server result is
                        // not an ObservableDSOCollection.
                        throw new Exception("Criteria is not Applicable");
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        private  static ObservableDSOCollection CacheCollection(object Criteria)
        {
            try
            {
                // This clamps the caller's own filter object. A PageNumber of 0 or -3 becomes 1,
                // and the change stays visible on the CacheFilter after the call.
                if((Criteria as CacheFilter).PageNumber < 1)
                {
                    (Criteria as CacheFilter).PageNumber = 1;
                }
                ObservableDSOCollection obsDsocol = null;
                // This is an exact type match, so an instance of a class derived from CacheFilter
                // returns null and makes RegisterforCacheUpdates throw.
                if (Criteria.GetType() == typeof(CacheFilter))
                {
                    CollectionCriteria collectionCriteria = new CollectionCriteria
                    {
                        TypeFullName = (Criteria as CacheFilter).TypeFullName,
                        RemoteProxyOption = (Criteria as CacheFilter).RemoteproxyOption,
                        WhereClause = (Criteria as CacheFilter).WhereClause,
                        Arguments = (Criteria as CacheFilter).Arguments,
                        PageNumber = (Criteria as CacheFilter).PageNumber,
                        PageSize = (Criteria as CacheFilter).PageSize
                    };
                    obsDsocol = ClientServerConnection.Instance.FindObservableCollection(collectionCriteria, false, CultureInfo.InvariantCulture) as ObservableDSOCollection;
                }
                return obsDsocol;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #region Auditlog
        /// <summary>
        /// These factory and installer members are left abstract, so each concrete component
        /// provides its own identity to the host.
        /// </summary>
        public abstract ServerComponent CreateServerComponent();

        public abstract string ClassName { get; }

        public abstract string ServiceName { get; }

        public abstract string InstallerDisplayName { get; }

        public abstract string InstallerDescription { get; }

        public abstract string InstallerServiceName { get; }

        public virtual void JournalMessage(IJournalHelper helper)
        {
            
             try
             {
               
                 // A helper that is not a JournalHelper skips both validation and sending, and the
                 // call returns without doing anything.
                 JournalHelper journalHelper = helper as JournalHelper;

                 if (journalHelper != null)
                 {
                     if ( journalHelper.MessageTypeProperty == "")
                     {
                         throw new InvalidOperationException("MessageProperty cannot be null");
                     }
                     if (journalHelper.MessageFormatProperty == "")
                     {
                         throw new InvalidOperationException("MessageFormatProperty cannot be null");
                     }
                     // At least one of the positional list or the dictionary must be present.
                     // Either one alone passes.
                     if (journalHelper.MsgFormatParameters == null && journalHelper.MsgFormatParameterDictionary == null )
                     {
                        
                         throw new InvalidOperationException("MsgFormatParameters and MsgFormatParameterDictionary both cannot be null");
                     }
                      
                     // This repacks the positional parameters into a four-item list. For example,
                     // parameters {a, b} become [MessageTypeProperty, MessageFormatProperty, [DSO,
                     // a, b, MessageTime], MsgPersistOption]. The helper's list is replaced, so
                     // passing the same helper again wraps the packed list once more.
                     if ( helper.UseObjectListOnly  && journalHelper.MsgFormatParameters != null)
                     {
                         List<Object> MessageFormatParameters = new List<Object>( 4) ;
                         List<Object> tempList = new List<Object>();
                         tempList.Add(journalHelper.DSO);
                         foreach (var item in journalHelper.MsgFormatParameters)
                         {
                             tempList.Add(item);
                         }
                         tempList.Add(journalHelper.MessageTime);
                        
                         MessageFormatParameters.Add(journalHelper.MessageTypeProperty);
                         MessageFormatParameters.Add(journalHelper.MessageFormatProperty);
                         MessageFormatParameters.Add(tempList);
                         MessageFormatParameters.Add(journalHelper.MsgPersistOption);

                         journalHelper.MsgFormatParameters = MessageFormatParameters;
                     }

                     // After the checks, the message goes to the journal proxy that
                     // JournalProxyBase exposes.
                     var audit = JournalProxyBase.GetJournalProxy;
                     audit.JournalMessage(journalHelper);
                 }
             }
             catch (Exception)
             {
                
                 throw;
             }
        }
        #endregion 

    }
    /// <summary>
    /// Describes one cache load: which type, query, paging and proxy option to use, plus the
    /// optional live-update callbacks that RegisterforCacheUpdates attaches when KeepLive is true.
    /// </summary>
    public class CacheFilter
    {
        public string TypeFullName { get; set; }
        public RemoteProxyOption RemoteproxyOption { get; set; }
        public string WhereClause { get; set; }
        public object[] Arguments { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public bool KeepLive { get; set; }
        public EventHandler customCreatedCallback { get; set; }
        public EventHandler customChangedCallback { get; set; }
        public EventHandler customDeletedCallback { get; set; }
    
    }
}
