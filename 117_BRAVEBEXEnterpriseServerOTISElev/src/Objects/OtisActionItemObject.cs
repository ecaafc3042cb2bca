/*
 * Keeps OtisActionItems records in the shared server cache and finds the action items that belong
 * to a parent object. All members are static. Initialize loads only non-template rows.
 * FindAllActionsInCache4ParentId searches that cache, while FindAllActionsInDb4ParentId queries
 * the data service directly through ClientServerConnection. A lookup by the same ParentObjectID
 * can therefore return different sets from the two methods.
 */
using System;
using System.Globalization;
using TORLEVO.Enterprise.Common.EventManagement;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using ObjectAttributes = LanneDex.CrossFire.Common.Objects;
using BaseCommon = BRAVEBEX.Enterprise.Common.BaseServerComponent;
using COREDSO = LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;
using DSO = LanneDex.CrossFire.Common.DataServiceLayer.DataServiceObject;
using ClientServerConnection = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using LanneDex.CrossFire.Common.Shared;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using System.Diagnostics;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
   public class  OtisActionItemObject
    {
       public static void Initialize()
        {
            try 
	        {	        
		        var cacheFilter = new BaseCommon.CacheFilter();
                cacheFilter.TypeFullName = typeof(BRAVEBEX.Enterprise.OTISDataServiceObjects.OtisActionItems).FullName;
                // With the argument false, only rows whose Template is false are loaded, so the
                // cache holds no template action items.
                cacheFilter.WhereClause = "Template=?";
                cacheFilter.Arguments = new object[]{ false };
                cacheFilter.PageNumber = 1;
                cacheFilter.PageSize = Int32.MaxValue;
                cacheFilter.KeepLive = true;
                BaseCommon.BaseServerComponent.LoadCache(cacheFilter);
	        }
	        catch ( Exception ex )
	        {
		        // The failure is logged and swallowed, so the driver keeps running without this
		        // cache.
		        var strMessage = String.Format(CultureInfo.InvariantCulture, "Exception: ElevatorActionItemsDetails.Initialize().Exception Details: {0}", ex.Message);
		        ElevatorDriver.ErrorHandler.WriteLogEntry(strMessage, System.Diagnostics.EventLogEntryType.Error);
		        Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, strMessage);	
	        }
        }

       public static void UnInitialize(){
        
            try 
	        {	        
                BaseCommon.BaseServerComponent.UnLoadCache(typeof(BRAVEBEX.Enterprise.OTISDataServiceObjects.OtisActionItems));
                

	        }
	        catch ( Exception ex )
	        {
		        var strMessage = String.Format(CultureInfo.InvariantCulture, "Exception: ElevatorActionItemsDetails.UnInitialize().Exception Details: {0}", ex.Message);
		        ElevatorDriver.ErrorHandler.WriteLogEntry(strMessage, System.Diagnostics.EventLogEntryType.Error);
		        Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, strMessage);	
	        }
       
       }


       /// <summary>
       /// There is no try block, so exceptions from the cache call reach the caller. The result is
       /// returned exactly as GetObjectFromCache gives it.
       /// </summary>
       public static COREDSO[] FindAllActionsInCache4ParentId(int objectId) {

           string[] arrFieldNames = { "ParentObjectID"};
           object[] arrFieldVals = { objectId};

           return BaseCommon.BaseServerComponent.GetObjectFromCache(typeof(BRAVEBEX.Enterprise.OTISDataServiceObjects.OtisActionItems), arrFieldNames, arrFieldVals);

       }

       /// <summary>
       /// Has no Template filter, so template rows with a matching parent are returned as well.
       /// Returns null when there are no matches rather than an empty array.
       /// </summary>
       public static DSO[] FindAllActionsInDb4ParentId(int objectId)
       {

           object[] arrFieldVals = { objectId };


           // For objectId 42, the placeholder in "ParentObjectID=?" is bound to 42. The as cast
           // turns any result that is not a DataServiceCollection into null, which is then treated
           // as no rows.
           DataServiceCollection dsc = ClientServerConnection.Instance.FindCollection(typeof(BRAVEBEX.Enterprise.OTISDataServiceObjects.OtisActionItems), "ParentObjectID=?",arrFieldVals ) as DataServiceCollection;
           if (dsc != null && dsc.Count > 0)
           {
               return dsc.ToArray();
           }
           return null;    
       }
    }
} 
