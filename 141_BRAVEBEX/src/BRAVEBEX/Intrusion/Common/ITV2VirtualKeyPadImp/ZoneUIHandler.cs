/*
 * Supplies the zones of one panel to the keypad UI and pushes refreshed lists when zones change.
 * GetZones loads every zone whose DeviceID is the panel's ObjectID, sorts them by name and caches
 * them in Zones. The change callback registered in the constructor then reloads the zones and
 * keeps only those whose ObjectID is in that cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Intrusion.Common.Interfaces;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;


namespace BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPadImp
{
    public class ZoneUIHandler: IVkZoneUiHandler
    {
        private readonly DataServiceObject _dataServiceObject;
        public ZoneUIHandler(DataServiceObject dataServiceObject)
        {
            _dataServiceObject = dataServiceObject;
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectChangedEventArgs).FullName,
                                                                   new[] { typeof(Itv2IntrusionZone).FullName }, OnTimedEvent);
        }
        public IZone[] Zones { get; set; }

        /// <summary>
        /// Zones must already be set, by GetZones or the setter, before a change arrives, because
        /// the filter enumerates it.
        /// </summary>
        private void OnTimedEvent(object sender, EventArgs eventArgs)
        {
            var args = new object[] { _dataServiceObject["ObjectID"] };
            IDataServiceCollection zoneObjList =
                               ClientServerConnection.Instance.FindCollection(
                                  typeof(Itv2IntrusionZone), "DeviceID = ?",
                                  args) as IDataServiceCollection;
            var listToUse = new List<IZone>();
            if (zoneObjList != null)
            {
                // Zones that are not in the cache, for example ones added after GetZones ran, are
                // left out.
                listToUse.AddRange(
                    zoneObjList.Cast<Itv2IntrusionZone>()
                        .Where(zone => Zones.Where(zone1 => zone.ObjectID == zone1.ObjectID).Select(zone1 => zone).FirstOrDefault() != null)
                        .OrderBy(item => item.Name)
                        .Cast<IZone>());
            }
            // The filtered, name-sorted list is passed as the sender, not this handler, so a
            // listener casts sender to get the zones.
            if (UpdateUi != null)
            {
                UpdateUi(listToUse, EventArgs.Empty);
            }
        }

        public IZone[] GetZones()
        {
            // Page 1 with Int32.MaxValue as the page size fetches all matching zones in one page.
            var criteria = new CollectionCriteria(typeof(Itv2IntrusionZone))
            {
                WhereClause = "DeviceID = ?",
                Arguments = new object[] { int.Parse(_dataServiceObject["ObjectID"].ToString()) },
                PageNumber = 1,
                PageSize = Int32.MaxValue
            };


           var zoneObjList = ClientServerConnection.Instance.FindCollection(criteria) as DataServiceCollection;
            if (zoneObjList != null)
            {
                var zones = zoneObjList.Select(item => item as IZone).ToList();
                if (zones != null)
                {
                    var orderedEnumerable = zones.OrderBy(item => item.Name);
                    if (orderedEnumerable != null)
                    {
                        Zones = orderedEnumerable.ToArray();
                    }
                }
            }
            // When the lookup returns no collection, Zones keeps its previous value, which may be
            // null.
            return Zones;
        }

       
        public event EventHandler UpdateUi;
    }
}
