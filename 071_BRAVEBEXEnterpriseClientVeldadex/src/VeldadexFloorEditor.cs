/*
 * A Windows Forms editor for one elevator floor (landing) record, hosted in a client form that
 * supplies a name box and a maintenance-mode checkbox. The host sets DataObject, which binds the
 * floor to the controls. On Load the editor refuses template floors, fills its labels, looks up
 * the parent elevator system, lists the floor's DOP kiosks with their matrices and door, shows the
 * stored override status, and sets the maintenance checkbox according to operator rights. On
 * Saving it validates the index and name, and for modified floors rewrites the low byte of each
 * DOP's kiosk index to the landing index. It then copies the checkbox state back; failures are
 * logged rather than shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;

using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Objects;

using BRAVEBEX.Enterprise.Objects.BelriBex;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.Elevator.Helper;
using LanneDex.NextGen.Common.SecurityObjects;

using ClientComponentsFramework = LanneDex.CrossFire.Client.ClientComponentsFramework;
using ControlLibrary = LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using FloorStatus = BRAVEBEX.Enterprise.Common.ElevatorObjects.FloorStatus;


namespace BRAVEBEX.Enterprise.Client.Veldadex
{
    /// <summary>
    /// Implements the three host interfaces: builder members expose the providers and the data
    /// object, event members validate and adjust the floor before a save, and common-tab members
    /// add a state images tab to tabControlFloor.
    /// </summary>
    public class VeldadexFloorEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents, ISupportedCommonTabs
    {

        #region Private Fields

        /// <summary>
        /// The floor being edited, set through DataObject or the property; it must be non-null
        /// before Load, since every helper dereferences it.
        /// </summary>
        private VeldadexCCUREFloor _veldadexCCUREFloor;
        /// <summary>
        /// Not created here: Load takes it from the host form's controls by the name
        /// checkBoxMaintenanceMode, so it stays null if the host has no such control.
        /// </summary>
        private CheckBox maintenanceModeCheckBox;
        /// <summary>
        /// Static, so all editor instances write through one logger.
        /// </summary>
        internal static ErrorLogger _errorHandler = new ErrorLogger(true);

        private IContainer components;
        private TabControl tabControlFloor;
        private TabPage tabGeneralPage;
        private Label lblFloorIndex;
        private Label lblElevatorSystem;
        private ToolTip VeldadexFloortoolTip;
        private BindingSource VeldadexFloorbindingSource;
        private ErrorProvider VeldadexFloorerrorProvider;
        private HelpProvider VeldadexFloorhelpProvider;
        /// <summary>
        /// Read-only rows, filled once by SetKioskMap; users cannot add, delete or resize them.
        /// </summary>
        private ControlLibrary.DataGridView dataGridViewKioskMapping;
        private ControlLibrary.TextBox txtFloorIndex;
        private ControlLibrary.TextBox txtElevatorSystem;
        private ControlLibrary.GroupBox groupBoxTKFloorKioskMap;
        private TableLayoutPanel tableLayoutPanel1;
        private TabPage tabOverrideStatusPage;
        private TableLayoutPanel tableLayoutPanel6;
        private Label lblOverrideStatus;
        private ControlLibrary.TextBox txtOverrideStatus;
        private DataGridViewTextBoxColumn KioskID;
        private DataGridViewTextBoxColumn KioskName;
        private DataGridViewTextBoxColumn DoorName;


        #endregion Private Fields       


        #region Public Properties
        
        public VeldadexCCUREFloor VeldadexCCUREFloor
        {
            get { return _veldadexCCUREFloor; }
            set { _veldadexCCUREFloor = value; }
        }

        #endregion Public Properties

        #region Public Events Methods

        /// <summary>
        /// Template floors cannot be edited here, so the editor empties itself and closes its host
        /// form before any lookup runs. Otherwise it fills the controls and then sets the
        /// maintenance checkbox. Any exception, including data service errors rethrown by the
        /// helpers, ends as a log entry.
        /// </summary>
        private void VeldadexFloorEditor_Load(object sender, EventArgs e)
        {
            try
            {
                if (_veldadexCCUREFloor.Template)
                {
                    MessageBox.Show(Properties.Resources.Veldadex_NoTemplate, Properties.Resources.Veldadex_Landing, MessageBoxButtons.OK);

                    Controls.Clear();
                    Form form = (Form)TopLevelControl;

                    if (form != null)
                    {
                        form.Close();
                    }
                    return;
                }

                this.InitializeControls();

                IClientComponent component = ClientComponentsManager.GetComponent(typeof(VeldadexCCUREFloor));
                // The checkbox is enabled only when the operator may switch maintenance mode both
                // on and off for this object; either right alone leaves it disabled. In both
                // branches it shows the floor's stored MaintenanceMode.
                if (ClientComponentsManager.TheCurrentOperator.CanDo(component.GetType().ToString(), ClientComponentsFramework.MaintenanceModeOnExecutor.MenuID, _veldadexCCUREFloor.ObjectKey)
                    && ClientComponentsManager.TheCurrentOperator.CanDo(component.GetType().ToString(), ClientComponentsFramework.MaintenanceModeOffExecutor.MenuID, _veldadexCCUREFloor.ObjectKey))
                {
                    this.maintenanceModeCheckBox = this.ParentForm.Controls["checkBoxMaintenanceMode"] as CheckBox;
                    if (this.maintenanceModeCheckBox != null)
                    {
                        MaintenanceModeUtilities.EnableCheckBox(this.maintenanceModeCheckBox);
                        this.maintenanceModeCheckBox.Checked = _veldadexCCUREFloor.MaintenanceMode;
                    }
                }
                else
                {
                    this.maintenanceModeCheckBox = this.ParentForm.Controls["checkBoxMaintenanceMode"] as CheckBox;
                    MaintenanceModeUtilities.DisableCheckBox(maintenanceModeCheckBox);
                    if (this.maintenanceModeCheckBox != null)
                    {
                        this.maintenanceModeCheckBox.Checked = _veldadexCCUREFloor.MaintenanceMode;
                    }
                }
            }
            catch (Exception ex)
            {
                string exceptionMsg = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: VeldadexFloorEditor.VeldadexFloorEditor_Load().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(exceptionMsg, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Expects the host form to have a control named nameTextBox; if it is missing the lookup
        /// yields null, the access throws, and the catch skips the rest of this setup.
        /// </summary>
        private void InitializeControls()
        {
            try
            {
                this.ParentForm.Controls["nameTextBox"].Enabled = true;

                this.lblElevatorSystem.Text = Properties.Resources.Veldadex_Floor_lblElevatorSystem;
                this.lblFloorIndex.Text = Properties.Resources.Veldadex_Floor_lblFloorIndex;
                this.tabGeneralPage.Text = Properties.Resources.Veldadex_TAB_General;
                this.KioskID.HeaderText = Properties.Resources.Veldadex_KioskID;
                this.KioskName.HeaderText = Properties.Resources.Veldadex_KioskName;
                this.DoorName.HeaderText = Properties.Resources.DoorName;
                this.groupBoxTKFloorKioskMap.Text = Properties.Resources.Veldadex_KioskMap;
                this.tabOverrideStatusPage.Text = Properties.Resources.Veldadex_Landing_tabOverrideStatusPage;
                this.lblOverrideStatus.Text = Properties.Resources.lblOverrideStatus;
                this.VeldadexFloortoolTip.SetToolTip(this.txtFloorIndex, Properties.Resources.Veldadex_LandingIndexToolTipText);

                // SetElevatorSystemName writes ElevatorGUID onto the floor, and
                // ValidateLandingIndex later relies on it for its duplicate check. A
                // DataServiceException from any of these three helpers is rethrown here and skips
                // the remaining steps, including locking the index box.
                SetElevatorSystemName();
                this.SetKioskMap();
                this.SetOverrideStatus();
                // Once the floor is no longer new its index box is disabled, so LandingIndex can
                // only be typed while creating a floor.
                if (_veldadexCCUREFloor.State != ObjectState.New)
                {
                    this.txtFloorIndex.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                string exceptionMsg = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: VeldadexFloorEditor.InitializeControls().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(exceptionMsg, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Reads the floor's stored copy by ObjectID rather than the in-memory object, so the tab
        /// shows the persisted FloorStatus. If no stored copy is found the box is left as it was.
        /// Data service errors go back to the caller; other errors are dropped here.
        /// </summary>
        private void SetOverrideStatus()
        {
            try
            {
                int objectID = this.VeldadexCCUREFloor.ObjectID;
                string filter = "ObjectID = ?";
                object[] parameters = { objectID };

                VeldadexCCUREFloor tempFloor = ClientServerConnection.Instance.FindObject(typeof(VeldadexCCUREFloor), filter, parameters) as VeldadexCCUREFloor;

                if (tempFloor != null)
                {
                    FloorStatus status = tempFloor.FloorStatus;
                    this.txtOverrideStatus.Text = status.ToString();
                }
            }
            catch (DataServiceException ex)
            {
                string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
                throw ex;
            }
            catch (Exception ex)
            {
                string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Finds the parent elevator system through the floor's ParentObjectID and shows its name.
        /// It copies the system's GUID, PartitionID and ObjectID onto the floor each time the
        /// editor loads; if no system is found, those fields keep their previous values.
        /// </summary>
        private void SetElevatorSystemName()
        {
            try
            {
                // Get the elevator to get the name for the elevator system textbox and updates the landing with the elevator object ID.
                int objectID = this._veldadexCCUREFloor.ParentObjectID;
                string filter = "ObjectID = ?";
                object[] parameters = { objectID };

                ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCUREES), filter, parameters);
                VeldadexCCUREES tempElevator = ClientServerConnection.Instance.FindObject(typeof(VeldadexCCUREES), filter, parameters) as VeldadexCCUREES;

                if (tempElevator != null)
                {
                    this.txtElevatorSystem.Text = tempElevator.Name;
                    this._veldadexCCUREFloor.ElevatorGUID = tempElevator.GUID;
                    this._veldadexCCUREFloor.PartitionID = tempElevator.PartitionID;
                    this._veldadexCCUREFloor.ElevatorObjectID = tempElevator.ObjectID;
                }
            }
            catch (DataServiceException ex)
            {
                string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
                throw ex;
            }
            catch (Exception ex)
            {
                string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Builds one grid row for each DOP whose LandingGUID equals this floor's GUID. For each
        /// DOP it makes up to three further lookups: the default landing matrix, the disconnected
        /// matrix when the mask is Specific, and the door. A lookup that finds nothing leaves its
        /// cell empty. Rows are collected first and added to the grid after the loop.
        /// </summary>
        private void SetKioskMap()
        {
            try
            {
                // Retrieve all DOP
                Guid landingGuid = this.VeldadexCCUREFloor.GUID;
                string filterDOP = "LandingGUID = ?";
                object[] parametersDOP = { landingGuid };

                DataServiceCollection dopCollection = ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCUREDOP), filterDOP, parametersDOP) as DataServiceCollection;

                // Set the DOP attributes in the DataGridView
                object[] rowValues = new object[dopCollection.Count];

                int counter = 0;
                foreach (VeldadexCCUREDOP tkDop in dopCollection)
                {
                    // We need to get the default disconnected matrix and ecc matrix
                    #region Get the default matrix name

                    string filterMatrix = "ObjectID = ?";
                    object[] parametersMatrix = { tkDop.DefaultLandingMatrixID };
                    string PrimaryMatrixName = "";

                    VeldadexCCUREDefaultLandingMatrix eccMatrix = ClientServerConnection.Instance.FindObject(typeof(VeldadexCCUREDefaultLandingMatrix), filterMatrix, parametersMatrix) as VeldadexCCUREDefaultLandingMatrix;

                    if (eccMatrix != null)
                    {
                        PrimaryMatrixName = eccMatrix.Name;
                    }

                    #endregion Get the default matrix name


                    #region Get the disconnected state

                    string DisconnectedState = "";

                    // A DOP is shown as Lock unless its mask is Specific or Open.
                    if (tkDop.DisconnectedMaskID == DOPDisconnectLock.Specific)
                    {
                        // Specific mask: the cell shows the name of the DOP's own disconnected
                        // matrix, or stays empty if that matrix is not found.
                        string filterDiMatrix = "ObjectID = ?";
                        object[] parametersDiMatrix = { tkDop.DefaultDisconnectedLandingMatrixID };

                        VeldadexCCUREDefaultLandingMatrix DiMatrix = ClientServerConnection.Instance.FindObject(typeof(VeldadexCCUREDefaultLandingMatrix), filterDiMatrix, parametersDiMatrix) as VeldadexCCUREDefaultLandingMatrix;

                        if (DiMatrix != null)
                        {
                            DisconnectedState = DiMatrix.Name;
                        }
                    }
                    else if (tkDop.DisconnectedMaskID == DOPDisconnectLock.Open)
                    {
                        DisconnectedState = Properties.Resources.Veldadex_Floor_Open;
                    }
                    else
                    {
                        DisconnectedState = Properties.Resources.Veldadex_Floor_Lock;
                    }

                    #endregion Get the disconnected state


                    #region Get the DOP

                    string filterDOPDoor = "ObjectID = ?";
                    // The first entry of DOPDoorName is used as the door's ObjectID, and the
                    // door's ToString text fills the door cell.
                    object[] parametersDOPDoor = { tkDop.DOPDoorName.Values[0] };
                    iStarDoor dopDoor = ClientServerConnection.Instance.FindObject(typeof(iStarDoor), filterDOPDoor, parametersDOPDoor) as iStarDoor;

                    string DOPName = "";
                    if (dopDoor != null)
                    {
                        DOPName = dopDoor.ToString();
                    }

                    #endregion Get the DOP
                    
                    // Add the DOP name to the grid.
                    string[] row = { GetKioskID(tkDop.KioskIndex), tkDop.Name, DOPName, PrimaryMatrixName, DisconnectedState };
                    // Row order: kiosk ID text, DOP name, door name, primary matrix name,
                    // disconnected state.
                    rowValues[counter] = row;
                    counter++;
                }

                foreach (string[] rowValue in rowValues)
                {
                    // Each string array is passed as the cell values of one row, in column order.
                    this.dataGridViewKioskMapping.Rows.Add(rowValue);
                }

                dopCollection.Dispose();

            }
            catch (DataServiceException ex)
            {
                string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
                throw ex;
            }
            catch (Exception ex)
            {
                string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Gets the kiosk ID.
        /// </summary>
        /// <param name="objectID">The object ID.</param>
        /// <returns>String representation of the kiosk ID</returns>
        private String GetKioskID(int objectID)
        {
            // Shows only the two low bytes, high first. On a little-endian machine 773 (0x0305)
            // gives bytes[0] = 5 and bytes[1] = 3, so the text is "3 : 5"; the upper two bytes are
            // ignored. SetKioskID parses this same format back.
            byte[] bytes = BitConverter.GetBytes(objectID);
            return bytes[1].ToString() + " : " + bytes[0].ToString();
        }
        #endregion Public Events Methods

        #region Constructors

        /// <summary>
        /// Only builds the controls; the floor must be supplied through DataObject before Load
        /// runs.
        /// </summary>
        public VeldadexFloorEditor()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region IClientComponentControlBuilder Members

        /// <summary>
        /// Builds a new behavior object on every read. The toolbar, default controls and
        /// maintenance-mode control are shown; Save-and-New, Create Copy, partition selection and
        /// resizing are off.
        /// </summary>
        public ClientComponentFormBehavior Behavior
        {
            get
            {
                // Create encapsulation for behavior of Client Form Window
                ClientComponentFormBehavior component = new ClientComponentFormBehavior();

                // Set the Window Behavior 
                component.ShowDefaultControls = true;
                component.ShowToolBar = true;
                component.ShowSaveAndNew = false;
                component.PartitionEnabled = false;
                component.Sizable = false;
                component.ShowCreateCopy = false;
                component.ShowMaintenanceMode = true;

                // Return the Window Behavior
                return component;
            }
        }

        public BindingSource ComponentBindingSource
        {
            get { return this.VeldadexFloorbindingSource; }
        }

        public ErrorProvider ComponentErrorProvider
        {
            get { return this.VeldadexFloorerrorProvider; }
        }

        public HelpProvider ComponentHelpProvider
        {
            get { return this.VeldadexFloorhelpProvider; }
        }

        public ToolTip ComponentToolTip
        {
            get { return this.VeldadexFloortoolTip; }
        }

        /// <summary>
        /// Setting it stores the floor and also makes it the binding source, so txtFloorIndex shows
        /// LandingIndex and writes edits back to it. A value that is not a VeldadexCCUREFloor
        /// leaves the field null, but the value is still bound.
        /// </summary>
        public IDataServiceObject DataObject
        {
            get { return this._veldadexCCUREFloor; }
            set
            {
                this._veldadexCCUREFloor = value as VeldadexCCUREFloor;
                this.VeldadexFloorbindingSource.DataSource = value;
            }
        }

        public string HelpKeyWord
        {
            get { return @"Chapter6\Veldadex_Landing_DB.htm"; }
        }

        public string HelpNameSpace
        {
            get { return "help\\VELDADEX.chm"; }
        }

        #endregion IClientComponentControlBuilder Members

        #region IClientComponentControlEvents Members

        public void Canceled(object sender, EventArgs args)
        {
        }

        public void Saved(object sender, SaveObjectEventArgs args)
        {
        }

        /// <summary>
        /// Runs before the host saves. A failed index or name check cancels the save through
        /// args.CancelArgs and leaves an error icon on the index box. Exceptions raised after
        /// validation are logged and do not cancel the save.
        /// </summary>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            try
            {
                this.ClearErrors();
                if (!ValidateLandingIndex())
                {
                    args.CancelArgs.Cancel = true;
                    return;
                }

                // We need to set the KioskIndex for the DOPs.
                if (_veldadexCCUREFloor.State == ObjectState.Modified)
                {
                    // Only for floors already stored and changed: each DOP of this landing keeps
                    // the high byte of its KioskIndex and takes LandingIndex as its low byte. For
                    // example, KioskIndex 773 ("3 : 5") with LandingIndex 12 gives "3 : 12", which
                    // SetKioskID turns into 780.
                    Guid landingGuid = this.VeldadexCCUREFloor.GUID;
                    string filterDOP = "LandingGUID = ?";
                    object[] parametersDOP = { landingGuid };

                    DataServiceCollection dopCollection = ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCUREDOP), filterDOP, parametersDOP) as DataServiceCollection;

                    foreach (VeldadexCCUREDOP tkDop in dopCollection)
                    {
                        // Set Kiosk Index from thesplit Kiosk ID.
                        string kioskID = BitConverter.GetBytes(tkDop.KioskIndex)[1].ToString() + " : " + this.VeldadexCCUREFloor.LandingIndex.ToString();
                        tkDop.KioskIndex = SetKioskID(kioskID);

                        _veldadexCCUREFloor.Container.Add(tkDop);
                    }
                }

                this._veldadexCCUREFloor.LandingIndex = this._veldadexCCUREFloor.LandingIndex;

                // Copies the host checkbox state onto the floor as the last step, so the saved
                // MaintenanceMode follows what the checkbox shows.
                this._veldadexCCUREFloor.MaintenanceMode = this.maintenanceModeCheckBox.Checked;
            }
            catch (Exception ex)
            {
                string exceptionMsg = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: VeldadexFloorEditor.Saving().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(exceptionMsg, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Parses "high : low" text back into a short. split[1] becomes byte 0 and split[0] becomes
        /// byte 1, and BitConverter reads them in machine byte order, so "3 : 12" gives {12, 3},
        /// which is 780 on a little-endian machine. byte.Parse accepts the spaces around the colon;
        /// a part above 255 or a non-number throws, and Saving catches and logs that.
        /// </summary>
        private short SetKioskID(string kioskID)
        {
            string[] split = kioskID.Split(':');
            byte[] bytes = new byte[2];

            for (int i = 0; i < 2; i++)
            {
                bytes[i] = byte.Parse(split[1 - i]);
            }

            return BitConverter.ToInt16(bytes, 0);
        }

        /// <summary>
        /// Clears the error on the index box, the only control that validation marks.
        /// </summary>
        private void ClearErrors()
        {
            this.VeldadexFloorerrorProvider.SetError(this.txtFloorIndex, null);
        }

        #endregion IClientComponentControlEvents Members

        #region ISupportedCommonTabs Members

        /// <summary>
        /// Returns a new array holding one StateImagesPage each time it is read.
        /// </summary>
        public ICommonTab[] CommonTabs
        {
            get
            {
                return new ICommonTab[] { new StateImagesPage() };
            }
        }

        public TabControl CrossfireControlTabControl
        {
            get { return this.tabControlFloor; }
        }

        #endregion ISupportedCommonTabs Members

        #region Validate Methods

        /// <summary>
        /// Checks the typed text rather than the bound value. The pattern accepts whole decimal
        /// numbers from 1 to 255 with at most one leading zero, so "7", "07" and "255" pass while
        /// "0", "007" and "256" fail. Empty text fails with the same message.
        /// </summary>
        private bool ValidateLandingIndex()
        {
            string landingIndex = this.txtFloorIndex.Text;

            //Check value in field is not empty.
            if (!String.IsNullOrEmpty(landingIndex))
            {
                Regex rxFloorIndex = new Regex(@"^(0?[1-9]|0?[1-9][0-9]|0?1[0-9][0-9]|0?2[0-4][0-9]|0?25[0-5])$");
                bool isFloorValid = rxFloorIndex.IsMatch(landingIndex);

                if (!isFloorValid)
                {
                    VeldadexFloorerrorProvider.SetError(this.txtFloorIndex, Properties.Resources.Veldadex_LandingIndexValidate);
                    return false;
                }

                // Next, counts stored floors with the same Name under the same ElevatorGUID, the
                // value set at load by SetElevatorSystemName. Any match with a different ObjectID
                // fails validation with the not-unique message.
                object[] ks = { this._veldadexCCUREFloor.Name, this._veldadexCCUREFloor.ElevatorGUID };
                IDataServiceCollection dupFloor = ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCUREFloor), "Name = ? and ElevatorGUID = ?", ks) as IDataServiceCollection;

                int otherFloors = 0;
                if (dupFloor != null)
                {
                    foreach (VeldadexCCUREFloor found in (ICollection<DataServiceObject>)dupFloor)
                    {
                        // The floor being edited matches its own stored copy and is not counted.
                        if (found.ObjectID != this._veldadexCCUREFloor.ObjectID)
                        {
                            otherFloors++;
                        }
                    }
                }

                if (otherFloors > 0)
                {
                    VeldadexFloorerrorProvider.SetError(this.txtFloorIndex, Properties.Resources.Veldadex_LandingNameNotUnique);
                    return false;
                }

                return true;
            }
            else
            {
                VeldadexFloorerrorProvider.SetError(this.txtFloorIndex, Properties.Resources.Veldadex_LandingIndexValidate);
                return false;
            }
        }

        #endregion Validate Methods

        #region Component Designer generated code

        /// <summary>
        /// Disposing the components container also releases the binding source, tooltip and error
        /// provider, which were created inside it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: builds the two tab pages, the bound index box, the read-only kiosk grid
        /// columns and the providers. Layout is suspended throughout and resumed at the end, and
        /// the Load handler is attached last.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(VeldadexFloorEditor));
            DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle kioskIDCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle kioskNameCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle doorNameCellStyle = new DataGridViewCellStyle();
            this.tabControlFloor = new TabControl();
            this.tabGeneralPage = new TabPage();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.txtElevatorSystem = new ControlLibrary.TextBox();
            this.lblFloorIndex = new Label();
            this.txtFloorIndex = new ControlLibrary.TextBox();
            this.VeldadexFloorbindingSource = new BindingSource(this.components);
            this.lblElevatorSystem = new Label();
            this.groupBoxTKFloorKioskMap = new ControlLibrary.GroupBox();
            this.dataGridViewKioskMapping = new ControlLibrary.DataGridView();
            this.tabOverrideStatusPage = new TabPage();
            this.tableLayoutPanel6 = new TableLayoutPanel();
            this.txtOverrideStatus = new ControlLibrary.TextBox();
            this.lblOverrideStatus = new Label();
            this.VeldadexFloortoolTip = new ToolTip(this.components);
            this.VeldadexFloorerrorProvider = new ErrorProvider(this.components);
            this.VeldadexFloorhelpProvider = new HelpProvider();
            this.KioskID = new DataGridViewTextBoxColumn();
            this.KioskName = new DataGridViewTextBoxColumn();
            this.DoorName = new DataGridViewTextBoxColumn();
            this.tabControlFloor.SuspendLayout();
            this.tabGeneralPage.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)this.VeldadexFloorbindingSource).BeginInit();
            this.groupBoxTKFloorKioskMap.SuspendLayout();
            ((ISupportInitialize)this.dataGridViewKioskMapping).BeginInit();
            this.tabOverrideStatusPage.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            ((ISupportInitialize)this.VeldadexFloorerrorProvider).BeginInit();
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
            this.tableLayoutPanel1.Controls.Add(this.lblFloorIndex, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtFloorIndex, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblElevatorSystem, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // txtElevatorSystem
            // 
            resources.ApplyResources(this.txtElevatorSystem, "txtElevatorSystem");
            this.txtElevatorSystem.Name = "txtElevatorSystem";
            // 
            // lblFloorIndex
            // 
            resources.ApplyResources(this.lblFloorIndex, "lblFloorIndex");
            this.lblFloorIndex.Name = "lblFloorIndex";
            // 
            // txtFloorIndex
            // 
            resources.ApplyResources(this.txtFloorIndex, "txtFloorIndex");
            this.txtFloorIndex.DataBindings.Add(new Binding("Text", this.VeldadexFloorbindingSource, "LandingIndex", true));
            this.txtFloorIndex.Name = "txtFloorIndex";
            // 
            // lblElevatorSystem
            // 
            resources.ApplyResources(this.lblElevatorSystem, "lblElevatorSystem");
            this.lblElevatorSystem.Name = "lblElevatorSystem";
            // 
            // groupBoxTKFloorKioskMap
            // 
            this.groupBoxTKFloorKioskMap.Controls.Add(this.dataGridViewKioskMapping);
            this.groupBoxTKFloorKioskMap.ExtValue = 0L;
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
            headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = SystemColors.Control;
            headerCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            headerCellStyle.ForeColor = SystemColors.WindowText;
            headerCellStyle.Format = "N0";
            headerCellStyle.NullValue = null;
            headerCellStyle.SelectionBackColor = SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = SystemColors.HighlightText;
            headerCellStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridViewKioskMapping.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.dataGridViewKioskMapping.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewKioskMapping.Columns.AddRange(new DataGridViewColumn[] {
            this.KioskID,
            this.KioskName,
            this.DoorName});
            this.dataGridViewKioskMapping.ControlChanged = true;
            resources.ApplyResources(this.dataGridViewKioskMapping, "dataGridViewKioskMapping");
            this.dataGridViewKioskMapping.MultiSelect = false;
            this.dataGridViewKioskMapping.Name = "dataGridViewKioskMapping";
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
            this.tableLayoutPanel6.Controls.Add(this.txtOverrideStatus, 1, 0);
            this.tableLayoutPanel6.Controls.Add(this.lblOverrideStatus, 0, 0);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.VeldadexFloorhelpProvider.SetShowHelp(this.tableLayoutPanel6, ((bool)(resources.GetObject("tableLayoutPanel6.ShowHelp"))));
            // 
            // txtOverrideStatus
            // 
            resources.ApplyResources(this.txtOverrideStatus, "txtOverrideStatus");
            this.txtOverrideStatus.Name = "txtOverrideStatus";
            this.txtOverrideStatus.ReadOnly = true;
            this.VeldadexFloorhelpProvider.SetShowHelp(this.txtOverrideStatus, ((bool)(resources.GetObject("txtOverrideStatus.ShowHelp"))));
            // 
            // lblOverrideStatus
            // 
            resources.ApplyResources(this.lblOverrideStatus, "lblOverrideStatus");
            this.lblOverrideStatus.Name = "lblOverrideStatus";
            this.VeldadexFloorhelpProvider.SetShowHelp(this.lblOverrideStatus, ((bool)(resources.GetObject("lblOverrideStatus.ShowHelp"))));
            // 
            // VeldadexFloorerrorProvider
            // 
            this.VeldadexFloorerrorProvider.ContainerControl = this;
            // 
            // KioskID
            // 
            kioskIDCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            kioskIDCellStyle.BackColor = SystemColors.Control;
            kioskIDCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            kioskIDCellStyle.ForeColor = SystemColors.WindowText;
            kioskIDCellStyle.Format = "N0";
            kioskIDCellStyle.NullValue = null;
            kioskIDCellStyle.SelectionBackColor = SystemColors.Highlight;
            kioskIDCellStyle.SelectionForeColor = SystemColors.HighlightText;
            kioskIDCellStyle.WrapMode = DataGridViewTriState.True;
            this.KioskID.DefaultCellStyle = kioskIDCellStyle;
            resources.ApplyResources(this.KioskID, "KioskID");
            this.KioskID.MaxInputLength = 50;
            this.KioskID.Name = "KioskID";
            this.KioskID.ReadOnly = true;
            this.KioskID.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // KioskName
            // 
            kioskNameCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            kioskNameCellStyle.BackColor = SystemColors.Control;
            kioskNameCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            kioskNameCellStyle.ForeColor = SystemColors.WindowText;
            kioskNameCellStyle.Format = "N0";
            kioskNameCellStyle.NullValue = null;
            kioskNameCellStyle.SelectionBackColor = SystemColors.Highlight;
            kioskNameCellStyle.SelectionForeColor = SystemColors.HighlightText;
            kioskNameCellStyle.WrapMode = DataGridViewTriState.False;
            this.KioskName.DefaultCellStyle = kioskNameCellStyle;
            resources.ApplyResources(this.KioskName, "KioskName");
            this.KioskName.MaxInputLength = 75;
            this.KioskName.Name = "KioskName";
            this.KioskName.ReadOnly = true;
            this.KioskName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // DoorName
            // 
            doorNameCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            doorNameCellStyle.BackColor = SystemColors.Control;
            doorNameCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            doorNameCellStyle.ForeColor = SystemColors.WindowText;
            doorNameCellStyle.Format = "N0";
            doorNameCellStyle.NullValue = null;
            doorNameCellStyle.SelectionBackColor = SystemColors.Highlight;
            doorNameCellStyle.SelectionForeColor = SystemColors.HighlightText;
            doorNameCellStyle.WrapMode = DataGridViewTriState.False;
            this.DoorName.DefaultCellStyle = doorNameCellStyle;
            resources.ApplyResources(this.DoorName, "DoorName");
            this.DoorName.MaxInputLength = 75;
            this.DoorName.Name = "DoorName";
            this.DoorName.ReadOnly = true;
            this.DoorName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // VeldadexFloorEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tabControlFloor);
            this.Name = "VeldadexFloorEditor";
            this.Load += new EventHandler(this.VeldadexFloorEditor_Load);
            this.tabControlFloor.ResumeLayout(false);
            this.tabGeneralPage.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)this.VeldadexFloorbindingSource).EndInit();
            this.groupBoxTKFloorKioskMap.ResumeLayout(false);
            ((ISupportInitialize)this.dataGridViewKioskMapping).EndInit();
            this.tabOverrideStatusPage.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            ((ISupportInitialize)this.VeldadexFloorerrorProvider).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
