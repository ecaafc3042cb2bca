/*
 * Edits one output object. It shows the object's output number, output type, sixteen option flags,
 * zone follower and maintenance mode in form controls, and writes them back when the host form
 * saves. Setting DataObject stores the object and points the binding source at it, and must happen
 * before the control loads. The Load handler then fills the controls, and Saving copies them back
 * after checking the parent panel's sync state and that the name is not already used. Which option
 * boxes are enabled, and their captions, come from OutputAttributeConfiguration.xml, read again
 * each time the output type changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport;
using BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
	/// <summary>
	/// Implements the host's builder, event and common-tab interfaces through Behavior, the
	/// provider properties, DataObject and the Saving, Saved and Canceled handlers.
	/// </summary>
	public class DalroMexOutputEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents, ISupportedCommonTabs
	{
		/// <summary>
		/// The edited object, set only by the DataObject setter. Its as-cast leaves this null when
		/// the host passes any other type.
		/// </summary>
		private BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCureOutput itv2OutputObject;

		private readonly LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ActionControl actionControlTriggers;

		private List<string> listTriggerProperty;

		private System.Xml.XmlDocument xmlOutputAttribute = new System.Xml.XmlDocument();

		/// <summary>
		/// The host form's maintenance-mode box, looked up in Load. It stays null until then, and
		/// Saving copies it only when it was found.
		/// </summary>
		private CheckBox maintenanceModeCheckBox;

		/// <summary>
		/// The last settings object built by Behavior. Load changes EnabledCheckBoxEnabled on this
		/// instance while the panel is synchronizing.
		/// </summary>
		private ClientComponentFormBehavior behavior;

		private IContainer components;

		private TabControl DalroMexOutputTabControl;

		private TabPage tabPageGeneral;

		private TabPage tabPageStatus;

		private ErrorProvider DalroMexOutputErrorProvider;

		private HelpProvider DalroMexOutputHelpProvider;

		private ToolTip DalroMexOutputToolTipProvider;

		/// <summary>
		/// Its DataSource is the object type in the designer and becomes the edited object once
		/// DataObject is set.
		/// </summary>
		private BindingSource DalroMexOutputBindingSource;

		private TableLayoutPanel tableLayoutPanel1;

		private Label lblOutputNumber;

		/// <summary>
		/// Read-only and bound to OutputNumber. Saving still parses its text back into the object.
		/// </summary>
		private System.Windows.Forms.TextBox txtOutputNumber;

		private TableLayoutPanel tableLayoutPanel2;

		private Label lblActiveStatus;

		private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtActiveStatus;

		private TableLayoutPanel tableLayoutPanel3;

		private TabPage tabPageAttribute;

		private ComboBox comboBoxOutputType;

		private Label labelOutputType;

		private TableLayoutPanel tableLayoutPanel4;

		private CheckBox checkBoxOption13;

		private CheckBox checkBoxOption12;

		private CheckBox checkBoxOption11;

		private CheckBox checkBoxOption1;

		private CheckBox checkBoxOption2;

		private CheckBox checkBoxOption3;

		private CheckBox checkBoxOption4;

		private CheckBox checkBoxOption5;

		private CheckBox checkBoxOption6;

		private CheckBox checkBoxOption7;

		private CheckBox checkBoxOption8;

		private CheckBox checkBoxOption9;

		private CheckBox checkBoxOption10;

		private CheckBox checkBoxOption14;

		private CheckBox checkBoxOption16;

		private CheckBox checkBoxOption15;

		private TableLayoutPanel tableLayoutPanel5;

		private Label labelZoneFollower;

		/// <summary>
		/// Holds zone names as plain strings. Saving maps the chosen name back to a zone number.
		/// </summary>
		private ComboBox comboBoxZoneFollower;

		/// <summary>
		/// Gives the enum display names, option-box captions and default captions. GetString
		/// returns null for a missing key.
		/// </summary>
		private static readonly System.Resources.ResourceManager Rm = new System.Resources.ResourceManager("BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());

		/// <summary>
		/// Fills the output-type combo before Load runs, so that Load can select an entry by index.
		/// </summary>
		public DalroMexOutputEditor()
		{
			this.InitializeComponent();
			// Needs the status text box that InitializeComponent creates, so it must follow it.
			this.SetLiveData();
			// Each item is a key/value pair. The Key is the enum member name, parsed back by
			// Saving and SetAttributes, and the Value is its display text.
			this.comboBoxOutputType.DataSource = ToList(typeof(ITV2OutputTypeEnum));
			this.comboBoxOutputType.DisplayMember = "Value";
			this.comboBoxOutputType.ValueMember = "Key";
			if (base.DesignMode)
			{
				return;
			}
			this.actionControlTriggers = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ActionControl
			{
				Dock = DockStyle.Fill,
				ActionFilterType = LanneDex.CrossFire.Common.Actions.ActionFilterTypes.All,
				EnablePropertyValueColumns = true,
				Resettable = false
			};
		}

		/// <summary>
		/// Builds one pair per enum value, in the order Enum.GetValues returns them. For members A
		/// and B the list is (A, text for A), (B, text for B). Load relies on this order when it
		/// turns a stored type into a combo index.
		/// </summary>
		public static IList ToList(Type type)
		{
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}
			ArrayList list = new ArrayList();
			foreach (Enum value in Enum.GetValues(type))
			{
				// Null when no resource has this name, which leaves an empty display text.
				string text = Rm.GetString(value.ToString());
				list.Add(new KeyValuePair<string, string>(value.ToString(), text));
			}
			return list;
		}

		private void SetLiveData()
		{
			this.txtActiveStatus.LiveData = true;
		}

		/// <summary>
		/// No work is needed when the host cancels or finishes a save.
		/// </summary>
		public void Canceled(object sender, EventArgs args)
		{
		}

		public void Saved(object sender, SaveObjectEventArgs args)
		{
		}

		/// <summary>
		/// Runs before the host saves. A duplicate name (through SetError) or any exception
		/// (through the catch) sets args.CancelArgs.Cancel and stops the save. While the panel is
		/// synchronizing, only a message is shown and no field is copied into the object.
		/// </summary>
		public void Saving(object sender, SaveObjectEventArgs args)
		{
			try
			{
				// The panel is looked up with the output's DeviceID as its key. When it is not
				// found, both panel checks here are skipped.
				BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCurePanel itv2CCurePanel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCurePanel), new object[]
				{
					this.itv2OutputObject.DeviceID
				})) as BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCurePanel;
				if (itv2CCurePanel != null && (itv2CCurePanel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing || itv2CCurePanel.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization))
				{
					MessageBox.Show(Properties.Resources.Itv2PanelSynchronizationInProgressError, Properties.Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else
				{
					// A new object must not share its name with any output. An existing one leaves
					// itself out by ObjectID and compares only with outputs on the same device.
					string whereClause = "Name = ?";
					// The name is read from the host form's nameTextBox, searched through all
					// nested controls.
					object[] arguments = new object[]
					{
						base.ParentForm.Controls.Find("nameTextBox", true)[0].Text
					};
					if (this.itv2OutputObject.State != ObjectState.New)
					{
						whereClause = "Name = ? and ObjectID != ? and DeviceID = ?";
						arguments = new object[]
						{
							base.ParentForm.Controls.Find("nameTextBox", true)[0].Text,
							this.itv2OutputObject.ObjectID,
							this.itv2OutputObject.DeviceID
						};
					}
					DataServiceCollection dataServiceCollection = ClientServerConnection.Instance.FindCollection(typeof(BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionOutput), whereClause, arguments) as DataServiceCollection;
					// Any match means the name is taken. The error icon goes on the name box and
					// the save is cancelled.
					if (dataServiceCollection != null && dataServiceCollection.Count > 0)
					{
						this.SetError(base.ParentForm.Controls.Find("nameTextBox", true)[0], Properties.Resources.OutputNameExists, args);
					}
					else
					{
						// Clears any earlier name error before the values are copied.
						this.ClearError();
						// Empty or non-digit text throws here. The catch below logs it and
						// cancels the save.
						this.itv2OutputObject.OutputNumber = Convert.ToInt32(this.txtOutputNumber.Text);
						// The combo key is an enum member name, parsed back to the value. With no
						// selection the stored type stays unchanged.
						if (this.comboBoxOutputType.SelectedItem != null)
						{
							string key = ((KeyValuePair<string, string>)this.comboBoxOutputType.SelectedItem).Key;
							object obj = Enum.Parse(typeof(ITV2OutputTypeEnum), key);
							this.itv2OutputObject.ITV2OutputType = (ITV2OutputTypeEnum)obj;
						}
						// Each box maps one to one onto its flag, disabled boxes included. Those
						// keep whatever Load or ResetAttributeValues put in them.
						this.itv2OutputObject.IsOption1 = this.checkBoxOption1.Checked;
						this.itv2OutputObject.IsOption2 = this.checkBoxOption2.Checked;
						this.itv2OutputObject.IsOption3 = this.checkBoxOption3.Checked;
						this.itv2OutputObject.IsOption4 = this.checkBoxOption4.Checked;
						this.itv2OutputObject.IsOption5 = this.checkBoxOption5.Checked;
						this.itv2OutputObject.IsOption6 = this.checkBoxOption6.Checked;
						this.itv2OutputObject.IsOption7 = this.checkBoxOption7.Checked;
						this.itv2OutputObject.IsOption8 = this.checkBoxOption8.Checked;
						this.itv2OutputObject.IsOption9 = this.checkBoxOption9.Checked;
						this.itv2OutputObject.IsOption10 = this.checkBoxOption10.Checked;
						this.itv2OutputObject.IsOption11 = this.checkBoxOption11.Checked;
						this.itv2OutputObject.IsOption12 = this.checkBoxOption12.Checked;
						this.itv2OutputObject.IsOption13 = this.checkBoxOption13.Checked;
						this.itv2OutputObject.IsOption14 = this.checkBoxOption14.Checked;
						this.itv2OutputObject.IsOption15 = this.checkBoxOption15.Checked;
						this.itv2OutputObject.IsOption16 = this.checkBoxOption16.Checked;
						// The combo shows a name, but the object stores a zone number, so the zone
						// is found by name and DeviceID. If none matches, ZoneFollower keeps its
						// old value.
						if (this.comboBoxZoneFollower.SelectedItem != null)
						{
							CoreDSO coreDSO = ClientServerConnection.Instance.FindCoreDSO(new Itv2IntrusionZone().TypeFullName, "Name = ? and DeviceID = ?", new object[]
							{
								this.comboBoxZoneFollower.SelectedValue.ToString(),
								this.itv2OutputObject.DeviceID
							}, false) as CoreDSO;
							if (coreDSO != null)
							{
								this.itv2OutputObject.ZoneFollower = Convert.ToInt32(coreDSO["ZoneNumber"]);
							}
						}
						// An offline panel only produces a warning. The save still goes ahead.
						if (itv2CCurePanel != null && itv2CCurePanel.OnlineStatus != OnlineStatusEnum.Online)
						{
							MessageBox.Show(Properties.Resources.Itv2OutputPanelNotOnlineError, Properties.Resources.ITV2WarningMessage, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
						// Null when Load did not find the host's maintenance box.
						if (this.maintenanceModeCheckBox != null)
						{
							this.itv2OutputObject.MaintenanceMode = this.maintenanceModeCheckBox.Checked;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// The exception is logged and not rethrown, and the save is cancelled.
				EventLog.WriteEntry("ITV2 Client: Itv2OutputEditor.Saving() ", ex.Message);
				args.CancelArgs.Cancel = true;
			}
		}

		private void ClearError()
		{
			this.DalroMexOutputErrorProvider.Clear();
		}

		/// <summary>
		/// Marking the control and cancelling happen together, so every error shown here also
		/// blocks the save.
		/// </summary>
		private void SetError(Control control, string errorToShow, SaveObjectEventArgs args)
		{
			this.DalroMexOutputErrorProvider.SetError(control, errorToShow);
			args.CancelArgs.Cancel = true;
		}

		/// <summary>
		/// Builds a new settings object on every read and keeps it in the behavior field. It turns
		/// on default controls, toolbar, partitions, the enabled box and maintenance mode, and
		/// turns off save-and-new, create-copy and resizing.
		/// </summary>
		public ClientComponentFormBehavior Behavior
		{
			get
			{
				this.behavior = new ClientComponentFormBehavior
				{
					ShowDefaultControls = true,
					ShowToolBar = true,
					ShowSaveAndNew = false,
					PartitionEnabled = true,
					Sizable = false,
					ShowCreateCopy = false,
					EnabledCheckBoxEnabled = true,
					ShowMaintenanceMode = true
				};
				return this.behavior;
			}
		}

		public BindingSource ComponentBindingSource
		{
			get
			{
				return this.DalroMexOutputBindingSource;
			}
		}

		public ErrorProvider ComponentErrorProvider
		{
			get
			{
				return this.DalroMexOutputErrorProvider;
			}
		}

		public HelpProvider ComponentHelpProvider
		{
			get
			{
				return this.DalroMexOutputHelpProvider;
			}
		}

		public ToolTip ComponentToolTip
		{
			get
			{
				return this.DalroMexOutputToolTipProvider;
			}
		}

		/// <summary>
		/// The setter is what binds the editor. The binding source feeds txtOutputNumber and
		/// txtActiveStatus, and Load and Saving read itv2OutputObject.
		/// </summary>
		public IDataServiceObject DataObject
		{
			get
			{
				return this.itv2OutputObject;
			}
			set
			{
				this.itv2OutputObject = (value as BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCureOutput);
				this.DalroMexOutputBindingSource.DataSource = value;
			}
		}

		public string HelpKeyWord
		{
			get
			{
				// The help topic name returned to the host. HelpNameSpace gives the help file
				// path.
				return "Output_DB.htm";
			}
		}

		public string HelpNameSpace
		{
			get
			{
				return "help\\ITV2.chm";
			}
		}

		/// <summary>
		/// Returns a new tab instance on every read.
		/// </summary>
		public ICommonTab[] CommonTabs
		{
			get
			{
				return new ICommonTab[]
				{
					new StateImagesPage()
				};
			}
		}

		public TabControl CrossfireControlTabControl
		{
			get
			{
				return this.DalroMexOutputTabControl;
			}
		}

		/// <summary>
		/// The status tab only displays values.
		/// </summary>
		private void DisableStatusControls()
		{
			this.lblActiveStatus.Enabled = false;
			this.txtActiveStatus.Enabled = false;
		}

		/// <summary>
		/// Tab texts are set by position: 0 general, 1 attribute, 2 status, the order in which
		/// InitializeComponent adds the tabs. Every option box starts disabled, and Load re-enables
		/// some through SetAttributes.
		/// </summary>
		private void InitializeControls()
		{
			this.DisableStatusControls();
			this.DalroMexOutputTabControl.Controls[0].Text = Properties.Resources.TabGeneralOutputText;
			this.DalroMexOutputTabControl.Controls[1].Text = Properties.Resources.TabAttributeOutputText;
			this.DalroMexOutputTabControl.Controls[2].Text = Properties.Resources.TabStatusOutputText;
			this.lblOutputNumber.Text = Properties.Resources.LabelOutputNumberText;
			this.lblActiveStatus.Text = Properties.Resources.LabelActiveStatusText;
			this.labelOutputType.Text = Properties.Resources.LabelOutputTypeText;
			this.DisableAllAttributeControls();
			this.DalroMexOutputToolTipProvider.SetToolTip(this.txtOutputNumber, Properties.Resources.TooltipOutputNumberText);
		}

		/// <summary>
		/// The order matters. Controls are reset, stored values are copied in, and SetAttributes
		/// enables the boxes for the type. Only then is the index-changed handler attached, so that
		/// selecting the stored type does not clear the loaded flags. Any exception is logged, and
		/// the form stays as far as it got.
		/// </summary>
		private void DalroMexOutputEditorLoad(object sender, EventArgs e)
		{
			try
            {
                this.InitializeControls();
                // Stored values are copied only for objects that already exist.
                if (this.itv2OutputObject.State != ObjectState.New)
                {
                    Array values = Enum.GetValues(typeof(ITV2OutputTypeEnum));
                    int typeIndex = -1;
                    // The index matches the combo's item order because ToList builds its list from
                    // the same Enum.GetValues sequence. If the stored type is the third enum
                    // value, typeIndex ends at 2.
                    foreach (object outputType in values)
                    {
                        typeIndex++;
                        if (object.Equals(outputType, this.itv2OutputObject.ITV2OutputType))
                        {
                            break;
                        }
                    }
                    // NullPGM leaves the combo with no selection and locks both the type and
                    // zone-follower controls.
                    if (this.itv2OutputObject.ITV2OutputType != ITV2OutputTypeEnum.NullPGM)
                    {
                        this.comboBoxOutputType.SelectedIndex = typeIndex;
                    }
                    else
                    {
                        this.comboBoxOutputType.SelectedIndex = -1;
                        this.comboBoxOutputType.Enabled = false;
                        this.labelOutputType.Enabled = false;
                        this.comboBoxZoneFollower.Enabled = false;
                        this.labelZoneFollower.Enabled = false;
                    }
                    // Invariant culture writes plain digits, which Saving parses back with
                    // Convert.ToInt32.
                    this.txtOutputNumber.Text = this.itv2OutputObject.OutputNumber.ToString(CultureInfo.InvariantCulture);
                    this.checkBoxOption1.Checked = this.itv2OutputObject.IsOption1;
                    this.checkBoxOption2.Checked = this.itv2OutputObject.IsOption2;
                    this.checkBoxOption3.Checked = this.itv2OutputObject.IsOption3;
                    this.checkBoxOption4.Checked = this.itv2OutputObject.IsOption4;
                    this.checkBoxOption5.Checked = this.itv2OutputObject.IsOption5;
                    this.checkBoxOption6.Checked = this.itv2OutputObject.IsOption6;
                    this.checkBoxOption7.Checked = this.itv2OutputObject.IsOption7;
                    this.checkBoxOption8.Checked = this.itv2OutputObject.IsOption8;
                    this.checkBoxOption9.Checked = this.itv2OutputObject.IsOption9;
                    this.checkBoxOption10.Checked = this.itv2OutputObject.IsOption10;
                    this.checkBoxOption11.Checked = this.itv2OutputObject.IsOption11;
                    this.checkBoxOption12.Checked = this.itv2OutputObject.IsOption12;
                    this.checkBoxOption13.Checked = this.itv2OutputObject.IsOption13;
                    this.checkBoxOption14.Checked = this.itv2OutputObject.IsOption14;
                    this.checkBoxOption15.Checked = this.itv2OutputObject.IsOption15;
                    this.checkBoxOption16.Checked = this.itv2OutputObject.IsOption16;
                }
                // The same DeviceID panel lookup that Saving performs.
                BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCurePanel itv2CCurePanel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCurePanel), new object[]
                {
                    this.itv2OutputObject.DeviceID
                })) as BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCurePanel;
                // While synchronizing, every direct child of every tab is disabled, and so are the
                // host's name and description boxes and its enabled checkbox.
                if (itv2CCurePanel != null && (itv2CCurePanel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing || itv2CCurePanel.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization))
                {
                    foreach (object tabPage in this.DalroMexOutputTabControl.TabPages)
                    {
                        foreach (object control in ((TabPage)tabPage).Controls)
                        {
                            ((Control)control).Enabled = false;
                        }
                    }
                    if (base.ParentForm != null)
                    {
                        base.ParentForm.Controls.Find("nameTextBox", true)[0].Enabled = false;
                        base.ParentForm.Controls.Find("descriptionTextBox", true)[0].Enabled = false;
                        // Changes the instance that Behavior built most recently.
                        this.behavior.EnabledCheckBoxEnabled = false;
                    }
                }
                // A null sender marks this as the load call. It runs SetAttributes and the
                // zone-combo logic but keeps the checkbox values just loaded.
                this.ComboBoxOutputTypeSelectedIndexChanged(null, null);
                // A ZoneFollower of 0 or less means none. Otherwise all zone names on the device
                // are listed and the stored zone is selected by exact name. FindStringExact gives
                // -1 when the name is absent, which leaves no selection.
                if (this.itv2OutputObject.ZoneFollower > 0)
                {
                    List<string> list = Enumerable.ToList<string>(Enumerable.Select<CoreDSO, string>(this.FetchZonesList(), (CoreDSO item) => item["Name"].ToString()));
                    this.comboBoxZoneFollower.DataSource = list;
                    ObservableDSOCollection observableDSOCollection = this.FetchZonesOnLoad(this.itv2OutputObject.ZoneFollower);
                    this.comboBoxZoneFollower.SelectedIndex = this.comboBoxZoneFollower.FindStringExact(observableDSOCollection[0]["Name"].ToString());
                }
                // With no output number, the type cannot be changed.
                if (this.itv2OutputObject.OutputNumber <= 0)
                {
                    this.comboBoxOutputType.Enabled = false;
                }
                // Runs again for whatever type is selected now.
                this.SetAttributes();
                this.comboBoxOutputType.SelectedIndexChanged += new EventHandler(this.ComboBoxOutputTypeSelectedIndexChanged);
                IClientComponent component = ClientComponentsManager.GetComponent(typeof(BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCureOutput));
                // The checkbox is enabled only if the operator may switch maintenance mode both on
                // and off. Otherwise it is shown disabled, still showing the object's stored
                // state.
                if (ClientComponentsManager.TheCurrentOperator.CanDo(component.GetType().ToString(), MaintenanceModeOnExecutor.MenuID, this.itv2OutputObject.ObjectKey) && ClientComponentsManager.TheCurrentOperator.CanDo(component.GetType().ToString(), MaintenanceModeOffExecutor.MenuID, this.itv2OutputObject.ObjectKey))
                {
                    // Searched only among the parent form's direct controls, by name. The result
                    // is null if no such box exists there.
                    this.maintenanceModeCheckBox = (this.ParentForm.Controls["checkBoxMaintenanceMode"] as CheckBox);
                    if (this.maintenanceModeCheckBox != null)
                    {
                        LanneDex.CrossFire.Client.Core.MaintenanceModeUtilities.EnableCheckBox(this.maintenanceModeCheckBox);
                        this.maintenanceModeCheckBox.Checked = this.itv2OutputObject.MaintenanceMode;
                    }
                }
                else
                {
                    this.maintenanceModeCheckBox = (this.ParentForm.Controls["checkBoxMaintenanceMode"] as CheckBox);
                    LanneDex.CrossFire.Client.Core.MaintenanceModeUtilities.DisableCheckBox(this.maintenanceModeCheckBox);
                    if (this.maintenanceModeCheckBox != null)
                    {
                        this.maintenanceModeCheckBox.Checked = this.itv2OutputObject.MaintenanceMode;
                    }
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("ITV2 CCure Output Client", ex.Message);
            }
        }

		/// <summary>
		/// Accepts control keys, digits and one dot. Any other key is swallowed by setting Handled.
		/// With text 12.5, a second dot is rejected by the check below.
		/// </summary>
		private void KeyPressValidation(object sender, KeyPressEventArgs e)
		{
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
			{
				e.Handled = true;
			}
			System.Windows.Forms.TextBox textBox = sender as System.Windows.Forms.TextBox;
			if (textBox != null && e.KeyChar == '.' && textBox.Text.IndexOf('.') > -1)
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Resets all option boxes, then enables the ones the mapping file lists for the selected
		/// type. It expects a selection, because a null SelectedItem fails the unboxing cast.
		/// </summary>
		private void ComboBoxOutputTypeSelectedValueChanged(object sender, EventArgs e)
		{
			this.DisableAllAttributeControls();
			string key = ((KeyValuePair<string, string>)this.comboBoxOutputType.SelectedItem).Key;
			object outputTypeData = Enum.Parse(typeof(ITV2OutputTypeEnum), key);
			try
			{
				// The mapping file is read again on each call. Only XPathException is ignored.
				List<OutputTypeAttributeMapping> list = new Itv2XmlSerializer().DeserializeFromFile<List<OutputTypeAttributeMapping>>("OutputAttributeConfiguration.xml", null);
				OutputTypeAttributeMapping outputTypeAttributeMapping = list.Find((OutputTypeAttributeMapping m) => m.Type == (int)outputTypeData);
				if (outputTypeAttributeMapping != null)
				{
					this.EnableAttributeControl(outputTypeAttributeMapping);
				}
			}
			catch (System.Xml.XPath.XPathException)
			{
			}
		}

		/// <summary>
		/// Returns every zone on the output's device in a single page, because the page size is
		/// int.MaxValue, and without a remote proxy.
		/// </summary>
		private ObservableDSOCollection FetchZonesList()
		{
			object[] arguments = new object[0];
			string whereClause = "DeviceID = ? ";
			arguments = new object[]
			{
				this.itv2OutputObject.DeviceID
			};
			CollectionCriteria collectionCriteria = new CollectionCriteria
			{
				TypeFullName = new Itv2IntrusionZone().TypeFullName,
				WhereClause = whereClause,
				Arguments = arguments,
				PageSize = 2147483647,
				PageNumber = 1,
				RemoteProxyOption = RemoteProxyOption.NoRemoteProxy
			};
			return ClientServerConnection.Instance.FindObservableCollection(collectionCriteria, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
		}

		/// <summary>
		/// Returns zones with the given number on the output's device. The caller reads only item
		/// 0.
		/// </summary>
		private ObservableDSOCollection FetchZonesOnLoad(int zoneNumber)
		{
			object[] arguments = new object[0];
			string whereClause = "ZoneNumber = ? and DeviceID = ? ";
			arguments = new object[]
			{
				zoneNumber,
				this.itv2OutputObject.DeviceID
			};
			CollectionCriteria collectionCriteria = new CollectionCriteria
			{
				TypeFullName = new Itv2IntrusionZone().TypeFullName,
				WhereClause = whereClause,
				Arguments = arguments,
				PageSize = 2147483647,
				PageNumber = 1,
				RemoteProxyOption = RemoteProxyOption.NoRemoteProxy
			};
			return ClientServerConnection.Instance.FindObservableCollection(collectionCriteria, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
		}

		/// <summary>
		/// Each attribute with a Key from 1 to 16 enables that option box and sets its caption from
		/// the resource named by Value. Any other key is ignored. A mapping listing keys 2 and 5
		/// enables boxes 2 and 5 only, and the rest stay as DisableAllAttributeControls left them.
		/// </summary>
		private void EnableAttributeControl(OutputTypeAttributeMapping mapping)
		{
			foreach (BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects.Attribute current in mapping.Attributes)
			{
				switch (current.Key)
				{
				case 1:
					this.checkBoxOption1.Enabled = true;
					this.checkBoxOption1.Text = Rm.GetString(current.Value);
					break;
				case 2:
					this.checkBoxOption2.Enabled = true;
					this.checkBoxOption2.Text = Rm.GetString(current.Value);
					break;
				case 3:
					this.checkBoxOption3.Enabled = true;
					this.checkBoxOption3.Text = Rm.GetString(current.Value);
					break;
				case 4:
					this.checkBoxOption4.Enabled = true;
					this.checkBoxOption4.Text = Rm.GetString(current.Value);
					break;
				case 5:
					this.checkBoxOption5.Enabled = true;
					this.checkBoxOption5.Text = Rm.GetString(current.Value);
					break;
				case 6:
					this.checkBoxOption6.Enabled = true;
					this.checkBoxOption6.Text = Rm.GetString(current.Value);
					break;
				case 7:
					this.checkBoxOption7.Enabled = true;
					this.checkBoxOption7.Text = Rm.GetString(current.Value);
					break;
				case 8:
					this.checkBoxOption8.Enabled = true;
					this.checkBoxOption8.Text = Rm.GetString(current.Value);
					break;
				case 9:
					this.checkBoxOption9.Enabled = true;
					this.checkBoxOption9.Text = Rm.GetString(current.Value);
					break;
				case 10:
					this.checkBoxOption10.Enabled = true;
					this.checkBoxOption10.Text = Rm.GetString(current.Value);
					break;
				case 11:
					this.checkBoxOption11.Enabled = true;
					this.checkBoxOption11.Text = Rm.GetString(current.Value);
					break;
				case 12:
					this.checkBoxOption12.Enabled = true;
					this.checkBoxOption12.Text = Rm.GetString(current.Value);
					break;
				case 13:
					this.checkBoxOption13.Enabled = true;
					this.checkBoxOption13.Text = Rm.GetString(current.Value);
					break;
				case 14:
					this.checkBoxOption14.Enabled = true;
					this.checkBoxOption14.Text = Rm.GetString(current.Value);
					break;
				case 15:
					this.checkBoxOption15.Enabled = true;
					this.checkBoxOption15.Text = Rm.GetString(current.Value);
					break;
				case 16:
					this.checkBoxOption16.Enabled = true;
					this.checkBoxOption16.Text = Rm.GetString(current.Value);
					break;
				}
			}
		}

		/// <summary>
		/// Unchecks all sixteen boxes and leaves their enabled state and captions alone.
		/// </summary>
		private void ResetAttributeValues()
		{
			this.checkBoxOption1.Checked = false;
			this.checkBoxOption2.Checked = false;
			this.checkBoxOption3.Checked = false;
			this.checkBoxOption4.Checked = false;
			this.checkBoxOption5.Checked = false;
			this.checkBoxOption6.Checked = false;
			this.checkBoxOption7.Checked = false;
			this.checkBoxOption8.Checked = false;
			this.checkBoxOption9.Checked = false;
			this.checkBoxOption10.Checked = false;
			this.checkBoxOption11.Checked = false;
			this.checkBoxOption12.Checked = false;
			this.checkBoxOption13.Checked = false;
			this.checkBoxOption14.Checked = false;
			this.checkBoxOption15.Checked = false;
			this.checkBoxOption16.Checked = false;
		}

		/// <summary>
		/// Restores the default captions Option1 to Option16 and disables every box. The type
		/// mapping then re-enables the ones it lists.
		/// </summary>
		private void DisableAllAttributeControls()
		{
			this.checkBoxOption1.Text = Rm.GetString("Option1");
			this.checkBoxOption1.Enabled = false;
			this.checkBoxOption2.Text = Rm.GetString("Option2");
			this.checkBoxOption2.Enabled = false;
			this.checkBoxOption3.Text = Rm.GetString("Option3");
			this.checkBoxOption3.Enabled = false;
			this.checkBoxOption4.Text = Rm.GetString("Option4");
			this.checkBoxOption4.Enabled = false;
			this.checkBoxOption5.Text = Rm.GetString("Option5");
			this.checkBoxOption5.Enabled = false;
			this.checkBoxOption6.Text = Rm.GetString("Option6");
			this.checkBoxOption6.Enabled = false;
			this.checkBoxOption7.Text = Rm.GetString("Option7");
			this.checkBoxOption7.Enabled = false;
			this.checkBoxOption8.Text = Rm.GetString("Option8");
			this.checkBoxOption8.Enabled = false;
			this.checkBoxOption9.Text = Rm.GetString("Option9");
			this.checkBoxOption9.Enabled = false;
			this.checkBoxOption10.Text = Rm.GetString("Option10");
			this.checkBoxOption10.Enabled = false;
			this.checkBoxOption11.Text = Rm.GetString("Option11");
			this.checkBoxOption11.Enabled = false;
			this.checkBoxOption12.Text = Rm.GetString("Option12");
			this.checkBoxOption12.Enabled = false;
			this.checkBoxOption13.Text = Rm.GetString("Option13");
			this.checkBoxOption13.Enabled = false;
			this.checkBoxOption14.Text = Rm.GetString("Option14");
			this.checkBoxOption14.Enabled = false;
			this.checkBoxOption15.Text = Rm.GetString("Option15");
			this.checkBoxOption15.Enabled = false;
			this.checkBoxOption16.Text = Rm.GetString("Option16");
			this.checkBoxOption16.Enabled = false;
		}

		/// <summary>
		/// Runs on user changes, with a non-null sender, and once from Load with a null sender.
		/// Only user changes clear the checkboxes, so flags set under the old type are not kept for
		/// the new one.
		/// </summary>
		private void ComboBoxOutputTypeSelectedIndexChanged(object sender, EventArgs e)
		{
			this.SetAttributes();
			if (sender != null)
			{
				this.ResetAttributeValues();
			}
			// The zone-follower type is recognized by comparing its display text with the
			// ZoneFollower resource string, not by its enum key.
			if (this.comboBoxOutputType.SelectedItem != null && ((KeyValuePair<string, string>)this.comboBoxOutputType.SelectedItem).Value == Properties.Resources.ZoneFollower)
			{
				this.comboBoxZoneFollower.Enabled = true;
				this.labelZoneFollower.Enabled = true;
				List<string> list = Enumerable.ToList<string>(Enumerable.Select<CoreDSO, string>(this.FetchZonesList(), (CoreDSO item) => item["Name"].ToString()));
				this.comboBoxZoneFollower.DataSource = list;
				// If no zone exists on this device, the list is empty and nothing is selected.
				if (list.Count > 0)
				{
					this.comboBoxZoneFollower.SelectedIndex = 0;
				}
				return;
			}
			// DataSource is cleared first because Items cannot be changed while the combo is
			// data-bound.
			this.comboBoxZoneFollower.DataSource = null;
			this.comboBoxZoneFollower.Items.Clear();
			this.comboBoxZoneFollower.Enabled = false;
			this.labelZoneFollower.Enabled = false;
		}

		/// <summary>
		/// Enables the option boxes for the type selected in the combo, or for the type stored on
		/// the output object when nothing is selected. The mapping file is read again on every call,
		/// and only XPathException is ignored.
		/// </summary>
		private void SetAttributes()
		{
			this.DisableAllAttributeControls();
			// The stored type is the fallback when nothing is selected, for example after Load
			// sets index -1 for NullPGM.
			int outputTypeData = (int)this.itv2OutputObject.ITV2OutputType;
			if (this.comboBoxOutputType.SelectedItem != null)
			{
				outputTypeData = (int)(ITV2OutputTypeEnum)Enum.Parse(typeof(ITV2OutputTypeEnum), ((KeyValuePair<string, string>)this.comboBoxOutputType.SelectedItem).Key);
			}
			try
			{
				List<OutputTypeAttributeMapping> list = new Itv2XmlSerializer().DeserializeFromFile<List<OutputTypeAttributeMapping>>("OutputAttributeConfiguration.xml", null);
				OutputTypeAttributeMapping outputTypeAttributeMapping = list.Find((OutputTypeAttributeMapping m) => m.Type == outputTypeData);
				if (outputTypeAttributeMapping != null)
				{
					this.EnableAttributeControl(outputTypeAttributeMapping);
				}
			}
			catch (System.Xml.XPath.XPathException)
			{
			}
		}

		/// <summary>
		/// Disposes the components container, which holds the binding source, error provider and
		/// tooltip.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds three tabs of label-and-editor table panels while layout is suspended, and
		/// resumes layout at the end. It binds the output number and active status to the binding
		/// source and attaches the Load and key-press handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.DalroMexOutputTabControl = new TabControl();
			this.tabPageGeneral = new TabPage();
			this.tableLayoutPanel5 = new TableLayoutPanel();
			this.labelZoneFollower = new Label();
			this.comboBoxZoneFollower = new ComboBox();
			this.tableLayoutPanel3 = new TableLayoutPanel();
			this.comboBoxOutputType = new ComboBox();
			this.labelOutputType = new Label();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.lblOutputNumber = new Label();
			this.txtOutputNumber = new System.Windows.Forms.TextBox();
			this.DalroMexOutputBindingSource = new BindingSource(this.components);
			this.tabPageAttribute = new TabPage();
			this.tableLayoutPanel4 = new TableLayoutPanel();
			this.checkBoxOption16 = new CheckBox();
			this.checkBoxOption15 = new CheckBox();
			this.checkBoxOption14 = new CheckBox();
			this.checkBoxOption13 = new CheckBox();
			this.checkBoxOption12 = new CheckBox();
			this.checkBoxOption11 = new CheckBox();
			this.checkBoxOption1 = new CheckBox();
			this.checkBoxOption2 = new CheckBox();
			this.checkBoxOption3 = new CheckBox();
			this.checkBoxOption4 = new CheckBox();
			this.checkBoxOption5 = new CheckBox();
			this.checkBoxOption6 = new CheckBox();
			this.checkBoxOption7 = new CheckBox();
			this.checkBoxOption8 = new CheckBox();
			this.checkBoxOption9 = new CheckBox();
			this.checkBoxOption10 = new CheckBox();
			this.tabPageStatus = new TabPage();
			this.tableLayoutPanel2 = new TableLayoutPanel();
			this.lblActiveStatus = new Label();
			this.txtActiveStatus = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
			this.DalroMexOutputErrorProvider = new ErrorProvider(this.components);
			this.DalroMexOutputHelpProvider = new HelpProvider();
			this.DalroMexOutputToolTipProvider = new ToolTip(this.components);
			this.DalroMexOutputTabControl.SuspendLayout();
			this.tabPageGeneral.SuspendLayout();
			this.tableLayoutPanel5.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((ISupportInitialize)this.DalroMexOutputBindingSource).BeginInit();
			this.tabPageAttribute.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			this.tabPageStatus.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			((ISupportInitialize)this.DalroMexOutputErrorProvider).BeginInit();
			base.SuspendLayout();
			this.DalroMexOutputTabControl.Controls.Add(this.tabPageGeneral);
			this.DalroMexOutputTabControl.Controls.Add(this.tabPageAttribute);
			this.DalroMexOutputTabControl.Controls.Add(this.tabPageStatus);
			this.DalroMexOutputTabControl.Location = new Point(3, 3);
			this.DalroMexOutputTabControl.Name = "DalroMexOutputTabControl";
			this.DalroMexOutputTabControl.SelectedIndex = 0;
			this.DalroMexOutputTabControl.Size = new Size(513, 428);
			this.DalroMexOutputTabControl.TabIndex = 0;
			this.tabPageGeneral.Controls.Add(this.tableLayoutPanel5);
			this.tabPageGeneral.Controls.Add(this.tableLayoutPanel3);
			this.tabPageGeneral.Controls.Add(this.tableLayoutPanel1);
			this.tabPageGeneral.Location = new Point(4, 22);
			this.tabPageGeneral.Name = "tabPageGeneral";
			this.tabPageGeneral.Padding = new Padding(3);
			this.tabPageGeneral.Size = new Size(505, 402);
			this.tabPageGeneral.TabIndex = 0;
			this.tabPageGeneral.UseVisualStyleBackColor = true;
			this.tableLayoutPanel5.ColumnCount = 2;
			this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
			this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
			this.tableLayoutPanel5.Controls.Add(this.labelZoneFollower, 0, 0);
			this.tableLayoutPanel5.Controls.Add(this.comboBoxZoneFollower, 1, 0);
			this.tableLayoutPanel5.Location = new Point(7, 89);
			this.tableLayoutPanel5.Name = "tableLayoutPanel5";
			this.tableLayoutPanel5.RowCount = 1;
			this.tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
			this.tableLayoutPanel5.Size = new Size(492, 24);
			this.tableLayoutPanel5.TabIndex = 2;
			this.labelZoneFollower.AutoSize = true;
			this.labelZoneFollower.Dock = DockStyle.Right;
			this.labelZoneFollower.Location = new Point(169, 0);
			this.labelZoneFollower.Name = "labelZoneFollower";
			this.labelZoneFollower.Size = new Size(74, 24);
			this.labelZoneFollower.TabIndex = 0;
			this.labelZoneFollower.Text = "Zone Follower";
			this.labelZoneFollower.TextAlign = ContentAlignment.MiddleCenter;
			this.comboBoxZoneFollower.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxZoneFollower.FormattingEnabled = true;
			this.comboBoxZoneFollower.Location = new Point(249, 3);
			this.comboBoxZoneFollower.Name = "comboBoxZoneFollower";
			this.comboBoxZoneFollower.Size = new Size(182, 21);
			this.comboBoxZoneFollower.TabIndex = 1;
			this.tableLayoutPanel3.ColumnCount = 2;
			this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
			this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
			this.tableLayoutPanel3.Controls.Add(this.comboBoxOutputType, 1, 0);
			this.tableLayoutPanel3.Controls.Add(this.labelOutputType, 0, 0);
			this.tableLayoutPanel3.Location = new Point(7, 60);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 1;
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			this.tableLayoutPanel3.Size = new Size(492, 28);
			this.tableLayoutPanel3.TabIndex = 1;
			this.comboBoxOutputType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxOutputType.FormattingEnabled = true;
			this.comboBoxOutputType.Location = new Point(249, 3);
			this.comboBoxOutputType.Name = "comboBoxOutputType";
			this.comboBoxOutputType.Size = new Size(182, 21);
			this.comboBoxOutputType.TabIndex = 0;
			this.labelOutputType.AutoSize = true;
			this.labelOutputType.Dock = DockStyle.Right;
			this.labelOutputType.Location = new Point(243, 0);
			this.labelOutputType.Name = "labelOutputType";
			this.labelOutputType.Size = new Size(0, 28);
			this.labelOutputType.TabIndex = 1;
			this.labelOutputType.TextAlign = ContentAlignment.MiddleCenter;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
			this.tableLayoutPanel1.Controls.Add(this.lblOutputNumber, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.txtOutputNumber, 1, 0);
			this.tableLayoutPanel1.Location = new Point(7, 30);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
			this.tableLayoutPanel1.Size = new Size(492, 27);
			this.tableLayoutPanel1.TabIndex = 0;
			this.lblOutputNumber.AutoSize = true;
			this.lblOutputNumber.Dock = DockStyle.Right;
			this.lblOutputNumber.Location = new Point(243, 0);
			this.lblOutputNumber.Name = "lblOutputNumber";
			this.lblOutputNumber.Size = new Size(0, 27);
			this.lblOutputNumber.TabIndex = 0;
			this.lblOutputNumber.TextAlign = ContentAlignment.MiddleCenter;
            this.txtOutputNumber.DataBindings.Add(new Binding("Text", this.DalroMexOutputBindingSource, "OutputNumber", true));
			this.txtOutputNumber.Location = new Point(249, 3);
			this.txtOutputNumber.Name = "txtOutputNumber";
			this.txtOutputNumber.ReadOnly = true;
			this.txtOutputNumber.Size = new Size(182, 20);
			this.txtOutputNumber.TabIndex = 1;
			this.txtOutputNumber.KeyPress += new KeyPressEventHandler(this.KeyPressValidation);
			this.DalroMexOutputBindingSource.DataSource = typeof(BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCureOutput);
			this.tabPageAttribute.Controls.Add(this.tableLayoutPanel4);
			this.tabPageAttribute.Location = new Point(4, 22);
			this.tabPageAttribute.Name = "tabPageAttribute";
			this.tabPageAttribute.Padding = new Padding(3);
			this.tabPageAttribute.Size = new Size(505, 402);
			this.tabPageAttribute.TabIndex = 2;
			this.tabPageAttribute.UseVisualStyleBackColor = true;
			this.tableLayoutPanel4.ColumnCount = 1;
			this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			this.tableLayoutPanel4.Controls.Add(this.checkBoxOption16, 0, 15);
			this.tableLayoutPanel4.Controls.Add(this.checkBoxOption15, 0, 14);
			this.tableLayoutPanel4.Controls.Add(this.checkBoxOption14, 0, 13);
			this.tableLayoutPanel4.Controls.Add(this.checkBoxOption13, 0, 12);
			this.tableLayoutPanel4.Controls.Add(this.checkBoxOption12, 0, 11);
			this.tableLayoutPanel4.Controls.Add(this.checkBoxOption11, 0, 10);
			this.tableLayoutPanel4.Controls.Add(this.checkBoxOption1, 0, 0);
			this.tableLayoutPanel4.Controls.Add(this.checkBoxOption2, 0, 1);
			this.tableLayoutPanel4.Controls.Add(this.checkBoxOption3, 0, 2);
			this.tableLayoutPanel4.Controls.Add(this.checkBoxOption4, 0, 3);
			this.tableLayoutPanel4.Controls.Add(this.checkBoxOption5, 0, 4);
			this.tableLayoutPanel4.Controls.Add(this.checkBoxOption6, 0, 5);
			this.tableLayoutPanel4.Controls.Add(this.checkBoxOption7, 0, 6);
			this.tableLayoutPanel4.Controls.Add(this.checkBoxOption8, 0, 7);
			this.tableLayoutPanel4.Controls.Add(this.checkBoxOption9, 0, 8);
			this.tableLayoutPanel4.Controls.Add(this.checkBoxOption10, 0, 9);
			this.tableLayoutPanel4.Location = new Point(120, 15);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			this.tableLayoutPanel4.RowCount = 16;
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 7.692307f));
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 7.692307f));
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 7.692307f));
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 7.692307f));
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 7.692307f));
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 7.692307f));
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 7.692307f));
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 7.692307f));
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 7.692307f));
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 7.692307f));
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 7.692307f));
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 7.692307f));
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 7.692307f));
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
			this.tableLayoutPanel4.Size = new Size(277, 365);
			this.tableLayoutPanel4.TabIndex = 1;
			this.checkBoxOption16.AutoSize = true;
			this.checkBoxOption16.Dock = DockStyle.Left;
			this.checkBoxOption16.Location = new Point(3, 342);
			this.checkBoxOption16.Name = "checkBoxOption16";
			this.checkBoxOption16.Size = new Size(15, 20);
			this.checkBoxOption16.TabIndex = 38;
			this.checkBoxOption16.UseVisualStyleBackColor = true;
			this.checkBoxOption15.AutoSize = true;
			this.checkBoxOption15.Dock = DockStyle.Left;
			this.checkBoxOption15.Location = new Point(3, 322);
			this.checkBoxOption15.Name = "checkBoxOption15";
			this.checkBoxOption15.Size = new Size(15, 14);
			this.checkBoxOption15.TabIndex = 37;
			this.checkBoxOption15.UseVisualStyleBackColor = true;
			this.checkBoxOption14.AutoSize = true;
			this.checkBoxOption14.Dock = DockStyle.Left;
			this.checkBoxOption14.Location = new Point(3, 302);
			this.checkBoxOption14.Name = "checkBoxOption14";
			this.checkBoxOption14.Size = new Size(15, 14);
			this.checkBoxOption14.TabIndex = 36;
			this.checkBoxOption14.UseVisualStyleBackColor = true;
			this.checkBoxOption13.AutoSize = true;
			this.checkBoxOption13.Dock = DockStyle.Left;
			this.checkBoxOption13.Location = new Point(3, 279);
			this.checkBoxOption13.Name = "checkBoxOption13";
			this.checkBoxOption13.Size = new Size(15, 17);
			this.checkBoxOption13.TabIndex = 32;
			this.checkBoxOption13.UseVisualStyleBackColor = true;
			this.checkBoxOption12.AutoSize = true;
			this.checkBoxOption12.Dock = DockStyle.Left;
			this.checkBoxOption12.Location = new Point(3, 256);
			this.checkBoxOption12.Name = "checkBoxOption12";
			this.checkBoxOption12.Size = new Size(15, 17);
			this.checkBoxOption12.TabIndex = 31;
			this.checkBoxOption12.UseVisualStyleBackColor = true;
			this.checkBoxOption11.AutoSize = true;
			this.checkBoxOption11.Dock = DockStyle.Left;
			this.checkBoxOption11.Location = new Point(3, 233);
			this.checkBoxOption11.Name = "checkBoxOption11";
			this.checkBoxOption11.Size = new Size(15, 17);
			this.checkBoxOption11.TabIndex = 30;
			this.checkBoxOption11.UseVisualStyleBackColor = true;
			this.checkBoxOption1.AutoSize = true;
			this.checkBoxOption1.Dock = DockStyle.Left;
			this.checkBoxOption1.Location = new Point(3, 3);
			this.checkBoxOption1.Name = "checkBoxOption1";
			this.checkBoxOption1.Size = new Size(15, 17);
			this.checkBoxOption1.TabIndex = 12;
			this.checkBoxOption1.UseVisualStyleBackColor = true;
			this.checkBoxOption2.AutoSize = true;
			this.checkBoxOption2.Dock = DockStyle.Left;
			this.checkBoxOption2.Location = new Point(3, 26);
			this.checkBoxOption2.Name = "checkBoxOption2";
			this.checkBoxOption2.Size = new Size(15, 17);
			this.checkBoxOption2.TabIndex = 14;
			this.checkBoxOption2.UseVisualStyleBackColor = true;
			this.checkBoxOption3.AutoSize = true;
			this.checkBoxOption3.Dock = DockStyle.Left;
			this.checkBoxOption3.Location = new Point(3, 49);
			this.checkBoxOption3.Name = "checkBoxOption3";
			this.checkBoxOption3.Size = new Size(15, 17);
			this.checkBoxOption3.TabIndex = 15;
			this.checkBoxOption3.UseVisualStyleBackColor = true;
			this.checkBoxOption4.AutoSize = true;
			this.checkBoxOption4.Dock = DockStyle.Left;
			this.checkBoxOption4.Location = new Point(3, 72);
			this.checkBoxOption4.Name = "checkBoxOption4";
			this.checkBoxOption4.Size = new Size(15, 17);
			this.checkBoxOption4.TabIndex = 16;
			this.checkBoxOption4.UseVisualStyleBackColor = true;
			this.checkBoxOption5.AutoSize = true;
			this.checkBoxOption5.Dock = DockStyle.Left;
			this.checkBoxOption5.Location = new Point(3, 95);
			this.checkBoxOption5.Name = "checkBoxOption5";
			this.checkBoxOption5.Size = new Size(15, 17);
			this.checkBoxOption5.TabIndex = 17;
			this.checkBoxOption5.UseVisualStyleBackColor = true;
			this.checkBoxOption6.AutoSize = true;
			this.checkBoxOption6.Dock = DockStyle.Left;
			this.checkBoxOption6.Location = new Point(3, 118);
			this.checkBoxOption6.Name = "checkBoxOption6";
			this.checkBoxOption6.Size = new Size(15, 17);
			this.checkBoxOption6.TabIndex = 18;
			this.checkBoxOption6.UseVisualStyleBackColor = true;
			this.checkBoxOption7.AutoSize = true;
			this.checkBoxOption7.Dock = DockStyle.Left;
			this.checkBoxOption7.Location = new Point(3, 141);
			this.checkBoxOption7.Name = "checkBoxOption7";
			this.checkBoxOption7.Size = new Size(15, 17);
			this.checkBoxOption7.TabIndex = 19;
			this.checkBoxOption7.UseVisualStyleBackColor = true;
			this.checkBoxOption8.AutoSize = true;
			this.checkBoxOption8.Dock = DockStyle.Left;
			this.checkBoxOption8.Location = new Point(3, 164);
			this.checkBoxOption8.Name = "checkBoxOption8";
			this.checkBoxOption8.Size = new Size(15, 17);
			this.checkBoxOption8.TabIndex = 21;
			this.checkBoxOption8.UseVisualStyleBackColor = true;
			this.checkBoxOption9.AutoSize = true;
			this.checkBoxOption9.Dock = DockStyle.Left;
			this.checkBoxOption9.Location = new Point(3, 187);
			this.checkBoxOption9.Name = "checkBoxOption9";
			this.checkBoxOption9.Size = new Size(15, 17);
			this.checkBoxOption9.TabIndex = 22;
			this.checkBoxOption9.UseVisualStyleBackColor = true;
			this.checkBoxOption10.AutoSize = true;
			this.checkBoxOption10.Dock = DockStyle.Left;
			this.checkBoxOption10.Location = new Point(3, 210);
			this.checkBoxOption10.Name = "checkBoxOption10";
			this.checkBoxOption10.Size = new Size(15, 17);
			this.checkBoxOption10.TabIndex = 23;
			this.checkBoxOption10.UseVisualStyleBackColor = true;
			this.tabPageStatus.Controls.Add(this.tableLayoutPanel2);
			this.tabPageStatus.Location = new Point(4, 22);
			this.tabPageStatus.Name = "tabPageStatus";
			this.tabPageStatus.Padding = new Padding(3);
			this.tabPageStatus.Size = new Size(505, 402);
			this.tabPageStatus.TabIndex = 1;
			this.tabPageStatus.UseVisualStyleBackColor = true;
			this.tableLayoutPanel2.ColumnCount = 2;
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 49.354f));
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.646f));
			this.tableLayoutPanel2.Controls.Add(this.lblActiveStatus, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.txtActiveStatus, 1, 0);
			this.tableLayoutPanel2.Location = new Point(7, 29);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 1;
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
			this.tableLayoutPanel2.Size = new Size(492, 29);
			this.tableLayoutPanel2.TabIndex = 0;
			this.lblActiveStatus.AutoSize = true;
			this.lblActiveStatus.Dock = DockStyle.Right;
			this.lblActiveStatus.Location = new Point(239, 0);
			this.lblActiveStatus.Name = "lblActiveStatus";
			this.lblActiveStatus.Size = new Size(0, 29);
			this.lblActiveStatus.TabIndex = 0;
			this.lblActiveStatus.TextAlign = ContentAlignment.MiddleCenter;
            this.txtActiveStatus.DataBindings.Add(new Binding("Text", this.DalroMexOutputBindingSource, "ActiveStatus", true));
			this.txtActiveStatus.Location = new Point(245, 3);
			this.txtActiveStatus.Name = "txtActiveStatus";
			this.txtActiveStatus.Size = new Size(127, 20);
			this.txtActiveStatus.TabIndex = 1;
			this.DalroMexOutputErrorProvider.ContainerControl = this;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.DalroMexOutputTabControl);
			base.Name = "DalroMexOutputEditor";
			base.Size = new Size(519, 450);
			base.Load += new EventHandler(this.DalroMexOutputEditorLoad);
			this.DalroMexOutputTabControl.ResumeLayout(false);
			this.tabPageGeneral.ResumeLayout(false);
			this.tableLayoutPanel5.ResumeLayout(false);
			this.tableLayoutPanel5.PerformLayout();
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((ISupportInitialize)this.DalroMexOutputBindingSource).EndInit();
			this.tabPageAttribute.ResumeLayout(false);
			this.tableLayoutPanel4.ResumeLayout(false);
			this.tableLayoutPanel4.PerformLayout();
			this.tabPageStatus.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			((ISupportInitialize)this.DalroMexOutputErrorProvider).EndInit();
			base.ResumeLayout(false);
		}
	}
}
