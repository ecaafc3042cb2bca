/*
 * Edits one unrestricted call landing matrix record in a host form: the host assigns DataObject,
 * and the Load handler then builds the screen from server lookups. Loading runs in a fixed order:
 * stored zones go into ZoneMatrixNumber, the elevator supplies its name and zone range, the grid
 * is shaped and ticked from those, and then the port lists, templates and call type are filled.
 * ZoneMatrixNumber, a comma-separated list of zone numbers, is the state that loading and saving
 * share. Saving checks the schedule and templates, joins the ticked cells' tags back into that
 * list, and copies call type, ports and templates onto the record.
 */
using LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Client.Jalvaro.Properties;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;

namespace BRAVEBEX.Enterprise.Client.Jalvaro
{
    /// <summary>
    /// Represents the unrestricted call landing matrix editor user control.
    /// </summary>
    public partial class JalvaroUnrestrictedCLMEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {
        #region Variables

        /// <summary>
        /// Jalvaro UnrestrictedCLM component trace switch
        /// </summary>
        public static readonly TraceSwitch _JalvaroULMClientTraceSwitch = new TraceSwitch("JalvaroUnrestrictedCLMEditor Integration", "Jalvaro Unrestricted LandingMatrix Integration Trace switch");

        /// <summary>
        /// Error handler for the JalvaroUnrestrictedCLMEditor component.
        /// </summary>
        internal static ErrorLogger _errorHandler = new ErrorLogger(true);
        #endregion

        /// <summary>
        /// Comma-separated zone numbers. ZoneMatrixValues loads it from the stored record, both
        /// fill methods split it to decide which cells start ticked, and Saving rebuilds it from
        /// the grid, e.g. ticks tagged 3, 7 and 12 give ",3,7,12" before the leading comma is
        /// trimmed. An empty string means no zone is selected.
        /// </summary>
        private string ZoneMatrixNumber = "";

        /// <summary>
        /// Maps a zero-based position to a zone number as text. FillDefaultLandingMatrix fills it
        /// from the start and end zone boxes, so start 5 and end 8 give positions 0 to 3 holding
        /// "5" to "8". Entries are overwritten by key and never removed.
        /// </summary>
        private Dictionary<Int32, string> ZoneRange = new Dictionary<int, string>();

        /// <summary>
        /// The current JalvaroUnrestrictedCLM being edited
        /// </summary>
        public JalvaroCCUREUnrestrictedCLM JalvaroCUREUnrestrictedLM { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="JalvaroUnrestrictedCLMEditor"/> class.
        /// </summary>
        public JalvaroUnrestrictedCLMEditor()
        {
            // Only builds the designer controls. No data object is known yet, so all
            // data-dependent setup waits for the Load event, whose steps dereference the record
            // the host sets through DataObject.
            InitializeComponent();
        }

        #region IClientComponentsControlBuilder Members

        /// <summary>
        /// Gets the ClientComponentFormBehavior value of the editor.
        /// </summary>
        public ClientComponentFormBehavior Behavior
        {
            get
            {
                // A new settings object is built on every read, so changing the returned value
                // does not affect later reads. The enabled checkbox is disabled here, and
                // InitializeControls also hides the host's enabledCheckBox.
                ClientComponentFormBehavior behavior = new ClientComponentFormBehavior
                {
                    ShowDefaultControls = true,
                    ShowToolBar = true,
                    ShowSaveAndNew = false,
                    PartitionEnabled = true,
                    Sizable = false,
                    ShowCreateCopy = false,
                    EnabledCheckBoxEnabled = false
                };
                return behavior;
            }
        }

        /// <summary>
        /// Gets the Component binding source.
        /// </summary>
        public BindingSource ComponentBindingSource
        {
            get
            {
                return JalvaroULMbindingSource;
            }
        }

        /// <summary>
        /// Gets the Component error provider.
        /// </summary>
        public ErrorProvider ComponentErrorProvider
        {
            get
            {
                return JalvaroULMerrorProvider;
            }
        }

        /// <summary>
        /// Gets the Component help provider.
        /// </summary>
        public HelpProvider ComponentHelpProvider
        {
            get
            {
                return JalvaroULMhelpProvider;
            }
        }

        /// <summary>
        /// Gets the Component tool tip.
        /// </summary>
        public ToolTip ComponentToolTip
        {
            get
            {
                return JalvaroULMtoolTip;
            }
        }

        /// <summary>
        /// Gets or sets the data object.
        /// </summary>
        /// <value>The data object.</value>
        public IDataServiceObject DataObject
        {
            get
            {
                return JalvaroCUREUnrestrictedLM;
            }

            set
            {
                // A value of another type leaves JalvaroCUREUnrestrictedLM null while the binding
                // source still receives it.
                JalvaroCUREUnrestrictedLM = value as JalvaroCCUREUnrestrictedCLM;
                JalvaroULMbindingSource.DataSource = value;
            }
        }

        /// <summary>
        /// Gets the help key word.
        /// </summary>
        public string HelpKeyWord
        {
            get
            {
                // Fixed topic page inside the help file named by HelpNameSpace.
                return "Jalvaro_UnrestrictedZoneMatrix_DB.htm";
            }
        }

        /// <summary>
        /// Gets the help space.
        /// </summary>
        public string HelpNameSpace
        {
            get
            {
                return @"help\Jalvaro.chm";
            }
        }

        /// <summary>
        /// Gets the Component binding source.
        /// </summary>
        public BindingSource ComponentBindingSource1
        {
            get
            {
                return JalvaroUnrestrictedZonebindingSource;
            }
        }

        /// <summary>
        /// Called when editing is canceled.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="EventArgs"/> instance containing the event data.</param>
        public void Canceled(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// Called after the object is saved.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="LanneDex.CrossFire.Client.Core.SaveObjectEventArgs"/> instance containing the event data.</param>
        public void Saved(object sender, SaveObjectEventArgs args)
        {
        }

        /// <summary>
        /// Validates the input and copies it to the object before it is saved.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="LanneDex.CrossFire.Client.Core.SaveObjectEventArgs"/> instance containing the event data.</param>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            // Any exception in these steps is caught and logged below without setting Cancel. A
            // failure part-way can leave the record partly updated, and this method does not
            // cancel the save.
            try
            {
                // The checks run in order, and the first failure cancels and returns before the
                // record is touched. Each passing check clears every error icon on the provider,
                // not only its own.
                if (!ValidateSchedule())
                {
                    args.CancelArgs.Cancel = true;
                    return;
                }
                if (!ValidateSecureFreeTemplate())
                {
                    args.CancelArgs.Cancel = true;
                    return;
                }


                // Rebuilt from scratch from the grid's current ticks rather than appended to the
                // value loaded at startup.
                ZoneMatrixNumber = "";
                for (int i = 0; i < dataGridViewLandingMatrix.Rows.Count; i++)
                {
                    for (int j = 0; j < dataGridViewLandingMatrix.ColumnCount; j++)
                    {
                        // Read-only text cells in unused positions keep a null Value and are
                        // skipped. A ticked checkbox cell contributes its Tag, which the fill
                        // methods set to its zone number.
                        if (dataGridViewLandingMatrix.Rows[i].Cells[j].Value != null && dataGridViewLandingMatrix.Rows[i].Cells[j].Value != null && (bool)dataGridViewLandingMatrix.Rows[i].Cells[j].Value)
                        {
                            ZoneMatrixNumber = ZoneMatrixNumber + "," + dataGridViewLandingMatrix.Rows[i].Cells[j].Tag.ToString();
                        }
                    }
                }

                // Matches on the displayed resource text. If no text matches, CallTypeID keeps its
                // previous value. This runs before the landing-matrix check below, so a save
                // canceled there has already written CallTypeID.
                if (this.ddlCallType.Text == Resources.CallbyID)
                {
                    this.JalvaroCUREUnrestrictedLM.CallTypeID = CallType.Id;
                }
                else if (this.ddlCallType.Text == Resources.CallbyProfile)
                {
                    this.JalvaroCUREUnrestrictedLM.CallTypeID = CallType.Profile;
                }
                else if (this.ddlCallType.Text == Resources.DirectCall)
                {
                    this.JalvaroCUREUnrestrictedLM.CallTypeID = CallType.Direct;
                }

                // Trimming removes only the separator placed before the first zone. When nothing
                // is ticked, the stored value is left as it is, and ValidateLandingMatrix, seeing
                // the empty list, marks the grid and cancels the save.
                if (ZoneMatrixNumber != "")
                {
                    JalvaroCUREUnrestrictedLM.UnrestrictedLandingMatrixValues = ZoneMatrixNumber.TrimStart(',');
                }
                else
                {
                    if (!ValidateLandingMatrix())
                    {
                        args.CancelArgs.Cancel = true;
                        return;
                    }
                }
                // Convert.ToInt32 of a null SelectedItem yields 0, so an empty port list saves 0
                // for both ports.
                JalvaroCUREUnrestrictedLM.CallTypePort = Convert.ToInt32(ddCallTypePort.SelectedItem);
                JalvaroCUREUnrestrictedLM.RedundantCallTypePort = Convert.ToInt32(CallTypeRedundantPort.SelectedItem);

                // The templates are copied even when their boxes are disabled for call by profile.
                // They still had to pass the XX and YY check above.
                JalvaroCUREUnrestrictedLM.SecureTemplate = txtSecureTemplate.Text;
                JalvaroCUREUnrestrictedLM.FreeTemplate = txtFreeTemplate.Text;
            }
            catch (Exception ex)
            {
                string excp = string.Format(CultureInfo.InvariantCulture, "Exception: JalvaroUnrestrictedCLMEditor.Saving().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(excp, EventLogEntryType.Error);
            }
        }

        #endregion

        #region Validation

        private bool ValidateSecureFreeTemplate()
        {
            // This is only a case-sensitive substring test: "Secure XX" and "AXXB" pass, but "xx"
            // fails. The free template is examined only after the secure one passes, so at most
            // one template error shows at a time.
            if (!txtSecureTemplate.Text.Contains("XX"))
            {
                JalvaroULMerrorProvider.SetError(txtSecureTemplate, Resources.Jalvaro_TemplateSecure);
                return false;
            }
            if (!txtFreeTemplate.Text.Contains("YY"))
            {
                JalvaroULMerrorProvider.SetError(txtFreeTemplate, Resources.Jalvaro_TemplateFree);
                return false;
            }
            // Clear removes every error on the provider, including one left by an earlier check.
            JalvaroULMerrorProvider.Clear();
            return true;
        }

        /// <summary>
        /// Validates the schedule.
        /// </summary>
        /// <returns></returns>
        private bool ValidateSchedule()
        {
            // Reads the bound record's ScheduleIndex rather than the selection control, so it
            // depends on the binding having pushed the chosen schedule onto the record. Zero or a
            // negative value counts as no schedule.
            if (JalvaroCUREUnrestrictedLM.ScheduleIndex > 0)
            {
                JalvaroULMerrorProvider.Clear();
                return true;
            }
            JalvaroULMerrorProvider.SetError(selectionControlSchedule, Resources.Jalvaro_ScheduleEmpty);
            return false;
        }

        /// <summary>
        ///  Validates the schedule for Uniqueness
        /// </summary>
        /// <returns></returns>
        private bool ValidateScheduleSelectionIsUnique()
        {
            // Looks up a stored record for the same elevator and the chosen schedule. The first
            // entry of the selection's Values is taken as the schedule index.
            const string findElevatorClauseFormat = "ElevatorObjectID = ? and ScheduleIndex = ? ";
            JalvaroCCUREUnrestrictedCLM elevatorCallType = (ClientServerConnection.Instance.FindObject(typeof(JalvaroCCUREUnrestrictedCLM), findElevatorClauseFormat, JalvaroCUREUnrestrictedLM.ElevatorObjectID, this.selectionControlSchedule.Value.Values[0]) as JalvaroCCUREUnrestrictedCLM);
            if (elevatorCallType != null)
            {
                // For a new record, any match is a duplicate. For an existing record, a match is
                // accepted only when it is this same record, compared by ObjectID, and the bound
                // ScheduleIndex equals the selection.
                if (this.JalvaroCUREUnrestrictedLM.State == ObjectState.New)
                {
                    if (Convert.ToInt32(elevatorCallType.ScheduleIndex) == Convert.ToInt32(this.selectionControlSchedule.Value.Values[0]))
                    {
                        JalvaroULMerrorProvider.SetError(selectionControlSchedule, Resources.ScheduleDuplicationErrorMsg);
                        return false;
                    }

                    JalvaroULMerrorProvider.Clear();
                    return true;
                }
                else
                {
                    if (Convert.ToInt32(elevatorCallType.ScheduleIndex) == Convert.ToInt32(this.selectionControlSchedule.Value.Values[0]))
                    {
                        if ((JalvaroCUREUnrestrictedLM.ScheduleIndex == Convert.ToInt32(selectionControlSchedule.Value.Values[0])) &&
                             (JalvaroCUREUnrestrictedLM.ObjectID == elevatorCallType.ObjectID))
                        {
                            return true;
                        }
                        else
                        {
                            JalvaroULMerrorProvider.SetError(selectionControlSchedule, Resources.ScheduleDuplicationErrorMsg);
                            return false;
                        }
                    }
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Validates the LandingMatrix.
        /// </summary>
        /// <returns></returns>
        private bool ValidateLandingMatrix()
        {
            // Relies on Saving having just rebuilt ZoneMatrixNumber from the grid. In Saving it is
            // reached only when that list came out empty.
            if (ZoneMatrixNumber != "")
            {
                JalvaroULMerrorProvider.Clear();
                return true;
            }
            JalvaroULMerrorProvider.SetError(dataGridViewLandingMatrix, Resources.Jalvaro_LandingMatrixEmpty);
            return false;
        }

        #endregion Validations  

        #region Events

        /// <summary>
        /// Handles the Load event of the JalvaroUnrestrictedCLMEditor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void JalvaroUnrestrictedCLMEditor_Load(object sender, EventArgs e)
        {
            try
            {
                // Must come first. It loads the stored zones, fills ElevatorObjectID for new
                // records through SetElevatorSystemName, and builds the grid. The port query just
                // below filters on that ElevatorObjectID.
                InitializeControls();
                DataServiceCollection collection ;
                collection= ClientServerConnection.Instance.FindCollection(typeof(BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroCallTypePortMapObject), "ElevatorObjectID = ?", JalvaroCUREUnrestrictedLM.ElevatorObjectID) as DataServiceCollection;

                // Both combo boxes receive the same port list, one entry per port-map record of
                // this elevator, in the order returned.
                if (collection != null && collection.Count > 0)
                {
                    foreach (BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroCallTypePortMapObject callTypePortMapData in collection)
                    {
                        this.ddCallTypePort.Items.Add(callTypePortMapData.CallTypePort);
                        this.CallTypeRedundantPort.Items.Add(callTypePortMapData.CallTypePort);
                    }
                }

                // A new record defaults both ports to the first listed port, or to blank when
                // there are none. An existing record shows its stored port numbers as text.
                if (this.JalvaroCUREUnrestrictedLM.State == ObjectState.New)
                {
                    ddCallTypePort.Text = ddCallTypePort.Items != null && ddCallTypePort.Items.Count > 0 ? ddCallTypePort.Items[0].ToString() : string.Empty;
                    CallTypeRedundantPort.Text = CallTypeRedundantPort.Items != null && CallTypeRedundantPort.Items.Count > 0 ? CallTypeRedundantPort.Items[0].ToString() : string.Empty;
                }
                else
                {
                    ddCallTypePort.Text = JalvaroCUREUnrestrictedLM.CallTypePort.ToString();
                    CallTypeRedundantPort.Text = JalvaroCUREUnrestrictedLM.RedundantCallTypePort.ToString();
                }
                // Stored templates win. An empty or null template falls back to the placeholder,
                // replacing the defaults InitializeControls just set.
                txtFreeTemplate.Text = !string.IsNullOrEmpty(JalvaroCUREUnrestrictedLM.FreeTemplate) ? JalvaroCUREUnrestrictedLM.FreeTemplate : "Free YY";
                txtSecureTemplate.Text = !string.IsNullOrEmpty(JalvaroCUREUnrestrictedLM.SecureTemplate) ? JalvaroCUREUnrestrictedLM.SecureTemplate : "Secure XX";
                // Runs last. When setting ddlCallType.Text changes the selection,
                // SelectedValueChanged enables the template boxes only for call by ID, so the
                // boxes end up matching the chosen call type.
                ddlBindingCalltype();
            }
            catch (Exception ex)
            {
                string excp = string.Format(CultureInfo.InvariantCulture, "Exception: JalvaroUnrestrictedCLMEditor.JalvaroUnrestrictedCLMEditor_Load().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(excp, EventLogEntryType.Error);
            }
        }
        #endregion

        #region Methods          

        /// <summary>
        /// Initialize Controls
        /// </summary>
        private void InitializeControls()
        {

            try
            {
                // Template records are refused: the user is told, the control is emptied, and the
                // hosting form is closed.
                if (this.JalvaroCUREUnrestrictedLM.Template == true)
                {
                    MessageBox.Show(Resources.TemplateCreationNotAllowed, Resources.JalvaroElevatorObject, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Controls.Clear();
                    ((Form)this.TopLevelControl).Close();
                    return;
                }

                // Loads ZoneMatrixNumber before CreateDataGrid below, which needs it to tick the
                // stored zones.
                ZoneMatrixValues();
                lblElevatorSystemID.Text = Resources.TK_Floor_lblElevatorSystem;
                lblClearanceID.Text = Resources.CallType;
                lblZoneMatrixSchedule.Text = Resources.Sch_UnrestrictedZoneMatrixScheduleID;
                lblZoneRange.Text = Resources.lblNumberOFZones;
                lblRedundantCallTypePort.Text = Resources.RedundantCallTypePort;
                lblPrimaryCallTypePort.Text = Resources.PrimaryCallTypePort;
                gbLandingMatrix.Text = Resources.ZoneMatrix;

                // Finds the host form's checkbox by control name. If the form has no control with
                // that name, the exception is caught below, and the remaining setup, including the
                // grid, is skipped.
                this.ParentForm.Controls["enabledCheckBox"].Visible = false;

                this.tabPageClearanceLM.Text = BRAVEBEX.Enterprise.Client.Jalvaro.Properties.Resources.TK_TAB_General;
                lblSecureTemplate.Text = Resources.lbl_SecureTemplate;
                lblFreeTemplate.Text = Resources.lbl_FreeTemplate;
                // These placeholders already satisfy ValidateSecureFreeTemplate. The Load handler
                // replaces them with stored templates when there are any.
                txtFreeTemplate.Text = "Free YY";
                txtSecureTemplate.Text = "Secure XX";
                this.selectionControlSchedule.GroupsEnabled = false;

                // Must precede CreateDataGrid. It fills the start and end zone boxes read by
                // FillDefaultLandingMatrix and, for new records, the ElevatorObjectID used to pick
                // the grid layout.
                SetElevatorSystemName();
                // Clearing both collections leaves an empty grid, so the columns and rows are
                // built afresh.
                dataGridViewLandingMatrix.Columns.Clear();
                dataGridViewLandingMatrix.Rows.Clear();
                this.CreateDataGrid();
            }
            catch (Exception ex)
            {
                string excp = string.Format(CultureInfo.InvariantCulture, "Exception: JalvaroClearanceLandingMatrixEditor.InitializeControls().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(excp, EventLogEntryType.Error);
            }
        }

        private void ddlBindingCalltype()
        {
            // Only these two choices are offered, in this order. Saving also recognizes
            // DirectCall, but it is never added to the list here.
            ddlCallType.Items.Add(Resources.CallbyProfile);
            ddlCallType.Items.Add(Resources.CallbyID);
            // The elevator is found by the parent object's id, the same lookup
            // SetElevatorSystemName makes for new records.
            int mID = this.JalvaroCUREUnrestrictedLM.ParentObjectID;
            string whereClause = @"ObjectID = ?";
            JalvaroCCUREElevatorObject element = ClientServerConnection.Instance.FindObject(typeof(JalvaroCCUREElevatorObject), whereClause, mID) as JalvaroCCUREElevatorObject;
            // New records take their default from the elevator's protocol. Version 120 forces call
            // by profile and locks the list, version 220 preselects call by ID, and any other
            // version or a missing elevator leaves nothing selected.
            if (this.JalvaroCUREUnrestrictedLM.State == ObjectState.New)
            {
                if (element != null)
                {
                    if (element.ProtocolVersion == ProtocolVersionEnum.OneHundredTwenty)
                    {
                        ddlCallType.Text = Resources.CallbyProfile;
                        ddlCallType.Enabled = false;
                    }
                    else if (element.ProtocolVersion == ProtocolVersionEnum.TwoHundredTwenty)
                    {
                        ddlCallType.Text = Resources.CallbyID;
                    }
                }

            }
            else
            {

                if (this.JalvaroCUREUnrestrictedLM != null)
                {
                    // Existing records show their stored call type. Any other stored value leaves
                    // the text unset.
                    if (this.JalvaroCUREUnrestrictedLM.CallTypeID == CallType.Id)
                    {
                        this.ddlCallType.Text = Resources.CallbyID;
                    }
                    else if (this.JalvaroCUREUnrestrictedLM.CallTypeID == CallType.Profile)
                    {
                        this.ddlCallType.Text = Resources.CallbyProfile;
                    }
                }
                else
                {
                    this.ddlCallType.SelectedItem = 0;
                }

                // Protocol 120 overrides the stored call type with call by profile and locks the
                // list. Saving then maps that text back to CallType.Profile.
                if (element.ProtocolVersion == ProtocolVersionEnum.OneHundredTwenty)
                {
                    ddlCallType.Text = Resources.CallbyProfile;
                    ddlCallType.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Fill the zone data for the first time 
        /// </summary>
        private void FillJalvaroZoneFloorMap()
        {

            Int32 zoneCount = 0;


            // Split always yields at least one entry. An empty ZoneMatrixNumber gives a single
            // empty string, which matches no zone.
            var zoneObject = ZoneMatrixNumber.Split(new char[] { ',' }).ToList();

            var parentID = this.JalvaroCUREUnrestrictedLM.ParentObjectID;
            string whereClause = @"ObjectID = ?";
            var elevator = ClientServerConnection.Instance.FindObject(typeof(JalvaroCCUREElevatorObject), whereClause, parentID) as JalvaroCCUREElevatorObject;

            // Only protocol 220 elevators use the zone-floor map records. Any other version, or a
            // missing elevator, falls back to the numeric zone range.
            if (elevator != null && elevator.ProtocolVersion == ProtocolVersionEnum.TwoHundredTwenty)
            {
                whereClause = @"ElevatorObjectID = ?";
                if (ClientServerConnection.Instance.FindCollection(typeof(JalvaroZoneFloorMapObject), whereClause, parentID) is DataServiceCollection collection && collection.Count > 0)
                {
                    int rowindex = 0;
                    int columnindex = 0;
                    // Records fill the 4-column layout left to right and then down, in the order
                    // returned; for example, the sixth record lands in row 1, column 1. Each cell
                    // keeps the record's zone number as its Tag, which Saving reads back, and
                    // shows the record's name as a tooltip.
                    foreach (JalvaroZoneFloorMapObject zoneMap in collection)
                    {
                        //Adding Tool Tip for Landing matrix Data grid

                        dataGridViewLandingMatrix.Rows[rowindex].Cells[columnindex].ToolTipText = zoneMap.Name;
                        dataGridViewLandingMatrix.Rows[rowindex].Cells[columnindex].Tag = zoneMap.ZoneNumber;
                        // Compares text forms, so a stored "12" ticks the cell whose zone number
                        // prints as 12.
                        if (zoneObject.Contains(zoneMap.ZoneNumber.ToString()))
                        {
                            dataGridViewLandingMatrix.Rows[rowindex].Cells[columnindex].Value = true;
                        }

                        columnindex += 1;
                        if (columnindex == 4)
                        {
                            rowindex += 1;
                            columnindex = 0;
                            zoneCount = zoneCount + 3;
                        }
                    }

                    // Turns every cell after the last record into a read-only text cell, so it
                    // shows no checkbox and never carries a tick. After the first partial row,
                    // columnindex is reset so later rows are converted in full. For example, 10
                    // records end at row 2, column 2, so row 2, columns 2 to 3, and every row from
                    // 3 on are converted.
                    for (int row = rowindex; row < dataGridViewLandingMatrix.Rows.Count; row++)
                    {
                        for (int col = columnindex; col < 4; col++)
                        {
                            dataGridViewLandingMatrix.Rows[row].Cells[col] = new DataGridViewTextBoxCell();
                            dataGridViewLandingMatrix.Rows[row].Cells[col].ReadOnly = true;
                        }
                        if (columnindex != 0)
                        {
                            columnindex = 0;
                        }
                    }
                }
                else
                {
                    // With no zone-floor records, every cell becomes a read-only text cell and
                    // nothing can be ticked, so ValidateLandingMatrix will refuse the save.
                    int row = 0;
                    int col = 0;
                    for (int i = row; i < dataGridViewLandingMatrix.Rows.Count; i++)
                    {
                        for (int j = col; j < 4; j++)
                        {
                            dataGridViewLandingMatrix.Rows[i].Cells[j] = new DataGridViewTextBoxCell();
                            dataGridViewLandingMatrix.Rows[i].Cells[j].ReadOnly = true;
                        }
                        if (col != 0)
                        {
                            col = 0;
                        }
                    }
                }
            }
            else
            {
                // Default layout: zones are numbered consecutively between the values in the start
                // and end zone boxes.
                FillDefaultLandingMatrix();
            }
        }
        /// <summary>
        /// Fill the zone matrix with Default data
        /// </summary>
        private void FillDefaultLandingMatrix()
        {

            Int32 zoneCount = 0;
            //Creating Zone Range
            for (int i = int.Parse(txtStartZone.Text); i <= int.Parse(txtEndZone.Text); i++)
            {
                // Both bounds are inclusive. int.Parse throws on a blank or non-numeric box, which
                // ends grid setup through the catch in InitializeControls.
                ZoneRange[zoneCount] = i.ToString();
                zoneCount++;
            }

            //Filling Zone Infromation in Data Grid
            int ZoneRangeIncrement = 0;
            var zoneMatrix = ZoneMatrixNumber.Split(new char[] { ',' }).ToList();
            for (int i = 0; i < dataGridViewLandingMatrix.Rows.Count; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    // The cell index i + j + ZoneRangeIncrement equals 8*i + j because the
                    // increment grows by 7 per row; for example, row 2, column 3 gives 2+3+14 =
                    // 19. Cells past the last zone become read-only text cells, so start 1 and end
                    // 20 fill rows 0 and 1 fully and row 2 through column 3.
                    if (ZoneRange.Count > (i + j + ZoneRangeIncrement))
                    {
                        var zoneValue = ZoneRange[(i + j + ZoneRangeIncrement)].ToString();
                        //Adding Tool Tip for Landing matrix Data grid
                        this.dataGridViewLandingMatrix.Rows[i].Cells[j].ToolTipText = ZoneRange[i + j + ZoneRangeIncrement].ToString();
                        // The Tag holds the zone number as text, and Saving joins these tags into
                        // the stored value.
                        this.dataGridViewLandingMatrix.Rows[i].Cells[j].Tag = ZoneRange[i + j + ZoneRangeIncrement];
                        if (zoneMatrix.Contains(zoneValue))
                        {
                            dataGridViewLandingMatrix.Rows[i].Cells[j].Value = true;
                        }
                    }
                    else
                    {
                        dataGridViewLandingMatrix.Rows[i].Cells[j] = new DataGridViewTextBoxCell();
                        dataGridViewLandingMatrix.Rows[i].Cells[j].ReadOnly = true;
                    }
                }
                ZoneRangeIncrement = ZoneRangeIncrement + 7;
            }

        }

        /// <summary>
        /// Called by the call-type handler, which makes the template boxes editable only for call
        /// by ID.
        /// </summary>
        private void EnableDisableddlTemplate(bool enable)
        {
            txtFreeTemplate.Enabled = enable;
            txtSecureTemplate.Enabled = enable;
        }

        /// <summary>
        /// Create Datagrid
        /// </summary>
        private void CreateDataGrid()
        {
            // Both layouts hold 256 cells: 8 columns by 32 rows, or 4 by 64 for protocol 220.
            // FillDefaultLandingMatrix loops over 8 columns and FillJalvaroZoneFloorMap over 4, so
            // these counts must stay in step with them.
            Int32 ColumnsCount = 8;
            Int32 RowsCount = 32;
            Int32 ColumnsWidth = 50;

            // Found by ElevatorObjectID, which SetElevatorSystemName has already copied from the
            // parent elevator for new records.
            var parentID = this.JalvaroCUREUnrestrictedLM.ElevatorObjectID;
            string whereClause = @"ObjectID = ?";
            var elevator = ClientServerConnection.Instance.FindObject(typeof(JalvaroCCUREElevatorObject), whereClause, parentID) as JalvaroCCUREElevatorObject;

            if (elevator != null && elevator.ProtocolVersion == ProtocolVersionEnum.TwoHundredTwenty)
            {
                ColumnsCount = 4;
                RowsCount = 64;
                ColumnsWidth = 103;
            }
            // Grid data errors are silenced through dataGridViewLandingMatrix_DataError. The
            // handler is attached each time this method runs.
            dataGridViewLandingMatrix.DataError += new DataGridViewDataErrorEventHandler(dataGridViewLandingMatrix_DataError);

           
            // One style object is shared by all the columns; it matches the designer's default
            // cell style.
            DataGridViewCellStyle columnCellStyle = new DataGridViewCellStyle();
            columnCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnCellStyle.BackColor = System.Drawing.SystemColors.Control;
            columnCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            columnCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnCellStyle.Format = "N0";
            columnCellStyle.NullValue = null;
            columnCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            columnCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            columnCellStyle.WrapMode = DataGridViewTriState.True;
            for (int i = 0; i < ColumnsCount; i++)
            {
                DataGridViewCheckBoxTextColumn checkBoxColumn = new DataGridViewCheckBoxTextColumn();

                //Creating Columns in Data Grid
                checkBoxColumn.ReadOnly = false;
                checkBoxColumn.Width = ColumnsWidth;
                checkBoxColumn.DefaultCellStyle = columnCellStyle;
                this.dataGridViewLandingMatrix.Columns.Add(checkBoxColumn);
            }

            // The designer turns off AllowUserToAddRows, so Rows.Count equals RowsCount and the
            // fill loops see no extra new-row line.
            this.dataGridViewLandingMatrix.Rows.Add(RowsCount);
            // Fills only after the columns and rows exist, since it addresses cells by row and
            // column index.
            this.FillJalvaroZoneFloorMap();
        }

        /// <summary>
        /// Set the Elevator System Name on UI
        /// </summary>
        private void SetElevatorSystemName()
        {
            try
            {
                // New records find the elevator by parent id and copy its GUID and ObjectID onto
                // the record, which later lookups by ElevatorObjectID depend on. Existing records
                // already carry ElevatorObjectID.
                if (this.JalvaroCUREUnrestrictedLM.State == ObjectState.New)
                {
                    int parentID = JalvaroCUREUnrestrictedLM.ParentObjectID;
                    string whereClause = @"ObjectID = ?";
                    JalvaroCCUREElevatorObject element = ClientServerConnection.Instance.FindObject(typeof(JalvaroCCUREElevatorObject), whereClause, parentID) as JalvaroCCUREElevatorObject;
                    if (element != null)
                    {
                        this.txtElevatorSystemID.Text = element.Name;
                        JalvaroCUREUnrestrictedLM.ElevatorGUID = element.GUID;
                        JalvaroCUREUnrestrictedLM.ElevatorObjectID = element.ObjectID;
                        // The end box gets NumberOfZones and the start box gets ZoneStartRange.
                        // FillDefaultLandingMatrix uses them as inclusive bounds.
                        txtEndZone.Text = Convert.ToString(element.NumberOfZones);
                        txtStartZone.Text = Convert.ToString(element.ZoneStartRange);
                    }

                }
                else
                {
                    int parentID = JalvaroCUREUnrestrictedLM.ElevatorObjectID;
                    string whereClause = @"ObjectID = ?";
                    JalvaroCCUREElevatorObject element = ClientServerConnection.Instance.FindObject(typeof(JalvaroCCUREElevatorObject), whereClause, parentID) as JalvaroCCUREElevatorObject;
                    if (element != null)
                    {

                        this.txtElevatorSystemID.Text = element.Name;
                        txtEndZone.Text = Convert.ToString(element.NumberOfZones);
                        txtStartZone.Text = Convert.ToString(element.ZoneStartRange);
                    }
                }


            }
            catch (DataServiceException dex)
            {
                // Data-service failures are passed up to InitializeControls, which logs them.
                // Other exceptions are dropped in the next catch, and the boxes stay as they were.
                string excp = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", dex.Message);
                throw dex;
            }
            catch (Exception ex)
            {
                string excp = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Set the ZoneMatrix Data from DB
        /// </summary>
        private void ZoneMatrixValues()
        {
            try
            {

                // A null stored value leaves ZoneMatrixNumber empty, so no cell starts ticked.
                // Otherwise the record is fetched again by ObjectID, and the server's copy is
                // used.
                if (JalvaroCUREUnrestrictedLM.UnrestrictedLandingMatrixValues != null)
                {
                    int unrestrictedLandingMatrixId = JalvaroCUREUnrestrictedLM.ObjectID;
                    string whereClause = @"ObjectID = ?";
                    JalvaroCCUREUnrestrictedCLM element = ClientServerConnection.Instance.FindObject(typeof(JalvaroCCUREUnrestrictedCLM), whereClause, unrestrictedLandingMatrixId) as JalvaroCCUREUnrestrictedCLM;
                    if (element != null)
                    {
                        ZoneMatrixNumber = element.UnrestrictedLandingMatrixValues.ToString();
                    }
                    // If the record was not found, this line throws, and the general catch below
                    // swallows it, leaving the box empty.
                    this.txtTerminalID.Text = Convert.ToString(element.TerminalID);
                }
            }
            catch (DataServiceException dex)
            {
                // Data-service failures go up to InitializeControls for logging. Any other
                // exception stops here without effect.
                string excp = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", dex.Message);
                throw dex;
            }
            catch (Exception ex)
            {
                string excp = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Handles the DataError event of the dataGridViewLandingMatrix control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DataGridViewDataErrorEventArgs"/> instance containing the event data.</param>
        private void dataGridViewLandingMatrix_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Handling the event keeps the grid from showing its default error dialog. Setting
            // Cancel abandons the operation that failed.
            e.Cancel = true;
        }

        private void txtTerminalID_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and control keys such as Backspace reach the box. Any other typed
            // character is dropped.
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void ddlCallType_SelectedValueChanged(object sender, EventArgs e)
        {
            // Compares the displayed text with the resource string, the same way Saving maps the
            // call type.
            if (ddlCallType.Text == Resources.CallbyID)
            {
                EnableDisableddlTemplate(true);
            }
            else
            {
                EnableDisableddlTemplate(false);
            }
        }
        #endregion
    }
}
