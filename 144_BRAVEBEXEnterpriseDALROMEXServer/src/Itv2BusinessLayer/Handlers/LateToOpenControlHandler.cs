namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ITV2ProtocolLibrary;

    using ServerComponentHelpers;

    using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;

    /// <summary>
    /// Handles all Late To Open control messages.
    /// </summary>
    internal class LateToOpenControlHandler : IHandler
    {
        /// <summary>
        /// Be able to handle Late To Open control messages.
        /// </summary>
        /// <param name="panel">Panel that sent the message.</param>
        /// <param name="values">Received values.</param>
        /// <returns>Direct it to the next message.</returns>
        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                // The cast throws if the value is missing or of another type; the catch below logs
                // it and the handler still proceeds.
                Dictionary<int, bool> lateToOpenMessages = (Dictionary<int, bool>)values[KeyConstants.LateToOpenControl];

                if (lateToOpenMessages != null && lateToOpenMessages.Count > 0)
                {
                    // Only the first entry is used; any further entries in the dictionary are
                    // ignored.
                    KeyValuePair<int, bool> item = lateToOpenMessages.ElementAt(0);
                    // The flag is stored as 1 or 0 rather than as a bool.
                    int enableLTOMenu = Convert.ToBoolean(item.Value) ? 1 : 0;

                    BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionPanel lbDevice = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);

                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.UpdatePanel(lbDevice, new string[] { "LateToOpenControl" }, new object[] { enableLTOMenu });
                }
            }
            catch (Exception ex)
            {
                Utility.LogException(ex, nameof(LateToOpenControlHandler) + ".Handle().", panel.Name);
            }

            // Returns ProceedToNext even after an exception, so later handlers still run.
            return MessageHandlingReturnType.ProceedToNext;
        }

        /// <summary>
        /// Gets tye type of this handles.
        /// </summary>
        /// <returns>Just return defectly.</returns>
        public MessageHandlingReturnType GetHandleType()
        {
            return MessageHandlingReturnType.ProceedToNext;
        }
    }
}
