/*
 * Edits one DOP clearance landing matrix record and its landing matrix map objects. The host sets
 * DataObject first: this binds the record and builds one grid row per map object found in the
 * record's container, with each row's Tag holding its map. Load then localizes the labels, shows
 * the elevator system name and picks the front or rear button from HomeFloorSide. The Add and
 * Remove buttons create or drop maps in the same container. Saving validates, writes the chosen
 * landing matrix IDs into the maps, and copies the side and home floor back onto the record.
 */
using LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Interfaces;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.Elevator.Helper;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects;
using BRAVEBEX.Enterprise.OTISDataServiceObjects;
using DataGridViewCell = LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridViewCell;
using DataGridViewComboBoxCell = LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridViewComboBoxCell;

namespace BRAVEBEX.Enterprise.Client.OTIS
{
    public partial class OTISDOPClearanceLandingMatrixEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
	{
		/// <summary>
		/// The record being edited. It is assigned through the DataObject setter, and
		/// InitializeControls and Saving both read it.
		/// </summary>
		public OTISCCUREDOPClearanceLandingMatrix OTISCcuredopClearanceLandingMatrix { get; set; }

		/// <summary>
		/// Index of the grid's only column. Both the editing setup and the blank-row check use it.
		/// </summary>
		private const Int32 LandingmatrixColumn = 0;

		/// <summary>
		/// A 32-byte array that Saving assigns to LandingMatrixValues only when the record has
		/// none. Nothing in this class writes into it.
		/// </summary>
		byte[] landingMatrix = new byte[32];



		public OTISDOPClearanceLandingMatrixEditor()
		{
			InitializeComponent();
			// Runs in the constructor so the column's ObjectType and DialogType are set before any
			// cell can be edited or filled by IntializeGrid.
			LayoutControl();
		}

		private void OTISDOPClearanceLandingMatrixEditor_Load(object sender, EventArgs e)
		{
			InitializeControls();

			// Subscribed here rather than in the designer, so the selection-control setup applies
			// only to edits made after Load.
			this.dataGridViewCallType.EditingControlShowing += this.dataGridViewCallType_EditingControlShowing;

			// The grid was already filled when DataObject was set, so this reflects the loaded
			// maps.
			toolStripButtonRemoveCallType.Enabled = dataGridViewCallType.Rows.Count > 0;
		}


		/// <summary>
		/// Whenever a landing matrix cell starts editing, this turns its selection control into an
		/// objects-only picker with group selection off, and hooks the accept callback.
		/// </summary>
		private void dataGridViewCallType_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			if (dataGridViewCallType.CurrentRow != null)
			{
				// Clears the row error that ValidateCleanBlankRows sets on unfinished rows.
				dataGridViewCallType.CurrentRow.ErrorText = string.Empty;
			}

			if (dataGridViewCallType.CurrentCell.ColumnIndex == LandingmatrixColumn) //the call type column
			{
				SelectionControl selectionControl = (SelectionControl)e.Control;
				if (selectionControl != null)
				{
					selectionControl.ObjectsEnabled = true;
					selectionControl.EnableObjectsButton = true;

					selectionControl.EnableGroupButton = false;
					selectionControl.GroupsEnabled = false;

					selectionControl.EnableGroupToolbar = true;

					selectionControl.AcceptHandler += editControl_AcceptHandler;
				}
			}
		}

		/// <summary>
		/// The accept event may be raised by the selection control itself or by its inner TextBox.
		/// For the TextBox case, the control is found through Parent. The selected ObjectKey is
		/// stored on the current cell's Tag, while Saving reads the cell's Value.
		/// </summary>
		void editControl_AcceptHandler(object sender, EventArgs e)
		{
			SelectionControl selectionControl = null;

			if (sender is SelectionControl)
			{
				selectionControl = sender as SelectionControl;
			}
			else
			{
				System.Windows.Forms.TextBox tb = sender as System.Windows.Forms.TextBox;
				if (tb != null)
				{
					selectionControl = tb.Parent as SelectionControl;
				}
			}

			if (selectionControl != null)
			{
				ObjectKey objectKey = selectionControl.Value as ObjectKey;
				dataGridViewCallType.CurrentCell.Tag = objectKey;
			}

		}

		private void LayoutControl()
		{
			this.selectionControlClearanceName.EnableGroupButton = false;
			this.selectionControlClearanceName.GroupsEnabled = false;


			this.dataGridViewCallType.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewCallType.EditMode = DataGridViewEditMode.EditOnEnter;
			// Fixes the object type offered by the column. IntializeGrid builds keys of this same
			// type.
			this.LandingMatrix.ObjectType = typeof(OTISESDefaultLandingMatrix);
			this.LandingMatrix.DialogType = SelectionControlType.ObjectGroup;
		}


		/// <summary>
		/// Any exception from these steps ends the method silently, so a throwing step leaves every
		/// later step undone. One such step is the host form lacking a control named
		/// enabledCheckBox.
		/// </summary>
		private void InitializeControls()
		{
			try
			{
				this.tabPageClearanceLM.Text = Properties.Resources.OTIS_TAB_General;
				this.lblClearanceID.Text = Properties.Resources.OTIS_lblClearanceID;
				this.lblHomeFloor.Text = Properties.Resources.OTIS_lblHomeFloor;
				this.rdBoxFront.Text = Properties.Resources.OTIS_Kiosk_Front;
				this.rdBoxRear.Text = Properties.Resources.OTIS_Kiosk_Rear;
			    this.LandingMatrix.HeaderText = Properties.Resources.OTIS_LandingMatrix;
				if (this.ParentForm != null) this.ParentForm.Controls["enabledCheckBox"].Visible = false;
				this.lblElevatorSystemID.Text = Properties.Resources.OTIS_Floor_lblElevatorSystem;

				// A side other than FRONT or REAR leaves the designer default, which has Front
				// checked.
				FloorSide floorSide = OTISCcuredopClearanceLandingMatrix.HomeFloorSide;
			 	numForFloors.Minimum = -127;
				numForFloors.Maximum = 127;
				if (floorSide == FloorSide.FRONT)
				{
					this.rdBoxFront.Checked = true;
				}
				else if (floorSide == FloorSide.REAR)
				{
					this.rdBoxRear.Checked = true;
				}

				SetElevatorSystemName();

                //Checking HeartBeatConfig  
			    IDataServiceCollection hbConfigCollection = ClientServerConnection.Instance.FindCollection(typeof(OTISCCUREICDHeartBeatConfig)) as IDataServiceCollection;
			    // Only the first heartbeat config in the collection is consulted. The front/rear
			    // group is hidden when its MajorICDVersion is 1 and shown for any other version or
			    // when no config exists. For example, version 1 hides it and version 2 shows it.
			    if (hbConfigCollection != null && hbConfigCollection.Count > 0)
			    {
			        OTISCCUREICDHeartBeatConfig hbConfig = hbConfigCollection[0] as OTISCCUREICDHeartBeatConfig;
			        grbFrontRear.Visible = (hbConfig.MajorICDVersion != 1);
			    }
			    else
			    {
			        grbFrontRear.Visible = true;
			    }
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// A record still in the New state takes its elevator ID from ParentObjectID; a saved
		/// record uses ElevatorObjectID. When the system is found, its name is shown and its GUID
		/// and ObjectID are copied onto the record, with FolderID also set to that ObjectID. When
		/// no system is found, or an error is caught, the text box stays unchanged.
		/// </summary>
		private void SetElevatorSystemName()
		{
			try
			{
				int elevatorId = OTISCcuredopClearanceLandingMatrix.State ==
								 ObjectState.New
									 ? OTISCcuredopClearanceLandingMatrix.ParentObjectID
									 : OTISCcuredopClearanceLandingMatrix.ElevatorObjectID;

				object[] val = new object[1] { elevatorId };
				OTISCCUREES currentOTISElevatorSystem = ClientServerConnection.Instance.FindObject(typeof(OTISCCUREES), "ObjectID = ?", val) as OTISCCUREES;

				if (currentOTISElevatorSystem != null)
				{
					txtElevatorSystemID.Text = currentOTISElevatorSystem.Name;

					OTISCcuredopClearanceLandingMatrix.ElevatorGUID = currentOTISElevatorSystem.GUID;
					OTISCcuredopClearanceLandingMatrix.ElevatorObjectID = currentOTISElevatorSystem.ObjectID;
					OTISCcuredopClearanceLandingMatrix.FolderID = currentOTISElevatorSystem.ObjectID;
				}
			}
			catch (DataServiceException)
			{
			}
			catch (Exception)
			{
			}
		}


		/// <summary>
		/// The new map joins the record's container at once. Its row starts with an empty cell, so
		/// ValidateCleanBlankRows blocks saving until a landing matrix is picked.
		/// </summary>
		private void toolStripButtonAddCallType_Click(object sender, EventArgs e)
		{
			OTISESDOPClearanceLandingMatrixMap clearanceLandingMatrixMap = (OTISESDOPClearanceLandingMatrixMap) (ClientServerConnection.Instance.CreateObject(typeof (OTISESDOPClearanceLandingMatrixMap)));
            DataObject.Container.Add(clearanceLandingMatrixMap);


			int rowAdded = this.dataGridViewCallType.Rows.Add();
			dataGridViewCallType.Rows[rowAdded].Tag = clearanceLandingMatrixMap;

			toolStripButtonRemoveCallType.Enabled = dataGridViewCallType.Rows.Count > 0;
		}


		/// <summary>
		/// A map that is not in the New state stays in the container with MarkForDeletion set. A
		/// new map is removed from the container outright, since it has nothing to delete.
		/// </summary>
		private void toolStripButtonRemoveCallType_Click(object sender, EventArgs e)
		{
			if (dataGridViewCallType.SelectedRows.Count == 0) return;

			foreach (DataGridViewRow selectedRow in dataGridViewCallType.SelectedRows)
			{
				var clearanceLandingMatrixMap = selectedRow.Tag as OTISESDOPClearanceLandingMatrixMap;
				if (clearanceLandingMatrixMap != null && selectedRow.Tag != null && clearanceLandingMatrixMap.State != ObjectState.New)
				    clearanceLandingMatrixMap.MarkForDeletion = true;
				else
					DataObject.Container.Remove(clearanceLandingMatrixMap);

				dataGridViewCallType.Rows.Remove(selectedRow);
			}

			toolStripButtonRemoveCallType.Enabled = dataGridViewCallType.Rows.Count > 0;
		}


		#region IClientComponentControlDataSetEntityBuilder Members

		/// <summary>
		/// Settings the host form reads to decide which of its controls and options to show for
		/// this editor.
		/// </summary>
		public ClientComponentFormBehavior Behavior
		{
			get
			{
				ClientComponentFormBehavior ret = new ClientComponentFormBehavior();
				ret.ShowDefaultControls = true;
				ret.ShowToolBar = true;
				ret.ShowSaveAndNew = false;
				ret.PartitionEnabled = true;
				ret.Sizable = false;
				ret.ShowCreateCopy = false;
				ret.EnabledCheckBoxEnabled = false;
				return ret;
			}
		}

		public BindingSource ComponentBindingSource
		{
			get { return this.OTISDOPClearanceLMbindingSource; }
		}

		public ErrorProvider ComponentErrorProvider
		{
			get { return this.OTISDOPClearanceLMerrorProvider; }
		}

		public HelpProvider ComponentHelpProvider
		{
			get { return this.OTISDOPClearanceLMhelpProvider; }
		}

		public ToolTip ComponentToolTip
		{
			get { return this.OTISDOPClearanceLMtoolTip; }
		}

		public LanneDex.CrossFire.Common.DataServiceLayer.IDataServiceObject DataObject
		{
			get { return OTISCcuredopClearanceLandingMatrix; }
			// A value of another type leaves the record null, but the binding source still
			// receives the value.
			set 
			{ 
				OTISCcuredopClearanceLandingMatrix = value as OTISCCUREDOPClearanceLandingMatrix; 
				this.OTISDOPClearanceLMbindingSource.DataSource = value;

				IntializeGrid();
			}
		}
     
        /// <summary>
        /// Rebuilds the grid from scratch. Each cell gets an ObjectKey built from the map's
        /// LandingMatrixID, and Saving treats such a cell as unchanged.
        /// </summary>
        private void IntializeGrid()
        {
            dataGridViewCallType.Rows.Clear();

            foreach (IDataServiceObject dataServiceObject1 in DataObject.Container)
            {
                if (!(dataServiceObject1 is OTISESDOPClearanceLandingMatrixMap))
                    continue;

                var dataServiceObject = dataServiceObject1 as OTISESDOPClearanceLandingMatrixMap;
                int rowAdd = dataGridViewCallType.Rows.Add();

                dataGridViewCallType.Rows[rowAdd].Tag = dataServiceObject;
                var cell = dataGridViewCallType.Rows[rowAdd].Cells[0] as DataGridViewSelectionCell;

                if (cell != null)
                {
                    cell.Value = new ObjectKey(typeof (OTISESDefaultLandingMatrix),
                                               dataServiceObject.LandingMatrixID);
                }
            }
        }

		
		#endregion

		#region IClientComponentControlHelpBuilder Members

		/// <summary>
		/// Help topic and help file this editor supplies to the host.
		/// </summary>
		public string HelpKeyWord
		{
			get
			{
				return "OTIS_Clearance_LandingMatrix_DB.htm";
			}
		}

		public string HelpNameSpace
		{
			get { return "help\\OTIS.chm"; }
		}

		#endregion

		#region IClientComponentControlEvents Members


		/// <summary>
		/// The clearance name is checked first and blank rows second, and either one can cancel the
		/// save before anything is written. Any exception after that is swallowed, which leaves the
		/// remaining assignments undone.
		/// </summary>
		public void Saving(object sender, SaveObjectEventArgs args)
		{
			try
			{

				ValidateClearance(args);
				if (args.CancelArgs.Cancel == true) return;

				ValidateCleanBlankRows(sender, args);
				if (args.CancelArgs.Cancel == true) return;

                #region Save CallType grid

             // Rows are visited from last to first, so removing a row does not shift the rows
             // still to be visited. With 3 rows, j takes the values 3, 2 and 1, which visits
             // indices 2, 1 and 0.
             int j = dataGridViewCallType.Rows.Count;

             if (j > 0)
             {
                 do
                 {

                     DataGridViewRow row = dataGridViewCallType.Rows[j - 1];
                     OTISESDOPClearanceLandingMatrixMap ccuredopClearanceLandingMatrixMap = (OTISESDOPClearanceLandingMatrixMap) row.Tag;
                     DataGridViewSelectionCell cell = row.Cells[0] as DataGridViewSelectionCell;

                     if (cell != null)
                     {

                         // Only a ListViewItem value supplies the chosen key. A cell still holding
                         // the stored ObjectKey keeps its map as loaded. Any other value, or null,
                         // has its row removed from the grid and its map removed from the container.
                         var lvi = cell.Value as ListViewItem;
                         if (lvi != null)
                         {
                             var objectId = lvi.Tag as ObjectKey;
                             if (objectId != null)
                             {
                                 // The key's Values are read as an object array whose first item
                                 // is the int ID.
                                 ccuredopClearanceLandingMatrixMap.LandingMatrixID =
                                     (int) ((object[]) objectId.Values)[0];
                             }
                         }
                         else if (!(cell.Value is ObjectKey))
                         {
                             dataGridViewCallType.Rows.Remove(row);
                             DataObject.Container.Remove(ccuredopClearanceLandingMatrixMap);
                         }
                     }

                     --j;
                 } while (j != 0);

            }
                #endregion

            // Front is tested first. When neither button is checked, the side stays SIDE_NONE.
            FloorSide homeFloorSide = FloorSide.SIDE_NONE;
				if (this.rdBoxFront.Checked)
				{
					homeFloorSide = FloorSide.FRONT;
				}
				else if (this.rdBoxRear.Checked)
				{
					homeFloorSide = FloorSide.REAR;
				}
				 OTISCcuredopClearanceLandingMatrix.HomeFloorSide = homeFloorSide;

				if (OTISCcuredopClearanceLandingMatrix.LandingMatrixValues == null)
					OTISCcuredopClearanceLandingMatrix.LandingMatrixValues = landingMatrix;

                if (numForFloors != null)
                {
                    // The home floor is parsed from the control's displayed text rather than taken
                    // from its Value.
                    OTISCcuredopClearanceLandingMatrix.HomeFloor = Convert.ToInt32(numForFloors.Text);
                }

			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Builds an 8-byte array in which lift number n sets byte n-1 to n. For example, "1,3" has
		/// trimmed length 3, so it is split, giving bytes {1,0,3,0,0,0,0,0}. Text one character
		/// long is parsed as a single number.
		/// </summary>
		private byte[] GetByteArray(object lifts)
		{
			var retValue = new byte[8];

			if (lifts.ToString().Trim().Count() > 1)
			{
				foreach (int liftNo in lifts.ToString().Split(',').Select(n => Convert.ToInt32(n)).ToArray())
				{
					retValue[liftNo - 1] = (byte)liftNo;
				}
			}
			else
			{
				var liftNo = Convert.ToInt32(lifts.ToString());
				retValue[liftNo - 1] = (byte)liftNo;

			}
			return retValue;
		}

        /// <summary>
        /// Every row whose cell value is null or whitespace gets the error text, not just the first
        /// one, so the user sees all unfinished rows at once before the save is cancelled.
        /// </summary>
        private void ValidateCleanBlankRows(object sender, SaveObjectEventArgs args)
        {
            if (dataGridViewCallType.Rows.Count == 0) return;
            DataGridViewRowCollection rows = dataGridViewCallType.Rows;
             int j = rows.Count;
           if (j > 0)
            {
                do
                {

                    DataGridViewRow row = rows[j - 1];
                    if (row.Cells[LandingmatrixColumn].Value == null ||
                        string.IsNullOrWhiteSpace(row.Cells[LandingmatrixColumn].Value.ToString()))
                    {
                        row.ErrorText = Properties.Resources.OTIS_UnfinishedItemsLM;
                        args.CancelArgs.Cancel = true;
                    }


                    --j;
                } while (j != 0);

            }

        }

		/// <summary>
		/// Empty; nothing runs after a save completes.
		/// </summary>
		public void Saved(object sender, SaveObjectEventArgs args)
		{
			
		}

		
		/// <summary>
		/// Empty; cancelling does not undo the maps added to or removed from the container.
		/// </summary>
		public void Canceled(object sender, EventArgs args)
		{

		}


		#endregion


		/// <summary>
		/// Runs first in Saving, so setting Cancel to false here cannot override a later check.
		/// Clear removes every error the provider currently shows, not only the one on the name
		/// field.
		/// </summary>
		private void ValidateClearance(SaveObjectEventArgs args)
		{

			if (!string.IsNullOrEmpty(this.selectionControlClearanceName.Text))
			{
				OTISDOPClearanceLMerrorProvider.Clear();
				args.CancelArgs.Cancel = false;
			}
			else
			{
				OTISDOPClearanceLMerrorProvider.SetError(this.selectionControlClearanceName, Properties.Resources.OTIS_CLEARANCE_EMPTY);
				args.CancelArgs.Cancel = true;
			}
		}
	}
}
