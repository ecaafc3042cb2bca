/*
 * Builds the ordered list of configuration download commands for one panel and hands it to the
 * panel's GalaxyPanelController in a single call. Send marks the controller as synchronizing and
 * maps the panel type to a model number from 1 to 4. It then appends firmware info, area, zone and
 * output commands, and ends with a SynchronizationCompleteCommand. The four helpers that Send
 * calls build a SynchronizationCommand string from lowercase hex fields padded to two digits, pass
 * it to FormGalaxyCommand, and drop a null result. The model number is a field that sets every
 * range the helpers use, so Send must set it before they run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GalaxyProtocolLibrary.Common;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    internal class Synchronization
    {
        readonly GalaxyPanelController _controller;
        /// <summary>
        /// Set by Send; it is 0 on a new instance and keeps its previous value when Send gets a
        /// null panel or an unlisted type. With 0, every helper adds nothing, so only the
        /// completion command is queued.
        /// </summary>
        private int _panelModelnumber;
        /// <summary>
        /// Initializes the synchronization object
        /// </summary>
        internal Synchronization(GalaxyPanelController controller)
        {
            _controller = controller;
        }

        /// <summary>
        /// This method will start the synchronization with panel
        /// </summary>
        /// <param name="panel">Panel Object</param>
        public void Send(Panel panel)
        {
            _controller.isSynchronizationInprogress = true;
            var functionInfoList = new List<FunctionInfo>();

            if (panel != null)
            {
                // The cast assumes PanelType holds a PanelTypeLiteEnum value. Only GD48, GD96,
                // GD264 and GD520 map to models 1 to 4.
                var type = (PanelTypeLiteEnum)panel.PanelType;
                if (type == PanelTypeLiteEnum.GD48)
                {
                    _panelModelnumber = 1;
                }
                else if (type == PanelTypeLiteEnum.GD96)
                {
                    _panelModelnumber = 2;
                }
                else if (type == PanelTypeLiteEnum.GD264)
                {
                    _panelModelnumber = 3;
                }
                else if (type == PanelTypeLiteEnum.GD520)
                {
                    _panelModelnumber = 4;
                }
            }
            // Commands reach the controller in the order they are added here, and the completion
            // command is appended last so it follows every download command.
            EnqueueRioInfo(functionInfoList);
            EnqueueAreas(functionInfoList);
            EnqueueZones(functionInfoList);
            EnqueueOutputs(functionInfoList);

            // Synchronization complete command
            var info = new FunctionInfo(null, null, CommandType.SynchronizationCompleteCommand);
            functionInfoList.Add(info);

            _controller.InsertIntoTransactionQueue(functionInfoList.ToArray(), 0);
        }



        #region "Area Synchronization"

        /// <summary>
        /// Prepare GALAXY Command and enqueue for Synchronization with specific account id
        /// </summary>
        /// <param name="functionInfoList"></param>
        private void EnqueueRioInfo(List<FunctionInfo> functionInfoList)
        {
            var parm = new Dictionary<string, object>();

            string hexaFirstData = string.Format("{0:x2}", 6);
            // Only models 3 and 4 get this firmware info command; other models add nothing here.
            if (_panelModelnumber == 3 || _panelModelnumber == 4)
            {
                // Takes the name that ZoneSwitch member 15 formats to and parses it as a
                // hexadecimal number. That name must consist only of hex digits, or int.Parse
                // throws FormatException.
                int address = int.Parse(((ZoneSwitch)15).ToString(), System.Globalization.NumberStyles.HexNumber);
                // Splits the address into a high part (address / 256) and a low part (address %
                // 256), each printed as two lowercase hex digits. For example, an address of 300
                // gives "01" and "2c".
                int hexaSecondDataPartInDecimal = address / 256;
                int hexaThirdDataPartInDecimal = address % 256;
                string hexaSecondData = string.Format("{0:x2}", hexaSecondDataPartInDecimal);
                string hexaThirdData = string.Format("{0:x2}", hexaThirdDataPartInDecimal);
                var index = address;
                parm.Add("AccountNumber", _controller.AccountNumber);
                // Unlike the zone commands, the decimal address is appended with no '/' separator,
                // so an address of 300 would give "06012c300".
                parm.Add("SynchronizationCommand", hexaFirstData + hexaSecondData + hexaThirdData + index.ToString(CultureInfo.InvariantCulture));

                var info = _controller.FormGalaxyCommand(CommandType.Command_Download_FirmwareInfo, parm);

                if (info != null)
                {
                    functionInfoList.Add(info);
                }
            }
        }

        /// <summary>
        /// Adds one Command_Download_Area_Config per area, numbered from 1. Model 1 gets 8 areas,
        /// model 2 gets 16, models 3 and 4 get 32, and any other value gets none.
        /// </summary>
        private void EnqueueAreas(List<FunctionInfo> functionInfoList)
        {
            int numberOfAreas = 0;
            switch (_panelModelnumber)
            {
                case 1:
                    numberOfAreas = 8;
                    break;
                case 2:
                    numberOfAreas = 16;
                    break;
                case 3:
                    numberOfAreas = 32;
                    break;
                case 4:
                    numberOfAreas = 32;
                    break;
            }
            // 41 formats as "29", so area 10 yields "29000a", with no decimal suffix.
            string hexaFirstData = string.Format("{0:x2}", 41);
            for (int i = 1; i <= numberOfAreas; ++i)
            {
                // Each command gets a fresh dictionary, since Add on a dictionary that already
                // holds these keys would throw.
                var parm = new Dictionary<string, object>();
                int hexaSecondDataPartInDecimal = i / 256;
                int hexaThirdDataPartInDecimal = i % 256;
                string hexaSecondData = string.Format("{0:x2}", hexaSecondDataPartInDecimal);
                string hexaThirdData = string.Format("{0:x2}", hexaThirdDataPartInDecimal);
                parm.Add("AccountNumber", _controller.AccountNumber);
                parm.Add("SynchronizationCommand", hexaFirstData + hexaSecondData + hexaThirdData);

                var info = _controller.FormGalaxyCommand(CommandType.Command_Download_Area_Config, parm);

                if (info != null)
                {
                    functionInfoList.Add(info);
                }
            }
        }
        #endregion
        #region "Zone Synchronization"

        /// <summary>
        /// Adds zone configuration commands whose range depends on the model. Model 1 sends zones 0
        /// to 47, and model 2 sends 0 to 47 and 128 to 175. Model 3 sends the eight ZoneSwitch
        /// addresses plus 0 to 255, and model 4 sends those addresses plus 0 to 519.
        /// </summary>
        private void EnqueueZones(List<FunctionInfo> functionInfoList)
        {
            int index = 0;
            int numberOfZone = 0;
            int hexaSecondDataPartInDecimal = 0;
            int hexaThirdDataPartInDecimal = 0;
            string hexaSecondData = string.Empty;
            string hexaThirdData = string.Empty;
            // numberOfZone is read only by the model 1 and 4 branch; models 2 and 3 use the fixed
            // ranges below.
            switch (_panelModelnumber)
            {
                case 1:
                    numberOfZone = 48;
                    break;
                case 2:
                    numberOfZone = 520;
                    break;
                case 3:
                    numberOfZone = 520;
                    break;
                case 4:
                    numberOfZone = 520;
                    break;
            }
            //Zone SynronizationFirst two zones already Synchronized in EnqueueRioInfo so every case executes for 48 case also
            string hexaFirstData = string.Format("{0:x2}", 6);
            if (_panelModelnumber == 3 || _panelModelnumber == 4)
            {
                // ZoneSwitch members 8 to 15 become addresses the same way as in EnqueueRioInfo,
                // so member 15 is sent again here as a zone command.
                for (int i = 8; i <= 15; ++i)
                {
                    var parm = new Dictionary<string, object>();
                    int address = int.Parse(((ZoneSwitch)i).ToString(), NumberStyles.HexNumber);
                    hexaSecondDataPartInDecimal = address / 256;
                    hexaThirdDataPartInDecimal = address % 256;
                    hexaSecondData = string.Format("{0:x2}", hexaSecondDataPartInDecimal);
                    hexaThirdData = string.Format("{0:x2}", hexaThirdDataPartInDecimal);
                    index = address;
                    parm.Add("AccountNumber", _controller.AccountNumber);
                    parm.Add("SynchronizationCommand", hexaFirstData + hexaSecondData + hexaThirdData + '/' + index.ToString(CultureInfo.InvariantCulture));

                    var info = _controller.FormGalaxyCommand(CommandType.Command_Download_Zone_Config, parm);
                    if (info != null)
                    {
                        functionInfoList.Add(info);
                    }
                }
            }
            if (_panelModelnumber == 1 || _panelModelnumber == 4)
            {
                for (int i = 0; i < numberOfZone; i++)
                {
                    var parm = new Dictionary<string, object>();
                    // The index and hex values passed here have no effect, because CommandForZone
                    // recomputes all of them from i. Only i, the first field and the list matter.
                    CommandForZone(parm, index, hexaSecondDataPartInDecimal, hexaThirdDataPartInDecimal, hexaFirstData, hexaSecondData, hexaThirdData, i, functionInfoList);
                }
            }

            if (_panelModelnumber == 2)
            {
                for (int i = 0; i < 48; i++)
                {
                    var parm = new Dictionary<string, object>();
                    CommandForZone(parm, index, hexaSecondDataPartInDecimal, hexaThirdDataPartInDecimal, hexaFirstData, hexaSecondData, hexaThirdData, i, functionInfoList);
                }
                for (int i = 128; i < 176; i++)
                {
                    var parm = new Dictionary<string, object>();
                    CommandForZone(parm, index, hexaSecondDataPartInDecimal, hexaThirdDataPartInDecimal, hexaFirstData, hexaSecondData, hexaThirdData, i, functionInfoList);
                }
            }
            if (_panelModelnumber == 3)
            {
                for (int i = 0; i < 256; i++)
                {
                    var parm = new Dictionary<string, object>();
                    CommandForZone(parm, index, hexaSecondDataPartInDecimal, hexaThirdDataPartInDecimal, hexaFirstData, hexaSecondData, hexaThirdData, i, functionInfoList);
                }
            }
        }

        /// <summary>
        /// Builds one zone command from i alone. For example, i = 130 gives high part 0 and low
        /// part 130, hence "060082/130" with the "06" first field.
        /// </summary>
        private void CommandForZone(Dictionary<string, object> parm, int index, int secondDataPart, int thirdDataPart, string hexaFirstData, string hexaSecondData, string hexaThirdData, int i, List<FunctionInfo> functionInfoList)
        {

            // These assignments change only the method's own copies of the parameters; the
            // caller's variables keep their values.
            secondDataPart = i / 256;
            thirdDataPart = i % 256;
            hexaSecondData = string.Format("{0:x2}", secondDataPart);
            hexaThirdData = string.Format("{0:x2}", thirdDataPart);
            index = i;

            parm.Add("AccountNumber", _controller.AccountNumber);
            parm.Add("SynchronizationCommand", hexaFirstData + hexaSecondData + hexaThirdData + '/' + index.ToString(CultureInfo.InvariantCulture));

            var info = _controller.FormGalaxyCommand(CommandType.Command_Download_Zone_Config, parm);
            if (info != null)
            {
                functionInfoList.Add(info);
            }
        }
        #endregion

        #region "Output Synchronization"
        /// <summary>
        /// Prepare GALAXY Command and enqueue for Synchronization with specific account id
        /// </summary>
        /// <param name="functionInfoList"></param>
        private void EnqueueOutputs(List<FunctionInfo> functionInfoList)
        {
            // Adds output configuration commands with first field "08". Model 1 sends outputs 0 to
            // 23, and model 2 sends 0 to 23 and 64 to 87. Model 3 sends the OutputSwitch addresses
            // for members 4 to 7 plus 0 to 131, and model 4 sends those addresses plus 0 to 259.
            int index = 0;
            int numberOfOutput = 0;
            int hexaSecondDataPartInDecimal = 0;
            int hexaThirdDataPartInDecimal = 0;
            string hexaSecondData = string.Empty;
            string hexaThirdData = string.Empty;
            switch (_panelModelnumber)
            {
                case 1:
                    numberOfOutput = 24;
                    break;
                case 2:
                    numberOfOutput = 260;
                    break;
                case 3:
                    numberOfOutput = 260;
                    break;
                case 4:
                    numberOfOutput = 260;
                    break;
            }
            //Output SynronizationFirst two Output already Synchronized in EnqueueRioInfo so every case executes for 48 and 96 case(Output Block 32) also
            string hexaFirstData = string.Format("{0:x2}", 8);
            if (_panelModelnumber == 3 || _panelModelnumber == 4)
            {
                for (int i = 4; i <= 7; ++i)
                {
                    var parm = new Dictionary<string, object>();
                    // As with zones, the OutputSwitch member name must parse as hexadecimal, or
                    // int.Parse throws FormatException.
                    int address = int.Parse(((OutputSwitch)i).ToString(), System.Globalization.NumberStyles.HexNumber);
                    hexaSecondDataPartInDecimal = address / 256;
                    hexaThirdDataPartInDecimal = address % 256;
                    hexaSecondData = string.Format("{0:x2}", hexaSecondDataPartInDecimal);
                    hexaThirdData = string.Format("{0:x2}", hexaThirdDataPartInDecimal);
                    index = address;
                    parm.Add("AccountNumber", _controller.AccountNumber);
                    parm.Add("SynchronizationCommand", hexaFirstData + hexaSecondData + hexaThirdData + '/' + index.ToString(CultureInfo.InvariantCulture));

                    var info = _controller.FormGalaxyCommand(CommandType.Command_Download_Output_Config, parm);
                    if (info != null)
                    {
                        functionInfoList.Add(info);
                    }
                }
            }

            if (_panelModelnumber == 1 || _panelModelnumber == 4)
            {
                for (int i = 0; i < numberOfOutput; i++)
                {
                    var parm = new Dictionary<string, object>();
                    // Same pattern as the zones: CommandForOutput recomputes everything from i, so
                    // only i, the first field and the list matter.
                    CommandForOutput(parm, index, hexaSecondDataPartInDecimal, hexaThirdDataPartInDecimal, hexaFirstData, hexaSecondData, hexaThirdData, i, functionInfoList);
                }
            }

            if (_panelModelnumber == 2)
            {
                for (int i = 0; i < 24; i++)
                {
                    var parm = new Dictionary<string, object>();
                    CommandForOutput(parm, index, hexaSecondDataPartInDecimal, hexaThirdDataPartInDecimal, hexaFirstData, hexaSecondData, hexaThirdData, i, functionInfoList);
                }
                for (int i = 64; i < 88; i++)
                {
                    var parm = new Dictionary<string, object>();
                    CommandForOutput(parm, index, hexaSecondDataPartInDecimal, hexaThirdDataPartInDecimal, hexaFirstData, hexaSecondData, hexaThirdData, i, functionInfoList);
                }
            }
            if (_panelModelnumber == 3)
            {
                for (int i = 0; i < 132; i++)
                {
                    var parm = new Dictionary<string, object>();
                    CommandForOutput(parm, index, hexaSecondDataPartInDecimal, hexaThirdDataPartInDecimal, hexaFirstData, hexaSecondData, hexaThirdData, i, functionInfoList);
                }
            }
        }

        /// <summary>
        /// To form command for output.
        /// </summary>
        private void CommandForOutput(Dictionary<string, object> parm, int index, int secondDataPart, int thirdDataPart, string hexaFirstData, string hexaSecondData, string hexaThirdData, int i, List<FunctionInfo> functionInfoList)
        {
            // These checks are the only use of the passed-in strings, since both are overwritten
            // below. A null from the caller throws ArgumentNullException before any command is
            // built.
            if (hexaSecondData == null) throw new ArgumentNullException("hexaSecondData");
            if (hexaThirdData == null) throw new ArgumentNullException("hexaThirdData");
            // For example, output 259 gives 259 / 256 = 1 and 259 % 256 = 3, so the command string
            // is "080103/259".
            secondDataPart = i / 256;
            thirdDataPart = i % 256;
            hexaSecondData = string.Format("{0:x2}", secondDataPart);
            hexaThirdData = string.Format("{0:x2}", thirdDataPart);
            index = i;

            parm.Add("AccountNumber", _controller.AccountNumber);
            parm.Add("SynchronizationCommand", hexaFirstData + hexaSecondData + hexaThirdData + '/' + index.ToString(CultureInfo.InvariantCulture));

            var info = _controller.FormGalaxyCommand(CommandType.Command_Download_Output_Config, parm);
            if (info != null)
            {
                functionInfoList.Add(info);
            }
        }
        #endregion

        #region "User Synchronization"

        /// <summary>
        /// Prepare GALAXY user synchronization parameters with specific account id
        /// </summary>
        private void EnqueueUser()
        {
            // User counts are 100, 250, 999 and 999 for models 1 to 4, and zero otherwise. Users
            // are numbered from 0.
            int numberOfUser = 0;
            switch (_panelModelnumber)
            {
                case 1:
                    numberOfUser = 100;
                    break;
                case 2:
                    numberOfUser = 250;
                    break;
                case 3:
                    numberOfUser = 999;
                    break;
                case 4:
                    numberOfUser = 999;
                    break;
            }
            // The first field is "02", and there is no decimal suffix, so user 300 would give
            // "02012c".
            string hexaFirstData = string.Format("{0:x2}", 2);
            for (int i = 0; i < numberOfUser; i++)
            {
                var parm = new Dictionary<string, object>();
                int hexaSecondDataPartInDecimal = i / 256;
                int hexaThirdDataPartInDecimal = i % 256;
                string hexaSecondData = string.Format("{0:x2}", hexaSecondDataPartInDecimal);
                string hexaThirdData = string.Format("{0:x2}", hexaThirdDataPartInDecimal);
                parm.Add("AccountNumber", _controller.AccountNumber);
                parm.Add("SynchronizationCommand", hexaFirstData + hexaSecondData + hexaThirdData);
            }
        }

        #endregion

    }
}
