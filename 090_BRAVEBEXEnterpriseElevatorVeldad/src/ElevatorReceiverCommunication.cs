/*
 * Edits an elevator record's receiver communication settings in a WPF control: five server IP
 * addresses, group number, heartbeat interval, connected and disconnected landing-mask links,
 * exemption group, the open/lock choice for the disconnected state, and the COP/DOP message flags.
 * The Loaded handler takes the ElevatorLite from DataObject, makes it the DataContext and sets the
 * check boxes from it. Selector buttons write a chosen ObjectID straight into the record, while
 * the open/lock choice waits in disconnectGlobalID. SaveReceiver runs the validators in a fixed
 * order, stops at the first failure after a message box, and only then copies text box values into
 * the record.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using System.Linq;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects;
using static BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects.Definitions;
using System.Text.RegularExpressions;


namespace BRAVEBEX.Enterprise.Elevator.Veldadex.ElevatorAddin
{
	/// <summary>
	/// Interaction logic for ElevatorReceiverCommunication.xaml
	/// </summary>
	public partial class ElevatorReceiverCommunication : UserControlBase, INotifyPropertyChanged
	{
		/// <summary>
		/// Defaults to false; the constructor overwrites it with the caller's expanded argument.
		/// </summary>
		public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register(
		  "InitiallyExpanded", typeof(bool), typeof(ElevatorReceiverCommunication),
		  new UIPropertyMetadata(false));

		public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register(
		  "DisplayExpander", typeof(bool), typeof(ElevatorReceiverCommunication),
		  new UIPropertyMetadata(true));

		/// <summary>
		/// The default title is looked up once, when the static field is initialised, so a later
		/// change of resources does not reach the default.
		/// </summary>
		public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle",
			typeof(Object), typeof(ElevatorReceiverCommunication),
			new UIPropertyMetadata(ManagedResources.FindResourceString("ElevatorSystemDetails")));

		/// <summary>
		/// Holds the object being edited; the Loaded handler and SaveReceiver both cast it to
		/// ElevatorLite.
		/// </summary>
		public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject",
			typeof(Object), typeof(ElevatorReceiverCommunication), null);
		#region private member variables

		/// <summary>
		/// Cached cast of DataObject, refreshed on Loaded and at the start of each SaveReceiver
		/// call; most handlers dereference it without a null check.
		/// </summary>
		private ElevatorLite elevatorLite;
		/// <summary>
		/// Pending open/lock/none choice for the disconnected state, written back to the record
		/// only in SaveReceiver.
		/// </summary>
		private DOPDisconnectLock disconnectGlobalID;
		private int _timeZoneID;
		private static readonly Regex _regEx = new Regex(@"^(([01]?\d\d?|2[0-4]\d|25[0-5])\.){3}([01]?\d\d?|25[0-5]|2[0-4]\d)$");

		#endregion

		/// <summary>
		/// Work that needs DataObject is left to the Loaded handler, because the constructor
		/// receives only the expansion flag.
		/// </summary>
		public ElevatorReceiverCommunication(bool expanded)
		{
			InitializeComponent();
			Loaded += ReceiverGeneralEditor_Loaded;
			InitiallyExpanded = expanded;
		}

		/// <summary>
		/// Returns false and shows a message when another record with the same Name is found, both
		/// for a newly inserted object and whenever Name is among the changed properties.
		/// </summary>
		private bool ValidateName(CoreDSO dso, string[] changedProps)
		{
			try
			{
				// A new record is checked even if Name is not reported as changed, so an insert
				// cannot slip a duplicate past the changed-property loop.
				if (dso.State == ObjectState.Inserted)
				{
					object[] objectArgArray = { elevatorLite.Name };

					var clientCriteria = new CollectionCriteria
					{
						TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(ElevatorLite)),
						WhereClause = "Name = ?",
						Arguments = objectArgArray,
						PageSize = int.MaxValue,
						PageNumber = 1,
						RemoteProxyOption = RemoteProxyOption.LocalOnly
					};
					var collection = ClientServerConnection.Instance.FindObservableCollection(clientCriteria, false,
						CultureInfo.CurrentCulture) as ObservableDSOCollection;

					// Any match at all fails the check; for an inserted object the object itself
					// is not expected in the result set yet.
					if (collection != null && collection.Count > 0)
					{
						GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Veldadex_ESName"),
							ManagedResources.FindResourceString("VeldadexMessageBoxCaption"), MessageBoxButton.OK);
						return false;
					}
				}

				foreach (string prop in changedProps)
				{
					if (prop == "Name")
					{
						object[] objectArgArray = { elevatorLite.Name };
						var clientCriteria = new CollectionCriteria
						{
							TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(ElevatorLite)),
							WhereClause = "Name = ?",
							Arguments = objectArgArray,
							PageSize = int.MaxValue,
							PageNumber = 1,
							RemoteProxyOption = RemoteProxyOption.LocalOnly
						};
						var collection = ClientServerConnection.Instance.FindObservableCollection(clientCriteria,
							false, CultureInfo.CurrentCulture) as ObservableDSOCollection;

						if (collection != null && collection.Count > 0)
						{
							GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Veldadex_ESName"),
								ManagedResources.FindResourceString("VeldadexMessageBoxCaption"), MessageBoxButton.OK);
							return false;
						}
					}
				}

				return true;
			}
			catch (Exception e)
			{
				// Any exception makes the name check fail rather than let the save go ahead.
				string.Format(CultureInfo.InvariantCulture,
					"Exception:  ValidateName().  Exception Details: {0}", e.Message);
				return false;
			}
		}

		/// <summary>
		/// Returns true when the save may proceed; a null dso skips every check and writes nothing.
		/// </summary>
		public bool SaveReceiver(CoreDSO dso)
		{
			try
			{
				elevatorLite = DataObject as ElevatorLite;

				if (dso == null) return true;

				// Order matters: group number, then heartbeat (which also requires server A), then
				// IP format and duplicates, then name; the user sees only the first failing
				// message.
				if (!ValidateGroupID())
					return false;

				if (!ValidatePollTime())
					return false;

				// The IP check compares the text boxes with the addresses still stored in the
				// record, so it must run before the assignments below overwrite them.
				if (!ValidatePrimaryAndSecondaryIpAddress())
					return false;

				if (dso != null && !ValidateName(dso, dso.ChangedProperties))
					return false;

				if (elevatorLite != null)
				{
					// Copies the pending open/lock choice; if the user never touched it, this is
					// the value SetGlobalDisconnectMaskId read on load.
					elevatorLite.GlobalDisconnectedMaskID = disconnectGlobalID;
					elevatorLite.ServerIPAddress = TxtServerAAddress.Text;
					elevatorLite.BackupIPAddress = TxtServerBAddress.Text;
					elevatorLite.ServerCELIIPAddress = TxtServerCAddress.Text;
					elevatorLite.ServerDELIIPAddress = TxtServerDAddress.Text;
					elevatorLite.ServerEELIIPAddress = TxtServerEAddress.Text;
					// An indeterminate (null) check box is saved as false.
					if (chkCOP.IsChecked != null)
					{
						elevatorLite.SendGMToCOP = chkCOP.IsChecked.Value;
					}
					else
					{
						elevatorLite.SendGMToCOP = false;
					}

					if (chkDOP.IsChecked != null)
					{
						elevatorLite.SendGMToDOP = chkDOP.IsChecked.Value;
					}
					else
					{
						elevatorLite.SendGMToDOP = false;
					}

				}
				return true;
			}
			catch (Exception e)
			{
				string.Format(CultureInfo.InvariantCulture,
					"Exception:  SaveReceiver().  Exception Details: {0}", e.Message);
				return false;
			}
		}

		public void SaveDone()
		{

		}

		/// <summary>
		/// Lets the user pick one landing matrix and stores its ObjectID as the connected mask;
		/// cancelling or picking nothing leaves the record unchanged.
		/// </summary>
		private void AddMaskButtonClick(object sender, RoutedEventArgs e)
		{
			var _objectSelector = new ObjectSelectorWindow(new[]
			{
				(typeof(GlobalLandingMatrixLite))
			}, true);

			_objectSelector.ObjectSelectionMode = SelectionMode.Single;

			if (_objectSelector.ShowDialog() != true || _objectSelector.SelectedObjectList.Count == 0) return;

			var dso = _objectSelector.SelectedObjectList[0] as CoreDSO;

			if (dso != null && elevatorLite != null)
			{
				// If ObjectID does not parse, TryParse yields 0, the same value
				// RemoveConnectedMask writes.
				Int32.TryParse(dso["ObjectID"].ToString(), out int id);
				elevatorLite.GlobalConnectedLandingMatrixID = id;
			}
		}

		/// <summary>
		/// Mirrors the record's disconnect setting into the Open or Lock box and seeds
		/// disconnectGlobalID, so saving without changes writes the same value back.
		/// </summary>
		private void SetGlobalDisconnectMaskId()
		{
			try
			{
				// A value other than Open or Lock leaves both boxes as they are.
				if (DOPDisconnectLock.Open == elevatorLite.GlobalDisconnectedMaskID)
					chkOpen.IsChecked = true;
				else if (DOPDisconnectLock.Lock == elevatorLite.GlobalDisconnectedMaskID)
					chkLock.IsChecked = true;

				disconnectGlobalID = elevatorLite.GlobalDisconnectedMaskID;
			}
			catch (DataServiceException fe)
			{
				String.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", fe.Message);
				throw fe;
			}
			catch (Exception e)
			{
				String.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", e.Message);
			}
		}

		/// <summary>
		/// Picks the disconnected landing matrix; choosing a mask resets the open/lock choice to
		/// None, since a mask and open/lock are kept exclusive.
		/// </summary>
		private void AddDisMaskButtonClick(object sender, RoutedEventArgs e)
		{
			var _objectSelector = new ObjectSelectorWindow(new[]
									{
										(typeof(GlobalLandingMatrixLite))
									}, true);

			_objectSelector.ObjectSelectionMode = SelectionMode.Single;

			if (_objectSelector.ShowDialog() != true || _objectSelector.SelectedObjectList.Count == 0) return;

			CoreDSO dso = _objectSelector.SelectedObjectList[0] as CoreDSO;

			if (dso != null && elevatorLite != null)
			{
				Int32.TryParse(dso["ObjectID"].ToString(), out int id);
				elevatorLite.GlobalDisconnectedLandingMatrixID = id;
				disconnectGlobalID = DOPDisconnectLock.None;
			}
		}

		/// <summary>
		/// Offers only groups whose GroupType equals the personnel entity type name and stores the
		/// chosen group's ObjectID as the exemption group.
		/// </summary>
		private void AddExemptionGroup(object sender, RoutedEventArgs e)
		{
			string whereClause = "GroupType = ? ";
			string clientEntityType =
					"LanneDex.NextGen.Common.SecurityObjects.Personnel";
			object[] objectArray = { clientEntityType };

			var _objectSelector = new ObjectSelectorWindow(typeof(GroupLite), whereClause, objectArray, true);
			_objectSelector.ObjectSelectionMode = SelectionMode.Single;

			if (_objectSelector.ShowDialog() != true || _objectSelector.SelectedObjectList.Count == 0) return;

			var dso = _objectSelector.SelectedObjectList[0] as CoreDSO;

			if (dso != null && elevatorLite != null)
			{
				Int32.TryParse(dso["ObjectID"].ToString(), out int id);
				elevatorLite.ExemptionGroup = id;
			}
		}

		/// <summary>
		/// Blocks any typed text containing a non-digit; e.g. input "5a" is marked handled and
		/// never reaches the box.
		/// </summary>
		private void TextBoxInputPreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			foreach (char ch in e.Text.Where(c => !char.IsDigit(c)))
			{
				e.Handled = true;
				return;
			}
		}

		#region GuiLibAddInContract Members


		public override void PublishEventsAndMethods()
		{
		}

		#endregion

		#region AddInContract Members

		public override void Shutdown()
		{
			base.Shutdown();
		}

		public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
		{
			base.Initialize(appServices, uniqueInstance, optionalArgs);
		}

		/// <summary>
		/// Runs once: the handler unsubscribes itself so reloading the control does not reset the
		/// check boxes over user edits.
		/// </summary>
		private void ReceiverGeneralEditor_Loaded(object sender, RoutedEventArgs e)
		{
			elevatorLite = DataObject as ElevatorLite;
			DataContext = elevatorLite;
			Loaded -= ReceiverGeneralEditor_Loaded;
			SetGlobalDisconnectMaskId();
			// A new record starts with both message flags on; an existing one shows its stored
			// values.
			if (elevatorLite.State == ObjectState.Inserted)
			{
				chkCOP.IsChecked = true;
				chkDOP.IsChecked = true;
			}
			else
			{
				chkCOP.IsChecked = elevatorLite.SendGMToCOP;
				chkDOP.IsChecked = elevatorLite.SendGMToDOP;
			}
		}

		public bool InitiallyExpanded
		{
			get => (bool)GetValue(InitiallyExpandedProperty);
			set => SetValue(InitiallyExpandedProperty, value);
		}

		public bool DisplayExpander
		{
			get => (bool)GetValue(DisplayExpanderProperty);
			set => SetValue(DisplayExpanderProperty, value);
		}

		public object HeaderTitle
		{
			get => GetValue(HeaderTitleProperty);
			set => SetValue(HeaderTitleProperty, value);
		}

		/// <summary>
		/// Setting through this property also raises PropertyChanged; a binding that sets the
		/// dependency property directly bypasses that call.
		/// </summary>
		public object DataObject
		{
			get => GetValue(DataObjectProperty);
			set
			{
				SetValue(DataObjectProperty, value);
				OnPropertyChanged("DataObject");
			}
		}
		#endregion

		#region INotifyPropertyChanged Members

		public void OnPropertyChanged(String property)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(property));
		}

		public event PropertyChangedEventHandler PropertyChanged;
		#endregion
		
		/// <summary>
		/// Zero is the value used here to mean no exemption group, matching the parse-failure
		/// result of AddExemptionGroup.
		/// </summary>
		private void RemoveExemptionGroup(object sender, RoutedEventArgs e)
		{
			elevatorLite.ExemptionGroup = 0;
		}

		private void RemoveConnectedMask(object sender, RoutedEventArgs e)
		{
			elevatorLite.GlobalConnectedLandingMatrixID = 0;
		}

		private void RemoveDisConnectedMask(object sender, RoutedEventArgs e)
		{
			elevatorLite.GlobalDisconnectedLandingMatrixID = 0;
		}

		/// <summary>
		/// Keeps SendGMToCOP in step with the box as it changes, not only at save time; null counts
		/// as false.
		/// </summary>
		private void ChkCOP_OnChecked(object sender, RoutedEventArgs e)
		{
			if (chkCOP.IsChecked != null)
			{
				elevatorLite.SendGMToCOP = chkCOP.IsChecked.Value;
			}
			else
			{
				elevatorLite.SendGMToCOP = false;
			}
		}

		private void ChkDOP_OnChecked(object sender, RoutedEventArgs e)
		{
			if (chkDOP.IsChecked != null)
			{
				elevatorLite.SendGMToDOP = chkDOP.IsChecked.Value;
			}
			else
			{
				elevatorLite.SendGMToDOP = false;
			}
		}

		/// <summary>
		/// Lock and Open are exclusive: checking Lock clears Open and empties the disconnected mask
		/// text; with both boxes cleared the choice falls back to None.
		/// </summary>
		private void ChkLock_OnChecked(object sender, RoutedEventArgs e)
		{
			if (chkLock.IsChecked == true)
			{
				disconnectGlobalID = DOPDisconnectLock.Lock;
				chkOpen.IsChecked = false;
				// Clearing the text does not loop back, because TxtDisconnectedMask_OnTextChanged
				// acts only on non-empty text.
				TxtDisconnectedMask.Text = "";
			}
			else if (chkLock.IsChecked == false && chkOpen.IsChecked == false)
			{
				disconnectGlobalID = DOPDisconnectLock.None;
			}
		}

		/// <summary>
		/// Mirror of ChkLock_OnChecked with the roles of Open and Lock swapped.
		/// </summary>
		private void ChkOpen_OnChecked(object sender, RoutedEventArgs e)
		{
			if (chkOpen.IsChecked == true)
			{
				disconnectGlobalID = DOPDisconnectLock.Open;
				chkLock.IsChecked = false;
				TxtDisconnectedMask.Text = "";
			}
			else if (chkLock.IsChecked == false && chkOpen.IsChecked == false)
			{
				disconnectGlobalID = DOPDisconnectLock.None;
			}
		}

		private void TxtExemptionGroup_OnSelectionChanged(object sender, RoutedEventArgs e)
		{

		}

		/// <summary>
		/// Typing or showing a mask name cancels any open/lock choice and unticks both boxes,
		/// keeping mask and open/lock exclusive.
		/// </summary>
		private void TxtDisconnectedMask_OnTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			if (!string.IsNullOrEmpty(TxtDisconnectedMask.Text))
			{
				disconnectGlobalID = DOPDisconnectLock.None;
				chkLock.IsChecked = false;
				chkOpen.IsChecked = false;
			}
		}
		
		/// <summary>
		/// Requires a group number from 1 to 30, with an optional leading zero: "7", "07" and "30"
		/// pass, "0", "31" and an empty box fail with the same message.
		/// </summary>
		private bool ValidateGroupID()
		{
			if (!string.IsNullOrEmpty(TxtGroupId.Text))
			{
				// Group Number should be in between 1-30
				if (!Regex.IsMatch(TxtGroupId.Text, @"^(0?[1-9]|0?1[0-9]|0?2[0-9]|0?3[0])$"))
				{
					GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Veldadex_GroupNumberValidate"),
						ManagedResources.FindResourceString("VeldadexMessageBoxCaption"), MessageBoxButton.OK);
					return false;
				}

				return true;
			}

			// Group Number should not be empty
			GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Veldadex_GroupNumberValidate"),
				ManagedResources.FindResourceString("VeldadexMessageBoxCaption"), MessageBoxButton.OK);
			return false;

		}

		/// <summary>
		/// Requires server A's address to be present, then a heartbeat interval from 5 to 15: "5",
		/// "05" and "15" pass, "4", "16" and empty fail.
		/// </summary>
		private bool ValidatePollTime()
		{
			if (string.IsNullOrEmpty(TxtServerAAddress.Text))
			{
				// Primary IP Address must not be empty
				GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("ServerAIPAddressNotValid"),
				ManagedResources.FindResourceString("VeldadexMessageBoxCaption"), MessageBoxButton.OK);
				return false;
			}

			if (!string.IsNullOrEmpty(TxtPollTime.Text))
			{
				if (!Regex.IsMatch(TxtPollTime.Text, @"^(0?[5-9]|1[0-5])$"))
				{
					GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Veldadex_HeartBeatInterval"),
						ManagedResources.FindResourceString("VeldadexMessageBoxCaption"), MessageBoxButton.OK);
					return false;
				}

				return true;
			}

			// HeartBeat Interval Should Not be empty
			GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Veldadex_HeartBeatInterval"),
				ManagedResources.FindResourceString("VeldadexMessageBoxCaption"), MessageBoxButton.OK);
			return false;
		}

		/// <summary>
		/// Checks the five server boxes in order A to E and stops at the first bad or duplicate
		/// address.
		/// </summary>
		private bool ValidatePrimaryAndSecondaryIpAddress()
		{
			try
			{
				// Each array repeats the same text five times because the duplicate query compares
				// that one value against five address columns.
				object[] objectArgArrayForA =
				{
					TxtServerAAddress.Text, TxtServerAAddress.Text,
					TxtServerAAddress.Text, TxtServerAAddress.Text, TxtServerAAddress.Text
				};
				object[] objectArgArrayForB =
				{
					TxtServerBAddress.Text, TxtServerBAddress.Text,
					TxtServerBAddress.Text, TxtServerBAddress.Text, TxtServerBAddress.Text
				};
				object[] objectArgArrayForC =
				{
					TxtServerCAddress.Text, TxtServerCAddress.Text,
					TxtServerCAddress.Text, TxtServerCAddress.Text, TxtServerCAddress.Text
				};
				object[] objectArgArrayForD =
				{
					TxtServerDAddress.Text, TxtServerDAddress.Text,
					TxtServerDAddress.Text, TxtServerDAddress.Text, TxtServerDAddress.Text
				};
				object[] objectArgArrayForE =
				{
					TxtServerEAddress.Text, TxtServerEAddress.Text,
					TxtServerEAddress.Text, TxtServerEAddress.Text, TxtServerEAddress.Text
				};

				if (!ValidateIPAddAgainstDB(elevatorLite.ServerIPAddress, TxtServerAAddress, objectArgArrayForA, 'A'))
				{
					return false;
				}

				if (!ValidateIPAddAgainstDB(elevatorLite.BackupIPAddress, TxtServerBAddress, objectArgArrayForB, 'B'))
				{
					return false;
				}

				if (!ValidateIPAddAgainstDB(elevatorLite.ServerCELIIPAddress, TxtServerCAddress, objectArgArrayForC, 'C'))
				{
					return false;
				}

				if (!ValidateIPAddAgainstDB(elevatorLite.ServerDELIIPAddress, TxtServerDAddress, objectArgArrayForD, 'D'))
				{
					return false;
				}

				if (!ValidateIPAddAgainstDB(elevatorLite.ServerEELIIPAddress, TxtServerEAddress, objectArgArrayForE, 'E'))
				{
					return false;
				}

				return true;
			}
			catch (Exception e)
			{
				// Any exception, such as a null record, makes IP validation fail.
				string.Format(CultureInfo.InvariantCulture,
					"Exception: BelreRenESEditor.ValidatePrimaryAndSecondaryIpAddress().  Exception Details: {0}", e.Message);
				return false;
			}

		}

		/// <summary>
		/// Fails on a non-empty text that is not a dotted IPv4 address, then queries for other
		/// elevators already using the address in any of the five columns.
		/// </summary>
		private bool ValidateIPAddAgainstDB(string strIPAddress, TextBox ipTextBox, object[] objectArgArray, char ipChar)
		{
			var isIPValid = _regEx.IsMatch(ipTextBox.Text);
			if (!string.IsNullOrEmpty(ipTextBox.Text) && !isIPValid)
			{
				GuiStaticLibrary.DisplayMessageBox(string.Format(ManagedResources.FindResourceString("ServerIPAddressNotValid"), ipChar),
					ManagedResources.FindResourceString("VeldadexMessageBoxCaption"), MessageBoxButton.OK);
				return false;
			}

			// For an inserted or modified record, the query runs when this box differs from its
			// own stored field; for an unchanged record, only when the text matches none of the
			// five stored addresses. E.g. an unchanged record whose A and B are swapped in the
			// boxes skips the query.
			if ((elevatorLite.State == ObjectState.Inserted || elevatorLite.State == ObjectState.Modified) && strIPAddress != ipTextBox.Text ||
			(elevatorLite.State == ObjectState.Unchanged && ipTextBox.Text != elevatorLite.ServerIPAddress && ipTextBox.Text != elevatorLite.BackupIPAddress && ipTextBox.Text != elevatorLite.ServerCELIIPAddress && ipTextBox.Text != elevatorLite.ServerDELIIPAddress && ipTextBox.Text != elevatorLite.ServerEELIIPAddress))
			{
				// An empty box is allowed and never queried, so servers B to E can be left blank
				// here.
				if (strIPAddress != ipTextBox.Text && !string.IsNullOrEmpty(ipTextBox.Text))
				{
					var clientCriteria = new CollectionCriteria
					{
						TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(ElevatorLite)),
						WhereClause = "ServerIPAddress = ? or BackupIPAddress = ? or ServerCELIIPAddress = ? or ServerDELIIPAddress = ? or ServerEELIIPAddress = ?",
						Arguments = objectArgArray,
						PageSize = int.MaxValue,
						PageNumber = 1,
						RemoteProxyOption = RemoteProxyOption.LocalOnly
					};
					var collection = ClientServerConnection.Instance.FindObservableCollection(clientCriteria, false,
						CultureInfo.CurrentCulture) as ObservableDSOCollection;

					// Any hit fails, including one on this record's own row, because the query
					// does not exclude the current object.
					if (collection != null && collection.Count > 0)
					{
						GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Veldadex_IpDuplicacy"),
							ManagedResources.FindResourceString("VeldadexMessageBoxCaption"), MessageBoxButton.OK);
						return false;
					}
				}
			}

			return true;
		}
	}

}
