/*
 * Interprets a panel's command response code and tells the caller how the command ended. Code 0 is
 * success. Codes 17, 19, 20 and 24 are journaled and return Default, while 23 is journaled and
 * returns HandleFunctionNotAvailable. Code 26 clears the panel's previous troubles and then, like
 * 18, 21, 22, 25 and any unlisted code, returns HandleError. Messages without ResponseCode, and
 * any exception, return Default.
 */
using ITV2ProtocolLibrary;
using System;
using System.Collections.Generic;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    internal class CommandResponseHandler : IHandler
    {
        #region Public Methods

        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                // Without a ResponseCode key, nothing is logged or journaled.
                if (values.ContainsKey("ResponseCode"))
                {
                    int responseCode = Convert.ToInt32(values["ResponseCode"]);
                    // The panel record is read from persistence to name the panel in the trace
                    // line and to pass to the journal calls.
                    var itv2Panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
                    ITV2ServerHelper.WriteTraceLog(
                            $"Command Response received from panel: {itv2Panel.Name} with response code : {responseCode}");
                    switch (responseCode)
                    {
                        case 0:
                            // Success
                            return MessageHandlingReturnType.HandleSuccess;
                        case 17:
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelCommandResponseActivity(itv2Panel, CommandesponseJournalEnum.NO_EVENTLOG);
                            return MessageHandlingReturnType.Default;
                        case 19:
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelCommandResponseActivity(itv2Panel, CommandesponseJournalEnum.USER_LIFE_ACTIVE);
                            return MessageHandlingReturnType.Default;
                        case 20:
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelCommandResponseActivity(itv2Panel, CommandesponseJournalEnum.MAINTAINANCE);
                            return MessageHandlingReturnType.Default;
                        case 23:
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelCommandResponseActivity(itv2Panel, CommandesponseJournalEnum.FUNCTION_NOT_AVAILABLE);
                            return MessageHandlingReturnType.HandleFunctionNotAvailable;
                        case 24:
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelCommandResponseActivity(itv2Panel, CommandesponseJournalEnum.NO_SYNC_REQUIRED);
                            return MessageHandlingReturnType.Default;
                        case 26:
                            // Case 26 looks the panel up again and clears troubles only when it is
                            // found. Its break leads to HandleError below, not to a success
                            // result.
                            Itv2IntrusionPanel panelObj = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel
                                .FindPanelByObjectId(panel.ObjectId);
                            if (panelObj != null)
                            {
                                ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.
                                ClearPreviousTroubles(panelObj);
                            }

                            break;
                        case 18:
                            //Response Rejected
                            break;
                        case 21:
                            //NO ALARM
                            break;
                        case 22:
                            break;
                        case 25:
                            break;
                    }

                    // Reached by every case that breaks out of the switch and by every code with
                    // no case.
                    return MessageHandlingReturnType.HandleError;
                }
            }
            catch (Exception ex)
            {
                Utility.LogException(ex, "CommandResponseHandler.Handle().", panel.Name);
            }
            return MessageHandlingReturnType.Default;
        }

        /// <summary>
        /// Reports ProceedToNext, which is not one of the values Handle itself returns.
        /// </summary>
        public MessageHandlingReturnType GetHandleType()
        {
            return MessageHandlingReturnType.ProceedToNext;
        }
        #endregion
    }
}
