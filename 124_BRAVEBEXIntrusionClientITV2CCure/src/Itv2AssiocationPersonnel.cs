/*
 * Adds a panel context-menu command that lets an operator pick Personnel records and create an
 * intrusion-panel user for each one, using the person's decoded PIN and a free user index on that
 * panel. The constructor fills a static map of eligible panels (ID, access code, MaxUsers) from
 * the database. Execute reads that map to validate each PIN, then calls CheckDuplicatUserObject,
 * GetNextUserIndex and createItV2User in that order for every selected person. Each outcome goes
 * into a progress/error dialog. ShowOnContextMenu decides whether the command is offered for the
 * current selection.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ObjectIdentifier = LanneDex.CrossFire.Common.Core.ObjectIdentifier;
using LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserViewModel;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Globalization;
using System.Collections.Concurrent;
using IntrusionPanelDataModel = BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserViewModel.IntrusionPanelDataModel;
using Itv2CCurePanel = BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCurePanel;
using System.Text;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public class Itv2AssiocationPersonnel : IBroadcastExecutor
    {
        #region Private Variables

        private IClientComponent _component;
        bool _globalOnly = false;
        private IClientComponent component;
        private static ConcurrentDictionary<string, string> _mPaneltoObjectIDMapFromDB;

        /// <summary>
        /// Static, so every instance shares one map keyed by panel ObjectID. Each constructor call
        /// replaces and refills it, and Execute and GetNextUserIndex read whatever the latest
        /// instance loaded.
        /// </summary>
        private static ConcurrentDictionary<int, IntrusionPanelDataModel> _mValidPaneltoObjectIDMapFromDB;
        #endregion

        #region Constructors

        public Itv2AssiocationPersonnel()
        {
            // A fresh dictionary is created before population, so it is never null when the
            // population step and later lookups run.
            _mValidPaneltoObjectIDMapFromDB = new ConcurrentDictionary<int, IntrusionPanelDataModel>(); ;

            // The panel map is loaded once, at construction. Panels changed afterwards are not
            // reflected until a new instance is built.
            popuplatevalidPanelobject();
        }

        private void popuplatevalidPanelobject()
        {          
            InitializePanelsForUserAssociation();
        }

        /// <summary>
        /// Intializes the Panels to get device id and FW version
        /// </summary>
        private void InitializePanelsForUserAssociation()
        {
            // Clearing first makes each load a full rebuild rather than a merge with entries from
            // an earlier instance.
            _mValidPaneltoObjectIDMapFromDB.Clear();
            // Queries every Itv2IntrusionPanel with no criteria. If the result is not an
            // IDataServiceCollection, the map stays empty and every later lookup misses.
            IDataServiceCollection panels = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof(Itv2IntrusionPanel), null, null) as IDataServiceCollection;
            if (panels != null)
            {
                //disable DSC property so that no data service calls are not made during the iteration
                panels.LoadContainerOnEnumeration = false;

                // Iterate through all panels and create a valid panel map objects
                foreach (Itv2CCurePanel panel in panels)
                {
                    // Only panels that report a firmware version and a positive MaxUsers enter the
                    // map. Any other panel later gets the "should initiate synchronization"
                    // message in Execute, because its lookup returns nothing.
                    if (panel.FirmwareVersion != null && panel.MaxUsers > 0)
                    {
                        // Duplicate ObjectIDs keep the first panel seen. AccessCodelength is
                        // stored so Execute can compare PIN digit counts without reloading the
                        // panel.
                        if (!ValidPanelMapFromDB.ContainsKey(panel.ObjectID))
                        {
                            ValidPanelMapFromDB.Add(panel.ObjectID, new IntrusionPanelDataModel()
                            {
                                DeviceID = panel.ObjectID,
                                AccessCode = panel.AccessCode,
                                PanelAccountNumber = panel.PanelAccountNumber,
                                PanelName = panel.Name,
                                MaxUsers = panel.MaxUsers,
                                AccessCodelength = panel.AccessCode.Length
                            });
                        }
                    }
                }
            }
        }
        #endregion

        #region Implementation of IExecutor
        /// <summary>
        /// The command will display on the popup menu options as
        /// </summary>
        public string DisplayName
        {
            // Menu text comes from the client resource file rather than a literal.
            get { return BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties.Resources.Itv2AssiocationPersonnel; }
        }
        /// <summary>
        /// Needed to provide an icon for the command object, must return an object of type Icon.
        /// </summary>
        public System.Drawing.Icon DisplayIcon
        {
            // No icon is supplied for the menu entry.
            get { return null; }
        }
        /// <summary>
        /// Show a breaker line seperator before or after popup menu option
        /// </summary>
        public bool Separator
        {
            // Requests a separator line next to this entry in the popup menu.
            get { return true; }
        }
        /// <summary>
        /// The command execution dialog.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public object Execute(EventArgs args)
        {
            // Every failure not handled inside is caught at the bottom, logged, and the method
            // still returns null, so callers never see an exception from here.
            try
            {
                // The operator's permission for this command is checked first; without it nothing
                // is shown or changed.
                if (!ClientComponentsManager.TheCurrentOperator.CanExecute(this))
                {
                    return null;
                }

                // With no selected keys there is no panel to work on, so the command silently does
                // nothing.
                if (ClientComponent.DataObjectKeys == null)
                {
                    return null;
                }

                int panelID = 0;
                Form parentForm = null;

                if (System.Windows.Forms.Application.OpenForms.Count > 0)
                {
                    parentForm = System.Windows.Forms.Application.OpenForms[0];
                }

                bool error = false;
                // The progress/error dialog is created up front but only shown once the operator
                // confirms a personnel selection.
                MultipleErrorDialog dlg = new MultipleErrorDialog();
                DateTime startTime = DateTime.Now;
                ObjectKey selectedPanelObjectKey = null;
                string panelName = "";

                // The base filter for the personnel picker excludes template and disabled records.
                // Exclusions for already-linked personnel are appended to it below.
                StringBuilder selectionWhereClause = new StringBuilder("Template = 0 AND Disabled = 0");
                // If several keys were selected, panelID and selectedPanelObjectKey end up holding
                // the last one. ShowOnContextMenu only offers the command when exactly one key is
                // selected.
                foreach (ObjectKey selectedTabObjectKey in ClientComponent.DataObjectKeys)
                {
                    // The panel ID is the first value of the key's object identifier, cast to int.
                    panelID = (int)((object[])((ObjectIdentifier)selectedTabObjectKey).Values)[0];
                    selectedPanelObjectKey = selectedTabObjectKey;

                    //Select all the edgedevices which have valid PersonnelGUID value and add each of them
                    //as exception in the whereClause of the selection control
                    CollectionCriteria criteria = new CollectionCriteria(typeof(Itv2IntrusionUsers), null, null);
                    // Loads every panel user of this panel in a single page (PageSize
                    // int.MaxValue) to find which personnel are already linked.
                    criteria.WhereClause = "DeviceID = ?";
                    criteria.Arguments = new object[] { panelID };
                    criteria.PageNumber = 1;
                    criteria.PageSize = int.MaxValue;

                    DataServiceCollection edgeDeviceCollection =
                        LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(criteria) as DataServiceCollection;
                    if (edgeDeviceCollection != null)
                    {
                        // Panel users with an empty PersonnelGUID are not linked to anyone and are
                        // ignored.
                        Guid[] personnelGuids = edgeDeviceCollection.Cast<Itv2IntrusionUsers>()
                                                                        .Where(u => u.PersonnelGUID != Guid.Empty)
                                                                        .Select(u => u.PersonnelGUID).ToArray<Guid>();

                        for (int index = 0; index < personnelGuids.Length; index++)
                        {
                            Guid personnelGuid = personnelGuids[index];
                            // Each linked person is removed from the picker. Example: two linked
                            // GUIDs a and b produce "Template = 0 AND Disabled = 0 AND GUID != 'a'
                            // AND GUID != 'b'".
                            selectionWhereClause.Append(" AND GUID != '").Append(personnelGuid).Append("'");
                        }
                    }


                }

                // Multi-select picker restricted by the where clause built above. Group and object
                // buttons are turned off, so only individual Personnel rows can be chosen.
                SelectionControl dropTarget = new SelectionControl
                {
                    ObjectsShown = true,
                    EnableToolbar = true,
                    EnableGroupButton = false,
                    EnableObjectsButton = false,
                    FormHelpProvider = new HelpProvider(),
                    FormErrorProvider = new ErrorProvider(),
                    MultiSelect = true,
                    WhereClause = selectionWhereClause.ToString()
                };

                dropTarget.SetCollectionArgs(null);

                // Shows the Personnel picker. Nothing is created unless the operator closes it
                // with OK.
                if (dropTarget.DoSelectionControl(typeof(Personnel)) == DialogResult.OK)
                {

                    // The dialog starts in progress mode with a Stop button standing where OK will
                    // later appear. Its DialogResult is polled in the loop to detect Stop.
                    dlg.EnableCancelButton = true;
                    dlg.CancelButtonText = LanneDex.CrossFire.Client.ClientComponentsFramework.Properties.Resources.Stop;
                    dlg.EnableOKButton = false;
                    dlg.OverLapCancelAndOKButtons = true;

                    // Shown modeless over the first open form (or no owner), so the loop below
                    // keeps running while it is visible.
                    dlg.Show(parentForm);
                    dlg.Text = string.Format(CultureInfo.CurrentCulture, "User association with Personnels", CoreUtilities.GetTranslatedNameFromType(this._component.ObjectClass));

                    // Only a panel key starts the per-person loop. For any other class type the
                    // dialog is simply switched to its finished state.
                    if (selectedPanelObjectKey.ClassType == typeof(Itv2CCurePanel))
                    {
                        //Read Updated Panel object in case it has been updated via server command
                        //Ensures we use the correct values even if object cache has not been updated by client action.
                        Itv2CCurePanel panel = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindObject(selectedPanelObjectKey, false) as Itv2CCurePanel;

                        if (panel != null)
                        {
                            panelName = panel.Name;
                        }

                        System.Diagnostics.Trace.TraceInformation($"User association with Personnels Start: {startTime} for this Panel:{panelName}");

                        // An offline panel only produces a warning. Processing continues and the
                        // users are still created.
                        if (panel != null && panel.OnlineStatus != OnlineStatusEnum.Online)
                        {
                            MessageBox.Show(BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties.Resources.Itv2UserAddingToPanelError, BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties.Resources.ITV2WarningMessage,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                        try
                        {
                            for (int index = 0; index < dropTarget.SelectedCount; index++)
                            {
                                // Pumps the message queue so the dialog repaints and a Stop click
                                // can be registered before the check below.
                                System.Windows.Forms.Application.DoEvents();

                                dlg.Increment();
                                // ItemCount is set to the zero-based index, after Increment
                                // advances the progress display.
                                dlg.ItemCount = index;
                                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                                // Any result other than None, such as Stop, ends the loop. People
                                // already processed keep their panel users.
                                if (dlg.DialogResult != DialogResult.None)
                                {
                                    break;
                                }

                                ListViewItem listItem = dropTarget[index];
                                // The picker row's Tag carries the Personnel key and its Text the
                                // display name used in messages.
                                ObjectKey objectToUpdateKey = listItem.Tag as ObjectKey;
                                string personnelName = listItem.Text;
                                int objectId = (int)((object[])((ObjectIdentifier)objectToUpdateKey).Values)[0];

                                // Association goes ahead unless the panel is at once Synchronized,
                                // has firmware download Success and has import Completed. In that
                                // combined state the "try again later" message at the else branch
                                // is reported for every selected person.
                                if (panel.SynchronizationStatus != PanelSynchronizeStatus.Synchronized || panel.FirmwareDownloadStatus != PanelFirmwareDownloadStatus.Success || panel.ImportStatus != ImportStatusEnum.Completed)
                                {
                                    object[] selectedPersonnelArg = new object[] { objectId };
                                    // The Personnel record is fetched by objectID so DecodedPIN
                                    // and Disabled are read from the stored object.
                                    Personnel selectedPersonnel = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindObject(typeof(Personnel), "objectID = ?", selectedPersonnelArg) as Personnel;
                                    IntrusionPanelDataModel panelDetails;

                                    // A miss leaves panelDetails null and leads to the
                                    // synchronization message at the else branch.
                                    ValidPanelMapFromDB.TryGetValue(panelID, out panelDetails);

                                    if (panelDetails != null)
                                    {
                                        // The PIN must be positive, the person enabled, the PIN's
                                        // digit count equal to the panel access code length, and
                                        // the PIN different from that code. Example: access code
                                        // "1234" accepts 5678 but rejects 1234 (same code) and 123
                                        // (three digits).
                                        if (selectedPersonnel != null && selectedPersonnel.DecodedPIN > 0 && !selectedPersonnel.Disabled && (Convert.ToString(selectedPersonnel.DecodedPIN, CultureInfo.InvariantCulture).Length) == panelDetails.AccessCodelength && Convert.ToString(selectedPersonnel.DecodedPIN, CultureInfo.InvariantCulture) != panelDetails.AccessCode)
                                        {
                                            // A PIN that already belongs to a user on this panel
                                            // is rejected before an index is reserved.
                                            if (!CheckDuplicatUserObject(Convert.ToString(selectedPersonnel.DecodedPIN), panel.ObjectID))
                                            {
                                                // Yields the index as a string plus the panel's
                                                // MaxUsers. MaxUsers is used only to word the limit
                                                // error when no index is available.
                                                if (GetNextUserIndex(Convert.ToInt32(panel.ObjectID), out string userindex, ValidPanelMapFromDB, out int panelMaxusers))
                                                {
                                                    // panelDetails is re-read under the panel's own
                                                    // ObjectID. If it is missing, the person is skipped
                                                    // with no message.
                                                    if (!ValidPanelMapFromDB.TryGetValue(Convert.ToInt32(panel.ObjectID), out panelDetails))
                                                    {
                                                        continue;
                                                    }

                                                    // Returns false instead of throwing when persisting
                                                    // fails, so one failed person does not stop the
                                                    // loop.
                                                    bool status = createItV2User(userindex, selectedPersonnel, panelDetails.PanelName, Convert.ToInt32(panel.ObjectID));

                                                    string msgUsrAssPanel = $"Panel User association for panel-{panel.Name}";
                                                    System.Windows.Forms.TreeNode node = dlg.AddError(msgUsrAssPanel, null);
                                                    // Each person gets a success or failure child node
                                                    // under a per-panel heading node.
                                                    string panelUserStatus = status ? "Panel User association with Personnel -" + personnelName + "- successful" : "Panel User association with Personnel -" + personnelName + "- unsuccessful";
                                                    node.Nodes.Add(panelUserStatus);
                                                    error = status ? false : true;

                                                    System.Diagnostics.Trace.TraceInformation(msgUsrAssPanel);
                                                    System.Diagnostics.Trace.TraceInformation(panelUserStatus);
                                                    // Every branch inside the PIN check ends with
                                                    // continue, so reaching the code after that block
                                                    // means the PIN check itself failed.
                                                    continue;
                                                }
                                                else
                                                {
                                                    string msgErrorUsrAssignToPanel = string.Format("Error in panel user association: user limitation issue for the panel-{0}", panel.Name);
                                                    System.Windows.Forms.TreeNode node = dlg.AddError(msgErrorUsrAssignToPanel, null);
                                                    // When MaxUsers is 0 (panel missing from the map),
                                                    // GetNextUserIndex always fails. That case gets its
                                                    // own wording.
                                                    string msgPanelUserLimitError = (panelMaxusers == 0) ? "Panel User creation is not possible - MaxUsers == 0" : "Panel User creation is not possible - User index is greater than panel.MaxUsers";
                                                    node.Nodes.Add(msgPanelUserLimitError);
                                                    error = true;

                                                    System.Diagnostics.Trace.TraceInformation(msgErrorUsrAssignToPanel);
                                                    System.Diagnostics.Trace.TraceInformation(msgPanelUserLimitError);
                                                    continue;
                                                }
                                            }
                                            else
                                            {
                                                string msgErrorUsrAssignToPanel = string.Format("Error in Panel User association for panel-{0}", panel.Name);
                                                System.Windows.Forms.TreeNode node = dlg.AddError(msgErrorUsrAssignToPanel, null);
                                                string msgErrorDupPinCode = $"Panel User pin duplicated for this personnel-{personnelName}";
                                                node.Nodes.Add(msgErrorDupPinCode);
                                                error = true;

                                                System.Diagnostics.Trace.TraceInformation(msgErrorUsrAssignToPanel);
                                                System.Diagnostics.Trace.TraceInformation(msgErrorDupPinCode);
                                                continue;
                                            }
                                        }

                                        // Reached only when the PIN validation above fails. It
                                        // asks for a PIN update, or reports an invalid personnel
                                        // when the record was not found.
                                        string msgErrorPanelUsrAssign = string.Format("Error in Panel User association for panel -{0}", panel.Name);
                                        System.Windows.Forms.TreeNode nodeError = dlg.AddError(msgErrorPanelUsrAssign, null);
                                        string msg = selectedPersonnel != null ? $"Personnel pin update required for personnel-{selectedPersonnel.Name}" : "Invalid personnel";
                                        nodeError.Nodes.Add(msg);
                                        error = true;

                                        System.Diagnostics.Trace.TraceInformation(msgErrorPanelUsrAssign);
                                        System.Diagnostics.Trace.TraceInformation(msg);
                                    }
                                    else
                                    {
                                        string msgPanelUsrAssignError = string.Format("Error in Panel User association for panel -{0}", panel.Name);
                                        System.Windows.Forms.TreeNode nodeError = dlg.AddError(msgPanelUsrAssignError, null);
                                        // panelDetails is null here, meaning the panel was not in
                                        // the map built at construction.
                                        string firstScanMsg = "Panel should initiate synchronization with CCURE at least once, and then it will..";
                                        nodeError.Nodes.Add(firstScanMsg);
                                        error = true;

                                        System.Diagnostics.Trace.TraceInformation(msgPanelUsrAssignError);
                                        System.Diagnostics.Trace.TraceInformation(firstScanMsg);
                                    }
                                }
                                else
                                {
                                    string msgPanelBusyError = string.Format("Error in Panel User association for panel -{0}", panel.Name);
                                    System.Windows.Forms.TreeNode nodeError = dlg.AddError(msgPanelBusyError, null);
                                    // The panel is in the combined synchronized, firmware-success
                                    // and import-completed state, so no user is created for this
                                    // person.
                                    string panelBusyMsg = "Panel synchronization, firmware download, or import process. Please try again later.";
                                    nodeError.Nodes.Add(panelBusyMsg);
                                    error = true;

                                    System.Diagnostics.Trace.TraceInformation(msgPanelBusyError);
                                    System.Diagnostics.Trace.TraceInformation(panelBusyMsg);
                                }
                            }
                        }
                        catch (DataServiceException exception)
                        {
                            // A data-service failure ends the whole loop. Only its message is
                            // added, and the remaining people are not processed.
                            dlg.AddError(exception.Message, null);
                            if (!error)
                            {
                                error = true;
                            }
                        }
                    }

                    // The cursor is restored and the dialog switched from Stop to OK, so the
                    // operator can close it and review the results.
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    dlg.EnableCancelButton = false;
                    dlg.EnableOKButton = true;

                    DateTime endTime = DateTime.Now;
                    System.Diagnostics.Trace.TraceInformation($"User association with Personnels End: {endTime} for this Panel:{panelName}");

                    // Elapsed time covers the whole command, including time spent in the picker.
                    TimeSpan totalTimeTaken = endTime - startTime;
                    System.Diagnostics.Trace.TraceInformation($"User association with Personnels Diff: {totalTimeTaken} for this Panel:{panelName}");
                }
            }
            catch (Exception ex)
            {
                // Unexpected exceptions are traced and written to the Windows event log. The user
                // sees nothing beyond what the dialog already shows.
                System.Diagnostics.Trace.TraceInformation($"User association with Personnels", ex.Message);
                System.Diagnostics.EventLog.WriteEntry("User association with Personnels.Execute() ", ex.Message);
            }
            return null;
        }
        /// <summary>
        /// The client execute dialog. Only implemented because
        /// the IExecutor interface needs to be implemented.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void Execute(Object sender, EventArgs args)
        {
            // Forwards to the single-argument overload, which returns null in every path.
            Execute(args);
        }

        /// <summary>
        /// Tells Client when to display the menu based on the panel objects selected and the certain property
        /// values of the Panel objects (selected).
        /// </summary>
        public bool ShowOnContextMenu
        {
            get
            {
                // The command is offered only for exactly one selected object.
                if (ClientComponent.DataObjectKeys == null || ClientComponent.DataObjectKeys.Count != 1)
                {
                    return false;
                }

                // Both Personnel system variables, UseCCureAsMasterUser and
                // UseGeneralPINForPINOnly, must be true for the command to appear.
                if (!CCureSystemVariables.GetSystemVariableBool("Personnel", "UseCCureAsMasterUser") ||
                    !CCureSystemVariables.GetSystemVariableBool("Personnel", "UseGeneralPINForPINOnly"))
                {
                    return false;
                }

                foreach (ObjectKey selectedTabObjectKey in ClientComponent.DataObjectKeys)
                {
                    if (selectedTabObjectKey.ClassType == typeof(Itv2CCurePanel))
                    {
                        // Reads the panel from the server (not the cache) so the statuses below
                        // are current.
                        Itv2CCurePanel panel = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindObject(selectedTabObjectKey, false) as Itv2CCurePanel;

                        // Missing or disabled panels never show the command.
                        if (panel == null || !panel.Enabled)
                        {
                            return false;
                        }

                        // The menu is hidden while the panel is synchronizing, synchronized,
                        // importing or imported, or downloading or updated with firmware. It is
                        // shown only when none of these six states holds.
                        if (panel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing || panel.SynchronizationStatus == PanelSynchronizeStatus.Synchronized ||
                            panel.ImportStatus == ImportStatusEnum.Completed || panel.ImportStatus == ImportStatusEnum.Running ||
                            panel.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Download || panel.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Success)
                        {
                            return false;
                        }

                        return true;
                    }
                    else if (selectedTabObjectKey.ClassType == typeof(Group))
                    {
                        //Handle this part for Per tab menu options. Ideally would need to iterate all
                        //the panels in the selection and see if all of them satisfy the criteria of the
                        //menu option.
                        return ClientUtility.CanShowInContextMenuForPanelGroup(selectedTabObjectKey);
                    }
                }
                // Any other selected class type hides the command.
                return false;
            }
        }

        public IClientComponent ClientComponent
        {
            get { return _component; }
            set
            {
                // The value is stored before the null check, so a null assignment leaves the field
                // null and then throws ArgumentException.
                _component = value;

                if (_component == null)
                {
                    throw new ArgumentException("ClientComponent");
                }
            }
        }
        #endregion

        #region Implementation of IBroadcastExecutor Interface
        /// <summary>
        /// Notify all subscribers that new action has been invoked
        /// Fires when the menu command is executed.
        /// Here we pass the ObjectKey and client component type the command should apply to.
        /// </summary>
        public event EventHandler<BroadcastExecutorEventArgs> ExecuteInvoked;
        #endregion

        /// <summary>
        /// Creates ccure us user.
        /// </summary>
        /// <param name="userindex">The userindex.</param>
        /// <param name="userSelectedPersonnel">The user selected personnel.</param>
        /// <param name="PanelName">Name of the panel.</param>
        /// <returns></returns>
        private bool createItV2User(string userindex, Personnel userSelectedPersonnel, string PanelName, int PanelObjectID)
        {
            try
            {
                int CCureUserIndex = -1;
                // The new user is created through the server connection. If it does not come back
                // as an Itv2CCureUser, nothing is saved and false is returned.
                Itv2CCureUser user = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.CreateObject(typeof(Itv2CCureUser)) as Itv2CCureUser;
                if (user != null)
                {
                    // A userindex that does not parse leaves CCureUserIndex at 0, which is then
                    // written as the user's index.
                    Int32.TryParse(userindex, out CCureUserIndex);
                    user.UserIndex = CCureUserIndex;
                    // The plain PIN is assigned here. The stored UserPin is compared in encrypted
                    // form in CheckDuplicatUserObject.
                    user.UserPin = userSelectedPersonnel.DecodedPIN.ToString();
                    // Every optional privilege flag is switched off, so the new panel user gets
                    // only an enabled PIN.
                    user.IsOneTimeUse = false;
                    user.IsBellSquack = false;
                    user.IsDuressCode = false;
                    user.IsRemoteAccess = false;
                    user.IsSupervisor = false;
                    user.IsZoneBypass = false;
                    user.Enabled = true;
                    // Name format is Last_First_Panel_Index. Example: last "Smith", first "Ann",
                    // panel "Lobby", index 4 gives "Smith_Ann_Lobby_4".
                    string userName = string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2}_{3}", userSelectedPersonnel.LastName , userSelectedPersonnel.FirstName, PanelName, CCureUserIndex);
                    user.Name = userName;
                    user.DeviceID = PanelObjectID;
                    // Linking PersonnelGUID is what makes Execute exclude this person from the
                    // picker next time.
                    user.PersonnelGUID = userSelectedPersonnel.GUID;
                    user.SystemContact = false;
                    // True is returned only after the persist call completes. Data-service and
                    // other exceptions are traced and turned into false.
                    LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.PersistObject(user, null);
                    return true;
                }
            }
            catch (DataServiceException)
            {
                System.Diagnostics.Trace.TraceInformation(" ImportUserDataAccessHelper : createItV2User : DataServiceException");
            }
            catch (Exception)
            {
                System.Diagnostics.Trace.TraceInformation(" ImportUserDataAccessHelper : createItV2User : Exception");
            }
            return false;
        }

        /// <summary>
        /// Checks the duplicat user object.
        /// </summary>
        /// <param name="userCode">The user code.</param>
        /// <param name="panelId">The device (panel) id.</param>
        /// <returns></returns>
        private static bool CheckDuplicatUserObject(string userCode, int panelId)
        {
            // The database UserPin is matched against the encrypted PIN, so the plain code is
            // encrypted with the same engine before querying.
            string encryptedUserCode = EncryptDecryptEngine.Encrypt(userCode, true);
            // The query is scoped to one panel; the same PIN on a different panel is not counted
            // as a duplicate.
            CollectionCriteria criteria = new CollectionCriteria(typeof(Itv2IntrusionUsers), null, null)
            {
                WhereClause = "UserPin = ? and DeviceID = ?",
                Arguments = new object[] { encryptedUserCode, panelId },
                PageNumber = 1,
                PageSize = Int32.MaxValue
            };

            List<string> duplicateUserNames = new List<string>();

            int objectId = 0;
            // The ObjectID filter below drops only a row whose ID equals int.MinValue.
            objectId = int.MinValue;

            DataServiceCollection list = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(criteria) as DataServiceCollection;
            if (list != null && list.Count > 0)
            {
                // Distinct stored PINs are collected, but only whether any exist decides the
                // result.
                foreach (Itv2IntrusionUsers existingUserObject in list.Cast<Itv2IntrusionUsers>().Cast<Itv2IntrusionUsers>().Where(pType => pType.ObjectID != objectId))
                {
                    if (!duplicateUserNames.Contains(existingUserObject.UserPin)) duplicateUserNames.Add(existingUserObject.UserPin);
                }
                // The collection is disposed only when it held rows.
                list.Dispose();
            }

            // Any matching row on this panel makes the PIN a duplicate.
            if (duplicateUserNames.Any())
            {
                System.Diagnostics.Trace.TraceInformation(string.Format(CultureInfo.InvariantCulture, "Duplicate Access code exists for User for the Panel",new object[0]));
                return true;
            }
            return false;
        }

        public IDictionary<int, IntrusionPanelDataModel> ValidPanelMapFromDB
        {
            get { return _mValidPaneltoObjectIDMapFromDB; }
            // The setter casts, so assigning any IDictionary that is not a ConcurrentDictionary
            // throws InvalidCastException.
            set { _mValidPaneltoObjectIDMapFromDB = (ConcurrentDictionary<int, IntrusionPanelDataModel>)value; }
        }

        /// <summary>
        /// Gets the next user index.
        /// </summary>
        /// <param name="panelID">The panel identifier.</param>
        /// <param name="userindex">The userindex.</param>
        /// <param name="ValidPanelMapFromDB">The valid panel map from database.</param>
        /// <param name="panelMaxusers">The panel maxusers.</param>
        /// <returns></returns>
        internal static bool GetNextUserIndex(int panelID, out string userindex, IDictionary<int, IntrusionPanelDataModel> ValidPanelMapFromDB, out int panelMaxusers)
        {
            // Outputs start empty/0, so a false return leaves userindex empty and panelMaxusers 0
            // unless the panel was found in the map.
            userindex = string.Empty;
            panelMaxusers = 0;
            int PanelId = panelID;
            CollectionCriteria collectionCriteria = new CollectionCriteria(typeof(Itv2IntrusionUsers), null, null)
            {
                WhereClause = "DeviceID = ?",
                Arguments = new object[] { PanelId },
                PageNumber = 1,
                PageSize = Int32.MaxValue
            };
            // Loads every existing user index on the panel in a single page.
            DataServiceCollection dataService = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(collectionCriteria) as DataServiceCollection;
            if (dataService != null)
            {
                // Enumeration then uses the rows already returned, without a data-service call per
                // element.
                dataService.LoadContainerOnEnumeration = false;
            }
            // List of Panel Users indexed
            List<int> usersindexedinPanel = dataService
                .Select(item => item as Itv2IntrusionUsers)
                .ToList()
                .Select(user => user.UserIndex)
                .ToList();
            IntrusionPanelDataModel panelDetail;

            // A panel missing from the map keeps panelMaxusers at 0. The test below then compares
            // Count with -1 and always fails.
            if (ValidPanelMapFromDB.TryGetValue(panelID, out panelDetail))
            {
                panelMaxusers = panelDetail.MaxUsers;                
            }                       
              // Assign the lowest Integer value available that is not exist.            
            if (usersindexedinPanel.Count < panelMaxusers - 1)
            {

                // Candidates are panelMaxusers + 1 consecutive integers starting at 2, and the
                // smallest one not in use is taken. Example: MaxUsers 10 with indexes {2,3,5}:
                // Count 3 < 9, candidates 2..12, result 4.
                int firstAvailable = (Enumerable.Range(2, panelMaxusers + 1)
                                                        .Except(usersindexedinPanel))
                                                        .First();

                // Formatted with the invariant culture so createItV2User can parse it back with
                // Int32.TryParse.
                userindex = firstAvailable.ToString(CultureInfo.InvariantCulture);
                
                
                return true;
            }
            return false;
        }

        /// <summary>
        /// Immutable holder pairing a Clearance with a start and end date. All three values are set
        /// only through the constructor.
        /// </summary>
        [CLSCompliant(false)]
        public class ExpiringClearance
        {
            #region Properties

            public Clearance Clearance { get; private set; }

            public DateTime StartDate { get; private set; }

            public DateTime EndDate { get; private set; }

            #endregion
            #region Constructors

            public ExpiringClearance(Clearance clearance, DateTime startDate, DateTime endDate)
            {
                Clearance = clearance;
                StartDate = startDate;
                EndDate = endDate;
            }

            #endregion
        }
    }
}
