/*
 * Drives a remote firmware update for one panel: it logs in to a firmware web service with the
 * Username and Password from Parameters, sends the panel, keypad and communicator image versions
 * to get recommended updates, asks the service to start those downloads, then programs the panel
 * through ITV2 section writes. Send starts the chain AuthorizeUser, SendAuthenticationRequest,
 * DownloadFirmware, SendSectionWriteCommands, and each step hands off only when the one before it
 * succeeded. After the section writes, a repeating timer polls the service for per-request status
 * into DeviceStatus until every request reaches a final state, then stores the overall result and
 * completes the controller's operation. All steps share the HttpClient and session id, and both
 * are replaced whenever authentication runs again. AcceptRejectFirmwareUpdate is a separate entry
 * point that writes the panel's accept or reject choice.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Web.Script.Serialization;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using Timer = System.Timers.Timer;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.PanelOperations
{
    /// <summary>
    /// One instance carries a single download from login to final status, because the timer, MAC
    /// address and DeviceStatus set in SendSectionWriteCommands are read later by CheckStatus.
    /// </summary>
    class FirmwareDownload : IOperation
    {
        /// <summary>
        /// Supplies the panel object id, the ITV2 command queue and OperationComplete, which every
        /// failure path calls to release the controller.
        /// </summary>
        private readonly Itv2PanelController _controller;
        /// <summary>
        /// Created anew by each SendAuthenticationRequest call, so a re-authentication during
        /// polling swaps the client that later requests use.
        /// </summary>
        private HttpClient _client;
        /// <summary>
        /// Empty until the service returns one, and cleared at the start of each authentication;
        /// AuthorizeUser treats empty as a failed login.
        /// </summary>
        private string _sessionId;
        /// <summary>
        /// Name of the HTTP header that carries the session id on the update and start-download
        /// POSTs.
        /// </summary>
        private const string SessionID = "SessionId";

        /// <summary>
        /// Copied from the panel before polling starts; CheckStatus uses it as the status query Uid
        /// and to find the panel again when downloads finish.
        /// </summary>
        private string macAddress;
        /// <summary>
        /// Repeating timer created after the section writes; only CheckStatus stops and disposes
        /// it, once every request is final.
        /// </summary>
        private Timer checkStatusTimer;

        /// <summary>
        /// Must hold "Username" and "Password" entries before Send is called, since
        /// SendAuthenticationRequest reads both with the indexer.
        /// </summary>
        public Dictionary<string, object> Parameters { get; set; }

        /// <summary>
        /// Keyed by the service's RequestId, one entry per file written to the panel; CheckStatus
        /// overwrites the values and ends polling once all of them are final.
        /// </summary>
        private Dictionary<string, PanelFirmwareDownloadStatus> DeviceStatus { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="controller"></param>
        internal FirmwareDownload(Itv2PanelController controller)
        {
            _controller = controller;
            // Starts empty so a Send whose login never sets it ends on the authorization-failed
            // path.
            _sessionId = string.Empty;
        }

        /// <summary>
        /// Send Commands
        /// </summary>
        public void Send()
        {
            // Returns at once; AuthorizeUser is async void, so completion and errors surface only
            // through OperationComplete, journal entries and logs, never to the caller.
            AuthorizeUser();
        }

        /// <summary>
        /// Download firmware
        /// </summary>
        private async void DownloadFirmware()
        {
            // Any exception, such as a null panel record or an HTTP or JSON failure, is logged and
            // ends the operation through the catch below.
            try
            {
                ITV2ServerHelper.WriteTraceLog("Firmware download authorization successful");

                // Endpoint for the recommended-update query; a missing or malformed value makes
                // the Uri constructor throw into the catch.
                var url = (string)ITV2ServerHelper.GetKeyValueFromConfigFile("FirmwareUpdate");

                // Create a list of InputDevices
                List<InputDevice> inputList = new List<InputDevice>();


                // Get panel and keypad data
                var panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(_controller.PanelObjectId);
                var keypads =
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Keypad.FindKeypadByPanelObjectId(
                        _controller.PanelObjectId);

                // A null keypad list simply means no keypad entries; the panel and communicator
                // entries are still added.
                if (keypads != null)
                {
                    // Each keypad becomes one input device with three image files, IDs "01", "03"
                    // and "04", filled from its image, language and boot versions, and software
                    // variant "01".
                    foreach (var keypad in keypads)
                    {
                        // Input Device 1 - Keypad 
                        var imageFileKeypad = new ImageFile
                        {
                            ImageFileId = "01",
                            ImageFileVer = keypad.ImageFileInformation
                        };
                        var imageLanguageKeypad = new ImageFile
                        {
                            ImageFileId = "03",
                            ImageFileVer = keypad.LanguageVersion
                        };
                        var imageBootKeypad = new ImageFile
                        {
                            ImageFileId = "04",
                            ImageFileVer = keypad.BootVersion
                        };
                        var inputDeviceKeypad = new InputDevice
                        {
                            Type = keypad.Type,
                            Version = keypad.ImageFileInformation,
                            Market = panel.MarketID,
                            SoftwareVariant = "01",
                            ImageFiles = new List<ImageFile> { imageFileKeypad, imageLanguageKeypad, imageBootKeypad }
                        };
                        inputList.Add(inputDeviceKeypad);
                    }
                }
                // Input Device 2 - Panel
                var imageFile = new ImageFile
                {
                    ImageFileId = "01",
                    ImageFileVer = panel.ImageFileVersion
                };
                // The panel entry lists only image IDs "01" and "04" and uses software variant
                // "00".
                var imageBoot = new ImageFile
                {
                    ImageFileId = "04",
                    ImageFileVer = panel.BootVersion
                };
                var inputDevice = new InputDevice
                {
                    Type = panel.Type,
                    Version = panel.ImageFileVersion,
                    Market = panel.MarketID,
                    SoftwareVariant = "00",
                    ImageFiles = new List<ImageFile> { imageFile, imageBoot }
                };
                inputList.Add(inputDevice);

                // Input Device 3 - Communicator
                var imageFileComm = new ImageFile
                {
                    ImageFileId = "01",
                    ImageFileVer = panel.CommunicatorImageInfo
                };
                // The communicator entry has a single image file and no SoftwareVariant, so that
                // member keeps its default when serialized.
                var inputDeviceComm = new InputDevice
                {
                    Type = panel.CommunicatorType,
                    Version = panel.CommunicatorImageInfo,
                    Market = panel.MarketID,
                    ImageFiles = new List<ImageFile> { imageFileComm }
                };
                inputList.Add(inputDeviceComm);

                if (inputList.Count <= 0)
                {
                    ITV2ServerHelper.WriteTraceLog("No input devices found");
                    return;
                }

                // The panel MAC address serves as the device Uid here, in the start-download
                // request and in the status poll.
                var firmwareRequest = new FirmwareRequest
                {
                    LanguageId = "en",
                    Uid = panel.MACAddress,
                    InputDeviceList = inputList
                };

                // This JavaScriptSerializer output goes only to the trace log; the request body is
                // built separately with DataContractJsonSerializer.
                JavaScriptSerializer js = new JavaScriptSerializer();
                var json = js.Serialize(firmwareRequest);
                ITV2ServerHelper.WriteTraceLog($"Input Data: {json}");

                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(FirmwareRequest));

                var ms = new MemoryStream();
                ser.WriteObject(ms, firmwareRequest);
                // The stream has to be rewound after WriteObject, or the StreamReader below would
                // read nothing and post an empty body.
                ms.Position = 0;

                // The body's content type comes from the FirmwareMediaType setting, which is also
                // sent as the client's Accept header.
                var content = new StringContent(new StreamReader(ms).ReadToEnd(), System.Text.Encoding.UTF8, (string)ITV2ServerHelper.GetKeyValueFromConfigFile("FirmwareMediaType"));

                Uri uri = new Uri(url);

                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, uri);
                request.Content = content;
                // Sends the session id from the login; without it the service cannot tie this
                // request to the authenticated user.
                request.Headers.Add(SessionID, new List<string> { _sessionId });

                // The HTTP status is not checked; whatever body arrives is parsed as
                // FirmwareUpdateResponse, and a parse error falls to the catch.
                var responseStream = (await _client.SendAsync(request)).Content.ReadAsStreamAsync().Result;
                // Firmware Response
                DataContractJsonSerializer dcs = new DataContractJsonSerializer(typeof(FirmwareUpdateResponse));
                FirmwareUpdateResponse response = (FirmwareUpdateResponse)dcs.ReadObject(responseStream);
                // A null RecommendedUpdate means nothing to install, so the operation ends here
                // and no section writes or polling happen.
                if (response.RecommendedUpdate == null)
                {
                    ITV2ServerHelper.WriteTraceLog("No recommended updates found");

                    Itv2ServerComponent.Itv2JournalHelperObject.JournalRemoteFirmwareDownloadStatus(panel, "FirmwareDownloadNoRecommendedUpdates");
                    _controller.OperationComplete();
                    return;
                }

                // This block only builds a trace line such as "a.bin Update order :1Type: 2; " for
                // each recommended device.
                if (response.RecommendedUpdate.FirmwareDeviceList != null && response.RecommendedUpdate.FirmwareDeviceList.Count > 0)
                {
                    string res = String.Empty;
                    foreach (FirmwareDevice firmwareDevice in response.RecommendedUpdate.FirmwareDeviceList)
                    {
                        res += firmwareDevice.FileName + " Update order :" + firmwareDevice.UpdateOrder + "Type: " + firmwareDevice.Type + "; ";
                    }
                    ITV2ServerHelper.WriteTraceLog("Recommended updates found : " + res);
                }

                // Forwards the recommended device list unchanged, so the service starts exactly
                // the downloads it just recommended.
                var startDownloadRequest = new StartDownloadRequest
                {
                    requestIds = null,
                    uid = panel.MACAddress,
                    FirmwareDeviceList = response.RecommendedUpdate.FirmwareDeviceList
                };

                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(StartDownloadRequest));

                var startDownloadStream = new MemoryStream();
                serializer.WriteObject(startDownloadStream, startDownloadRequest);
                startDownloadStream.Position = 0;

                var startDownloadContent = new StringContent(new StreamReader(startDownloadStream).ReadToEnd(), System.Text.Encoding.UTF8, (string)ITV2ServerHelper.GetKeyValueFromConfigFile("FirmwareMediaType"));

                // The start-download call uses its own configured endpoint, the FirmwareDownload
                // setting, not the update-query URL.
                Uri startDownloadUri = new Uri((string)ITV2ServerHelper.GetKeyValueFromConfigFile("FirmwareDownload"));

                HttpRequestMessage startDownloadHttpRequest = new HttpRequestMessage(HttpMethod.Post, startDownloadUri);
                startDownloadHttpRequest.Content = startDownloadContent;
                startDownloadHttpRequest.Headers.Add(SessionID, new List<string> { _sessionId });

                var startDownloadResponseStream = (await _client.SendAsync(startDownloadHttpRequest)).Content.ReadAsStreamAsync().Result;
                // Firmware Response
                DataContractJsonSerializer startDownloadSerializer = new DataContractJsonSerializer(typeof(Rootobject));
                Rootobject startDownloadResponse = (Rootobject)startDownloadSerializer.ReadObject(startDownloadResponseStream);

                // Moves on only when OperationStatus is true, StatusCode equals 1 and
                // SessionFirmwareDevices is present; any other reply is journaled as not started.
                if (startDownloadResponse.OperationStatus && startDownloadResponse.StatusCode == 1 && startDownloadResponse.SessionFirmwareDevices != null)
                {
                    // On this path OperationComplete is not called here; it waits until
                    // CheckStatus sees every request finish, or until a section-write exception.
                    SendSectionWriteCommands(startDownloadResponse.SessionFirmwareDevices);
                }
                else
                {
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalRemoteFirmwareDownloadStatus(panel, "FirmwareDownloadNotStarted");
                    _controller.OperationComplete();
                }
            }
            catch (Exception ex)
            {
                // Logs against the controller's panel name and releases the controller so the
                // panel is not left held by a failed download.
                Utility.LogException(ex, "Firmware Download - Download Firmware()", _controller.LocalPanel.Name);
                _controller.OperationComplete();
            }
        }

        /// <summary>
        /// Send Section Write commands
        /// </summary>
        /// <param name="firmwareDeviceList"></param>
        private void SendSectionWriteCommands(Sessionfirmwaredevice[] firmwareDeviceList)
        {
            // Each device's RequestId is written into the panel's configuration so the panel can
            // fetch its files, and a status timer is then started.
            ITV2ServerHelper.WriteTraceLog("Starting Firmware download");

            // Any failure while in configuration mode, including an empty device list or a
            // duplicate RequestId, ends here with OperationComplete; the timer has not been
            // started yet at that point.
            try
            {
                // Prepare Config
                ConfigurationWrite configWrite = new ConfigurationWrite(_controller);
                var panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(_controller.PanelObjectId);
                // Enters installer configuration with the stored installer code; the SECTIONWRITE
                // commands below rely on the panel being in this mode.
                configWrite.PrepareAndSendEnterConfig(panel.InstallerCode);
                // Queues an expected ACK frame for the enter-config command so the controller can
                // match the panel's reply.
                _controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.RESPONSE_FRAME_SkipjackMsg_RU_ACK);

                // Send Section Write Commands
                // Server IP
                string[] ipHex = Array.ConvertAll(ITV2ServerHelper.GetKeyValueFromConfigFile("FirmwareServerIP").ToString().Split('.'), p => string.Format("{0:x2}", p));
                // Splits the FirmwareServerIP setting on dots, formats each part with the "{0:x2}"
                // pattern, and joins the parts again with dots.
                string ipAddress = string.Join(".", ipHex);
                // Server port
                var firmwareServerPort = Convert.ToInt32(ITV2ServerHelper.GetKeyValueFromConfigFile("FirmwareServerPort"));
                // The port is written as uppercase hex of at least two digits, for example 69
                // becomes "45" and 8080 becomes "1F90".
                var firmareServerPortHex = firmwareServerPort.ToString("X2");

                // Step 1 - Write IP address
                Dictionary<string, object> arguments = new Dictionary<string, object>
                {
                    {"SectionNumber", 851},
                    {"SubSection", new[] {1014}},
                    {"SubsectionDepth", 1},
                    {"Partition", 1},
                    {"SectionWriteData", ipAddress}
                };
                ITV2ServerHelper.WriteTraceLog($"Writing IP Address: {ipAddress}, to section [1014]");
                // Every write goes to section 851, partition 1, with one subsection per value; the
                // true flag and 10000 are passed to SendItv2Command along with the command.
                _controller.SendItv2Command("SECTIONWRITE", arguments, true, 10000);
                _controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.RESPONSE_FRAME_SkipjackMsg_RU_ACK);

                // Step 2 - Write port
                arguments = new Dictionary<string, object>
                {
                    {"SectionNumber", 851},
                    {"SubSection", new[] {1015}},
                    {"SubsectionDepth", 1},
                    {"Partition", 1},
                    {"SectionWriteData", firmareServerPortHex}
                };
                ITV2ServerHelper.WriteTraceLog($"Writing Port: {firmareServerPortHex}, to section [1015]");
                _controller.SendItv2Command("SECTIONWRITE", arguments, true, 10000);

                // Step 3 - Write RequestIds
                var responseCount = firmwareDeviceList.Length;
                // Sorts by UpdateOrder so request IDs land in subsections in install order; with
                // orders 2, 1, 3 the order-1 ID goes to 1061, order 2 to 1062, order 3 to 1063.
                var orderedList = firmwareDeviceList.OrderBy(o => o.UpdateOrder).ToArray();
                var i = 0;
                // Replaced for each run so polling only tracks the requests written in this run.
                DeviceStatus = new Dictionary<string, PanelFirmwareDownloadStatus>();
                // Subsections start at 1061 and take one slot per device, so N devices use 1061
                // through 1060 + N.
                for (var j = 1061; j < 1061 + responseCount; j++)
                {
                    var device = orderedList[i];
                    // Add throws on a repeated RequestId, which aborts the remaining writes
                    // through the catch below.
                    DeviceStatus.Add(device.RequestId, PanelFirmwareDownloadStatus.NotStarted);
                    ITV2ServerHelper.WriteTraceLog($"Writing request id: {device.RequestId}, filaneme {device.FileName} to section [{j}]");
                    // An ACK is queued before each request-id write so every SECTIONWRITE in the
                    // loop has a matching expected reply.
                    _controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.RESPONSE_FRAME_SkipjackMsg_RU_ACK);
                    arguments = new Dictionary<string, object>
                    {
                        {"SectionNumber", 851},
                        {"SubSection", new[] {j}},
                        {"SubsectionDepth", 1},
                        {"Partition", 1},
                        {"SectionWriteData", device.RequestId}
                    };
                    _controller.SendItv2Command("SECTIONWRITE", arguments, true, 10000);
                    i++;
                }

                // Step 4 - Write Highest Update Order
                _controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition
                    .RESPONSE_FRAME_SkipjackMsg_RU_ACK);
                // Subsection 1016 receives the UpdateOrder of the last sorted device, the largest
                // value; an empty list makes Last throw InvalidOperationException.
                arguments = new Dictionary<string, object>
                {
                    {"SectionNumber", 851},
                    {"SubSection", new[] {1016}},
                    {"SubsectionDepth", 1},
                    {"Partition", 1},
                    {"SectionWriteData", orderedList.Last().UpdateOrder}
                };
                ITV2ServerHelper.WriteTraceLog($"Writing Highest Update Order: {orderedList.Last().UpdateOrder}, to section [1016]");
                _controller.SendItv2Command("SECTIONWRITE", arguments, true, 10000);

                // Step 5 - Trigger firmware update
                _controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.RESPONSE_FRAME_SkipjackMsg_RU_ACK);
                // Writes 1 to subsection 1017, the step this method labels as the firmware
                // trigger, and it is done after all request IDs and the highest order are in
                // place.
                arguments = new Dictionary<string, object>
                {
                    {"SectionNumber", 851},
                    {"SubSection", new[] {1017}},
                    {"SubsectionDepth", 1},
                    {"Partition", 1},
                    {"SectionWriteData", 1}
                };
                ITV2ServerHelper.WriteTraceLog("Writing Firmware Trigger data '1' to section [1017]");
                _controller.SendItv2Command("SECTIONWRITE", arguments, true, 10000);

                // Post Firmware Update
                configWrite.PrepareAndSendExitConfigWithResponse();

                // Step 6 - TFTP Control
                ITV2ServerHelper.WriteTraceLog("TFTP Control starts");

                // Stored in a field because CheckStatus runs later on timer ticks, with no
                // parameters.
                macAddress = panel.MACAddress;

                // The interval comes from Itv2ServerComponent.fwdStatusCheckInterval; AutoReset
                // keeps it firing until CheckStatus stops it.
                checkStatusTimer = new System.Timers.Timer(Itv2ServerComponent.fwdStatusCheckInterval)
                {
                    AutoReset = true,
                    Enabled = true
                };

                // Each tick only queues CheckStatus as a task, so slow status requests can overlap
                // with later ticks.
                checkStatusTimer.Elapsed += CheckStatusTimerOnElapsed;
                checkStatusTimer.Start();

                // Marks the panel as Initiate in persistence; CheckStatus later overwrites it with
                // Success or Failure.
                ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetFirmwareDownloadStatus(panel,
                    PanelFirmwareDownloadStatus.Initiate);

                Itv2ServerComponent.Itv2JournalHelperObject.JournalRemoteFirmwareDownloadStatus(panel, "FirmwareDownloadStarted");
            }
            catch (Exception ex)
            {
                Utility.LogException(ex, "Firmware Download - Send section write()", _controller.LocalPanel.Name);
                _controller.OperationComplete();
            }
        }

        /// <summary>
        /// Check Status timer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="elapsedEventArgs"></param>
        private void CheckStatusTimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            // Runs the poll on the shared high-priority scheduler, not on the timer thread.
            Task.Factory.StartNew(CheckStatus, CancellationToken.None, TaskCreationOptions.None,
                ServerComponentKnownObjects.Instance.TaskSchedulerHighPriority);
        }

        /// <summary>
        /// Check Status of firmware download
        /// </summary>
        private async void CheckStatus()
        {
            // Only set after the final status is stored, so the finally block stops the timer on
            // completion and leaves it running after errors.
            bool done = false;
            try
            {
                FirmwareUpdateStatus status = new FirmwareUpdateStatus
                {
                    Uid = macAddress
                };

                DataContractJsonSerializer serializer =
                    new DataContractJsonSerializer(typeof(FirmwareUpdateStatus));

                var stream = new MemoryStream();
                serializer.WriteObject(stream, status);
                stream.Position = 0;

                // The status URL is built as FirmwareStatusRequestPart1 + MAC address +
                // FirmwareStatusRequestPart2 and fetched with GET.
                Uri uri = new Uri((string)ITV2ServerHelper.GetKeyValueFromConfigFile("FirmwareStatusRequestPart1")
                                  + macAddress + (string)ITV2ServerHelper.GetKeyValueFromConfigFile("FirmwareStatusRequestPart2"));

                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, uri);

                // Uses the current _client, which may be the one created by a re-authentication on
                // an earlier tick.
                var responseStream = (await _client.SendAsync(request)).Content.ReadAsStreamAsync().Result;
                // An empty or missing body is treated as a lost session and triggers
                // re-authentication, then this tick still checks DeviceStatus.
                if (responseStream != null && responseStream.Length > 0)
                {
                    // Firmware Response
                    DataContractJsonSerializer responseSerializer =
                        new DataContractJsonSerializer(typeof(FirmwareUpdateStatusResponse));
                    FirmwareUpdateStatusResponse response = null;
                    try
                    {
                        // A body that does not parse leaves response null and is logged here, so
                        // it falls to the re-authentication branch.
                        response = responseSerializer.ReadObject(responseStream) as FirmwareUpdateStatusResponse;
                    }
                    catch (Exception ex)
                    {
                        ITV2ServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture,
                            "Exception: Firmware Download - Check Status Response. Exception Details: {0}", ex.Message));
                    }

                    if (response != null && response.HistoryRequests != null &&
                        response.HistoryRequests.Count > 0)
                    {
                        var requestIds = DeviceStatus.Keys.ToList();
                        // History entries for request IDs not written in this run are ignored; if
                        // one ID appears more than once, the last entry in the list wins.
                        var list = response.HistoryRequests.Where(r => requestIds.Contains(r.RequestID)).ToList();
                        foreach (var historyRequest in list)
                        {
                            // The service's numeric code is cast straight to the enum; a code with
                            // no named member counts as not final below.
                            PanelFirmwareDownloadStatus deviceStatus =
                                (PanelFirmwareDownloadStatus)historyRequest.StatusCode;
                            ITV2ServerHelper.WriteTraceLog(
                                $"Firmware Download Status Code for file: {historyRequest.FileName} is: {deviceStatus} ,Time stamp: {historyRequest.TimeStamp} start time: {historyRequest.StartTime}, end time: {historyRequest.FinishTime}");
                            DeviceStatus[historyRequest.RequestID] = deviceStatus;
                        }
                    }
                    else
                    {
                        // Both branches re-run the login, which clears and refreshes _sessionId
                        // and replaces _client for the next poll.
                        ITV2ServerHelper.WriteTraceLog("Firmware Download response id null");

                        // Try and re-established connection 
                        await SendAuthenticationRequest();
                    }
                }
                else
                {
                    ITV2ServerHelper.WriteTraceLog("Firmware Download response id null");

                    // Try and re-established connection 
                    await SendAuthenticationRequest();
                }

                // Counts requests in a final state: Success, Failure, Aborted or Timeout;
                // NotStarted, Initiate and other values keep polling.
                var activecount =
                    DeviceStatus.Values.Where(
                            s => s == PanelFirmwareDownloadStatus.Failure
                                || s == PanelFirmwareDownloadStatus.Failure
                                || s == PanelFirmwareDownloadStatus.Success
                                || s == PanelFirmwareDownloadStatus.Failure
                                || s == PanelFirmwareDownloadStatus.Failure
                                || s == PanelFirmwareDownloadStatus.Aborted
                                || s == PanelFirmwareDownloadStatus.Timeout
                                || s == PanelFirmwareDownloadStatus.Aborted)
                        .ToList();
                // Completes only when every tracked request is final; DeviceStatus has at least
                // one entry here, since an empty list fails before the timer starts.
                if (activecount.Count == DeviceStatus.Count)
                {
                    ITV2ServerHelper.WriteTraceLog("Firmware Download Completed Count:" + activecount.Count);
                    // Looks the panel up by MAC rather than by the controller, because the
                    // registered controller may differ from _controller by now.
                    var panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByMacId(macAddress);

                    PanelFirmwareDownloadStatus panelStatus = PanelFirmwareDownloadStatus.Failure;
                    // One non-success request fails the whole panel, for example Success plus
                    // Timeout gives Failure.
                    var allSucceeded = DeviceStatus.Values.ToList().TrueForAll(d => d == PanelFirmwareDownloadStatus.Success);
                    if (allSucceeded)
                    {
                        panelStatus = PanelFirmwareDownloadStatus.Success;
                    }

                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetFirmwareDownloadStatus(
                        panel, panelStatus);
                    Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalPanelFirmwareDownloadStatusActivity(panel, panelStatus);

                    // Set before the controller handling so the timer is stopped even if the
                    // following calls throw.
                    done = true;

                    // If a controller is registered for the panel, its operation is closed and it
                    // listens again on the panel's host IP and alarm port.
                    var controller = Itv2ServerComponent.GetController(panel.ObjectID);
                    if (controller != null)
                    {
                        controller.OperationComplete();
                        controller.StartListening(panel.HostIPAddress, panel.AlarmPort);
                    }
                    else
                    {
                        // Panel may not be registered. Register a new controller
                        Itv2PanelController itv2PanelController = new Itv2PanelController(panel);
                        // With no registered controller, a new one is created for the panel and
                        // added under its ObjectID.
                        Itv2ServerComponent.AddController(panel.ObjectID, itv2PanelController);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are logged without OperationComplete and without stopping the timer,
                // so the next tick tries again.
                Utility.LogException(ex, "Firmware Download - Check Status()", _controller.LocalPanel.Name);
            }
            finally
            {
                // The timer is stopped only after completion; any other outcome leaves it polling.
                if (done)
                {
                    checkStatusTimer.Stop();
                    checkStatusTimer.Dispose();
                }
            }
        }

        /// <summary>
        /// Authorize User
        /// </summary>
        private async void AuthorizeUser()
        {
            try
            {
                // The bool result is not used; success is judged from whether _sessionId was
                // filled.
                await SendAuthenticationRequest();

                // A non-empty session id moves on to DownloadFirmware, which is not awaited and
                // handles its own errors.
                if (!string.IsNullOrEmpty(_sessionId))
                {
                    DownloadFirmware();
                }
                else
                {
                    // A failed login marks the panel's download status Failure and journals an
                    // authorization failure before releasing the controller.
                    var panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(_controller.PanelObjectId);
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetFirmwareDownloadStatus(panel, PanelFirmwareDownloadStatus.Failure);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalRemoteFirmwareDownloadStatus(panel, "FirmwareDownloadAuthorizationFailed");
                    _controller.OperationComplete();
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged here, for example when Parameters lacks
                // "Username" or "Password" or the auth endpoint is unreachable.
                ITV2ServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture,
                    "Exception: Firmware Download - Authorize User. Exception Details: {0}", ex.Message));
                _controller.OperationComplete();
            }
        }

        /// <summary>
        /// Send Authentication Request
        /// </summary>
        /// <returns>bool for success or failure</returns>
        private async Task<bool> SendAuthenticationRequest()
        {
            // Cleared first, so any failure below, including an exception, leaves the session
            // empty.
            _sessionId = string.Empty;
            // A new client is made on each call, so every later request uses the client from the
            // most recent login.
            _client = new HttpClient();
            _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue((string)ITV2ServerHelper.GetKeyValueFromConfigFile("FirmwareMediaType")));

            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(CredentialRequest));

            // Throws KeyNotFoundException if either key is missing; callers catch it in their own
            // try blocks.
            CredentialRequest credential = new CredentialRequest
            {
                UserName = Parameters["Username"].ToString(),
                Password = Parameters["Password"].ToString()
            };

            var ms = new MemoryStream();
            ser.WriteObject(ms, credential);
            ms.Position = 0;

            var content = new StringContent(new StreamReader(ms).ReadToEnd(),
                System.Text.Encoding.UTF8, (string)ITV2ServerHelper.GetKeyValueFromConfigFile("FirmwareMediaType"));

            Uri uri = new Uri((string)ITV2ServerHelper.GetKeyValueFromConfigFile("FirmwareAuth"));
            // Posts the serialized credentials to the FirmwareAuth endpoint; unlike the other
            // POSTs, no SessionId header is added.
            var response = await _client.PostAsync(uri, content);

            // A non-success HTTP status returns false with _sessionId still empty.
            if (response.IsSuccessStatusCode)
            {
                var responseStream = response.Content.ReadAsStreamAsync().Result;
                DataContractJsonSerializer dcs = new DataContractJsonSerializer(typeof(CredentialResponse));
                CredentialResponse cr = (CredentialResponse) dcs.ReadObject(responseStream);

                // Whatever SessionId the response holds is stored; if the service omits it the
                // value stays null, which IsNullOrEmpty also treats as a failed login.
                _sessionId = cr.SessionId;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Accept or Reject Firmware update
        /// </summary>
        /// <param name="isAccept"></param>
        public void AcceptRejectFirmwareUpdate(bool isAccept)
        {
            // Stores the panel's accept or reject choice for a downloaded update and records the
            // matching final status.
            try
            {
                // Prepare Config
                ConfigurationWrite configWrite = new ConfigurationWrite(_controller);
                var panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(_controller.PanelObjectId);
                // Same enter-config and ACK sequence as SendSectionWriteCommands, required before
                // the section write.
                configWrite.PrepareAndSendEnterConfig(panel.InstallerCode);
                _controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.RESPONSE_FRAME_SkipjackMsg_RU_ACK);

                // Accept writes 1 and reject writes 2, passed as a one-element array to subsection
                // 1028 of section 851.
                var sectionWrite = isAccept ? new[] { 1 } : new[] { 2 };

                Dictionary<string, object> arguments = new Dictionary<string, object>
                {
                    {"Partition", 1},
                    {"SectionNumber", 851},
                    {"SubSection", new[] {1028}},
                    {"SectionWriteData", sectionWrite}
                };
                _controller.SendItv2Command("SECTIONWRITE", arguments, true, 10000);

                // Exit config write
                configWrite.PrepareAndSendExitConfigWithResponse();

                // Accept is recorded as Success and reject as Failure, in persistence and in the
                // journal.
                PanelFirmwareDownloadStatus status = isAccept ? PanelFirmwareDownloadStatus.Success : PanelFirmwareDownloadStatus.Failure;
                ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetFirmwareDownloadStatus(panel, status);
                Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalPanelFirmwareDownloadStatusActivity(panel, status);
            }
            catch (Exception ex)
            {
                // Failures are only logged; unlike the download path, OperationComplete is not
                // called here.
                Utility.LogException(ex, "FirmwareDownload.AcceptRejectFirmwareUpdate()", _controller.LocalPanel.Name);
            }
        }
    }
}
