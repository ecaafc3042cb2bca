/*
 * Edits which floors a clearance may land at, front and rear, as a 255-byte matrix held in
 * LandingMatrix, with one byte per floor and one bit per door side. On load, InitializeControls
 * builds the grid. The grid first fills LandingMatrix from the stored object, then copies each
 * floor's bits into its Front and Rear cells. It also looks up the elevator system so its name can
 * be shown. A click on a check cell flips that cell and sets or clears the matching bit, so the
 * array holds the user's choices. Saving copies the array onto the data object, or cancels the
 * save when no clearance is chosen.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Data.Common;

using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using DataGridView = LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView;
using BRAVEBEX.Enterprise.Objects.BelriBex;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;

namespace BRAVEBEX.Enterprise.Client.Veldadex
{
	public partial class VeldadexClearanceLandingMatrixEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
	{
		/// <summary>
		/// Shared by all instances; the catches in Load, InitializeControls, Saving and
		/// SetLandingMatrixValues write their entries through it.
		/// </summary>
		internal static ErrorLogger _errorHandler = new ErrorLogger(true);
		
		private VeldadexCCUREClearanceLandingMatrix _veldadexCCUREClearanceLandingMatrix;

		public VeldadexCCUREClearanceLandingMatrix VeldadexCCUREClearanceLandingMatrix
		{
			get { return _veldadexCCUREClearanceLandingMatrix; }
			set
			{
				_veldadexCCUREClearanceLandingMatrix = value;
				
			}
		}

		/// <summary>
		/// Floor n is stored at index n-1, with bit 0 for the front door and bit 1 for the rear.
		/// SetLandingMatrixValues may replace this array with the stored one, padded to 255 bytes
		/// when it is shorter.
		/// </summary>
		byte[] LandingMatrix = new byte[255];
		Hashtable hasHomeFloor = new Hashtable();
		/// <summary>
		/// Starts with a resource label, followed by "nF" or "nR" entries for each floor whose
		/// front or rear bit was set when the grid was built. Later clicks do not update it.
		/// </summary>
		ArrayList arrHomeFloor = new ArrayList();

		public VeldadexClearanceLandingMatrixEditor()
		{
			InitializeComponent();
		}

		public ClientComponentFormBehavior Behavior
		{
			get
			{
				// A new settings object is built on every read, so changes made to a returned
				// instance are not kept.
				return (
					new ClientComponentFormBehavior()
					{
						ShowDefaultControls = true,
						ShowToolBar = true,
						ShowSaveAndNew = false,
						PartitionEnabled = false,
						Sizable = false,
						ShowCreateCopy = false,
						EnabledCheckBoxEnabled = false,
					});
			}
		}

		public BindingSource ComponentBindingSource
		{
			get { return VeldadexClearanceLMbindingSource; }
		}

		public ErrorProvider ComponentErrorProvider
		{
			get { return VeldadexClearanceLMerrorProvider; }
		}

		public HelpProvider ComponentHelpProvider
		{
			get { return VeldadexClearanceLMhelpProvider; }
		}

		public ToolTip ComponentToolTip
		{
			get { return VeldadexClearanceLMtoolTip; }
		}

		public IDataServiceObject DataObject
		{
			get { return _veldadexCCUREClearanceLandingMatrix; }
			set
			{
				// Because the field is set with as, a value of another type leaves the field null
				// while the binding source still receives the value.
				_veldadexCCUREClearanceLandingMatrix = value as VeldadexCCUREClearanceLandingMatrix;
				VeldadexClearanceLMbindingSource.DataSource = value;
			}
		}

		public string HelpKeyWord
		{
			get { return "Chapter7\\Veldadex_Clearance_LandingMatrix_DB.htm"; }
		}

		public string HelpNameSpace
		{
			get { return "help\\VELDADEX.chm"; }
		}

		public void Canceled(object sender, EventArgs args)
		{

		}

		public void Saved(object sender, SaveObjectEventArgs args)
		{

		}

		public void Saving(object sender, SaveObjectEventArgs args)
		{
			try
			{
				// A ClearanceIndex of 0 is treated as no clearance selected: the user sees a
				// message and the save is cancelled.
				if (_veldadexCCUREClearanceLandingMatrix.ClearanceIndex == 0)
				{
					MessageBox.Show(String.Format(CultureInfo.CurrentCulture, Properties.Resources.Veldadex_COPClearance));
					args.CancelArgs.Cancel = true;
					return;
				}
				else
				{
					// The editor's whole 255-byte matrix, including every click made since load,
					// becomes the object's landing values. FolderID is reset to 0 on every save.
					_veldadexCCUREClearanceLandingMatrix.LandingMatrixValues = LandingMatrix;
					_veldadexCCUREClearanceLandingMatrix.FolderID = 0;
				}
			}
			catch (Exception ex)
			{
				// The exception is only logged here, and args.CancelArgs.Cancel keeps whatever
				// value it had before.
				String message = String.Format(CultureInfo.InvariantCulture,
				"Exception: VeldadexClearanceLandingMatrixEditor.Saving().  Exception Details: {0}", ex.Message);
				_errorHandler.WriteLogEntry(message, System.Diagnostics.EventLogEntryType.Error);
			}
		}

		private void VeldadexClearanceLandingMatrixEditor_Load(object sender, EventArgs e)
		{
			try
			{
				InitializeControls();
			}
			catch (Exception ex)
			{
				String message = String.Format(CultureInfo.InvariantCulture,
								"Exception: VeldadexClearanceLandingMatrixEditor.BelreRenClearanceLandingMatrixEdito_Load().  Exception Details: {0}", ex.Message);
				_errorHandler.WriteLogEntry(message, System.Diagnostics.EventLogEntryType.Error);
			}
		}


		private void InitializeControls()
		{
			try
			{
				// The resource label is added before CreateDataGrid appends floor entries, so it
				// stays first in the list.
				arrHomeFloor.Add(Properties.Resources.Veldadex_cmbHome);

				// This must run before any click is handled, because it loads LandingMatrix and
				// fills the 255 rows.
				CreateDataGrid();

				lblElevatorSystemID.Text = Properties.Resources.Veldadex_Floor_lblElevatorSystem;
				lblClearanceID.Text = Properties.Resources.Veldadex_lblClearanceID;
				gbLandingMatrix.Text = Properties.Resources.Veldadex_LandingMatrix;

				// This needs a parent form that holds a control named "enabledCheckBox". If either
				// is missing, the exception jumps to the catch and the tab text and elevator
				// lookup below are skipped.
				this.ParentForm.Controls["enabledCheckBox"].Visible = false;
				tabPageClearanceLM.Text = Properties.Resources.Veldadex_TAB_General;

				SetElevatorSystemName();
				selectionControlClearanceName.EnableGroupButton = false;
				selectionControlClearanceName.GroupsEnabled = false;

			}
			catch (Exception ex)
			{
				// This also receives any DataServiceException rethrown by SetLandingMatrixValues
				// or SetElevatorSystemName, so every setup error ends as a log entry.
				String message = String.Format(CultureInfo.InvariantCulture,
							 "Exception: VeldadexClearanceLandingMatrixEditor.InitializeControls().  Exception Details: {0}", ex.Message);
				_errorHandler.WriteLogEntry(message, System.Diagnostics.EventLogEntryType.Error);
			}
		}

		private void CreateDataGrid()
		{
			// LandingMatrix is loaded first because the row loop below reads it.
			SetLandingMatrixValues();

			dataGridViewLandingMatrix.DataError += new DataGridViewDataErrorEventHandler(dataGridViewLandingMatrix_DataError);

			// One style is shared by all three added columns: centred, "N0" format, and the same
			// colours as the designer's default style.
			DataGridViewCellStyle centerColumn = new DataGridViewCellStyle();
			centerColumn.Alignment = DataGridViewContentAlignment.MiddleCenter;
			centerColumn.BackColor = SystemColors.Control;
			centerColumn.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			centerColumn.ForeColor = SystemColors.WindowText;
			centerColumn.Format = "N0";
			centerColumn.NullValue = null;
			centerColumn.SelectionBackColor = SystemColors.Highlight;
			centerColumn.SelectionForeColor = SystemColors.HighlightText;
			centerColumn.WrapMode = DataGridViewTriState.True;

			DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
			column.ReadOnly = true;

			column.Width = 137;
			column.HeaderText = "Floor";

			column.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
			column.DefaultCellStyle = centerColumn;
			column.CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleRight;

			DataGridViewCheckBoxTextColumn cbCol = new DataGridViewCheckBoxTextColumn();
			cbCol.ReadOnly = false;
			cbCol.Width = 137;
			cbCol.HeaderText = "Front";
			cbCol.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
			cbCol.DefaultCellStyle = centerColumn;

			DataGridViewCheckBoxTextColumn cbCol2 = new DataGridViewCheckBoxTextColumn();
			cbCol2.ReadOnly = false;
			cbCol2.Width = 137;
			cbCol2.HeaderText = "Rear";
			cbCol2.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
			cbCol2.DefaultCellStyle = centerColumn;

			// The order of these calls fixes the column indices: 0 is the floor number, 1 is Front
			// and 2 is Rear. CellContentClick relies on indices 1 and 2.
			dataGridViewLandingMatrix.Columns.Add(column);
			dataGridViewLandingMatrix.Columns.Add(cbCol);
			dataGridViewLandingMatrix.Columns.Add(cbCol2);

			// One row is added per matrix byte, and row i shows floor i+1.
			dataGridViewLandingMatrix.Rows.Add(255);
			for (int i = 0; i < 255; i++)
			{
				dataGridViewLandingMatrix.Rows[i].Cells[0].Value = (i + 1).ToString();

				// Example: the byte 0x03 at index 4 makes floor 5 show both Front and Rear
				// checked, and adds "5F" and "5R" to the list.
				var val = GetLandingMatrix(i + 1, false);
				dataGridViewLandingMatrix.Rows[i].Cells[1].Value = val;

				if (val == true)
				{
					// The Contains check keeps each entry unique even if Load runs again on the
					// same instance.
					if (!arrHomeFloor.Contains((i + 1).ToString() + "F"))
					{
						arrHomeFloor.Add((i + 1).ToString() + "F");
					}
				}

				val = GetLandingMatrix(i + 1, true);
				dataGridViewLandingMatrix.Rows[i].Cells[2].Value = val;

				if (val == true)
				{
					if (!arrHomeFloor.Contains((i + 1).ToString() + "R"))
					{
						arrHomeFloor.Add((i + 1).ToString() + "R");
					}
				}
			}
		}

		private void dataGridViewLandingMatrix_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			// Handling the event and cancelling it keeps the grid from showing its default error
			// dialog for bad cell values.
			e.Cancel = true;
		}

		private void SetElevatorSystemName()
		{
			try
			{
				int ObjectID;

				// A new clearance takes its elevator from its parent object; a saved one uses the
				// ElevatorObjectID it already stores.
				if (_veldadexCCUREClearanceLandingMatrix.State == ObjectState.New)
				{
					ObjectID = _veldadexCCUREClearanceLandingMatrix.ParentObjectID;
				}
				else
				{
					ObjectID = _veldadexCCUREClearanceLandingMatrix.ElevatorObjectID;
				}

				String filter = String.Format(CultureInfo.InvariantCulture, "ObjectID = ?");
				object[] parameters = new object[1] { ObjectID };
				VeldadexCCUREES ele = ClientServerConnection.Instance.FindObject(typeof(VeldadexCCUREES), filter, parameters) as VeldadexCCUREES;
				// When no elevator matches, the text box and the GUID and ID fields are left as
				// they were.
				if (ele != null)
				{
					txtElevatorSystemID.Text = ele.Name;
					_veldadexCCUREClearanceLandingMatrix.ElevatorGUID = ele.GUID;
					_veldadexCCUREClearanceLandingMatrix.ElevatorObjectID = ele.ObjectID;
				}
			}
			catch (DataServiceException dataServiceEx)
			{
				var errorMsg = String.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", dataServiceEx.Message);

				// The exception goes up to InitializeControls, which logs it; other exceptions
				// below are dropped, leaving the fields unchanged.
				throw dataServiceEx;
			}
			catch (Exception ex)
			{
				string errorMsg = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
			}
		}

		private void dataGridViewLandingMatrix_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			DataGridView dgv = sender as DataGridView;

			// Clicks on the floor column, whose cells are text cells, stop here.
			if (dgv.CurrentCell.GetType() != typeof(DataGridViewCheckBoxTextCell))
				return;

			if ((e.RowIndex >= 0) && (e.ColumnIndex >= 0))
			{
				DataGridViewCheckBoxTextCell dgVCell = new DataGridViewCheckBoxTextCell();
				dgVCell = (DataGridViewCheckBoxTextCell)dgv.Rows[e.RowIndex].Cells[e.ColumnIndex];

				if (dgVCell.Value == null)
					dgVCell.Value = false;

				// The value is flipped here from its string form instead of relying on the grid's
				// own toggle. A null value is first treated as false, so a fresh cell becomes
				// true.
				switch (dgVCell.Value.ToString())
				{
					case "True":
						dgVCell.Value = false;
						break;

					case "False":
						dgVCell.Value = true;
						break;
				}

				// Example: checking Rear on row 2 calls SetLandingMatrix(3, true), which sets bit
				// 1 of LandingMatrix[2].
				if (Convert.ToBoolean(dgVCell.Value))
				{
					if (e.ColumnIndex == 1)
					{
						SetLandingMatrix(e.RowIndex + 1, false);
					}
					else if (e.ColumnIndex == 2)
					{
						SetLandingMatrix(e.RowIndex + 1, true);
					}
				}
				else
				{
					if (e.ColumnIndex == 1)
					{
						ResetLandingMatrix(e.RowIndex + 1, false);
					}
					else if (e.ColumnIndex == 2)
					{
						ResetLandingMatrix(e.RowIndex + 1, true);
					}
				}
			}
		}

		private void SetLandingMatrixValues()
		{
			try
			{
				// A null LandingMatrixValues means nothing has been stored yet, so the default
				// array is zeroed instead.
				if (_veldadexCCUREClearanceLandingMatrix.LandingMatrixValues != null)
				{
					int ObjectID = _veldadexCCUREClearanceLandingMatrix.ObjectID;

					String filter = String.Format(CultureInfo.InvariantCulture, "ObjectID = ?");
					object[] parameters = new object[1] { ObjectID };
					// The copy fetched by ObjectID is preferred. The data object's own bytes are
					// used only when no match is found or the lookup fails.
					VeldadexCCUREClearanceLandingMatrix ccLandingmatrix = null;
					try
					{
						ccLandingmatrix = ClientServerConnection.Instance.FindObject(typeof(VeldadexCCUREClearanceLandingMatrix), filter, parameters) as VeldadexCCUREClearanceLandingMatrix;
					}
					catch (DataServiceException lookupException)
					{
						string lookupMsg = string.Format(CultureInfo.InvariantCulture, "Exception: VeldadexClearanceLandingMatrixEditor.SetLandingMatrixValues().  Exception Details: {0}", lookupException.Message);
						_errorHandler.WriteLogEntry(lookupMsg, System.Diagnostics.EventLogEntryType.Error);
					}
					if (ccLandingmatrix != null)
						LandingMatrix = (byte[])ccLandingmatrix.LandingMatrixValues;
					else
						LandingMatrix = (byte[])_veldadexCCUREClearanceLandingMatrix.LandingMatrixValues;

					// Array.Resize pads with zeros, so a 200-byte array leaves floors 201 to 255
					// unchecked; a longer array is kept whole. If the chosen values are null, this
					// line throws, and the general catch then allocates a fresh zeroed array.
					if (LandingMatrix.Length < 255)
						Array.Resize(ref LandingMatrix, 255);
				}
				else
				{
					for (int i = 0; i < 255; i++)
					{
						LandingMatrix[i] = 0;
					}
				}
			}
			catch (DataServiceException dataServiceEx)
			{
				var errorMsg = String.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", dataServiceEx.Message);

				throw dataServiceEx;
			}
			catch (Exception ex)
			{
				string errorMsg = string.Format(CultureInfo.InvariantCulture, "Exception: VeldadexClearanceLandingMatrixEditor.SetLandingMatrixValues().  Exception Details: {0}", ex.Message);
				_errorHandler.WriteLogEntry(errorMsg, System.Diagnostics.EventLogEntryType.Error);
				if (LandingMatrix == null)
					LandingMatrix = new byte[255];
			}
		}

		private void SetLandingMatrix(int floor_number, Boolean isRear)
		{
			// Example: for floor 3 rear, the mask 1<<1 = 0x02 is ORed into LandingMatrix[2],
			// turning 0x01 into 0x03 with the other bits untouched. floor_number must be 1 to 255,
			// or the indexing throws.
			LandingMatrix[floor_number - 1] |= (byte)((1 << (isRear == true ? 1 : 0)));
		}

		private void ResetLandingMatrix(int floor_number, Boolean isRear)
		{
			// Clearing the front bit of that same byte uses the mask ~0x01 = 0xFE, which turns
			// 0x03 into 0x02.
			LandingMatrix[floor_number - 1] &= (byte)(~(1 << (isRear == true ? 1 : 0)));
		}

		private Boolean GetLandingMatrix(int floor_number, Boolean isRear)
		{
			// Only the one requested bit is tested, so the other bits in the byte never affect the
			// result.
			return (LandingMatrix[floor_number - 1] & (byte)(1 << (isRear == true ? 1 : 0))) != 0 ? true : false;
		}
	}
}
