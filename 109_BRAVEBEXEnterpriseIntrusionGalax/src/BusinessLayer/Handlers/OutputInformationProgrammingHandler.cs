/*
 * Turns one output-programming message into a stored output. The integer output index is converted
 * to a display number. Then, when names and a known output function are present, the persistence
 * layer creates the output for the stored panel with state OFF. Exceptions from casts or
 * persistence are logged and swallowed, and Default is always returned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.BusinessLayer;


namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.BusinessLayer.Handlers
{
    internal class OutputInformationProgrammingHandler : IHandler
    {
        public MessageHandlingReturnType Handle(GalaxyLocalPanel galaxyPanel, Dictionary<string, object> values)
        {
            try
            {
                values.TryGetValue("OutputInfo", out var objectValue);

                if (objectValue != null)
                {
                    int outputInfoRioSwitchIndex;
                    // Unboxing requires the stored value to be a boxed int; any other type throws
                    // and ends in the catch.
                    var outputInformationIntegerValue = (int)objectValue;
                    string outputInfo;

                    // Four fixed input values, 65531 down to 65528, bypass the formula. They get
                    // the zero-padded numbers 0011 to 0014 and the replacement indexes 3716 to
                    // 3719, which are passed to CreateOutput in place of the input.
                    switch (outputInformationIntegerValue)
                    {
                        case 65531:
                            outputInfo = "0011";
                            outputInformationIntegerValue = 3716;
                            break;
                        case 65530:
                            outputInfo = "0012";
                            outputInformationIntegerValue = 3717;
                            break;
                        case 65529:
                            outputInfo = "0013";
                            outputInformationIntegerValue = 3718;

                            break;
                        case 65528:
                            outputInfo = "0014";
                            outputInformationIntegerValue = 3719;
                            break;

                        default:
                            outputInfoRioSwitchIndex = GalaxyProtocolLibrary.Helper.GetRioIndexFromOutputIndex(outputInformationIntegerValue);
                            outputInfo = Convert.ToString(1000 * GalaxyProtocolLibrary.Helper.GetLineIndexFromRioIndex(outputInfoRioSwitchIndex) + 10 * (outputInfoRioSwitchIndex % 16) + outputInformationIntegerValue % 4 + 1);
                            break;
                    }

                    values.TryGetValue("OutputFunction", out var intrusionOutputTypeValue);
                    values.TryGetValue("OutputNameList", out var outputNameObject);

                    List<string> outputNumberList = new List<string>(new string[] { outputInfo });

                    // Without a name list, nothing is logged or stored.
                    if (outputNameObject != null)
                    {

                        var outputNames = new List<string>(((string[])outputNameObject));
                        
                        var panelAvail = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(galaxyPanel.ObjectId);
                       
                        GalaxyServerHelper.WriteTraceLog(string.Format("Handling Output Information - {0}", outputNumberList[0]));

                        // Enum.IsDefined throws when the function value is neither a
                        // GalaxyOutputFunctions value nor of the enum's underlying type, which
                        // also lands in the catch.
                        if (panelAvail != null && intrusionOutputTypeValue != null && Enum.IsDefined(typeof(GalaxyOutputFunctions), intrusionOutputTypeValue))
                        {
                            ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Output.CreateOutput(panelAvail, outputNumberList, outputNames, (int)intrusionOutputTypeValue, outputInformationIntegerValue, "OFF");
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                var format = string.Format(CultureInfo.InvariantCulture, "Exception: OutputInformationProgrammingHandler().  Exception Details: {0}", exception.Message);
                GalaxyServerHelper.WriteErrorLog(format);
                GalaxyServerHelper.WriteTraceLog(format);
            }

            return MessageHandlingReturnType.Default;
        }
    }
}
