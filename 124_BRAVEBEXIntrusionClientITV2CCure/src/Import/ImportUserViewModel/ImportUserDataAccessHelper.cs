/*
 * Imports ITV2 users into intrusion panels by matching each source user to a personnel record
 * through a text field the user picks, then creating or updating the ITV2 user on each panel
 * account number listed for that user. matchRecordWithPersonnel takes one user out of the
 * validation helper's pending map and calls importItv2UserObject once for each panel account. Each
 * call resolves the device ID, then either updates the user already on the panel through
 * UpdateItV2UserRecord or checks the personnel, PIN and existing links before running the create
 * command. Call SetValidPanelToUserLimitMapFromDB before importing, because panel lookups use the
 * static maps it fills. Every outcome becomes a status string sent out through the static
 * ProgressEvent, and each successful create also raises UserIndexEvent.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.NextGen.Common.SecurityObjectDefinitions;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserInterface;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserValidation;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserViewModel

{
    public class ImportUserDataAccessHelper
    {
        #region Member Variables

        /// <summary>
        /// Reads strings from the assembly's Resources table, used to walk the Text1..Text25
        /// personnel field names.
        /// </summary>
        private static readonly System.Resources.ResourceManager Rm = new System.Resources.ResourceManager("BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());
        /// <summary>
        /// Static, so it is shared by every instance and every concurrent import; it guards status
        /// events and the personnel-link and model-building steps in importItv2UserObject.
        /// </summary>
        public static object locks = new object();
        /// <summary>
        /// Held only while UserIndexEvent is raised, so index notifications are serialized apart
        /// from status events.
        /// </summary>
        public static object userIndexlocks = new object();

        #endregion

        #region
        /// <summary>
        /// Source of the pending users; matchRecordWithPersonnel reads
        /// Itv2UsersToBeCreatedForPanels from it by position.
        /// </summary>
        private readonly ImportvalidationHelper _mDataImportValidationHelper;

        /// <summary>
        /// Maps a panel account number to its device ID as a string; static, so every instance sees
        /// the last map loaded.
        /// </summary>
        private static ConcurrentDictionary<string, string> _mPaneltoObjectIDMapFromDB;

        /// <summary>
        /// Maps a device ID to its panel data (name, access code, access code length); static like
        /// the account map.
        /// </summary>
        private static ConcurrentDictionary<int, IntrusionPanelDataModel> _mValidPaneltoObjectIDMapFromDB;

        private int _noOfUserRecordsForProcessing = 0;
        private int _noOfPanelsForAllusersForProcessing = 0;
        private IList<string> _personnelRecordTextField;
        private ImportActionInvoker ActionobjInvoker;
        #endregion
        /// <summary>
        /// Sets up the maps, the field list and the command invoker only when the helper holds at
        /// least one pending user; otherwise they keep their earlier (static) or default values and
        /// createItV2User returns false because the invoker is null.
        /// </summary>
        public ImportUserDataAccessHelper(ImportvalidationHelper _obj)
        {
            _mDataImportValidationHelper = _obj;
            if (_mDataImportValidationHelper != null && _mDataImportValidationHelper.Itv2UsersToBeCreatedForPanels.Count > 0)
            {
                NoOfRecordsForProcessing = _mDataImportValidationHelper.Itv2UsersToBeCreatedForPanels.Count;
                PanelMapFromDB = new ConcurrentDictionary<string, string>();
                _mValidPaneltoObjectIDMapFromDB = new ConcurrentDictionary<int, IntrusionPanelDataModel>();
                PersonnelFieldsFromDB = new List<string>();
                ActionobjInvoker = new ImportActionInvoker();
            }
        }

        #region

        public int NoOfRecordsForProcessing
        {
            get => _noOfUserRecordsForProcessing;
            set => _noOfUserRecordsForProcessing = value;
        }

        /// <summary>
        /// The setter casts to ConcurrentDictionary, so assigning any other IDictionary
        /// implementation throws InvalidCastException.
        /// </summary>
        public IDictionary<int, IntrusionPanelDataModel> ValidPanelMapFromDB
        {
            get => _mValidPaneltoObjectIDMapFromDB;
            set => _mValidPaneltoObjectIDMapFromDB = (ConcurrentDictionary<int, IntrusionPanelDataModel>)value;
        }

        /// <summary>
        /// As with ValidPanelMapFromDB, only a ConcurrentDictionary can be assigned here without an
        /// InvalidCastException.
        /// </summary>
        public IDictionary<string, string> PanelMapFromDB
        {
            get => _mPaneltoObjectIDMapFromDB;
            set => _mPaneltoObjectIDMapFromDB = (ConcurrentDictionary<string, string>)value;
        }

        public IList<string> PersonnelFieldsFromDB
        {
            get => _personnelRecordTextField;
            set => _personnelRecordTextField = value;
        }

        #endregion
        #region populateFunctions

        /// <summary>
        /// Appends the names Text1 through Text25 in order to PersonnelFieldsFromDB, which is later
        /// passed to FindPersonnelwithUserID as the candidate personnel text fields.
        /// </summary>
        private void populatePersonnelFieldsFromDB()
        {
            int Textcount = 25;
            for (int i = 1; i <= Textcount; i++)
            {
                string TextField = "Text" + i.ToString();
                string findItV2PersonnelTextField = Rm.GetString(TextField.ToString());                
                {
                    PersonnelFieldsFromDB.Add(TextField);
                }
            }
        }
        #endregion

        /// <summary>
        /// this function to map the a dictionary from Help to this class.. 
        /// </summary>
        /// <param name="panelMap"> panel name and object id</param>
        /// <param name="validPanelMap"> panel id and model</param>
        public void SetValidPanelToUserLimitMapFromDB(IDictionary<string, string> panelMap, IDictionary<int, IntrusionPanelDataModel> validPanelMap)
        {
            // Both maps are cleared before copying, so a second call replaces the contents rather
            // than merging them; a key repeated within one input map makes Add throw.
            PanelMapFromDB.Clear();
            ValidPanelMapFromDB.Clear();
            foreach (var each in panelMap)
            {
                PanelMapFromDB.Add(each);
            }
            foreach (var eachvalue in validPanelMap)
            {
                ValidPanelMapFromDB.Add(eachvalue);
            }
            // The field list is cleared first so the 25 Text field names are not added twice when
            // this method runs again.
            _personnelRecordTextField.Clear();
            populatePersonnelFieldsFromDB();
        }

        #region
        /// <summary>
        /// Returns false when no panel object exists for the device ID, or when the panel is
        /// synchronizing, starting synchronization, downloading firmware, or running an import; the
        /// elapsed time is logged only when it returns true.
        /// </summary>
        private bool IsDscPanelValid(int deviceID)
        {
            var st = new Stopwatch();
            st.Start();
            var _device = ClientServerConnection.Instance.FindObject(new LanneDex.CrossFire.Common.Core.ObjectKey(typeof(Itv2CCurePanel), deviceID)) as Itv2CCurePanel;
            if (_device == null)
            {                
                return false;
            }
            else if (_device != null && ((_device.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing || _device.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization
                || _device.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Download) || _device.ImportStatus == ImportStatusEnum.InProgress))
            {
                Trace.TraceInformation(Resources.Itv2PanelSynchronizationInProgressError);
                return false;
            }
            st.Stop();
            Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, $"Processing of IsDscPanelValid end {st.ElapsedMilliseconds} miliSeconds", Array.Empty<object>()));
            return true;
        }                
        /// <summary>
        /// Imports the user at position userIndex of the pending map into every panel listed in its
        /// account numbers. Bad input, failures and cancellation are caught and traced, so the
        /// caller only sees the returned task complete. Per-panel outcomes go out through
        /// ProgressEvent.
        /// </summary>
        public async Task matchRecordWithPersonnel(int userIndex, string userSelectedPersonnelField, CancellationToken token)
        {
            try
            {                
                var itv2userid = string.Empty;
                if (_mDataImportValidationHelper.Itv2UsersToBeCreatedForPanels.Count > 0)
                {                    
                    var userlistobj = string.Empty;
                    // ElementAt picks by enumeration order of the map, so userIndex is a position,
                    // not a key; an out-of-range index throws and ends up in the general catch
                    // below.
                    itv2userid = _mDataImportValidationHelper.Itv2UsersToBeCreatedForPanels.ElementAt(userIndex).Key;
                    Itv2UserListForImport createItv2UserModel = _mDataImportValidationHelper.Itv2UsersToBeCreatedForPanels.ElementAt(userIndex).Value;
                    // PAN and SCN are copied to lists so both can be indexed by the same position:
                    // the account number at position i pairs with the system contact entry at
                    // position i.
                    var panelAccountNo = createItv2UserModel.PAN.ToList();
                    var SystemContactNo = createItv2UserModel.SCN.ToList();                    
                    if (string.IsNullOrWhiteSpace(itv2userid))
                    {                        
                        Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, " User Import: Failed for User- User does not exist in the source {0} -  at  {1} with panel count {2} and System contact count {3} \n ", itv2userid, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), panelAccountNo.Count, SystemContactNo.Count));
                        var msg = String.Format(CultureInfo.InvariantCulture, "{0}- {1} - Reject : User id is invalid  : User import rejected ", itv2userid, string.Empty);
                        updateImportStatus(msg);
                        return;
                    }
                    else if (panelAccountNo.Count <= 0)
                    {                        
                        // A user with no panel account numbers is rejected once here, and no
                        // per-panel work starts.
                        Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, " User Import: Failed for User- Panel Account Number does not exist in the source {0} -  at  {1} with panel count {2} and System contact count {3} \n ", itv2userid, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), panelAccountNo.Count, SystemContactNo.Count));
                        var msg = String.Format(CultureInfo.InvariantCulture, "{0}- {1} - Reject : Panel account number is invalid  : User import rejected ", itv2userid, string.Empty);
                        updateImportStatus(msg);
                        return;
                    }

                    IPersonnel personnelObject = null;
                    var indexes = new List<int> { };
                    // Builds 1-based indexes, e.g. 3 accounts give [1, 2, 3]; importItv2UserObject
                    // subtracts 1 to get back to list positions 0..2.
                    indexes = Enumerable.Range(1, panelAccountNo.Count).ToList();

                    var stimport = new Stopwatch();
                    stimport.Start();                                        
                    Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, " User Import: Started for User {0} -  at  {1} with panel count {2} and System contact count {3} \n ", itv2userid, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), panelAccountNo.Count, SystemContactNo.Count));

                    if (indexes.Count > 0)
                    {
                        var sw = new Stopwatch(); ;
                        sw.Start();
                        var tasks = new List<Task<string>>();

                        // importItv2UserObject contains no await on an unfinished task, so each
                        // call runs to completion before the loop moves on; panels are processed
                        // one after another on one pool thread, and cancellation is checked after
                        // each panel.
                        await Task.Run(() =>
                        {                 
                            foreach (var cureItv2TaskIndex in indexes)
                            {                                
                                Task<string> importObjectTask = importItv2UserObject(userSelectedPersonnelField, cureItv2TaskIndex, itv2userid, panelAccountNo, personnelObject, SystemContactNo);
                                tasks.Add(importObjectTask);
                                // Throwing here faults the Task.Run task as cancelled, so the
                                // await rethrows it, WhenAll is skipped, and the
                                // OperationCanceledException handler logs it; panels processed
                                // before the check keep their results.
                                if (token.IsCancellationRequested)
                                {                                    
                                    Trace.TraceInformation("matchRecordWithPersonnel: Task cancellatiion Requested from User Interface");
                                    throw new TaskCanceledException();
                                }
                            }
                        }, token);

                        // The tasks are already complete by this point; WhenAll only surfaces any
                        // exception a per-panel call stored in its task.
                        await Task.WhenAll(tasks);

                        sw.Stop();
                        Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, $"Processing of {indexes.Count} Panels for User creation  Done in {(sw.ElapsedMilliseconds / 1000.000)} Seconds", Array.Empty<object>()));
                    }
                    else
                    {
                        Trace.TraceInformation("List for Processing is Empty");
                    }                                        
                    Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, " User Import: Completed for User {0} -  at  {1} ", itv2userid, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));                    
                    stimport.Stop();
                    Trace.TraceInformation(String.Format("User Import: Time Taken in Milliseconds {0}", stimport.ElapsedMilliseconds));
                }
            }
            catch (AggregateException ae)
            {
                // Logs each inner failure separately so that one faulted panel does not hide the
                // others.
                Trace.TraceInformation("Aggregate Exception");
                foreach (Exception e in ae.InnerExceptions)
                {
                    Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, "{0}: {1}", e.GetType().Name, e.Message));
                }
            }
            catch (OperationCanceledException e)
            {
                // Also catches TaskCanceledException, which derives from
                // OperationCanceledException, including the one thrown from the cancellation check
                // above.
                Trace.TraceInformation(e.ToString());
            }
            catch (ArgumentNullException ex)
            {
                Trace.TraceInformation(ex.ToString());
            }
            catch (System.Exception ex)
            {
                Trace.TraceInformation(" ImportUserDataAccessHelper : matchRecordWithPersonnel : DataServiceException");
                Trace.TraceInformation(ex.ToString());
            }
            await Task.CompletedTask;
        }        
        
        
        /// <summary>
        /// Expects a Personnel instance. Returns true only when the personnel is enabled, the PIN
        /// is positive, and the panel has an access code. The PIN text must differ from that code
        /// but have the same length, and the user's stored PIN and name must already match.
        /// Example: access code "1234" and PIN 5678 pass the length rule, then name and PIN are
        /// compared.
        /// </summary>
        private bool IsPersonnelPINAndUserNameValid(IPersonnel personnel, int deviceID , Itv2CCureUser usr)
        {
            var personnelinfo = personnel as Personnel;
            var personnelPin = personnelinfo.DecodedPIN;
            IntrusionPanelDataModel panelInfo;
            var panelAccessCode = string.Empty;
            var panelNameinfo = string.Empty;
            if (ValidPanelMapFromDB.TryGetValue(deviceID, out panelInfo))
            {
                panelAccessCode = panelInfo.AccessCode;
                panelNameinfo = panelInfo.PanelName;
            }            
            if (personnelinfo.Disabled)
                Trace.TraceInformation("Personnel is disabled ");
                
            // A device missing from ValidPanelMapFromDB leaves the access code empty, which makes
            // this check fail and the method return false.
            if (personnelPin > 0 && !string.IsNullOrWhiteSpace(panelAccessCode) && !personnelinfo.Disabled)
            {
                if (personnel.DecodedPIN.ToString(CultureInfo.InvariantCulture) != panelAccessCode)
                {
                    if (personnel.DecodedPIN.ToString(CultureInfo.InvariantCulture).Length == panelAccessCode.Length)
                    {
                                                                         
                        Trace.TraceInformation("Pin valid and exists for Personnel ");
                        // The expected name has the form LastName_FirstName_PanelName_UserIndex,
                        // the same form UpdateItV2UserRecord writes.
                        var name = String.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2}_{3}", personnel.LastName, personnel.FirstName, panelNameinfo , usr.UserIndex);
                        if (!personnel.DecodedPIN.ToString().Equals(usr.UserPin) || !name.Equals(usr.Name))
                        {
                            Trace.TraceInformation("User update Required, name or Pin updated ");                            
                            return false;
                        }
                        else
                        {
                            Trace.TraceInformation("Pin valid and duplicate IN PANEL ");
                            return true;
                        }                        
                    }
                }
            }            
            Trace.TraceInformation("Pin invalid / Pin length  != panelaccescode for the Personnel ");
            return false;
        }

        /// <summary>
        /// Applies the same enabled, positive-PIN and length rules as
        /// IsPersonnelPINAndUserNameValid, then asks ImportUserActionHelper whether the PIN is
        /// already used on the device. It returns true only when that PIN is unused.
        /// </summary>
        private bool IsPersonnelPINValid(IPersonnel personnel, int deviceID)
        {
            var personnelinfo = personnel as Personnel;
            var personnelPin = personnelinfo.DecodedPIN;
            IntrusionPanelDataModel panelInfo;
            var panelAccessCode = string.Empty;            
            if (ValidPanelMapFromDB.TryGetValue(deviceID, out panelInfo))
            {
                panelAccessCode = panelInfo.AccessCode;                
            }
            if (personnelinfo.Disabled)
                Trace.TraceInformation("Personnel is disabled ");

            if (personnelPin > 0 && !string.IsNullOrWhiteSpace(panelAccessCode) && !personnelinfo.Disabled)
            {
                if (personnel.DecodedPIN.ToString(CultureInfo.InvariantCulture) != panelAccessCode)
                {
                    if (personnel.DecodedPIN.ToString(CultureInfo.InvariantCulture).Length == panelAccessCode.Length)
                    {
                        Trace.TraceInformation("Pin valid and exists for Personnel ");
                        if (!ImportUserActionHelper.CheckDuplicatUserObject(personnel.DecodedPIN.ToString(), deviceID))
                        {
                            Trace.TraceInformation("Pin valid and unique in panel ");
                            return true;
                        }                            
                        else
                        {
                            Trace.TraceInformation("Pin valid and duplicate in panel ");
                            return false;
                        }
                    }
                }
            }
            Trace.TraceInformation("Pin invalid / Pin Length  != panelaccescode for the Personnel ");
            return false;
        }

        /// <summary>
        /// Handles one panel account for one user and returns the status text it also sends through
        /// ProgressEvent. panelAccountNoIndexFromDictionary is 1-based. A user already on the panel
        /// goes to UpdateItV2UserRecord. Otherwise personnel is found, its PIN and links are
        /// checked, an index is reserved, and the create command runs.
        /// </summary>
        private async Task<string> importItv2UserObject(string userSelectedPersonnelField, int panelAccountNoIndexFromDictionary,
          string itv2userid, IList<string> panelAccountNo, IPersonnel personnelObject, IList<string> SystemContactNo)
        {
            Stopwatch st = new Stopwatch();
            st.Start();
            Monitor.Enter(locks);
            // Converts the 1-based task index to a list position; index 1 reads panelAccountNo[0].
            int listindex = panelAccountNoIndexFromDictionary - 1;
            Monitor.Exit(locks);
            var statusupdateMsg = string.Empty;
            Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, " User Import:  UserID == {0} -  Panel == {1} - DeviceID Index in the source == {2} with user selected Personnel field {3} \n", itv2userid, panelAccountNo[listindex], listindex, userSelectedPersonnelField));
            // An account number missing from the map, or an empty map, skips everything and
            // reaches the unidentified-panel rejection at the end.
            if (PanelMapFromDB.Count > 0 && PanelMapFromDB.ContainsKey(panelAccountNo[listindex]))
            {
                var validpanelAndPersonnelExistance = false;
                var validPanelForCreation = false;
                var validPin = false;
                var drderlyLinkingStatus = false;
                // Returns the device ID text for the account; a blank value means the panel is not
                // usable and leads to the unidentified-panel rejection below.
                var ItV2UserExistWithExternalID = IsValidItv2IntrusionPanel(panelAccountNo, listindex);
                if (!string.IsNullOrWhiteSpace(ItV2UserExistWithExternalID))
                {
                    validPanelForCreation = true;
                    // Looks up an ITV2 user on this device carrying the source user ID. A null
                    // result means the user can be created. A found user is passed to the update
                    // path, and creation is skipped.
                    Itv2CCureUser Itv2userInThepanel = ImportUserActionHelper.FindItv2UserForPanel(itv2userid, Convert.ToInt32(ItV2UserExistWithExternalID));
                    if (Itv2userInThepanel == null)
                    {
                        validpanelAndPersonnelExistance = true;
                    }
                    else if (Itv2userInThepanel != null)
                    {
                        var systemcontact = string.Empty;
                        // Guards the pairing with SCN, which may be shorter than PAN; a missing
                        // entry leaves the system contact empty.
                        if (SystemContactNo.Count > 0 && listindex < SystemContactNo.Count)
                        {
                            systemcontact = SystemContactNo[listindex];
                        }
                        validpanelAndPersonnelExistance = false;                        
                        // The update path writes its own result into statusupdateMsg; an empty
                        // result is replaced by the generic rejection near the end.
                        UpdateItV2UserRecord(Itv2userInThepanel, itv2userid, panelAccountNo, listindex,
                        Convert.ToInt32(ItV2UserExistWithExternalID), systemcontact, userSelectedPersonnelField , out statusupdateMsg);
                    }

                }

                var duplicatepersonnel = false;
                
                Itv2UserModel PersonnelUserMapForCraetion = null;
                if (validPanelForCreation)
                {                    
                    // personnelObject always arrives null from matchRecordWithPersonnel, so the
                    // personnel lookup runs once for each panel.
                    if (personnelObject is null && validpanelAndPersonnelExistance)
                    {                        
                        // duplicatepersonnel is set when more than one personnel record holds the
                        // user ID in the chosen field; creation then goes to the rejection
                        // branches.
                        personnelObject = ImportUserActionHelper.FindPersonnelwithUserID(userSelectedPersonnelField,itv2userid, _personnelRecordTextField, out duplicatepersonnel);
                        // A non-null personnel that is disabled, duplicated or has a PIN that
                        // fails IsPersonnelPINValid falls through to the rejection branch just
                        // below.
                        if (personnelObject != null && !personnelObject.Disabled && !duplicatepersonnel && IsPersonnelPINValid(personnelObject, Convert.ToInt32(ItV2UserExistWithExternalID)))
                        {
                            Monitor.Enter(locks);

                            var syscontact = string.Empty;
                            var personnelpin = string.Empty;
                            if (SystemContactNo.Count > 0 && listindex < SystemContactNo.Count)
                            {
                                syscontact = SystemContactNo[listindex];
                            }

                            var panelname = string.Empty;
                            var panelaccesscodelength = 0;
                            IntrusionPanelDataModel panelInfo;                            
                            // A device missing from the valid map leaves the required length at 0,
                            // so any PIN fails the length test below.
                            if (ValidPanelMapFromDB.TryGetValue(Convert.ToInt32(ItV2UserExistWithExternalID), out panelInfo))
                            {
                                panelname = panelInfo.PanelName;
                                panelaccesscodelength = panelInfo.AccessCodelength;
                            }
                            personnelpin = personnelObject.DecodedPIN.ToString();
                            Monitor.Exit(locks);
                            Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, "Personnel PIN length {0}", personnelpin.Length));
                            // The PIN must have exactly AccessCodelength digits; e.g. a length of
                            // 4 accepts "1234" and rejects "12345".
                            if (!string.IsNullOrWhiteSpace(personnelpin) && personnelpin.Length == panelaccesscodelength)
                            {
                                validPin = true;                                
                            }

                            if (personnelpin.Length != panelaccesscodelength)
                            {
                                Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture,
                                    $"Panel Access Code length = {panelaccesscodelength} Do not match with CCure Personnel PIN length =  {personnelpin.Length}", Array.Empty<object>()));
                                statusupdateMsg = String.Format(CultureInfo.InvariantCulture, "{0} - {1} - Reject:  CCure Personnel Pin is not matching the panel access code length :User import rejected ", itv2userid, panelAccountNo[listindex]);
                            }
                            else
                            {
                                lock (locks)
                                {
                                    // The check for an existing personnel-to-user link on this
                                    // device and the model building share one lock, so concurrent
                                    // imports do not interleave them.
                                    drderlyLinkingStatus = ImportUserActionHelper.FindPersonnelUserMapping(personnelObject.GUID,Convert.ToInt32(ItV2UserExistWithExternalID));                                
                                    if (validPin && !drderlyLinkingStatus)
                                    {
                                        PersonnelUserMapForCraetion = new Itv2UserModel
                                        {
                                            FirstName = personnelObject.FirstName,
                                            LastName = personnelObject.LastName,
                                            Userpin = personnelpin,
                                            ExternalObjectID = itv2userid,
                                            UserObjectID = Convert.ToInt32(ItV2UserExistWithExternalID),
                                            guid = personnelObject.GUID,
                                            PanelName = panelname,
                                            IsSystemContact = syscontact
                                        };
                                    }
                                }

                                string cmUserIndex;
                                if (personnelObject != null && !drderlyLinkingStatus && validPin)
                                {                                    
                                    // Reserves the next free user index on the device within the
                                    // panel's limit; false means the limit is 0 or already
                                    // reached.
                                    if (ImportUserActionHelper.GetNextUserIndex(Convert.ToInt32(ItV2UserExistWithExternalID), out cmUserIndex, ValidPanelMapFromDB))
                                    {                                        
                                        // True here means that the create command was found and
                                        // the user was stored.
                                        if (createItV2User(cmUserIndex, PersonnelUserMapForCraetion, userSelectedPersonnelField))
                                        {
                                            statusupdateMsg = String.Format(CultureInfo.InvariantCulture, "{0} - {1} - Success : ITV2 User is created successfully", itv2userid, panelAccountNo[listindex]);
                                            // The notification has the form "deviceID|userIndex",
                                            // e.g. "17|5" for index 5 on device 17.
                                            var afterUserImportUserMapping = $"{ItV2UserExistWithExternalID}|{cmUserIndex}";
                                            updateImportedUserIndexStatus(afterUserImportUserMapping);
                                        }
                                        else
                                        {
                                            Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, "{0} User creation is Failed  for user - {1} for the Panel {2} with User Index {3} ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), PersonnelUserMapForCraetion.ExternalObjectID, PersonnelUserMapForCraetion.PanelName, PersonnelUserMapForCraetion.Userindex));
                                            statusupdateMsg = String.Format(CultureInfo.InvariantCulture, "{0} - {1} - Reject : ITV2 User creation failed", itv2userid, panelAccountNo[listindex]);
                                        }
                                    }
                                    else
                                    {                                        
                                        Trace.TraceInformation("User Import: GetNextUserIndex Failed  \n");
                                        statusupdateMsg = String.Format(CultureInfo.InvariantCulture, "{0} - {1} - Reject: Maximum user limit for panel is set as 0 | user index > maximum user limit for panel : user import rejected ", itv2userid, panelAccountNo[listindex]);
                                    }
                                }
                                else if (drderlyLinkingStatus)
                                {
                                    Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, "{0} -  Personnel with ITV2 User {1} does exist - User Import Not Possible ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), itv2userid));
                                    statusupdateMsg = String.Format(CultureInfo.InvariantCulture, "{0} - {1} - Reject: Personnel record from the source has association with ITV2User: User import rejected ", itv2userid, panelAccountNo[listindex]);
                                }
                                else if (!validPin)
                                {
                                    Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, "{0} -  Personnel with User ID {1} PIN credentail does not exist for personnel - User Import Not Possible ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), itv2userid));
                                    statusupdateMsg = String.Format(CultureInfo.InvariantCulture, "{0} - {1} - Reject: Personnel pin is invalid/empty : User import rejected ", itv2userid, panelAccountNo[listindex]);
                                }
                            }
                        }
                        else if (personnelObject != null)
                        {
                            // A personnel that is enabled but failed here was either a duplicate
                            // match or had a PIN rejected by IsPersonnelPINValid; both get the
                            // same combined message.
                            if (personnelObject.Disabled)
                            {
                                Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, "{0} - Personnel is disabled   - User {1} Import Not Possible for panel {2} ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), itv2userid, panelAccountNo[listindex]));
                                statusupdateMsg = String.Format(CultureInfo.InvariantCulture, "{0} - {1} - Reject:  Personnel is disabled in CCure :User import rejected ", itv2userid, panelAccountNo[listindex]);
                            }
                            else
                            {
                                Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, "{0} - Personnel Pin is Invalid   - User {1} Import Not Possible for panel {2} ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), itv2userid, panelAccountNo[listindex]));
                                statusupdateMsg = String.Format(CultureInfo.InvariantCulture, "{0} - {1} - Reject:  Personnel pin is invalid/duplicate pin/pin length not matching the panel access code length :User import rejected ", itv2userid, panelAccountNo[listindex]);
                            }
                        }
                        else if (personnelObject is null)
                        {
                            // With no personnel returned, the duplicate flag tells apart "several
                            // matches" from "no match" in the chosen field.
                            if (duplicatepersonnel)
                            {
                                Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, "{0} - Duplicate Personnel with - User {1} does exist Import Not Possible for panel {2} ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), itv2userid, panelAccountNo[listindex]));
                                statusupdateMsg = String.Format(CultureInfo.InvariantCulture, "{0} - {1} - Reject:  Duplicate Personnel with userid in the Userselected field {2} does exist in CCure :User import rejected ", itv2userid, panelAccountNo[listindex],userSelectedPersonnelField);
                            }
                            else
                            {
                                Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, "{0} - Personnel with - User {1} does not Exist Import Not Possible for panel {2} ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), itv2userid, panelAccountNo[listindex]));
                                statusupdateMsg = String.Format(CultureInfo.InvariantCulture, "{0} - {1} - Reject:  Personnel with userid in the Userselected field {2} does not exist in CCure :User import rejected ", itv2userid, panelAccountNo[listindex], userSelectedPersonnelField);
                            }
                        }
                    }
                    
                }
                else
                {
                    // Reached when the account number is in the map but its device ID is blank.
                    Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, "{0} -  Panel {1} Unidentified Panel - User {2} Import Not Possible ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), panelAccountNo[listindex], itv2userid));
                    statusupdateMsg = String.Format(CultureInfo.InvariantCulture, "{0} - {1} - Reject: Unidentified/Invalid panel account number : User import rejected ", itv2userid, panelAccountNo[listindex]);
                }                                
            }
            else
            {
                Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, "{0} -  Panel {1} Unidentified Panel - User {2} Import Not Possible ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), panelAccountNo[listindex], itv2userid));
                statusupdateMsg = String.Format(CultureInfo.InvariantCulture, "{0} - {1} - Reject: Unidentified/Invalid panel account number : User import rejected ", itv2userid, panelAccountNo[listindex]);
            }
            Monitor.Enter(locks);
            // A path that set no message, such as an update whose server call returned null, is
            // reported here as a generic rejection, so every panel produces one status.
            if (string.IsNullOrWhiteSpace(statusupdateMsg))
            {
                Trace.TraceInformation("Error in User Import: Status empty");
                statusupdateMsg = String.Format(CultureInfo.InvariantCulture, "{0} - {1} - Reject: Error in user import-  : User import rejected ", itv2userid, panelAccountNo[listindex]);
            }
            // Monitor is re-entrant, so updateImportStatus taking the same lock again while it is
            // held here does not block.
            updateImportStatus(statusupdateMsg);
            Monitor.Exit(locks);
            st.Stop();
            Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, $"Processing of importItv2UserObject {st.ElapsedMilliseconds} miliSeconds", Array.Empty<object>()));
            return await Task.FromResult(statusupdateMsg);

         }
        /// <summary>
        /// Updates an ITV2 user that already exists on the panel from its linked personnel. This
        /// needs an enabled user, a non-empty PersonnelGUID, a confirmed link on this device and an
        /// enabled personnel with a valid PIN. On success it writes the link, the name, the PIN,
        /// the system-contact flag and the chosen field, and each other case returns a rejection
        /// text.
        /// </summary>
        private void UpdateItV2UserRecord(Itv2CCureUser Itv2userInThepanel, string itv2userid, IList<string> panelAccountNo, int listIndex, int deviceID,
           string syscontact,string userSelectedPersonnelField , out string importResult)
        {
            string updateImportStatusMsg = string.Empty;
            if (Itv2userInThepanel != null && Itv2userInThepanel.Enabled)
            {
                Guid isguiddBUserEmpty = Guid.Empty;
                isguiddBUserEmpty = Itv2userInThepanel.PersonnelGUID;                
                if (isguiddBUserEmpty != Guid.Empty)
                {
                    // When the stored GUID has no confirmed link on this device, the user gets the
                    // same rejection as a user without a linked personnel record.
                    if (ImportUserActionHelper.FindPersonnelUserMapping(Itv2userInThepanel.PersonnelGUID ,Convert.ToInt32(deviceID)))
                    {
                        object[] personnelguid = { isguiddBUserEmpty };
                        // If no personnel has this GUID, neither branch below applies and
                        // importResult stays empty.
                        var LinkedpersonnelObject = ClientServerConnection.Instance.FindObject(typeof(Personnel), "GUID = ?", personnelguid) as Personnel;
                        if (LinkedpersonnelObject != null && !LinkedpersonnelObject.Disabled)
                        {
                            Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, "{0} -  User {1} exists for Panel - {2} with Mapped CCure Personnel -  {3}_{4}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), itv2userid, panelAccountNo[listIndex], LinkedpersonnelObject.FirstName, LinkedpersonnelObject.LastName));
                            // The PIN check includes the duplicate test on the device, so the
                            // update is refused when IsPersonnelPINValid finds the personnel's PIN
                            // already in use there.
                            if (IsPersonnelPINValid(LinkedpersonnelObject, deviceID))
                            {
                                IntrusionPanelDataModel userInfo;
                                var panelName = string.Empty;
                                if (ValidPanelMapFromDB.TryGetValue(deviceID, out userInfo))
                                {
                                    panelName = userInfo.PanelName;
                                }
                                var personnelpin = LinkedpersonnelObject.DecodedPIN.ToString();
                                // The name is LastName_FirstName_PanelName_UserIndex and keeps the
                                // user's existing index; the panel name is empty when the device
                                // is not in the valid map.
                                var syncName = String.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2}_{3}", LinkedpersonnelObject.LastName, LinkedpersonnelObject.FirstName, panelName , Itv2userInThepanel.UserIndex);

                                Trace.TraceInformation("Update workflow to be added");
                                if (LinkedpersonnelObject != null)
                                {
                                    var isSystemContact = false;
                                    // Any system contact text containing "Yes" sets the flag;
                                    // empty or other text leaves it false.
                                    if (syscontact.Contains("Yes"))
                                    {
                                        isSystemContact = true;
                                    }
                                    
                                    // A null result from UpdateObject leaves the message empty, so
                                    // the caller reports the generic rejection.
                                    if (ClientServerConnection.Instance.UpdateObject(Itv2userInThepanel.ObjectKey,
                                          propertyNames: new[] { "PersonnelGUID", "Name", "UserPin" , "SystemContact" , "UserSelectedPersonnelTextField" },
                                          propertyValues: new object[] { LinkedpersonnelObject.GUID, syncName, personnelpin , isSystemContact , userSelectedPersonnelField}) != null)
                                    {
                                        Trace.TraceInformation("ItV2User is updated with Guid : Name and PIN");
                                        Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, "{0} ItV2User is updated : ItV2 User {1} with index {2} From panel {3} -----  ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), Itv2userInThepanel.Name, Itv2userInThepanel.UserIndex, panelAccountNo[listIndex]));
                                        updateImportStatusMsg = getImportStatus(itv2userid, panelAccountNo, listIndex, LinkedpersonnelObject);
                                    }
                                }
                            }
                            else
                            {
                                var personnelpinerrormsg = string.Empty;
                                // A PIN of 0 or less gets its own message telling the operator to
                                // set a PIN; any other failure is reported as invalid, duplicate
                                // or wrong length.
                                if (LinkedpersonnelObject.DecodedPIN <= 0)
                                {
                                    Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, "{0} - Personnel PIN is empty  - User {1} update during import not possible for panel {2} ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), itv2userid, panelAccountNo[listIndex]));
                                    personnelpinerrormsg = String.Format(CultureInfo.InvariantCulture, "Reject :  Personnel pin is invalid in CCure : User update with invalid PIN is rejected: User import rejected: User should update personnel PIN and manually associate user");
                                }
                                else
                                {
                                    Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, "{0} - Personnel pin is invalid/duplicate pin/pin length not matching the panel access code length  - User {1} Import Not Possible for panel {2} ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), itv2userid, panelAccountNo[listIndex]));
                                    personnelpinerrormsg = String.Format(CultureInfo.InvariantCulture, "Reject:  Personnel pin is invalid/duplicate pin/pin length not matching the panel access code length :User import rejected: User to perform manual user association ", itv2userid, panelAccountNo[listIndex]);
                                }
                                updateImportStatusMsg = String.Format(CultureInfo.InvariantCulture, "{0} - {1} - {2}", itv2userid, panelAccountNo[listIndex], personnelpinerrormsg);
                            }

                        }
                        else if (LinkedpersonnelObject != null && LinkedpersonnelObject.Disabled)
                        {
                            Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, "{0} -  User {1} exists for Panel {2}  without mapped CCure Personnel/ Personnel is disabled-", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), itv2userid, panelAccountNo[listIndex]));
                            updateImportStatusMsg = String.Format(CultureInfo.InvariantCulture, "{0}- {1} - Reject :  User with id exists in the Panel without mapped CCure Personnel and Personnel is disabled  :User import rejected : User to perform manual user association", itv2userid, panelAccountNo[listIndex]);
                        }
                    }
                    else
                    {
                        Trace.TraceInformation("User exist with external id  and Personnel GUid empty");
                        Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, "{0} -  User {1} exists for Panel  without mapped CCure Personnel- {2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), itv2userid, panelAccountNo[listIndex]));
                        updateImportStatusMsg = String.Format(CultureInfo.InvariantCulture, "{0}- {1} - Reject - User with id exists in the panel without mapped CCure personnel  :User import rejected : User to perform manual user association", itv2userid, panelAccountNo[listIndex]);
                    }
                }
                else
                {
                    Trace.TraceInformation("User exist with external id  and Personnel GUid empty");
                    Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, "{0} -  User {1} exists for Panel  without mapped CCure Personnel- {2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), itv2userid, panelAccountNo[listIndex]));
                    updateImportStatusMsg = String.Format(CultureInfo.InvariantCulture, "{0}- {1} - Reject - User with id exists in the panel without mapped CCure personnel  :User import rejected : User to perform manual user association", itv2userid, panelAccountNo[listIndex]);
                }
            }
            else
            {
                Trace.TraceInformation("User exist in disabled state With external id");
                Trace.TraceInformation(String.Format(CultureInfo.InvariantCulture, "{0} -  User {1} exists for panel in disabled state- {2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), itv2userid, panelAccountNo[listIndex]));
                updateImportStatusMsg = String.Format(CultureInfo.InvariantCulture, "{0}- {1} - Reject - User with id exists in the panel with disabled state  : User import rejected : User to perform manual user association", itv2userid, panelAccountNo[listIndex]);
            }
            
            importResult = updateImportStatusMsg;
        }

             
        /// <summary>
        /// Builds the success text for an update, naming the linked personnel as last name then
        /// first name.
        /// </summary>
        private static string getImportStatus(string itv2userid, IList<string> panelAccountNo, int listIndex, Personnel LinkedpersonnelObject)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}- {1} - Update : User with id exists in the panel with mapped CCure Personnel: {2} {3} : PIN, UserName synced to ITV2 user", itv2userid, panelAccountNo[listIndex], LinkedpersonnelObject.LastName, LinkedpersonnelObject.FirstName);
        }         

        #region
        /// <summary>
        /// Static, so subscribers receive status messages from every instance; handlers run on the
        /// import thread while the shared lock is held.
        /// </summary>
        public static event EventHandler<string> ProgressEvent;         
        private void updateImportStatus(string msg)
        {
            Monitor.Enter(locks);
            ProgressEvent?.Invoke(this, msg);
            Monitor.Exit(locks);
        }

        /// <summary>
        /// Raised after each successful create with "deviceID|userIndex", under its own lock.
        /// </summary>
        public static event EventHandler<string> UserIndexEvent;         //eventListner update user index
        private void updateImportedUserIndexStatus(string msg)
        {
            Monitor.Enter(userIndexlocks);
            UserIndexEvent?.Invoke(this, msg);
            Monitor.Exit(userIndexlocks);
        }
        #endregion
        /// <summary>
        /// Returns the device ID text for the account number at position i, or an empty or null
        /// value when the account is not mapped; callers treat both as blank.
        /// </summary>
        private string IsValidItv2IntrusionPanel(IList<string> panelAccountNo, int i)
        {
            var deviceid = string.Empty;
            if (PanelMapFromDB.Count > 0)
            {
                PanelMapFromDB.TryGetValue(panelAccountNo[i], out deviceid);
            }

            return deviceid;
        }                

        /// <summary>
        /// Looks up the CreateItv2User command and runs it with the reserved index. Returns false
        /// when there is no model, no invoker, or no command, or the user was not stored.
        /// </summary>
        private bool createItV2User(string userindex, BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserViewModel.Itv2UserModel userdetails , string userSelectedPersonnelField)
        {
            // The command is fetched by name on every call, so each create gets the details set
            // just before it runs.
            if (userdetails != null && ActionobjInvoker != null)
            {
                IImportActionAbstractBase newcureItv2UserEdit = ActionobjInvoker.getCommand("CreateItv2User");
                if (newcureItv2UserEdit != null)
                {
                    newcureItv2UserEdit.setUserDetails(userindex, userdetails, userSelectedPersonnelField);
                    return newcureItv2UserEdit.execute();
                }
            }

            return false;
        }

        #endregion
    }
}
