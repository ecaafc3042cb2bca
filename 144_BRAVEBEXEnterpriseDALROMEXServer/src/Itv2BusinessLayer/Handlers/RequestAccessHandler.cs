/*
 * Brings a panel online when it sends a request-access message. Handle traces the request, loads
 * the stored panel, and only if it is not already Online does it set OnlineStatus to Online and
 * SynchronizationStatus to Synchronizing in one update, then journal and trace the change. Default
 * means handling succeeded. Any exception is logged and turns the result into Offline.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    internal class RequestAccessHandler : IHandler
    {
        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                ITV2ServerHelper.WriteTraceLog(
                    string.Format(CultureInfo.InvariantCulture, "Request Access received from panel '{0}'",
                        panel.Name));
                var panelObject =
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel
                        .FindPanelByObjectId(panel.ObjectId);
                // A panel that is already online causes no update, no journal entry and no trace.
                // If the lookup returns null, the property access throws and the method returns
                // Offline.
                if (panelObject.OnlineStatus != OnlineStatusEnum.Online)
                {
                    // Both columns change in one call, so a panel that comes online is also marked
                    // as synchronizing.
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.UpdateObject(
                        panel.ObjectKey, new[] {"OnlineStatus", "SynchronizationStatus"},
                        new object[] {OnlineStatusEnum.Online, PanelSynchronizeStatus.Synchronizing});
                    // The journal call receives the panel as loaded before the update.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelOnlineStatusActivity(
                        panelObject,
                        OnlineStatusEnum.Online);
                    ITV2ServerHelper.WriteTraceLog(
                        string.Format(CultureInfo.InvariantCulture, "Panel '{0}' is 'ONLINE' now", panelObject.Name));
                }

                return MessageHandlingReturnType.Default;
            }
            catch (Exception ex)
            {
                Utility.LogException(ex, "RequestAccessHandler.Handle().", panel.Name);
                // This is the only handler shown here that reports a failure through its return
                // value, rather than returning Default or ProceedToNext.
                return MessageHandlingReturnType.Offline;
            }
        }
    }
}
