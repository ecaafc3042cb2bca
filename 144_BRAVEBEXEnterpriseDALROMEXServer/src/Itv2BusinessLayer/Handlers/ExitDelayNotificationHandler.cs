/*
 * Journals exit-delay state changes that a panel reports for one partition. It reads the partition
 * number and status, then looks up that partition under the panel. Only a found and enabled
 * partition produces journal entries. The partition and panel are wrapped as data objects carrying
 * only their key and Name. Those objects, together with the message contract from the
 * SystemTrouble alarm filter check, go to the journal helper. Errors are logged, and Default is
 * always returned.
 */
using System.Collections.Generic;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
  internal class ExitDelayNotificationHandler : IHandler
  {
    public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
    {
      try
      {
        // Both casts throw if the key is missing or holds another type; the catch block logs the
        // error and nothing is journalled.
        var partitionNumber = (int)values["Partition"];
        var status = values["Status"].ToString();

        ////Find partition
        var partition = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionByPartitionNumberAndPanelId(partitionNumber, panel.ObjectId);
        // A partition that is unknown or disabled is ignored without logging.
        if (partition != null && partition.Enabled)
        {
          ////Journal message

          var notificationUtility = new NotificationUtility();
          // Status is compared as text against the enum member names, so the incoming Status value
          // may be either the enum itself or its name string.
          var start = ITV2ProtocolLibrary.Itv2ProtocolExitDelay.ExitDelayHasStarted.ToString();
          var stop = ITV2ProtocolLibrary.Itv2ProtocolExitDelay.ExitDelayHasStopped.ToString();
          var reset = ITV2ProtocolLibrary.Itv2ProtocolExitDelay.ExitDelayHasRestarted.ToString();
          var endEntryDelay = ITV2ProtocolLibrary.Itv2ProtocolExitDelay.ExitDelayUrgency.ToString();
          
          // Only the out parameter is used from this check; it is passed unchanged to whichever
          // journal call runs below.
          notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.SystemTrouble, out PersistMessage messageContract);

          // The data object carries just the key and Name, which is all the journal helper
          // receives about the partition.
          var partitionObject = new LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO(partition.ObjectKey)
          {
            ["Name"] = partition.Name
          };

          var panelObject = new LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO(panel.ObjectKey)
          {
            ["Name"] = panel.Name
          };

          var dsoPartitionObject = partitionObject.ToDataServiceObject();
          var dsoPanelObject = panelObject.ToDataServiceObject();

          // The started, stopped, restarted and urgency statuses all produce the same journal call
          // with a duration. Any status not matched here or below journals nothing.
          if (status == start || status == stop || status == reset || status == endEntryDelay)
          {
            // Duration is read only in this branch, so messages with other statuses don't need a
            // Duration key. If the key is missing here, the exception is caught and logged.
            Itv2ServerComponent.Itv2JournalHelperObject.ExitDelayWithDuration(dsoPartitionObject, dsoPanelObject, values["Duration"], messageContract);
          }

          if (status == ITV2ProtocolLibrary.Itv2ProtocolExitDelay.SilentExitDelay.ToString())
          {
            Itv2ServerComponent.Itv2JournalHelperObject.ExitDelayStopped(dsoPartitionObject, dsoPanelObject, messageContract);
          }
        }
      }

      catch (System.Exception e)
      {
        e.LogException($"ExitDelayNotificationHandler.Handle().", panel.Name);
      }
      return MessageHandlingReturnType.Default;
    }

    /// <summary>
    /// Returns Default regardless of state, the same value Handle returns.
    /// </summary>
    public MessageHandlingReturnType GetHandleType()
    {
      return MessageHandlingReturnType.Default;
    }
  }
}
