/*
 * Stores a panel's late-to-open schedule. It reads a map keyed by day name plus "Hour" or "Minute"
 * from the received values, looks up the persisted panel record by object id, and writes one hour
 * and one minute property for each of the seven days. Every value passes through GetLateToOpenTime
 * before it is saved. A failure is logged with the panel name, and Handle still returns Completed,
 * while GetHandleType reports ProceedToNext.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    using System;
    using System.Collections.Generic;

    using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;

    internal class LateToOpenTimeHandler : IHandler
    {
        /// <summary>
        /// Be able to handle Late To Open time messages.
        /// </summary>
        /// <param name="panel">Panel that sent the message.</param>
        /// <param name="values">Received values.</param>
        /// <returns>Completed.</returns>
        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                // The "LateToOpenTime" entry must be a Dictionary<string, int>. If the entry is
                // missing or has another type, the lookup or cast throws and control goes straight
                // to the catch block before any property is written.
                Dictionary<string, int> lateToOpenTimeMessages = (Dictionary<string, int>)values["LateToOpenTime"];

                BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionPanel lbDevice = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
                
                // When no panel record matches the object id, nothing is written and the handler
                // still returns Completed.
                if (lbDevice != null)
                {
                    // Each property is saved by its own UpdatePanel call, in order from Sunday to
                    // Saturday. If a day key is missing from the map, the KeyNotFoundException
                    // stops the sequence, and the properties already written stay saved, so the
                    // stored schedule can be partly updated.
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.UpdatePanel(lbDevice, new string[] { "LateToOpenSundayHour" }, new object[] { this.GetLateToOpenTime(lateToOpenTimeMessages["SundayHour"]) });
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.UpdatePanel(lbDevice, new string[] { "LateToOpenSundayMinute" }, new object[] { this.GetLateToOpenTime(lateToOpenTimeMessages["SundayMinute"]) });
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.UpdatePanel(lbDevice, new string[] { "LateToOpenMondayHour" }, new object[] { this.GetLateToOpenTime(lateToOpenTimeMessages["MondayHour"]) });
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.UpdatePanel(lbDevice, new string[] { "LateToOpenMondayMinute" }, new object[] { this.GetLateToOpenTime(lateToOpenTimeMessages["MondayMinute"]) });
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.UpdatePanel(lbDevice, new string[] { "LateToOpenTuesdayHour" }, new object[] { this.GetLateToOpenTime(lateToOpenTimeMessages["TuesdayHour"]) });
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.UpdatePanel(lbDevice, new string[] { "LateToOpenTuesdayMinute" }, new object[] { this.GetLateToOpenTime(lateToOpenTimeMessages["TuesdayMinute"]) });
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.UpdatePanel(lbDevice, new string[] { "LateToOpenWednesdayHour" }, new object[] { this.GetLateToOpenTime(lateToOpenTimeMessages["WednesdayHour"]) });
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.UpdatePanel(lbDevice, new string[] { "LateToOpenWednesdayMinute" }, new object[] { this.GetLateToOpenTime(lateToOpenTimeMessages["WednesdayMinute"]) });
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.UpdatePanel(lbDevice, new string[] { "LateToOpenThursdayHour" }, new object[] { this.GetLateToOpenTime(lateToOpenTimeMessages["ThursdayHour"]) });
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.UpdatePanel(lbDevice, new string[] { "LateToOpenThursdayMinute" }, new object[] { this.GetLateToOpenTime(lateToOpenTimeMessages["ThursdayMinute"]) });
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.UpdatePanel(lbDevice, new string[] { "LateToOpenFridayHour" }, new object[] { this.GetLateToOpenTime(lateToOpenTimeMessages["FridayHour"]) });
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.UpdatePanel(lbDevice, new string[] { "LateToOpenFridayMinute" }, new object[] { this.GetLateToOpenTime(lateToOpenTimeMessages["FridayMinute"]) });
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.UpdatePanel(lbDevice, new string[] { "LateToOpenSaturdayHour" }, new object[] { this.GetLateToOpenTime(lateToOpenTimeMessages["SaturdayHour"]) });
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.UpdatePanel(lbDevice, new string[] { "LateToOpenSaturdayMinute" }, new object[] { this.GetLateToOpenTime(lateToOpenTimeMessages["SaturdayMinute"]) });

                }


            }
            catch (Exception ex)
            {
                // The exception is logged with the panel name and not rethrown, so the caller gets
                // a return value on both paths.
                BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers.Utility.LogException(ex, nameof(LateToOpenTimeHandler) + ".Handle().", panel.Name);
            }

            return MessageHandlingReturnType.Completed;
        }

        /// <summary>
        /// Replaces the value 99 with 0 and passes every other value through unchanged. For
        /// example, 99 is stored as 0, 30 stays 30 and 0 stays 0, so a stored zero can come from
        /// either a received 0 or a received 99.
        /// </summary>
        private int GetLateToOpenTime(int val)
        {
            return val == 99 ? 0 : val;
        }

        /// <summary>
        /// Gets tye type of this handles.
        /// </summary>
        /// <returns>Just return defectly.</returns>
        public MessageHandlingReturnType GetHandleType()
        {

            // This differs from Handle, which returns Completed after processing.
            return MessageHandlingReturnType.ProceedToNext;
        }
    }
}
