/*
 * Turns a command error reported by a panel into a trace log line and, for some error codes, a
 * journal entry with a HandleError result. Codes 4, 7, 9 and 11 are journaled as syntax error, no
 * user access rights, level 2 access required and not available. Codes 8 and 10, and any code not
 * listed, give Default with nothing journaled.
 */
using System;
using System.Collections.Generic;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    internal class CommandErrorHandler : IHandler
    {
        #region Public Methods
        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            MessageHandlingReturnType result = MessageHandlingReturnType.Default;
            try
            {
                // Null values skip all work and return Default.
                if (values != null)
                {
                    // Convert.ToInt32 accepts any numeric box or numeric string, unlike a direct
                    // cast.
                    int errorReturnValue = Convert.ToInt32(values["ErrorCode"]);
                    var itv2Panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
                    // The CommandCode and ErrorDescription keys must exist. If either is missing,
                    // the lookup throws, the failure is logged, and the result stays Default.
                    ITV2ServerHelper.WriteTraceLog($"Command error received from panel: '{panel.Name}', command code [{values["CommandCode"]}], Error [{values["ErrorDescription"]}]");
                    switch (errorReturnValue)
                    {
                        case 8:
                            break;
                        case 10:
                            break;
                        case 4:
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelCommandErrorActivity(itv2Panel, CommandErrorJournalEnum.SYNTAX_ERROR);
                            result = MessageHandlingReturnType.HandleError;
                            break;
                        case 7:
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelCommandErrorActivity(itv2Panel, CommandErrorJournalEnum.NO_USERACCESS_RIGHTS);
                            result = MessageHandlingReturnType.HandleError;
                            break;
                        case 9:
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelCommandErrorActivity(itv2Panel, CommandErrorJournalEnum.LEVEL2_ACCESS_REQUIRED);
                            result = MessageHandlingReturnType.HandleError;
                            break;
                        case 11:
                            Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelCommandErrorActivity(itv2Panel, CommandErrorJournalEnum.NOT_AVAILABLE);
                            result = MessageHandlingReturnType.HandleError;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.LogException(ex, "CommandErrorHandler.Handle().", panel.Name);
            }
            // result is still Default if an exception happened before the switch set it.
            return result;
        }

        public MessageHandlingReturnType GetHandleType()
        {
            return MessageHandlingReturnType.Default;
        }
        #endregion

    }
}
