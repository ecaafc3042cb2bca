/*
 * Provides a Windows Forms editor panel for one floor (landing) record, hosted by a client
 * framework that calls its builder and event interfaces. The host assigns the record through
 * DataObject, which stores it in _lanlaVelFloor and binds it so that txtFloorIndex edits
 * LandingIndex. On load the control fills labels from resources and queries the server for three
 * things: the parent elevator system, this landing's kiosks with their door and landing-matrix
 * names, and the stored override status. It also syncs the parent form's maintenance-mode
 * checkbox. On Saving it checks the landing index for range and for uniqueness within the elevator
 * system. When the floor was modified it rewrites the landing byte inside each kiosk's packed
 * index, and it copies the checkbox state back to the record.
 */
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Client.BelreRen;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Elevator.Helper;
using BRAVEBEX.Enterprise.Objects.LanlaVel;
using Console = System.Console;
using Control = System.Windows.Forms.Control;
using TextBox = LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox;
using FloorStatus = BRAVEBEX.Enterprise.Common.ElevatorObjects.FloorStatus;


namespace BRAVEBEX.Enterprise.Client.BelreRen
{
    /// <summary>
    /// This Component represents a TK CCURE Floor object
    /// </summary>
    public class BelreRenFloorEditor : System.Windows.Forms.UserControl, IClientComponentControlBuilder, IClientComponentControlEvents, ISupportedCommonTabs
    {
        // Trace switch for this client integration
        public static readonly TraceSwitch _tKFloorClientTraceSwitch = new TraceSwitch("BelreRenFloorEditor Integration", "BelreRenES Integration Trace switch");

        // Error handler
        internal static ErrorLogger _errorHandler = new ErrorLogger(true);
        /// <summary>
        /// The floor record being edited; the host sets it through DataObject or TKCCUREFloor
        /// before Load, and the loading, validation and save steps read and update it.
        /// </summary>
        private BRAVEBEX.Enterprise.Objects.LanlaVel.LanlaVelFloor _lanlaVelFloor;
        /// <summary>
        /// Not created by this control: Load looks it up by name among the parent form's direct
        /// child controls, and Saving copies its Checked state back into the record.
        /// </summary>
        private System.Windows.Forms.CheckBox maintenanceModeCheckBox;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControlFloor;
        private System.Windows.Forms.TabPage tabGeneralPage;
        private System.Windows.Forms.Label lblFloorIndex;
        private System.Windows.Forms.Label lblElevatorSystem;
        private System.Windows.Forms.ToolTip TKFloortoolTip;
        /// <summary>
        /// Receives the data object in the DataObject setter; txtFloorIndex binds its Text to the
        /// record's LandingIndex property through it.
        /// </summary>
        private System.Windows.Forms.BindingSource TKFloorbindingSource;
        /// <summary>
        /// Shows validation messages next to txtFloorIndex; ClearErrors resets it at the start of
        /// each save.
        /// </summary>
        private System.Windows.Forms.ErrorProvider TKFloorerrorProvider;
        private System.Windows.Forms.HelpProvider TKFloorhelpProvider;
        /// <summary>
        /// Read-only grid filled by SetKioskMap, one row per kiosk, in the column order KioskID,
        /// KioskName, DoorName, LandingMatrix.
        /// </summary>
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView dataGridViewKioskMapping;
        private TextBox txtFloorIndex;
        private TextBox txtElevatorSystem;
        private System.Windows.Forms.DataGridViewTextBoxColumn KioskName;
        private System.Windows.Forms.DataGridViewTextBoxColumn DoorName;
        private System.Windows.Forms.DataGridViewTextBoxColumn LandingMatrix;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox groupBoxTKFloorKioskMap;
        private System.Windows.Forms.DataGridViewTextBoxColumn KioskID;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TabPage tabOverrideStatusPage;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private TextBox txtOverrideStatus;
        private System.Windows.Forms.Label lblOverrideStatus;


        #region Properties

        /// <summary>
        /// This property retrieves the TK CCURE floor object associated with
        /// this custom control.
        /// </summary>
        public LanlaVelFloor TKCCUREFloor
        {

            get
            {
                return this._lanlaVelFloor;
            }

            set
            {
                // Unlike the DataObject setter, this replaces only the field and leaves
                // TKFloorbindingSource on whatever data source it already had.
                this._lanlaVelFloor = value;
            }
        }

        #endregion


        #region Event Handling


        /// <summary>
        /// This event is raised when this custom control is loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BelreRenFloorEditor_Load(object sender, EventArgs e)
        {
            // Any exception from initialization or the permission checks is logged and traced in
            // the catch below, so the control is still shown when lookups fail.
            try
            {
                // Runs first so labels and server lookups finish before the checkbox is touched;
                // it needs _lanlaVelFloor to be assigned already.
                InitializeControls();

                // The component registered for the floor type supplies the type name for both
                // permission checks; the operator must be allowed both the on and the off command
                // on this floor's key, and having only one of them leaves the checkbox disabled.
                IClientComponent clientComponent = ClientComponentsManager.GetComponent(typeof(LanlaVelFloor));

                //if can execute toggle maintenance mode on and off
                if (ClientComponentsManager.TheCurrentOperator.CanDo(clientComponent.GetType().ToString(), MaintenanceModeOnExecutor.MenuID, _lanlaVelFloor.ObjectKey) &&
                ClientComponentsManager.TheCurrentOperator.CanDo(clientComponent.GetType().ToString(), MaintenanceModeOffExecutor.MenuID, _lanlaVelFloor.ObjectKey))
                {
                    // Looking up a control by name returns null when the parent form has no direct
                    // child with that name, which is why the result is checked before use.
                    maintenanceModeCheckBox = this.ParentForm.Controls["checkBoxMaintenanceMode"] as System.Windows.Forms.CheckBox;
                    if (maintenanceModeCheckBox != null)
                    {
                        MaintenanceModeUtilities.EnableCheckBox(maintenanceModeCheckBox);
                        // Both branches show the record's current maintenance state, so Saving
                        // writes back the same value unless the user changes it.
                        maintenanceModeCheckBox.Checked = _lanlaVelFloor.MaintenanceMode;
                    }
                }
                else //disable the checkbox
                {
                    maintenanceModeCheckBox = this.ParentForm.Controls["checkBoxMaintenanceMode"] as System.Windows.Forms.CheckBox;
                    MaintenanceModeUtilities.DisableCheckBox(maintenanceModeCheckBox);
                    if (maintenanceModeCheckBox != null)
                    {
                        maintenanceModeCheckBox.Checked = _lanlaVelFloor.MaintenanceMode;
                    }
                }

            }
            catch (System.Exception ex)
            {
                string sEvent = String.Format(CultureInfo.InvariantCulture, "Exception: BelreRenFloorEditor.BelreRenFloorEditor_Load().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(sEvent, EventLogEntryType.Error);
                System.Diagnostics.Trace.WriteLine(_tKFloorClientTraceSwitch.TraceVerbose, sEvent);
            }

        }
        #endregion Event Handling

        #region Private methods

        /// <summary>
        /// Initialize labels on controls
        /// </summary>
        private void InitializeControls()
        {
            try
            {
                // The landing index can be typed only while the record is new; for any other state
                // the box is disabled.
                if (_lanlaVelFloor.State != ObjectState.OS_NEW)
                {
                    txtFloorIndex.Enabled = false;
                }

                // Uses the trace switch defined on BelreRenESEditor rather than this class's own
                // _tKFloorClientTraceSwitch.
                System.Diagnostics.Trace.WriteLine(BelreRenESEditor._drateNexClientTraceSwitch.TraceVerbose, String.Format(CultureInfo.InvariantCulture, "Enter: BelreRenFloorEditor.InitializeControls()"));

                //Initialize General Tab
                lblElevatorSystem.Text = Properties.Resources.TK_Floor_lblElevatorSystem;
                lblFloorIndex.Text = Properties.Resources.TK_Floor_lblFloorIndex;
                tabGeneralPage.Text = Properties.Resources.TK_TAB_General;
                KioskID.HeaderText = Properties.Resources.TK_KioskID;
                KioskName.HeaderText = Properties.Resources.TK_KioskName;
                DoorName.HeaderText = Properties.Resources.DoorName;
                LandingMatrix.HeaderText = Properties.Resources.TK_LandingMatrixHeader;
                groupBoxTKFloorKioskMap.Text = Properties.Resources.TK_KioskMap;
                tabOverrideStatusPage.Text = Properties.Resources.TK_Landing_tabOverrideStatusPage;
                lblOverrideStatus.Text = Properties.Resources.lblOverrideStatus;
                // ToolTip
                TKFloortoolTip.SetToolTip(txtFloorIndex, Properties.Resources.TK_LandingIndexToolTipText);

                // Elevator system
                SetElevatorSystemName();
                // SetElevatorSystemName runs before this and fills ElevatorGUID for the later
                // uniqueness check. A DataServiceException that a helper rethrows reaches the
                // catch below and skips the helpers after it, while other exceptions are swallowed
                // inside each helper.
                SetKioskMap();
                SetOverrideStatus();
            }
            catch (System.Exception ex)
            {
                string sEvent = String.Format(CultureInfo.InvariantCulture, "Exception: BelreRenFloorEditor.InitializeControls().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(sEvent, EventLogEntryType.Error);
                System.Diagnostics.Trace.WriteLine(_tKFloorClientTraceSwitch.TraceVerbose, sEvent);
            }

        }

        /// <summary>
        /// Set elevator system name
        /// </summary>
        private void SetElevatorSystemName()
        {
            try
            {
                //TK - Retrieve Elevator System 
                int ElevatorParentID = _lanlaVelFloor.ParentObjectID;
                // The parent elevator system is found by matching its ObjectID to the floor's
                // ParentObjectID.
                string whereClause = "ObjectID = ?";
                object[] whereValues = new object[] { ElevatorParentID };
                ClientServerConnection.Instance.FindCollection(typeof(LanlaVelES), whereClause, whereValues);
                // A null result, when no system matches, leaves the text box empty and the floor's
                // elevator fields unchanged.
                LanlaVelES parentES = ClientServerConnection.Instance.FindObject(typeof(LanlaVelES), whereClause, whereValues) as LanlaVelES;

                if (parentES != null)
                {
                    txtElevatorSystem.Text = parentES.Name;
                    // Copying the GUID, partition and object ID onto the floor gives
                    // ValidateLandingIndex the ElevatorGUID it filters on and sets the floor's
                    // PartitionID to the system's.
                    _lanlaVelFloor.ElevatorGUID = parentES.GUID;
                    _lanlaVelFloor.PartitionID = parentES.PartitionID;
                    _lanlaVelFloor.ElevatorObjectID = parentES.ObjectID;
                }
            }
            catch (DataServiceException ex)
            {
                string sEvent = String.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
                // Data-service failures go up to InitializeControls, which logs them; any other
                // exception ends here without being logged.
                throw ex;
            }
            catch (System.Exception ex)
            {
                string sEvent = String.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
            }
        }
      

        /// <summary>
        /// This method populates the rows in the kiosk name and door name list
        /// </summary>
        private void SetKioskMap()
        {
            try
            {
                //open Kiosk object based on LandingGUID filter
                System.Guid LandingObjectGUID = _lanlaVelFloor.GUID;
                // Kiosks belong to this floor through their LandingGUID, which is matched against
                // the floor's own GUID.
                string whereClause = "LandingGUID = ?";
                object[] whereValues = new object[] { LandingObjectGUID };
                DataServiceCollection KioskCollection = ClientServerConnection.Instance.FindCollection(typeof(LanlaVelKiosk), whereClause, whereValues) as DataServiceCollection;

                // Rows are collected first and added to the grid only after every kiosk has been
                // resolved, so an exception during any lookup leaves the grid without rows from
                // this call.
                object[] kioskViewRelationship = new object[KioskCollection.Count];
                int index = 0;
                foreach (LanlaVelKiosk kiosk in KioskCollection)
                {
                    //open DefaultLandingMatrix object to get the landing matrix name
                    string whereClauseDefaultLandingMatrix = "ObjectID = ?";
                    object[] whereValuesDefaultLandingMatrix = new object[] { kiosk.DefaultLandingMatrixID };
                    string defaultLandingMatrixName = "";
                    // A missing landing matrix leaves its column as an empty string instead of
                    // failing the row.
                    LanlaVelDefaultLandingMatrix DefaultLandingMatrix = ClientServerConnection.Instance.FindObject(typeof(LanlaVelDefaultLandingMatrix), whereClauseDefaultLandingMatrix, whereValuesDefaultLandingMatrix) as LanlaVelDefaultLandingMatrix;
                    if (DefaultLandingMatrix != null)
                    {
                        defaultLandingMatrixName = DefaultLandingMatrix.Name;
                    }

                    //open IStarDoor object to get the door name
                    string whereClauseDoor = "ObjectID = ?";
                    // DoorName is a key/value collection whose first value is read as the door's
                    // object ID; an empty collection throws here and ends the whole map.
                    object[] whereValuesDoor = new object[] { kiosk.DoorName.Values[0] };//because of first kvp is the door object id
                    DataServiceObject DoorObj = ClientServerConnection.Instance.FindObject(typeof(iStarDoor), whereClauseDoor, whereValuesDoor) as DataServiceObject;
                    string DoorName = "";
                    if (DoorObj != null)
                    {
                        // The door column shows whatever ToString returns for the fetched object.
                        DoorName = DoorObj.ToString();
                    }
                    // The array order must match the grid's column order set in
                    // InitializeComponent: KioskID, KioskName, DoorName, LandingMatrix.
                    string[] row = new string[] { GetKioskID(kiosk.KioskIndex), kiosk.Name, DoorName, defaultLandingMatrixName };

                    kioskViewRelationship[index] = row;
                    index += 1;

                }

                foreach (string[] rows in kioskViewRelationship)
                {
                    dataGridViewKioskMapping.Rows.Add(rows);
                }
                KioskCollection.Dispose();

            }

            catch (DataServiceException ex)
            {
                string sEvent = String.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
                // As in SetElevatorSystemName, data-service errors go up to InitializeControls and
                // all other exceptions are dropped.
                throw ex;
            }
            catch (System.Exception ex)
            {
                string sEvent = String.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
            }
        }
        /// <summary>
        /// Set the Kiosk's id based on objectid of _lanlaVelKiosk
        /// </summary>
        /// <param name="objectID"></param>
        /// <returns></returns>
        private string GetKioskID(Int32 objectID)
        {
            // BitConverter returns the bytes in machine order; on a little-endian machine
            // newBytes[3] is the most significant byte. Bytes 3, 2 and 1 are printed as decimal
            // numbers and byte 0 is turned into a side name. For example, 0x0A050200 yields
            // "10:5:2:" followed by GetKioskSide of 0.
            byte[] newBytes = BitConverter.GetBytes(objectID);
            return newBytes[3].ToString() + ":" + newBytes[2].ToString() + ":" + newBytes[1].ToString() + ":" + GetKioskSide((KIOSK_SIDE)newBytes[0]);
        }
        /// <summary>
        /// Set KioskSide Option
        /// </summary>
        /// <param name="KioskSide"></param>
        /// <returns></returns>
        private string GetKioskSide(KIOSK_SIDE KioskSide)
        {
            // Only the FRONT and REAR values get a name; any other byte value, including one with
            // no enum member, shows as "None".
            if (KIOSK_SIDE.FRONT == KioskSide)
                return "Front";
            else if (KIOSK_SIDE.REAR == KioskSide)
                return "Rear";
            else
                return "None";
        }
        #endregion Private methods

        #region Constructor


        /// <summary>
        /// InitializeComponent also attaches the Load handler; the host must assign DataObject
        /// before the control is shown, because Load reads _lanlaVelFloor.
        /// </summary>
        public BelreRenFloorEditor()
        {
            // This call is required by the Windows Forms designer.
            InitializeComponent();


        }

        #endregion


        #region IClientComponentControlBuilder Members

        /// <summary>
        /// Specifies optional behaviors that will be applied to this custom control.
        /// </summary>
        public ClientComponentFormBehavior Behavior
        {
            get
            {

                // A new settings object is built on every read, so changes a caller makes to one
                // instance are not kept.
                ClientComponentFormBehavior clientComponentBehavior = new ClientComponentFormBehavior();
                clientComponentBehavior.ShowDefaultControls = true;
                clientComponentBehavior.ShowToolBar = true;
                clientComponentBehavior.ShowSaveAndNew = false;
                clientComponentBehavior.PartitionEnabled = true;
                clientComponentBehavior.Sizable = false;
                clientComponentBehavior.ShowCreateCopy = false;
                clientComponentBehavior.ShowMaintenanceMode = true;
                return clientComponentBehavior;

            }
        }

        /// <summary>
        /// Gets the BindingSource for this custom control
        /// </summary>
        public BindingSource ComponentBindingSource
        {
            get
            {
                return TKFloorbindingSource;
            }
        }

        /// <summary>
        /// Gets the ErrorProvider for this custom control
        /// </summary>
        public ErrorProvider ComponentErrorProvider
        {
            get
            {
                return TKFloorerrorProvider;
            }
        }

        /// <summary>
        /// Gets the HelpProvider for this custom control.
        /// </summary>
        public HelpProvider ComponentHelpProvider
        {
            get
            {
                return TKFloorhelpProvider;
            }
        }

        /// <summary>
        /// Gets the ToolTip for this custom control.
        /// </summary>
        public ToolTip ComponentToolTip
        {
            get
            {
                return TKFloortoolTip;
            }
        }

        /// <summary>
        /// Gets the DataObject for this custom control.
        /// </summary>
        public IDataServiceObject DataObject
        {
            get
            {
                // Returns the field, which is null when the last value assigned was not a
                // LanlaVelFloor.
                return _lanlaVelFloor;
            }
            set
            {
                // The binding source always receives the value. The field becomes null if the
                // value is not an LanlaVelFloor.
                _lanlaVelFloor = value as LanlaVelFloor;
                TKFloorbindingSource.DataSource = value;
            }
        }

        /// <summary>
        /// Gets the HelpKeyword for this custom control.
        /// </summary>
        public string HelpKeyWord
        {
            get
            {
                // This topic path is looked up inside the help file named by HelpNameSpace.
                return "Chapter5/TK_Landing_DB.htm";
            }
        }

        /// <summary>
        /// Gets the HelpNameSpace for this custom control.
        /// </summary>
        public string HelpNameSpace
        {
            get
            {
                return @"help\TK.chm";
            }
        }



        /// <summary>
        /// This method is called when a user cancels editing on this control
        /// This is the place where a component should specify how to cancel its data.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The EventArgs</param>
        public void Canceled(object sender, EventArgs args)
        {
            // Only traces entry; this control reverts nothing on cancel.
            System.Diagnostics.Trace.WriteLine(_tKFloorClientTraceSwitch.TraceVerbose, String.Format(CultureInfo.InvariantCulture, "Enter: BelreRenFloorEditor.Canceled()"));

        }

        /// <summary>
        /// This method is called by CrossFire after an object that uses this Custom Control has been saved.
        /// This is the place where a component should implement what needs to be done after the data has been saved.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The SaveObjectEventArgs</param>
        public void Saved(object sender, SaveObjectEventArgs args)
        {
            // Only traces entry; no work is done here after a save.
            System.Diagnostics.Trace.WriteLine(_tKFloorClientTraceSwitch.TraceVerbose, String.Format(CultureInfo.InvariantCulture, "Enter: BelreRenFloorEditor.Saved()"));
        }

        /// <summary>
        /// This method is called when a user operates the Save & Close toolbar button on this control
        /// This is the place where a component should implements its own specilized validation.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The SaveObjectEventArgs</param>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine(_tKFloorClientTraceSwitch.TraceVerbose, String.Format(CultureInfo.InvariantCulture, "Enter: BelreRenFloorEditor.Saving()"));

                // Errors from an earlier save attempt are cleared before validation sets new ones.
                ClearErrors();
                // Validate TextBoxes, Fields, etc.
                // if form isn't valid stop saving
                if (!ValidateLandingIndex())
                {
                    // Setting Cancel stops the host from saving; the error provider already shows
                    // the reason.
                    args.CancelArgs.Cancel = true;
                    return;
                }
                // Kiosk indexes are rewritten only for a modified floor; a new floor's kiosks are
                // not touched here.
                if (_lanlaVelFloor.State == ObjectState.OS_MODIFIED)
                {

                    //open Kiosk object based on LandingGUID filter
                    System.Guid LandingObjectGUID = _lanlaVelFloor.GUID;
                    string whereClause = "LandingGUID = ?";
                    object[] whereValues = new object[] { LandingObjectGUID };
                    DataServiceCollection KioskCollection = ClientServerConnection.Instance.FindCollection(typeof(LanlaVelKiosk),
                        whereClause, whereValues) as DataServiceCollection;
                    object[] kioskViewRelationship = new object[KioskCollection.Count];

                    foreach (LanlaVelKiosk kiosk in KioskCollection)
                    {

                        // Same byte order as in GetKioskID: on a little-endian machine newBytes[3]
                        // is the top byte.
                        byte[] newBytes = BitConverter.GetBytes(kiosk.KioskIndex);

                        // Builds "b3:landing:b1:b0", which replaces byte 2 with the floor's
                        // LandingIndex and keeps the other bytes. For example, index 0x0A050201
                        // with LandingIndex 7 gives "10:7:2:1", which SetKioskID turns back into
                        // 0x0A070201. A landing index above 255 makes byte.Parse throw, and the
                        // catch below then cancels the save.
                        string kioskIndex = newBytes[3].ToString() + ":" + _lanlaVelFloor.LandingIndex.ToString() + ":" + newBytes[1].ToString() + ":" + newBytes[0].ToString();
                        kiosk.KioskIndex = SetKioskID(kioskIndex);
                        // Each rewritten kiosk is marked as initializing and added to the floor's
                        // Container together with the floor.
                        kiosk.CommunicationStatus = CommunicationStateEnum.CommonInitializing;
                        _lanlaVelFloor.Container.Add(kiosk);
                    }



                }
                _lanlaVelFloor.LandingIndex = _lanlaVelFloor.LandingIndex;

                //save the maintenance property
                _lanlaVelFloor.MaintenanceMode = maintenanceModeCheckBox.Checked;

            }
            catch (System.Exception ex)
            {
                // Exceptions here are logged and the save is cancelled.
                args.CancelArgs.Cancel = true;
                string sEvent = String.Format(CultureInfo.InvariantCulture, "Exception: BelreRenFloorEditor.Saving().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(sEvent, EventLogEntryType.Error);
                System.Diagnostics.Trace.WriteLine(_tKFloorClientTraceSwitch.TraceVerbose, sEvent);
            }

        }
        /// <summary>
        /// Set the Kiosk's id based on ObjectID of _lanlaVelKiosk
        /// </summary>
        /// <param name="kioskID"></param>
        /// <returns></returns>
        private Int32 SetKioskID(string kioskID)
        {
            // Expects four colon-separated decimal parts, each from 0 to 255. Fewer parts throw
            // IndexOutOfRangeException, and a part that is out of range or not numeric makes
            // byte.Parse throw.
            string[] splitString = kioskID.Split(':');
            byte[] ReverseBytes = new byte[4];
            for (int index = 0; index < 4; index++)
            {
                // Parts are stored in reverse, so the first part becomes ReverseBytes[3], matching
                // the order in which GetKioskID and Saving read bytes; "10:7:2:1" gives the bytes
                // {1, 2, 7, 10}.
                ReverseBytes[index] = byte.Parse(splitString[3 - index]);
            }
            // ToInt32 uses machine byte order, like BitConverter.GetBytes, so splitting and
            // rebuilding an index round-trips on the same machine.
            return BitConverter.ToInt32(ReverseBytes, 0);
        }
        /// <summary>
        /// Set Kiosk's override status
        /// </summary>
        private void SetOverrideStatus()
        {
            try
            {
                int floorObjectID = _lanlaVelFloor.ObjectID;
                string whereClause = "ObjectID = ?";
                object[] whereValues = new object[] { floorObjectID };

                // Fetches a fresh copy of the floor by ObjectID instead of using the record being
                // edited, so the tab shows the stored FloorStatus.
                LanlaVelFloor lanlaVelFloorTemp = ClientServerConnection.Instance.FindObject(typeof(LanlaVelFloor), whereClause, whereValues) as LanlaVelFloor;

                if (lanlaVelFloorTemp != null)
                {
                    FloorStatus floorStatus = lanlaVelFloorTemp.FloorStatus;
                    // The enum value's name is shown as is; when the fetch returns null the text
                    // box keeps its designer text.
                    txtOverrideStatus.Text = floorStatus.ToString();

                }
            }
            catch (DataServiceException ex)
            {
                string sEvent = String.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
                throw ex;
            }
            catch (System.Exception ex)
            {
                string sEvent = String.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
            }
        }
        /// <summary>
        /// Clear errors
        /// </summary>
        private void ClearErrors()
        {
            try
            {
                // Only txtFloorIndex carries validation errors in this control, so it is the only
                // control whose error is cleared.
                System.Diagnostics.Trace.WriteLine(_tKFloorClientTraceSwitch.TraceVerbose, String.Format(CultureInfo.InvariantCulture, "Enter: BelreRenFloorEditor.ClearErrors()"));


                // Required field;
                TKFloorerrorProvider.SetError(txtFloorIndex, null);
            }
            catch (System.Exception ex)
            {
                string sEvent = String.Format(CultureInfo.InvariantCulture, "Exception: BelreRenFloorEditor.ClearErrors().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(sEvent, EventLogEntryType.Error);
                System.Diagnostics.Trace.WriteLine(_tKFloorClientTraceSwitch.TraceVerbose, sEvent);
            }

        }
        #endregion IClientComponentControlBuilder Members

        #region ISupportedCommonTabs Members

        /// <summary>
        /// Gets an array of ICommonTab implementors supported by this class.
        /// </summary>
        public ICommonTab[] CommonTabs
        {
            get
            {
                // A new StateImagesPage is created every time this property is read.
                ICommonTab[] CommonTabs = new ICommonTab[] { new StateImagesPage() };
                return CommonTabs;
            }
        }

        /// <summary>
        /// Gets the TabControl associated with this custom control.
        /// </summary>
        public TabControl CrossfireControlTabControl
        {
            get
            {
                return tabControlFloor;
            }
        }

        #endregion 

        #region Validate methods
        /// <summary>
        /// Validate that a valid and unique LandingIndex has been specified
        /// </summary>
        /// <returns></returns>
        private bool ValidateLandingIndex()
        {
            // The format check reads the raw text, while the uniqueness queries use the record's
            // bound LandingIndex property.
            string stringLandingIndex = txtFloorIndex.Text;

            if (!string.IsNullOrEmpty(stringLandingIndex))
            {
                // Accepts 1 to 99, 100 to 108, 110 to 118 and 120 to 128, plus 109 and 119 through
                // their own alternatives, so 1 to 128 in all. It rejects 0, leading zeros, signs,
                // spaces and 129 or more: "07" fails, "128" passes, "129" fails.
                if (!System.Text.RegularExpressions.Regex.IsMatch(stringLandingIndex, @"^([1-9]|[1-9][0-9]|1[0-2][0-8]|[1][0][9]|[1][1][9])$"))
                {
                    //up to 29 landings exist in a group and 19 groups exist in a system.  max is 119
                    TKFloorerrorProvider.SetError(txtFloorIndex, Properties.Resources.TK_LandingIndexValidate);
                    return false;
                }
                else if (_lanlaVelFloor.ChangedPropertyDictionary.ContainsKey("LandingIndex"))
                {
                    //check if the index exists for this elevator system
                    object[] whereValues = new object[] { _lanlaVelFloor.LandingIndex, _lanlaVelFloor.ElevatorGUID };
                    // Runs only when LandingIndex is among the record's changed properties; any
                    // floor found with the same index under the same ElevatorGUID counts as a
                    // conflict.
                    IDataServiceCollection findCollection = ClientServerConnection.Instance.FindCollection(typeof(LanlaVelFloor), "LandingIndex = ? and ElevatorGUID = ?", whereValues) as IDataServiceCollection;
                    //check the returned size
                    if (findCollection != null && findCollection.Count > 0)
                    {
                        TKFloorerrorProvider.SetError(txtFloorIndex, Properties.Resources.TK_LandingNameNotUnique);
                        return false;
                    }
                }
                //new items
                if (_lanlaVelFloor.State == ObjectState.OS_NEW)
                {
                    //check if the index exists for this elevator system
                    object[] whereValues = new object[] { _lanlaVelFloor.LandingIndex, _lanlaVelFloor.ElevatorGUID };
                    // New records are checked here whatever the changed-property list holds, so a
                    // new record whose index was changed runs the same query twice.
                    IDataServiceCollection findCollection = ClientServerConnection.Instance.FindCollection(typeof(LanlaVelFloor), "LandingIndex = ? and ElevatorGUID = ?", whereValues) as IDataServiceCollection;
                    //check the returned size
                    if (findCollection != null && findCollection.Count > 0)
                    {
                        TKFloorerrorProvider.SetError(txtFloorIndex, Properties.Resources.TK_LandingNameNotUnique);
                        return false;
                    }
                }
                // Reaching this point means the text matched the pattern and no duplicate was
                // found.
                return true;
            }
            // Empty text gets the same message as a malformed index.
            TKFloorerrorProvider.SetError(txtFloorIndex, Properties.Resources.TK_LandingIndexValidate);
            return false;


        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container, which holds the binding source, tooltip
            // and error provider created with it; the help provider was created without it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelreRenFloorEditor));
            this.tabControlFloor = new System.Windows.Forms.TabControl();
            this.tabGeneralPage = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.txtElevatorSystem = new TextBox();
            this.lblElevatorSystem = new System.Windows.Forms.Label();
            this.lblFloorIndex = new System.Windows.Forms.Label();
            this.txtFloorIndex = new TextBox();
            this.TKFloorbindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.groupBoxTKFloorKioskMap = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox();
            this.dataGridViewKioskMapping = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView();
            this.KioskID = new DataGridViewTextBoxColumn();
            this.KioskName = new DataGridViewTextBoxColumn();
            this.DoorName = new DataGridViewTextBoxColumn();
            this.LandingMatrix = new DataGridViewTextBoxColumn();
            this.tabOverrideStatusPage = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.txtOverrideStatus = new TextBox();
            this.lblOverrideStatus = new System.Windows.Forms.Label();
            this.TKFloortoolTip = new System.Windows.Forms.ToolTip(this.components);
            this.TKFloorerrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.TKFloorhelpProvider = new System.Windows.Forms.HelpProvider();
            this.tabControlFloor.SuspendLayout();
            this.tabGeneralPage.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TKFloorbindingSource)).BeginInit();
            this.groupBoxTKFloorKioskMap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewKioskMapping)).BeginInit();
            this.tabOverrideStatusPage.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TKFloorerrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlFloor
            // 
            this.tabControlFloor.Controls.Add(this.tabGeneralPage);
            this.tabControlFloor.Controls.Add(this.tabOverrideStatusPage);
            resources.ApplyResources(this.tabControlFloor, "tabControlFloor");
            this.tabControlFloor.Name = "tabControlFloor";
            this.tabControlFloor.SelectedIndex = 0;
            // 
            // tabGeneralPage
            // 
            this.tabGeneralPage.Controls.Add(this.tableLayoutPanel1);
            this.tabGeneralPage.Controls.Add(this.groupBoxTKFloorKioskMap);
            resources.ApplyResources(this.tabGeneralPage, "tabGeneralPage");
            this.tabGeneralPage.Name = "tabGeneralPage";
            this.tabGeneralPage.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.txtElevatorSystem, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblElevatorSystem, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblFloorIndex, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtFloorIndex, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // txtElevatorSystem
            // 
            resources.ApplyResources(this.txtElevatorSystem, "txtElevatorSystem");
            this.txtElevatorSystem.Name = "txtElevatorSystem";
            // 
            // lblElevatorSystem
            // 
            resources.ApplyResources(this.lblElevatorSystem, "lblElevatorSystem");
            this.lblElevatorSystem.Name = "lblElevatorSystem";
            // 
            // lblFloorIndex
            // 
            resources.ApplyResources(this.lblFloorIndex, "lblFloorIndex");
            this.lblFloorIndex.Name = "lblFloorIndex";
            // 
            // txtFloorIndex
            // 
            this.txtFloorIndex.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.TKFloorbindingSource, "LandingIndex", true));
            resources.ApplyResources(this.txtFloorIndex, "txtFloorIndex");
            this.txtFloorIndex.Name = "txtFloorIndex";
            // 
            // groupBoxTKFloorKioskMap
            // 
            this.groupBoxTKFloorKioskMap.Controls.Add(this.dataGridViewKioskMapping);
            this.groupBoxTKFloorKioskMap.ExtValue = 0;
            resources.ApplyResources(this.groupBoxTKFloorKioskMap, "groupBoxTKFloorKioskMap");
            this.groupBoxTKFloorKioskMap.Name = "groupBoxTKFloorKioskMap";
            this.groupBoxTKFloorKioskMap.TabStop = false;
            // 
            // dataGridViewKioskMapping
            // 
            this.dataGridViewKioskMapping.AllowUserToAddRows = false;
            this.dataGridViewKioskMapping.AllowUserToCleanCell = false;
            this.dataGridViewKioskMapping.AllowUserToDeleteRows = false;
            this.dataGridViewKioskMapping.AllowUserToResizeColumns = false;
            this.dataGridViewKioskMapping.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.Format = "N0";
            dataGridViewCellStyle1.NullValue = null;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridViewKioskMapping.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewKioskMapping.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewKioskMapping.Columns.AddRange(new DataGridViewColumn[] {
            this.KioskID,
            this.KioskName,
            this.DoorName,
            this.LandingMatrix});
            this.dataGridViewKioskMapping.ControlChanged = true;
            resources.ApplyResources(this.dataGridViewKioskMapping, "dataGridViewKioskMapping");
            this.dataGridViewKioskMapping.MultiSelect = false;
            this.dataGridViewKioskMapping.Name = "dataGridViewKioskMapping";
            // 
            // KioskID
            // 
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.Format = "N0";
            dataGridViewCellStyle2.NullValue = null;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.KioskID.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.KioskID, "KioskID");
            this.KioskID.MaxInputLength = 40;
            this.KioskID.Name = "KioskID";
            this.KioskID.ReadOnly = true;
            this.KioskID.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // KioskName
            // 
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.Format = "N0";
            dataGridViewCellStyle3.NullValue = null;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
            this.KioskName.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.KioskName, "KioskName");
            this.KioskName.MaxInputLength = 40;
            this.KioskName.Name = "KioskName";
            this.KioskName.ReadOnly = true;
            this.KioskName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // DoorName
            // 
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.Format = "N0";
            dataGridViewCellStyle4.NullValue = null;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.False;
            this.DoorName.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.DoorName, "DoorName");
            this.DoorName.MaxInputLength = 40;
            this.DoorName.Name = "DoorName";
            this.DoorName.ReadOnly = true;
            this.DoorName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // LandingMatrix
            // 
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.Format = "N0";
            dataGridViewCellStyle5.NullValue = null;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = DataGridViewTriState.False;
            this.LandingMatrix.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.LandingMatrix, "LandingMatrix");
            this.LandingMatrix.MaxInputLength = 40;
            this.LandingMatrix.Name = "LandingMatrix";
            this.LandingMatrix.ReadOnly = true;
            this.LandingMatrix.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // tabOverrideStatusPage
            // 
            this.tabOverrideStatusPage.Controls.Add(this.tableLayoutPanel6);
            resources.ApplyResources(this.tabOverrideStatusPage, "tabOverrideStatusPage");
            this.tabOverrideStatusPage.Name = "tabOverrideStatusPage";
            this.tabOverrideStatusPage.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel6
            // 
            resources.ApplyResources(this.tableLayoutPanel6, "tableLayoutPanel6");
            this.tableLayoutPanel6.Controls.Add(this.txtOverrideStatus, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.lblOverrideStatus, 0, 0);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.TKFloorhelpProvider.SetShowHelp(this.tableLayoutPanel6, ((bool)(resources.GetObject("tableLayoutPanel6.ShowHelp"))));
            // 
            // txtOverrideStatus
            // 
            resources.ApplyResources(this.txtOverrideStatus, "txtOverrideStatus");
            this.txtOverrideStatus.Name = "txtOverrideStatus";
            this.txtOverrideStatus.ReadOnly = true;
            this.TKFloorhelpProvider.SetShowHelp(this.txtOverrideStatus, ((bool)(resources.GetObject("txtOverrideStatus.ShowHelp"))));
            // 
            // lblOverrideStatus
            // 
            resources.ApplyResources(this.lblOverrideStatus, "lblOverrideStatus");
            this.lblOverrideStatus.Name = "lblOverrideStatus";
            this.TKFloorhelpProvider.SetShowHelp(this.lblOverrideStatus, ((bool)(resources.GetObject("lblOverrideStatus.ShowHelp"))));
            // 
            // TKFloorerrorProvider
            // 
            this.TKFloorerrorProvider.ContainerControl = this;
            // 
            // BelreRenFloorEditor
            // 
            this.AutoScaleMode = AutoScaleMode.Font;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tabControlFloor);
            this.Name = "BelreRenFloorEditor";
            this.Load += new System.EventHandler(this.BelreRenFloorEditor_Load);
            this.tabControlFloor.ResumeLayout(false);
            this.tabGeneralPage.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TKFloorbindingSource)).EndInit();
            this.groupBoxTKFloorKioskMap.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewKioskMapping)).EndInit();
            this.tabOverrideStatusPage.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TKFloorerrorProvider)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion Component Designer generated code
    }
}
