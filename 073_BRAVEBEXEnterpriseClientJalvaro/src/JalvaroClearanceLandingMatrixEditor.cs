/*
 * Edits which elevator zones a clearance may land on, shown as a grid of check boxes, and returns
 * the choices as a comma-separated list of zone numbers. On load it finds the record's elevator,
 * copies the stored zone string into ZoneMatrixNumber, and builds a 256-cell grid. The grid's
 * shape and cell tags depend on the elevator's protocol version: Version_2 uses the elevator's
 * zone floor map entries, and any other version uses a numeric range from the start and end zone
 * boxes. When Saving is called, the tag of each checked cell is joined into the record's
 * LandingMatrixValues. Four checks then run in turn, and each can cancel the save and mark a
 * control through the shared error provider. ZoneMatrixNumber is the state shared by loading, grid
 * filling and validation.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using LanneDex.CrossFire.Common.Interfaces;
using System.Drawing;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using System.Globalization;
using BRAVEBEX.Enterprise.Client.Jalvaro.Properties;
using System.Collections.Generic;
using System.Linq;

namespace BRAVEBEX.Enterprise.Client.Jalvaro
{
    public partial class JalvaroClearanceLandingMatrixEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {
        public static readonly TraceSwitch _JalvaroDefLMClientTraceSwitch = new TraceSwitch("JalvaroClearanceLandingMatrixEditor Integration", "Jalvaro Default LandingMatrix Integration Trace switch");
        /// <summary>
        /// Shared by every instance; Saving and the Load handler write the exceptions they catch to
        /// it as error entries.
        /// </summary>
        internal static ErrorLogger _errorHandler = new ErrorLogger(true);
        /// <summary>
        /// The record being edited, set through DataObject; it is null there if the host passes an
        /// object of any other type.
        /// </summary>
        public JalvaroCCUREClearanceLandingMatrix JalvaroClearanceLandingMatrix { get; set; }
        /// <summary>
        /// Maps a zero-based position to a zone number as text and is filled by
        /// FillDefaultLandingMatrix from the zone boxes; start 5 and end 8 give 0→"5" through
        /// 3→"8".
        /// </summary>
        Dictionary<int, string> ZoneRange = new Dictionary<int, string>();
        /// <summary>
        /// Comma-separated zone numbers. ZoneMatrixValues loads it from the stored record to
        /// pre-check cells, and Saving rebuilds it from the grid with a leading comma. Empty means
        /// no zone is selected, which ValidateLandingMatrix rejects.
        /// </summary>
        string ZoneMatrixNumber = "";

        public JalvaroClearanceLandingMatrixEditor()
        {
            // Builds the designer controls; the grid's columns and rows are replaced later by the
            // Load handler.
            InitializeComponent();
        }
        #region Implementation of IClientComponentControlBuilder
        public ClientComponentFormBehavior Behavior
        {
            // Sets the form attributes
            get
            {
                // A new settings object is built on every read, so changing a returned object has
                // no effect on later reads. Save-and-new, create-copy and the enabled check box
                // are off, and the form can't be resized.
                ClientComponentFormBehavior behavior = new ClientComponentFormBehavior
                {
                    ShowDefaultControls = true,
                    ShowToolBar = true,
                    ShowSaveAndNew = false,
                    PartitionEnabled = true,
                    Sizable = false,
                    ShowCreateCopy = false,
                    EnabledCheckBoxEnabled = false,
                };
                return behavior;
            }
        }
        #endregion
        #region Implementation of IClientComponentEditor

        /// <summary>
        /// The schedule and clearance selectors bind their Text to ScheduleName and ClearanceName
        /// through this source, so the host sees their edits here.
        /// </summary>
        public BindingSource ComponentBindingSource
        {
            get { return JalvaroClearanceLMbindingSource; }
        }

        public ErrorProvider ComponentErrorProvider
        {
            get { return JalvaroClearanceLMerrorProvider; }
        }

        public HelpProvider ComponentHelpProvider
        {
            get { return JalvaroClearanceLMhelpProvider; }
        }

        public ToolTip ComponentToolTip
        {
            get { return JalvaroClearanceLMtoolTip; }
        }

        public IDataServiceObject DataObject
        {
            get { return JalvaroClearanceLandingMatrix; }
            // The typed reference is what every validator and grid method reads; the binding
            // source gets the same object so the two selectors show and edit its fields.
            set
            {
                JalvaroClearanceLandingMatrix = value as JalvaroCCUREClearanceLandingMatrix;
                JalvaroClearanceLMbindingSource.DataSource = value;
            }

        }

        /// <summary>
        /// Topic opened inside the compiled help file that HelpNameSpace names by a relative path.
        /// </summary>
        public string HelpKeyWord
        {
            get { return "Jalvaro_ZoneMatrix_DB.htm"; }
        }

        public string HelpNameSpace
        {
            get { return "help\\Jalvaro.chm"; }
        }

        /// <summary>
        /// No work is needed on cancel or after a save, because all of it happens in Saving.
        /// </summary>
        public void Canceled(object sender, EventArgs args)
        {
        }
        public void Saved(object sender, SaveObjectEventArgs args)
        {
        }
        /// <summary>
        /// Turns the grid into the record's zone string, then runs the checks in a fixed order and
        /// stops at the first failure by setting Cancel, which leaves that failure's error icon
        /// showing. Any exception, such as a checked cell with no Tag, is logged and also cancels
        /// the save.
        /// </summary>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            try
            {
                // Reset so that zones restored at load but since unchecked are dropped; the string
                // is rebuilt only from what the grid shows now.
                ZoneMatrixNumber = "";
                for (int i = 0; i < dataGridViewLandingMatrix.Rows.Count; ++i)
                {
                    for (int j = 0; j < dataGridViewLandingMatrix.ColumnCount; j++)
                    {
                        // Read-only text cells placed at unused positions hold no value and are
                        // skipped, and a check box that has never been touched is null too.
                        if (dataGridViewLandingMatrix.Rows[i].Cells[j].Value != null && dataGridViewLandingMatrix.Rows[i].Cells[j].Value != null)
                        {
                            if ((bool)dataGridViewLandingMatrix.Rows[i].Cells[j].Value)
                            {
                                // Each checked cell adds its Tag, the zone number placed there
                                // when the grid was filled; checking zones tagged 3 and 12 gives
                                // ",3,12".
                                ZoneMatrixNumber += ("," + dataGridViewLandingMatrix.Rows[i].Cells[j].Tag.ToString());
                            }
                        }
                    }
                }
                // With nothing checked, the record's earlier LandingMatrixValues stays as it was,
                // and ValidateLandingMatrix then cancels the save.
                if (ZoneMatrixNumber != "")
                {
                    // TrimStart drops the leading separator, so ",3,12" is stored as "3,12".
                    JalvaroClearanceLandingMatrix.LandingMatrixValues = ZoneMatrixNumber.TrimStart(',');
                }


                // A passing check clears every icon on the provider, so the method returns at the
                // first failure to keep that icon from being cleared by a later check.
                if (!ValidateClearance())
                {
                    args.CancelArgs.Cancel = true;
                    return;
                }

                if (!ValidateSchedule())
                {
                    args.CancelArgs.Cancel = true;
                    return;
                }

                // Compares the value now selected in the clearance control, not the bound index,
                // against other matrices of the same elevator.
                if (!ValidateClearanceSelectionIsUnique())
                {
                    args.CancelArgs.Cancel = true;
                    return;
                }
                // Depends on ZoneMatrixNumber having been rebuilt at the top of this method.
                if (!ValidateLandingMatrix())
                {
                    args.CancelArgs.Cancel = true;
                    return;
                }
            }
            catch (Exception oe)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: JalvaroClearanceLandingMatrixEditor.Saving().  Exception Details: {0}", oe.Message);
                _errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                args.CancelArgs.Cancel = true;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Passes only for a positive ClearanceIndex; zero or a negative index means no clearance
        /// was chosen.
        /// </summary>
        private bool ValidateClearance()
        {
            if (JalvaroClearanceLandingMatrix.ClearanceIndex > 0)
            {
                JalvaroClearanceLMerrorProvider.Clear();
                return true;
            }
            else
            {
                JalvaroClearanceLMerrorProvider.SetError(selectionControlClearanceName, Resources.Jalvaro_ClearanceEmpty);
                return false;
            }
        }
        /// <summary>
        /// Passes only for a positive ScheduleIndex, the same rule as for the clearance.
        /// </summary>
        private bool ValidateSchedule()
        {
            if (JalvaroClearanceLandingMatrix.ScheduleIndex > 0)
            {
                JalvaroClearanceLMerrorProvider.Clear();
                return true;
            }
            else
            {
                JalvaroClearanceLMerrorProvider.SetError(selectionControlSchedule, Resources.Jalvaro_ScheduleEmpty);
                return false;
            }
        }
        private bool ValidateScheduleSelectionIsUnique()
        {
            string whereClause = "ElevatorObjectID = ? and ScheduleIndex = ? ";
            object[] parameters = new object[] { JalvaroClearanceLandingMatrix.ElevatorObjectID, selectionControlSchedule.Value.Values[0] };

            JalvaroCCUREClearanceLandingMatrix jalvaroClearanceLandingMatrix = ClientServerConnection.Instance.FindObject(typeof(JalvaroCCUREClearanceLandingMatrix), whereClause, parameters) as JalvaroCCUREClearanceLandingMatrix;
            if (jalvaroClearanceLandingMatrix != null)
            {
                if (JalvaroClearanceLandingMatrix.State == ObjectState.Insert)
                {
                    if (Convert.ToInt32(jalvaroClearanceLandingMatrix.ScheduleIndex) == Convert.ToInt32(selectionControlSchedule.Value.Values[0]))
                    {
                        JalvaroClearanceLMerrorProvider.SetError(selectionControlSchedule, Resources.ScheduleDuplicationErrorMsg);
                        return false;
                    }
                    else
                    {
                        JalvaroClearanceLMerrorProvider.Clear();
                        return true;
                    }
                }
                else
                {
                    if (Convert.ToInt32(jalvaroClearanceLandingMatrix.ScheduleIndex) == Convert.ToInt32(selectionControlSchedule.Value.Values[0]))
                    {
                        if (JalvaroClearanceLandingMatrix.ScheduleIndex == Convert.ToInt32(selectionControlSchedule.Value.Values[0]) && JalvaroClearanceLandingMatrix.ObjectID == jalvaroClearanceLandingMatrix.ObjectID)
                        {
                            return true;
                        }
                        else
                        {
                            JalvaroClearanceLMerrorProvider.SetError(selectionControlSchedule, Resources.ScheduleDuplicationErrorMsg);
                            return false;
                        }
                    }
                    else
                    {
                        JalvaroClearanceLMerrorProvider.Clear();
                        return true;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Looks up a stored matrix on the same elevator that uses the selected clearance, and
        /// passes when there is no match. For a new record any match with that index is a
        /// duplicate. For an existing record the match passes only when it is this same record,
        /// judged by equal ObjectID, so saving again without changes isn't flagged.
        /// </summary>
        private bool ValidateClearanceSelectionIsUnique()
        {
            string whereClause = "ElevatorObjectID = ? and ClearanceIndex = ? ";
            // Values[0] is the first value of the control's current selection. For new records the
            // elevator ID is the one SetElevatorSystemName filled in at load.
            object[] parameters = new object[] { JalvaroClearanceLandingMatrix.ElevatorObjectID, selectionControlClearanceName.Value.Values[0] };

            JalvaroCCUREClearanceLandingMatrix jalvaroClearanceLandingMatrix = ClientServerConnection.Instance.FindObject(typeof(JalvaroCCUREClearanceLandingMatrix), whereClause, parameters) as JalvaroCCUREClearanceLandingMatrix;
            if (jalvaroClearanceLandingMatrix != null)
            {
                if (JalvaroClearanceLandingMatrix.State == ObjectState.Insert)
                {
                    if (Convert.ToInt32(jalvaroClearanceLandingMatrix.ClearanceIndex) == Convert.ToInt32(selectionControlClearanceName.Value.Values[0]))
                    {
                        JalvaroClearanceLMerrorProvider.SetError(selectionControlClearanceName, Resources.ScheduleValidation);
                        return false;
                    }
                    else
                    {
                        JalvaroClearanceLMerrorProvider.Clear();
                        return true;
                    }
                }
                else
                {
                    if (Convert.ToInt32(jalvaroClearanceLandingMatrix.ClearanceIndex) == Convert.ToInt32(selectionControlClearanceName.Value.Values[0]))
                    {
                        // Example: editing matrix 40 with clearance 7 still selected finds matrix
                        // 40 itself and passes; if the match were matrix 41, the save is refused.
                        if (JalvaroClearanceLandingMatrix.ClearanceIndex == Convert.ToInt32(selectionControlClearanceName.Value.Values[0]) && JalvaroClearanceLandingMatrix.ObjectID == jalvaroClearanceLandingMatrix.ObjectID)
                        {
                            return true;
                        }
                        else
                        {
                            JalvaroClearanceLMerrorProvider.SetError(selectionControlClearanceName, Resources.ScheduleValidation);
                            return false;
                        }
                    }
                    else
                    {
                        JalvaroClearanceLMerrorProvider.Clear();
                        return true;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// An empty string means no cell was checked when Saving last rebuilt it.
        /// </summary>
        private bool ValidateLandingMatrix()
        {
            if (ZoneMatrixNumber != "")
            {
                JalvaroClearanceLMerrorProvider.Clear();
                return true;
            }
            else
            {
                JalvaroClearanceLMerrorProvider.SetError(dataGridViewLandingMatrix, Resources.Jalvaro_LandingMatrixEmpty);
                return false;
            }
        }
        /// <summary>
        /// Exceptions from building the form are logged and not rethrown, so the editor is shown
        /// with whatever was built before the failure.
        /// </summary>
        private void JalvaroClearanceLandingMatrixEditor_Load(object sender, EventArgs e)
        {
            try
            {
                InitializeControls();
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: JalvaroClearanceLandingMatrixEditor.JalvaroClearanceLandingMatrixEdito_Load().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// Steps run in a required order. ZoneMatrixValues must fill ZoneMatrixNumber, and
        /// SetElevatorSystemName must fill the zone boxes and, for new records, ElevatorObjectID,
        /// before CreateDataGrid reads them. An exception at any step skips all later steps and is
        /// logged.
        /// </summary>
        private void InitializeControls()
        {
            try
            {
                // A template can't get a landing matrix: the user is told, the controls are
                // removed and the hosting window is closed before any query runs.
                if (this.JalvaroClearanceLandingMatrix.Template)
                {
                    MessageBox.Show(Resources.TemplateCreationNotAllowed, Resources.JalvaroElevatorObject, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Controls.Clear();
                    ((Form)this.TopLevelControl).Close();
                    return;
                }
                ZoneMatrixValues();

                lblElevatorSystemID.Text = Resources.TK_Floor_lblElevatorSystem;
                lblClearanceID.Text = Resources.TK_lblClearanceID;
                lblZoneMatrixSchedule.Text = Resources.Sch_ZoneMatrixScheduleID;
                lblZoneRange.Text = Resources.lblNumberOFZones;
                gbLandingMatrix.Text = Resources.ZoneMatrix;


                // Indexing by name returns null when the parent form has no control with that
                // name; this line then throws, and the catch below logs it, so the grid isn't
                // built.
                ParentForm.Controls["enabledCheckBox"].Visible = false;
                this.tabPageClearanceLM.Text = Resources.TK_TAB_General;
                selectionControlClearanceName.EnableGroupButton = false;
                selectionControlClearanceName.GroupsEnabled = false;
                selectionControlSchedule.GroupsEnabled = false;

                this.SetElevatorSystemName();
                // Removes the designer's columns so the grid is rebuilt from nothing on each load.
                dataGridViewLandingMatrix.Columns.Clear();
                dataGridViewLandingMatrix.Rows.Clear();
                CreateDataGrid();
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: JalvaroClearanceLandingMatrixEditor.InitializeControls().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }
        

        /// <summary>
        /// Both layouts hold 256 cells: 8 columns by 32 rows normally, or 4 by 64 with wider
        /// columns when the elevator uses protocol Version_2. The elevator is looked up by
        /// ElevatorObjectID, which SetElevatorSystemName has already set for new records.
        /// </summary>
        private void CreateDataGrid()
        {
            int NOOfColumns = 8;
            int NOOfRows = 32;
            int ColumnWidth = 50;
            string whereClause = "ObjectID = ?";
            object[] parameters = new object[] { this.JalvaroClearanceLandingMatrix.ElevatorObjectID };

            JalvaroCCUREElevatorObject ccureElevatorObject = ClientServerConnection.Instance.FindObject(typeof(JalvaroCCUREElevatorObject), whereClause, parameters) as JalvaroCCUREElevatorObject;
            if (ccureElevatorObject != null && ccureElevatorObject.ProtocolVersion == Elevator.Jalvaro.Common.DataServiceObjects.ProtocolVersionEnum.Version_2)
            {
                NOOfColumns = 4;
                NOOfRows = 64;
                ColumnWidth = 103;
            }

            // Attached here, once per load, so that cell value errors go to the handler below
            // instead of the grid's default error dialog.
            dataGridViewLandingMatrix.DataError += dataGridViewLandingMatrix_DataError;
            // Every column shares this one style instance.
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle
            {
                Alignment = DataGridViewContentAlignment.MiddleLeft,
                BackColor = SystemColors.Control,
                Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134))),
                ForeColor = SystemColors.WindowText,
                Format = "N0",
                NullValue = null,
                SelectionBackColor = SystemColors.Highlight,
                SelectionForeColor = SystemColors.HighlightText,
                WrapMode = DataGridViewTriState.True
            };
            for (int i = 0; i < NOOfColumns; i++)
            {
                var checkbox = new DataGridViewCheckBoxTextColumn
                {
                    ReadOnly = false,
                    Width = ColumnWidth,
                    DefaultCellStyle = cellStyle
                };
                dataGridViewLandingMatrix.Columns.Add(checkbox);
            }
            // Adding a count creates that many empty rows at once, so every column has its full
            // height before the cells are tagged.
            dataGridViewLandingMatrix.Rows.Add(NOOfRows);
            FillJalvaroZoneFloorMap();
        }

        /// <summary>
        /// Tags and tooltips each usable cell and pre-checks those whose zone appears in
        /// ZoneMatrixNumber. Leftover cells become read-only text cells, which can't be checked and
        /// are skipped by Saving. Split on an empty string yields one empty entry, so a record with
        /// no stored zones starts with no cell checked.
        /// </summary>
        private void FillJalvaroZoneFloorMap()
        {
            int changeValue = 0;
            List<string> values = ZoneMatrixNumber.Split(',').ToList();
            int elevatorObjectId = JalvaroClearanceLandingMatrix.ParentObjectID;
            string whereClause = "ObjectID = ?";
            object[] parameters = new object[] { elevatorObjectId };
            JalvaroCCUREElevatorObject ccureElevatorObject = ClientServerConnection.Instance.FindObject(typeof(JalvaroCCUREElevatorObject), whereClause, parameters) as JalvaroCCUREElevatorObject;
            if (ccureElevatorObject != null && ccureElevatorObject.ProtocolVersion == Elevator.Jalvaro.Common.DataServiceObjects.ProtocolVersionEnum.Version_2)
            {
                whereClause = "ElevatorObjectID = ?";
                parameters = new object[] { elevatorObjectId };
                // For Version_2, cells come from the elevator's zone floor map entries in the
                // order the collection returns them. Each cell is tagged with the entry's
                // ZoneNumber and shows the entry's Name as a tooltip.
                DataServiceCollection jalvaroZoneFloorMapCollection = ClientServerConnection.Instance.FindCollection(typeof(JalvaroZoneFloorMapObject), whereClause, parameters) as DataServiceCollection;
                if (jalvaroZoneFloorMapCollection != null && jalvaroZoneFloorMapCollection.Count > 0)
                {
                    int i = 0, j = 0;
                    foreach (JalvaroZoneFloorMapObject zoneMap in jalvaroZoneFloorMapCollection)
                    {
                        dataGridViewLandingMatrix.Rows[i].Cells[j].ToolTipText = zoneMap.Name;
                        dataGridViewLandingMatrix.Rows[i].Cells[j].Tag = zoneMap.ZoneNumber;
                        if (values.Contains(zoneMap.ZoneNumber.ToString()))
                        {
                            dataGridViewLandingMatrix.Rows[i].Cells[j].Value = true;
                        }
                        // Cells fill left to right, four to a row. With 6 entries, row 0 takes
                        // four and row 1 takes columns 0 and 1, which leaves i = 1 and j = 2.
                        j++;
                        if (j == 4)
                        {
                            i++;
                            j = 0;
                            changeValue += 3;
                        }
                    }
                    // Continuing the 6-entry example, row 1 columns 2 and 3, then every column of
                    // rows 2 to 63, become read-only. j is reset after the first partial row so
                    // that later rows start at column 0.
                    for (int r = i; r < dataGridViewLandingMatrix.Rows.Count; r++)
                    {
                        for (int c = j; c < 4; c++)
                        {
                            dataGridViewLandingMatrix.Rows[r].Cells[c] = new DataGridViewTextBoxCell();
                            dataGridViewLandingMatrix.Rows[r].Cells[c].ReadOnly = true;
                        }
                        if (j != 0)
                        {
                            j = 0;
                        }
                    }
                }
                else
                {
                    // With no floor map entries, every cell in the four columns becomes read-only,
                    // so no zone can be chosen.
                    int r = 0, c = 0;
                    for (int i = r; i < dataGridViewLandingMatrix.Rows.Count; i++)
                    {
                        for (int j = c; j < 4; j++)
                        {
                            dataGridViewLandingMatrix.Rows[i].Cells[j] = new DataGridViewTextBoxCell();
                            dataGridViewLandingMatrix.Rows[i].Cells[j].ReadOnly = true;
                        }
                        if (c != 0)
                        {
                            c = 0;
                        }
                    }
                }

            }
            else
            {
                // Any other protocol, and the case where no elevator was found, uses the numeric
                // zone range.
                FillDefaultLandingMatrix();
            }
        }

        /// <summary>
        /// Lists every zone from the start box to the end box inclusive, then lays them out eight
        /// per row. The end box holds the elevator's NumberOfZones, so a start of 1 with 48 zones
        /// fills six rows.
        /// </summary>
        private void FillDefaultLandingMatrix()
        {
            int num = 0;
            // int.Parse throws on empty or non-numeric text; that stops grid building, and
            // InitializeControls logs it.
            for (int i = int.Parse(txtStartZone.Text); i <= int.Parse(txtEndZone.Text); i++)
            {
                ZoneRange[num] = i.ToString();
                num++;
            }
            int changeValue = 0;
            List<string> values = ZoneMatrixNumber.Split(',').ToList();
            for (int i = 0; i < dataGridViewLandingMatrix.Rows.Count; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    // changeValue grows by 7 per row, so i + j + changeValue equals 8 × i + j. Row
                    // 2, column 3 reads position 2 + 3 + 14 = 19, the twentieth zone.
                    if (ZoneRange.Count > i + j + changeValue)
                    {
                        string value = ZoneRange[i + j + changeValue].ToString();
                        dataGridViewLandingMatrix.Rows[i].Cells[j].ToolTipText = ZoneRange[i + j + changeValue].ToString();
                        // The tag is the zone number as text, which Saving joins into the stored
                        // string.
                        dataGridViewLandingMatrix.Rows[i].Cells[j].Tag = ZoneRange[i + j + changeValue];
                        if (values.Contains(value))
                        {
                            dataGridViewLandingMatrix.Rows[i].Cells[j].Value = true;
                        }
                    }
                    else
                    {
                        // Positions past the last zone become read-only text cells with no value.
                        dataGridViewLandingMatrix.Rows[i].Cells[j] = new DataGridViewTextBoxCell();
                        dataGridViewLandingMatrix.Rows[i].Cells[j].ReadOnly = true;

                    }
                }
                changeValue += 7;
            }
        }
        /// <summary>
        /// For a new record the elevator is found by ParentObjectID, and its GUID and ObjectID are
        /// copied onto the record for the uniqueness check and grid sizing. An existing record
        /// already carries ElevatorObjectID. In both cases the name and zone range boxes are filled
        /// from the elevator. Data service errors pass up to InitializeControls, and other
        /// exceptions are dropped, leaving the boxes as they were.
        /// </summary>
        private void SetElevatorSystemName()
        {
            try
            {
                if (JalvaroClearanceLandingMatrix.State == ObjectState.Insert)
                {
                    int objectId = this.JalvaroClearanceLandingMatrix.ParentObjectID;
                    string whereClause = "ObjectID = ?";
                    object[] parameters = new object[] { objectId };

                    JalvaroCCUREElevatorObject ccureElevatorObject = ClientServerConnection.Instance.FindObject(typeof(JalvaroCCUREElevatorObject), whereClause, parameters) as JalvaroCCUREElevatorObject;
                    if (ccureElevatorObject != null)
                    {
                        txtElevatorSystemID.Text = ccureElevatorObject.Name;
                        JalvaroClearanceLandingMatrix.ElevatorGUID = ccureElevatorObject.GUID;
                        JalvaroClearanceLandingMatrix.ElevatorObjectID = ccureElevatorObject.ObjectID;
                        // The end box gets the zone count, which FillDefaultLandingMatrix uses as
                        // the last zone number.
                        txtEndZone.Text = ccureElevatorObject.NumberOfZones.ToString();
                        txtStartZone.Text = ccureElevatorObject.ZoneStartRange.ToString();
                    }
                }
                else
                {
                    int objectId = this.JalvaroClearanceLandingMatrix.ElevatorObjectID;
                    string whereClause = "ObjectID = ?";
                    object[] parameters = new object[] { objectId };

                    JalvaroCCUREElevatorObject ccureElevatorObject = ClientServerConnection.Instance.FindObject(typeof(JalvaroCCUREElevatorObject), whereClause, parameters) as JalvaroCCUREElevatorObject;
                    if (ccureElevatorObject != null)
                    {
                        txtElevatorSystemID.Text = ccureElevatorObject.Name;
                        txtEndZone.Text = ccureElevatorObject.NumberOfZones.ToString();
                        txtStartZone.Text = ccureElevatorObject.ZoneStartRange.ToString();
                    }
                }
            }
            catch (DataServiceException dex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", dex.Message);
                throw dex;
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
            }
        }
        /// <summary>
        /// When the record already has a landing matrix value, the stored copy is fetched by
        /// ObjectID and its string goes into ZoneMatrixNumber, so the grid shows what is saved
        /// rather than in-memory edits. Otherwise ZoneMatrixNumber stays empty and no cell starts
        /// checked. Data service errors pass up to the caller, and other exceptions are dropped.
        /// </summary>
        private void ZoneMatrixValues()
        {
            try
            {
                if (JalvaroClearanceLandingMatrix.LandingMatrixValues != null)
                {
                    int objectId = JalvaroClearanceLandingMatrix.ObjectID;
                    string whereClause = "ObjectID = ?";
                    object[] parameters = new object[] { objectId };

                    JalvaroCCUREClearanceLandingMatrix jalvaroClearanceLandingMatrix = ClientServerConnection.Instance.FindObject(typeof(JalvaroCCUREClearanceLandingMatrix), whereClause, parameters) as JalvaroCCUREClearanceLandingMatrix;
                    if (jalvaroClearanceLandingMatrix != null)
                    {
                        ZoneMatrixNumber = jalvaroClearanceLandingMatrix.LandingMatrixValues.ToString();
                    }
                }
            }
            catch (DataServiceException dex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", dex.Message);
                throw dex;
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
            }
        }
        #endregion
        #region EventHandlers

        /// <summary>
        /// Handling this event keeps the grid's default error dialog from appearing, and Cancel
        /// stops the operation that raised the error.
        /// </summary>
        void dataGridViewLandingMatrix_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = true;
        }
        #endregion

    }
}
