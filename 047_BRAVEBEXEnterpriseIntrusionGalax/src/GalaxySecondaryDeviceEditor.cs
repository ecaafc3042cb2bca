/*
 * Edits one secondary device for the host client, which sets DataObject, reads the Behavior,
 * provider and tab properties, and raises the Saving, Saved and Canceled callbacks. The object
 * must be set before Load, because the load handler and both grid loaders read it. On load the
 * tabs and labels get their resource texts, and two read-only grids list the zones and the outputs
 * paired with this device. If the parent panel is synchronizing, the controls are locked. The
 * maintenance-mode checkbox on the parent form is enabled or disabled by operator permission, and
 * Saving copies its state back into the object.
 */
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
	/// <summary>
	/// Galaxy Secondary Device Control.
	/// </summary>
	public class GalaxySecondaryDeviceEditor : System.Windows.Forms.UserControl, IClientComponentControlBuilder, IClientComponentControlEvents, ISupportedCommonTabs
	{
		/// <summary>
		/// Galaxy Secondary Device object.
		/// </summary>
		GalaxyCCureSecondaryDevice galaxySecondaryDeviceObject;

        /// <summary>
        /// Maintenance Mode CheckBox
        /// </summary>
        System.Windows.Forms.CheckBox maintenanceModeCheckBox;

		private System.Windows.Forms.TabControl GalaxyTabControl;
		private System.Windows.Forms.TabPage TabPageGeneral;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label lblDeviceNumber;
		private System.Windows.Forms.TextBox txtDeviceNumber;
		private System.Windows.Forms.TabPage TabPageStatus;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.Label lblModuleStatus;
		private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtModuleStatus;
		private System.Windows.Forms.TabPage TabPageZone;
		private System.Windows.Forms.TabPage TabPageOutput;
		/// <summary>
		/// Holds the instance most recently built by the Behavior getter, which the load handler
		/// changes while the panel is synchronizing.
		/// </summary>
		private ClientComponentFormBehavior behavior;
		/// <summary>
		/// Rows for the zone grid, rebuilt on each load; stays null if the zone query or join
		/// throws.
		/// </summary>
		private ObservableCollection<ZoneInfo> _assignedZones;
		/// <summary>
		/// Rows for the output grid, built the same way as the zone rows.
		/// </summary>
		private ObservableCollection<OutputInfo> _assignedOutputs;
		private System.Windows.Forms.ErrorProvider GalaxySecondaryDeviceErrorProvider;
		private System.Windows.Forms.HelpProvider GalaxySecondaryDeviceHelpProvider;
		private System.Windows.Forms.ToolTip GalaxySecondaryDeviceToolTipProvider;
		/// <summary>
		/// Bound to the edited object by the DataObject setter; the device number and module status
		/// text boxes read from it through data bindings.
		/// </summary>
		private System.Windows.Forms.BindingSource GalaxySecondaryDeviceBindingSource;
		private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView dataGridZones;
		private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView datagridOutputs;
		/// <summary>
		/// Owns the binding source, error provider and tooltip, which are disposed with it; the
		/// help provider is created without it.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Initiailizes a new instance of the GalaxySecondaryDeviceEditor control.
		/// </summary>
		public GalaxySecondaryDeviceEditor()
		{

			// Must run first, since txtModuleStatus is only created inside InitializeComponent.
			InitializeComponent();

			//As Firmware reports the live State.
			txtModuleStatus.LiveData = true;

		}


		/// <summary>
		/// This method is called when you click cancel button, it will restore the panel to its original state.
		/// </summary>
		/// <param name="sender">Event Object</param>
		/// <param name="args">Event Argument</param>
		public void Canceled(object sender, EventArgs args)
		{

		}

		/// <summary>
		/// This method is called after you click save button
		/// </summary>
		/// <param name="sender">Event Objec</param>
		/// <param name="args">Event Argument</param>
		public void Saved(object sender, SaveObjectEventArgs args)
		{
		}

		/// <summary>
		/// This method is called when you are saving changes to the current dialog.
		/// </summary>
		/// <param name="sender">Event Object</param>
		/// <param name="args">Event Argument</param>
		public void Saving(object sender, SaveObjectEventArgs args)
        {
            // The field is assigned only in the load handler, in both the permitted and the
            // disabled branch, and both load the stored value, so a disabled checkbox copies
            // back the same state.
            if (maintenanceModeCheckBox != null)
            {
                // A checkbox left unchecked here clears MaintenanceMode on the object being saved.
                galaxySecondaryDeviceObject.MaintenanceMode = maintenanceModeCheckBox.Checked;
            }


        }

		/// <summary>
		/// This method, the ClientComponentFormBehavior object, passes to the client what kind of behavior that the component expects.
		/// </summary>
		public LanneDex.CrossFire.Client.Core.ClientComponentFormBehavior Behavior
		{
			// Each read builds a fresh instance and overwrites the stored field, so a change made
			// to the old instance is not carried into the next read.
			get
			{
				behavior = new LanneDex.CrossFire.Client.Core.ClientComponentFormBehavior
				{
					ShowDefaultControls = true,
					ShowToolBar = true,
					ShowSaveAndNew = false,
					PartitionEnabled = true,
					Sizable = false,
					ShowCreateCopy = false,                    
					EnabledCheckBoxEnabled = true,
					ShowMaintenanceMode = true,
				};

				return behavior;
			}
		}

		/// <summary>
		/// This member is the BindingSource object
		/// </summary>
		public System.Windows.Forms.BindingSource ComponentBindingSource
		{
			get
			{
				return (this.GalaxySecondaryDeviceBindingSource);
			}
		}

		/// <summary>
		/// This member is the error provider used on the client.
		/// </summary>
		public System.Windows.Forms.ErrorProvider ComponentErrorProvider
		{
			get
			{
				return (this.GalaxySecondaryDeviceErrorProvider);
			}
		}

		/// <summary>
		/// This member is the HelpProvider object used on the client.
		/// </summary>
		public System.Windows.Forms.HelpProvider ComponentHelpProvider
		{
			get
			{
				return (this.GalaxySecondaryDeviceHelpProvider);
			}
		}

		/// <summary>
		/// This member is the ToopTip object used on the client.
		/// </summary>
		public System.Windows.Forms.ToolTip ComponentToolTip
		{
			get
			{
				return (this.GalaxySecondaryDeviceToolTipProvider);
			}
		}


		/// <summary>
		/// This member is the object where to store control's changes.
		/// </summary>
		public IDataServiceObject DataObject
		{
			set
			{
				// The `as` cast leaves the field null for any other object type, and the loaders
				// then throw inside their try blocks.
				galaxySecondaryDeviceObject = value as GalaxyCCureSecondaryDevice;
				// The binding source still receives the raw value, even when the cast above gave
				// null.
				this.GalaxySecondaryDeviceBindingSource.DataSource = value;

			}//set
			get
			{
				// Returns the cast field, so an object of another type reads back as null.
				return (galaxySecondaryDeviceObject);
			}
		}

		/// <summary>
		///  This member gets the help keyword for this control.
		/// </summary>
		public string HelpKeyWord
		{
			get
			{
				// Topic path inside the help file named by HelpNameSpace.
				return (@"/frameimport/Galaxy_Secdev/Galaxy_Sec_Dev_Overview.htm");
			}
		}

		/// <summary>
		///  This member gets the help namespace for this control.
		/// </summary>
		public string HelpNameSpace
		{
			get
			{
				return (@"help\Galaxy-Integration.chm");
			}
		}

		/// <summary>
		/// This member gets the platform common tabs for this control. 
		/// </summary>
		public LanneDex.CrossFire.Client.Core.ICommonTab[] CommonTabs
		{
			get
			{
				// Each read returns a new array holding one new StateImagesPage.
				return new LanneDex.CrossFire.Client.Core.ICommonTab[] { new StateImagesPage() };
			}
		}

		/// <summary>
		/// Accesses the platform's tab control on this control. The platform common tabs will appear inside this tab control.
		/// </summary>
		public System.Windows.Forms.TabControl CrossfireControlTabControl
		{
			get
			{
				return GalaxyTabControl;
			}
		}

		/// <summary>
		/// This method is for disabling status tabs for new objects by default
		/// and confirm operator privilege and object's enable status.
		/// </summary>
		private void DisableStatusControls()
		{
			// Runs on every load with no check of privilege or object state, so the status
			// controls are always disabled; the text box still shows the bound value.
			lblModuleStatus.Enabled = false;
			txtModuleStatus.Enabled = false;

		}//DisableStatusControls

		/// <summary>
		/// This method sets the component toolTip, helpText and the tabname.
		/// </summary> 	
		private void InitializeControls()
		{

			DisableStatusControls();
			// The indices follow the order in which InitializeComponent adds the pages: General,
			// Zone, Output, Status. Reordering the pages would put these texts on the wrong tabs.
			GalaxyTabControl.Controls[0].Text = Properties.Resources.TabGeneralSecondaryDeviceText;
			GalaxyTabControl.Controls[1].Text = Properties.Resources.TabZoneSecondaryDeviceText;
			GalaxyTabControl.Controls[2].Text = Properties.Resources.TabOutputSecondaryDeviceText;
			GalaxyTabControl.Controls[3].Text = Properties.Resources.TabStatusSecondaryDeviceText;

			lblDeviceNumber.Text = Properties.Resources.LabelSecondaryDeviceNumberText;
			lblModuleStatus.Text = Properties.Resources.LabelModuleStatusText;

			// Only the device number box gets a tooltip.
			GalaxySecondaryDeviceToolTipProvider.SetToolTip(this.txtDeviceNumber, Properties.Resources.TooltipSecondaryDeviceNumberText);

		}

		/// <summary>
		/// Load event handler
		/// </summary>
		private void GalaxySecondaryDeviceEditor_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Calling InitializeControls method to display the Tab names
				InitializeControls();

				// Pair a secondary device with the zone(s)
				LoadSecondaryDeviceZones();

				// Pair a secondary device with the output(s)
				LoadSecondaryDeviceOutputs();

				// Disable editing while the panel is synchronizing
				var panel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(GalaxyCCurePanel), galaxySecondaryDeviceObject.ParentId), false) as GalaxyCCurePanel;

				// A missing panel or any other status leaves the controls enabled.
				if (panel != null)
				{
					// Only a synchronization in progress or queued locks the editor. Any other status
					// leaves the controls as they are.
					if (panel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing || panel.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization)
					{
						foreach (System.Windows.Forms.TabPage tabPage in GalaxyTabControl.TabPages)
						{
							// Only direct children are visited, but WinForms shows the nested
							// children of a disabled container as disabled, so the table layouts
							// and grids cover everything on each page.
							foreach (System.Windows.Forms.Control control in tabPage.Controls)
							{
								control.Enabled = false;
							}
						}
						// Find searches the form recursively. If either name is missing, indexing
						// [0] throws, and the catch below skips the maintenance-mode setup.
						if (ParentForm != null)
						{
							(ParentForm.Controls.Find("nameTextBox", true)[0]).Enabled = false;
							(ParentForm.Controls.Find("descriptionTextBox", true)[0]).Enabled = false;
							(behavior.EnabledCheckBoxEnabled) = false;                            
						}
					}
				}

				var component = ClientComponentsManager.GetComponent(typeof(GalaxyCCureSecondaryDevice));
				// The runtime type name of the registered component serves as the resource name in
				// the permission checks.
				var type = component.GetType();

				// Get the operator permission for Maintenance Mode Privilege.
				if (ClientComponentsManager.TheCurrentOperator.CanDo(type.ToString(), MaintenanceModeOnExecutor.MenuID, galaxySecondaryDeviceObject.ObjectKey) &&
					ClientComponentsManager.TheCurrentOperator.CanDo(type.ToString(), MaintenanceModeOffExecutor.MenuID, galaxySecondaryDeviceObject.ObjectKey))
				{

					// The string indexer searches only the form's direct children and returns null
					// when no control has that name.
					maintenanceModeCheckBox = this.ParentForm.Controls["checkBoxMaintenanceMode"] as System.Windows.Forms.CheckBox;
					if (maintenanceModeCheckBox != null)
					{
						// Enabled only when the operator may both switch maintenance mode on and
						// switch it off; lacking either right leads to the disabled branch.
						MaintenanceModeUtilities.EnableCheckBox(maintenanceModeCheckBox);
						// The checkbox shows the stored state, so an unchanged save writes back
						// the same value.
						maintenanceModeCheckBox.Checked = galaxySecondaryDeviceObject.MaintenanceMode;
					}

				}
				else
				{
					maintenanceModeCheckBox = this.ParentForm.Controls["checkBoxMaintenanceMode"] as System.Windows.Forms.CheckBox;
					// Here the operator still sees the current maintenance state but cannot change
					// it.
					MaintenanceModeUtilities.DisableCheckBox(maintenanceModeCheckBox);
					if (maintenanceModeCheckBox != null)
					{
						maintenanceModeCheckBox.Checked = galaxySecondaryDeviceObject.MaintenanceMode;
					}
				}
			}
			catch (Exception ex)
			{ EventLog.WriteEntry("Galaxy CCure SecondaryDevice Client", ex.Message); }
			
			
		}


		/// <summary>
		/// This method initializes the Zone tab control and assign the zone
		/// which are both mapped to an alias and a board port (secondary device).
		/// </summary>
		private void LoadSecondaryDeviceZones()
        {
            try
            {
                // Pair rows that link this secondary device, by its own GUID, to zones.
                var criteria = new CollectionCriteria(typeof(SecondaryDeviceZonePair).FullName);
                criteria.WhereClause = "SecondaryDeviceGuid = ?";
                criteria.Arguments = new object[] { galaxySecondaryDeviceObject.GUID };
                criteria.PageNumber = 1;
                // Page 1 with a page size of Int32.MaxValue asks for every matching row in one
                // page.
                criteria.PageSize = Int32.MaxValue;

                var dsoSecondaryDeviceZonePair = ClientServerConnection.Instance.FindObservableCollection(criteria, false) as ObservableDSOCollection;

                // Candidate zones belong to the same device as this secondary device, matched by
                // DeviceGUID rather than by the secondary device's GUID.
                var criteriaZones = new CollectionCriteria(typeof(GalaxyCCureZone).FullName);
                criteriaZones.WhereClause = "DeviceGUID = ?";
                criteriaZones.Arguments = new object[] { galaxySecondaryDeviceObject.DeviceGUID };
                criteriaZones.PageNumber = 1;
                criteriaZones.PageSize = Int32.MaxValue;

                var dsoZones = ClientServerConnection.Instance.FindObservableCollection(criteriaZones, false) as ObservableDSOCollection;

				var criteriaSecondaryDevice = new CollectionCriteria(typeof(GalaxyCCureSecondaryDevice).FullName);
				criteriaSecondaryDevice.WhereClause = "DeviceGUID = ?";
				criteriaSecondaryDevice.Arguments = new object[] { galaxySecondaryDeviceObject.DeviceGUID };
				criteriaSecondaryDevice.PageNumber = 1;
				criteriaSecondaryDevice.PageSize = Int32.MaxValue;
				var secondaryDevices = ClientServerConnection.Instance.FindObservableCollection(criteriaSecondaryDevice, false);
				
				// Join by Zone GUID 
				_assignedZones = new ObservableCollection<ZoneInfo>(
                    dsoZones.Join(dsoSecondaryDeviceZonePair,
                        dsoZonesPanelMapping => dsoZonesPanelMapping["GUID"],
                        dsoSecondaryDeviceZoneMappings => dsoSecondaryDeviceZoneMappings["ZoneGUID"],
                        (dsoZonesPanelMapping, dsoSecondaryDeviceZoneMappings) =>
                        new ZoneInfo
                        {
                            ZoneName = (string)dsoZonesPanelMapping["Name"],
                            ZoneNumber = (int)dsoZonesPanelMapping["ZoneNumber"],
                            ZoneBoard = galaxySecondaryDeviceObject.Name,
                            ZoneType = Enum.Parse(typeof(GalaxyZoneTypes), dsoZonesPanelMapping["ZoneType"].ToString()).ToString()
                        })
                    );

                // This point is reached only if all queries, casts and enum parses succeed. Any
                // exception falls into the empty catch and leaves the grid unbound, with no
                // message.
                dataGridZones.DataSource = _assignedZones;
            }
            catch { }
           

        }

		/// <summary>
		/// This method initializes the Output tab control and assign the outputs
		/// which are both mapped to an alias and a board port (secondary device).
		/// </summary>
		private void LoadSecondaryDeviceOutputs()
        {
            try
            {
                // Pair rows that link this secondary device to outputs, keyed by its own GUID.
                var criteria = new CollectionCriteria(typeof(SecondaryDeviceOutputPair).FullName);
                criteria.WhereClause = "SecondaryDeviceGuid = ?";
                criteria.Arguments = new object[] { galaxySecondaryDeviceObject.GUID };
                criteria.PageNumber = 1;
                criteria.PageSize = Int32.MaxValue;

                // A null result from this `as` cast makes the Join call below throw, and the empty
                // catch then skips binding the output grid.
                var dsoSecondaryDeviceOutputPair = ClientServerConnection.Instance.FindObservableCollection(criteria, false) as ObservableDSOCollection;

                var criteriaOutputs = new CollectionCriteria(typeof(GalaxyCCureOutput).FullName);
                criteriaOutputs.WhereClause = "DeviceGUID = ?";
                criteriaOutputs.Arguments = new object[] { galaxySecondaryDeviceObject.DeviceGUID };
                criteriaOutputs.PageNumber = 1;
                criteriaOutputs.PageSize = Int32.MaxValue;

                // Outputs are scoped to the parent device by DeviceGUID, as the zones are.
                var dsoOutputs = ClientServerConnection.Instance.FindObservableCollection(criteriaOutputs, false) as ObservableDSOCollection;

                var criteriaSecondaryDevice = new CollectionCriteria(typeof(GalaxyCCureSecondaryDevice).FullName);
                criteriaSecondaryDevice.WhereClause = "DeviceGUID = ?";
                criteriaSecondaryDevice.Arguments = new object[] { galaxySecondaryDeviceObject.DeviceGUID };
                criteriaSecondaryDevice.PageNumber = 1;
                criteriaSecondaryDevice.PageSize = Int32.MaxValue;
                var secondaryDevices = ClientServerConnection.Instance.FindObservableCollection(criteriaSecondaryDevice, false);


                // Join by Output GUID 
                _assignedOutputs = new ObservableCollection<OutputInfo>(
                    dsoOutputs.Join(dsoSecondaryDeviceOutputPair,
                        dsoOutputsPanelMapping => dsoOutputsPanelMapping["GUID"],
                        dsoSecondaryDeviceOutputMappings => dsoSecondaryDeviceOutputMappings["OutputGUID"],
                        (dsoOutputsPanelMapping, dsoSecondaryDeviceOutputMappings) =>
                        new OutputInfo
                        {
                            OutputName = (string)dsoOutputsPanelMapping["Name"],
                            OutputNumber = (int)dsoOutputsPanelMapping["OutputNumber"],
                            OutputBoard = galaxySecondaryDeviceObject.Name,
                            OutputType = Enum.Parse(typeof(GalaxyOutputFunctions), dsoOutputsPanelMapping["OutputType"].ToString()).ToString()
                        })
                    );

                // As Join is an inner join, outputs with no pair row are dropped and an output
                // with two pair rows appears twice. A value that Enum.Parse rejects throws, and
                // the grid stays unbound.
                datagridOutputs.DataSource = _assignedOutputs;
            }
            catch { }
        
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes only what the container owns; the help provider and the controls are
			// disposed through base.Dispose and the control tree.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.GalaxyTabControl = new System.Windows.Forms.TabControl();
            this.TabPageGeneral = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblDeviceNumber = new System.Windows.Forms.Label();
            this.txtDeviceNumber = new System.Windows.Forms.TextBox();
            this.GalaxySecondaryDeviceBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.TabPageZone = new System.Windows.Forms.TabPage();
            this.dataGridZones = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView();
            this.TabPageOutput = new System.Windows.Forms.TabPage();
            this.datagridOutputs = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView();
            this.TabPageStatus = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblModuleStatus = new System.Windows.Forms.Label();
            this.txtModuleStatus = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.GalaxySecondaryDeviceErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.GalaxySecondaryDeviceHelpProvider = new System.Windows.Forms.HelpProvider();
            this.GalaxySecondaryDeviceToolTipProvider = new System.Windows.Forms.ToolTip(this.components);
            this.GalaxyTabControl.SuspendLayout();
            this.TabPageGeneral.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GalaxySecondaryDeviceBindingSource)).BeginInit();
            this.TabPageZone.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridZones)).BeginInit();
            this.TabPageOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.datagridOutputs)).BeginInit();
            this.TabPageStatus.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GalaxySecondaryDeviceErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // GalaxyTabControl
            // 
            this.GalaxyTabControl.Controls.Add(this.TabPageGeneral);
            this.GalaxyTabControl.Controls.Add(this.TabPageZone);
            this.GalaxyTabControl.Controls.Add(this.TabPageOutput);
            this.GalaxyTabControl.Controls.Add(this.TabPageStatus);
            this.GalaxyTabControl.Location = new System.Drawing.Point(12, 3);
            this.GalaxyTabControl.Name = "GalaxyTabControl";
            this.GalaxyTabControl.SelectedIndex = 0;
            this.GalaxyTabControl.Size = new System.Drawing.Size(627, 337);
            this.GalaxyTabControl.TabIndex = 1;
            // 
            // TabPageGeneral
            // 
            this.TabPageGeneral.Controls.Add(this.tableLayoutPanel1);
            this.TabPageGeneral.Location = new System.Drawing.Point(4, 22);
            this.TabPageGeneral.Name = "TabPageGeneral";
            this.TabPageGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageGeneral.Size = new System.Drawing.Size(619, 311);
            this.TabPageGeneral.TabIndex = 0;
            this.TabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.lblDeviceNumber, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtDeviceNumber, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 44);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(483, 31);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // lblDeviceNumber
            // 
            this.lblDeviceNumber.AutoSize = true;
            this.lblDeviceNumber.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblDeviceNumber.Location = new System.Drawing.Point(238, 0);
            this.lblDeviceNumber.Name = "lblDeviceNumber";
            this.lblDeviceNumber.Size = new System.Drawing.Size(0, 31);
            this.lblDeviceNumber.TabIndex = 0;
            this.lblDeviceNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtDeviceNumber
            // 
            this.txtDeviceNumber.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GalaxySecondaryDeviceBindingSource, "DeviceNumber", true));
            this.txtDeviceNumber.Location = new System.Drawing.Point(244, 3);
            this.txtDeviceNumber.Name = "txtDeviceNumber";
            this.txtDeviceNumber.ReadOnly = true;
            this.txtDeviceNumber.Size = new System.Drawing.Size(182, 20);
            this.txtDeviceNumber.TabIndex = 1;
            // 
            // GalaxySecondaryDeviceBindingSource
            // 
            this.GalaxySecondaryDeviceBindingSource.DataSource = typeof(BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.GalaxyCCureSecondaryDevice);
            // 
            // TabPageZone
            // 
            this.TabPageZone.Controls.Add(this.dataGridZones);
            this.TabPageZone.Location = new System.Drawing.Point(4, 22);
            this.TabPageZone.Name = "TabPageZone";
            this.TabPageZone.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageZone.Size = new System.Drawing.Size(524, 220);
            this.TabPageZone.TabIndex = 2;
            this.TabPageZone.UseVisualStyleBackColor = true;
            // 
            // dataGridZones
            // 
            this.dataGridZones.AllowUserToAddRows = false;
            this.dataGridZones.AllowUserToDeleteRows = false;
            this.dataGridZones.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridZones.ControlChanged = true;
            this.dataGridZones.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridZones.InvalidValueText = null;
            this.dataGridZones.Location = new System.Drawing.Point(3, 3);
            this.dataGridZones.Name = "dataGridZones";
            this.dataGridZones.OutOfRangeErrorText = null;
            this.dataGridZones.ReadOnly = true;
            this.dataGridZones.Size = new System.Drawing.Size(518, 214);
            this.dataGridZones.TabIndex = 3;
            // 
            // TabPageOutput
            // 
            this.TabPageOutput.Controls.Add(this.datagridOutputs);
            this.TabPageOutput.Location = new System.Drawing.Point(4, 22);
            this.TabPageOutput.Name = "TabPageOutput";
            this.TabPageOutput.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageOutput.Size = new System.Drawing.Size(524, 220);
            this.TabPageOutput.TabIndex = 3;
            this.TabPageOutput.UseVisualStyleBackColor = true;
            // 
            // datagridOutputs
            // 
            this.datagridOutputs.AllowUserToAddRows = false;
            this.datagridOutputs.AllowUserToDeleteRows = false;
            this.datagridOutputs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.datagridOutputs.ControlChanged = true;
            this.datagridOutputs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.datagridOutputs.InvalidValueText = null;
            this.datagridOutputs.Location = new System.Drawing.Point(3, 3);
            this.datagridOutputs.Name = "datagridOutputs";
            this.datagridOutputs.OutOfRangeErrorText = null;
            this.datagridOutputs.ReadOnly = true;
            this.datagridOutputs.Size = new System.Drawing.Size(518, 214);
            this.datagridOutputs.TabIndex = 3;
            // 
            // TabPageStatus
            // 
            this.TabPageStatus.Controls.Add(this.tableLayoutPanel2);
            this.TabPageStatus.Location = new System.Drawing.Point(4, 22);
            this.TabPageStatus.Name = "TabPageStatus";
            this.TabPageStatus.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageStatus.Size = new System.Drawing.Size(524, 220);
            this.TabPageStatus.TabIndex = 1;
            this.TabPageStatus.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.35484F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.64516F));
            this.tableLayoutPanel2.Controls.Add(this.lblModuleStatus, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.txtModuleStatus, 1, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(6, 34);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(491, 29);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // lblModuleStatus
            // 
            this.lblModuleStatus.AutoSize = true;
            this.lblModuleStatus.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblModuleStatus.Location = new System.Drawing.Point(239, 0);
            this.lblModuleStatus.Name = "lblModuleStatus";
            this.lblModuleStatus.Size = new System.Drawing.Size(0, 29);
            this.lblModuleStatus.TabIndex = 0;
            this.lblModuleStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtModuleStatus
            // 
            this.txtModuleStatus.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GalaxySecondaryDeviceBindingSource, "GalaxyDeviceModuleStatus", true));
            this.txtModuleStatus.Location = new System.Drawing.Point(245, 3);
            this.txtModuleStatus.Name = "txtModuleStatus";
            this.txtModuleStatus.Size = new System.Drawing.Size(160, 20);
            this.txtModuleStatus.TabIndex = 1;
            // 
            // GalaxySecondaryDeviceErrorProvider
            // 
            this.GalaxySecondaryDeviceErrorProvider.ContainerControl = this;
            // 
            // GalaxySecondaryDeviceEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GalaxyTabControl);
            this.Name = "GalaxySecondaryDeviceEditor";
            this.Size = new System.Drawing.Size(659, 359);
            this.Load += new System.EventHandler(this.GalaxySecondaryDeviceEditor_Load);
            this.GalaxyTabControl.ResumeLayout(false);
            this.TabPageGeneral.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GalaxySecondaryDeviceBindingSource)).EndInit();
            this.TabPageZone.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridZones)).EndInit();
            this.TabPageOutput.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.datagridOutputs)).EndInit();
            this.TabPageStatus.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GalaxySecondaryDeviceErrorProvider)).EndInit();
            this.ResumeLayout(false);

		}
	}

}
