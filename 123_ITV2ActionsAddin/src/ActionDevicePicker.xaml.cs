/*
 * A WPF control for editing an action's target devices: it lists the chosen panels, partitions,
 * zones, virtual zones or outputs in LstDeviceCollection and fills cmbAction with the action enum
 * that matches the device type. When DataObject changes, LoadDeviceInfo reads the action's
 * existing item records and rebuilds the device rows and the selected action. AddDeviceClick and
 * RemoveDeviceClick edit TheList, with the checkbox handlers collecting ObjectIDs for removal in
 * _chklist. Save then replaces the action's items with one new item per listed device, all
 * carrying the combo's selected index. Shutdown detaches the DataObject change handler that the
 * constructor attaches.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Globalization;
using System.Windows.Controls;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.Objects;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using ITV2Lite = IntrusionLiteObjects;

namespace ITV2ActionsAddin
{
  /// <summary>
  /// Holds the add-in's name as a single shared constant.
  /// </summary>
  public class Constants
  {
     public const string Addin = "ITV2ActionsAddin";
  }

    /// <summary>
    /// Interaction logic for ActionDevicePicker.xaml
    /// </summary>
    public partial class ActionDevicePicker : UserControlBase, INotifyPropertyChanged
    {
      

    /// <summary>
    /// One row of the device list, carrying the display name, the numeric ObjectID used for
    /// duplicate and removal checks, the type's full name, and the CoreDSO that Save later turns
    /// into an action item.
    /// </summary>
    public class ActionType
    {
        public string Name { get; set; }
        public int ObjectID { get; set; }
        public string Type { get; set; }
        public CoreDSO dso { get; set; }

    }

    /// <summary>
    /// Backing store for ActionList, which Save fills from TheList before writing items.
    /// </summary>
    private ObservableCollection<CoreDSO> _actionList;
    /// <summary>
    /// ObjectIDs of checked rows as invariant-culture strings, filled by the checkbox handlers and
    /// read by RemoveDeviceClick.
    /// </summary>
    private readonly List<string> _chklist = new List<string>();
    private ITV2Lite.ITV2ActionLite _actionLiteObj;
    private ObservableCollection<ITV2Lite.ITV2ActionItemsLite> _itv2ActionItemList;
    /// <summary>
    /// Holds only the last action item that Edit_Loaded copied.
    /// </summary>
    private ITV2Lite.ITV2ActionItemsLite _itv2ActionItemLite;
    /// <summary>
    /// Created on first access and filled by Edit_Loaded with the action's existing item records.
    /// </summary>
    public ObservableCollection<ITV2Lite.ITV2ActionItemsLite> Itv2ActionItemList => _itv2ActionItemList ?? (_itv2ActionItemList = new ObservableCollection<ITV2Lite.ITV2ActionItemsLite>());
    public string DeviceName { get; set; }
    public string DeviceId { get; set; }
    public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(ActionDevicePicker),
                new UIPropertyMetadata(false));
    public static readonly DependencyProperty DisplayExpanderProperty =
           DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(ActionDevicePicker),
               new UIPropertyMetadata(true));
    /// <summary>
    /// The default header text is looked up once, when the type's static fields are initialized,
    /// not per control.
    /// </summary>
    public static readonly DependencyProperty HeaderTitleProperty =
         DependencyProperty.Register("HeaderTitle", typeof(object), typeof(ActionDevicePicker),
             new UIPropertyMetadata(ManagedResources.FindResourceString("ITV2ActionAddin_Expander")));
    /// <summary>
    /// Has no metadata callback; changes are observed through the descriptor hook added in the
    /// constructor.
    /// </summary>
    public static readonly DependencyProperty DataObjectProperty =
        DependencyProperty.Register("DataObject", typeof(Object),typeof(ActionDevicePicker));
    
    public bool InitiallyExpanded
    {
      get { return (bool)GetValue(InitiallyExpandedProperty); }
        set
        {
            SetValue(InitiallyExpandedProperty, value);
        }
    }
    public bool DisplayExpander
    {
      get { return (bool)GetValue(DisplayExpanderProperty); }
        set
        {
            SetValue(DisplayExpanderProperty, value);
        }
    }

    public object HeaderTitle
    {
      get { return GetValue(HeaderTitleProperty); }
      set { SetValue(HeaderTitleProperty, value);}
    }

    public object DataObject
    {
      get { return GetValue(DataObjectProperty); }
        // WPF bindings call SetValue directly, so this PropertyChanged notice fires only when the
        // CLR setter is used, while LoadDeviceInfo runs either way.
        set
        {
            SetValue(DataObjectProperty, value);
            OnPropertyChanged("DataObject");
        }
    }

    public void OnPropertyChanged(string property)
    {
      PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(property));
    }
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
      
    /// <summary>
    /// InitiallyExpanded is set before InitializeComponent, so it is already in place when the XAML
    /// is loaded.
    /// </summary>
    public ActionDevicePicker(ITV2Lite.ITV2ActionLite liteobj,bool showExpanded)
    {
        _actionLiteObj = liteobj;
        this.InitiallyExpanded = showExpanded;
        InitializeComponent();
            
      // This hook keeps a reference to the control, so Shutdown must remove it.
      DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(ActionDevicePicker)).AddValueChanged(this, LoadDeviceInfo);
      this.TheList = new ObservableCollection<ActionType>();
    }

    /// <summary>
    /// Unsubscribes itself first, so the copy runs on the first load only and re-entering the
    /// visual tree cannot add the items twice; new actions have no stored items and are skipped.
    /// </summary>
    private void Edit_Loaded(object sender, RoutedEventArgs e)
    {
      Loaded -= Edit_Loaded;
      if (DataObject != null)
      {
        if (_actionLiteObj.State != ObjectState.New)
        {
            if (_actionLiteObj.Container.Count > 0)
            {
                foreach (object p in _actionLiteObj.Container.ToCollection())
                {
                    if (p.GetType() == typeof(ITV2Lite.ITV2ActionItemsLite))
                    {
                        _itv2ActionItemLite = p as ITV2Lite.ITV2ActionItemsLite;
                        Itv2ActionItemList.Add(_itv2ActionItemLite);
                    }
                }

            }

        }
      }
    }

    public ObservableCollection<CoreDSO> ActionList => _actionList ?? (_actionList = new ObservableCollection<CoreDSO>());

    /// <summary>
    /// Rebuilds TheList from scratch for an existing action that has items; in any other case
    /// TheList is left empty and neither the list binding nor the combo is touched.
    /// </summary>
    void LoadDeviceInfo(object sender, EventArgs e)
    {
        int selectedIndex = 0;
        var val = DataObject as DsoLiteBase;
        TheList = new ObservableCollection<ActionType>();

        if (val != null && val.State == ObjectState.Existing)
        {
            if (val.Container.Count > 0)
            {
                var actionLite = DataObject as ITV2Lite.ITV2ActionLite;
                String deviceType = "";
                int actionId = 0;
                if (actionLite != null)
                {
                    foreach (object p in actionLite.Container.ToCollection())
                    {

                        if (p.GetType() == typeof(ITV2Lite.ITV2ActionItemsLite))
                        {
                            var lit = p as ITV2Lite.ITV2ActionItemsLite;
                            if (lit != null)
                            {
                                // Overwritten on every item, so the combo's enum and selection
                                // come from the last item in the container.
                                deviceType = lit.DeviceType;
                                actionId = lit.ActionID;
                            }

                            var dsoVal = lit.GetDataObject();
                            if (dsoVal != null)
                            {
                                // Resolves the stored DeviceType and DeviceGUID back to the device
                                // object so its current name and ObjectID can be shown.
                                var device = GuiStaticLibrary.GetCoreDSO(Convert.ToString(dsoVal["DeviceType"]), (Guid)dsoVal["DeviceGUID"]);
                                // The list is detached while rows are added and rebound to TheList
                                // after the loop.
                                LstDeviceCollection.ItemsSource = null;
                                var dso = device.GetDso();
                                if (dso != null)
                                {
                                    var item = new ActionType() { Name = dso["Name"].ToString(), ObjectID = Convert.ToInt32(dso["ObjectID"]), Type = Convert.ToString(dso.TypeFullName), dso = dso };
                                    TheList.Add(item);

                                }
                            }


                        }

                    }
                }

                LstDeviceCollection.ItemsSource = TheList;
                this.DataContext = this;
                // Example: a last item of zone type with ActionID 2 loads ITV2ZoneActions and
                // selects its third entry; an unknown type leaves the combo's source unchanged and
                // selects index 0.
                if (deviceType == ITV2Lite.LiteObjectTypes.Itv2PanelTypeFullName)
                {
                    selectedIndex = actionId;
                    cmbAction.ItemsSource = Enum.GetValues(typeof(ITV2Lite.ITV2PanelActions));
                }
                else if (deviceType == ITV2Lite.LiteObjectTypes.Itv2PartitionTypeFullName)
                {
                    selectedIndex = actionId;
                    cmbAction.ItemsSource = Enum.GetValues(typeof(ITV2Lite.ITV2PartitionActions));
                }
                else if (deviceType == ITV2Lite.LiteObjectTypes.Itv2ZoneTypeFullName)
                {
                    selectedIndex = actionId;
                    cmbAction.ItemsSource = Enum.GetValues(typeof(ITV2Lite.ITV2ZoneActions));
                }
                else if (deviceType == ITV2Lite.LiteObjectTypes.Itv2OutputTypeFullName)
                {
                    selectedIndex = actionId;
                    cmbAction.ItemsSource = Enum.GetValues(typeof(ITV2Lite.ITV2OutputActions));
                }
                else if (deviceType == ITV2Lite.LiteObjectTypes.Itv2VirtualZoneTypeFullName)
                {
                    selectedIndex = actionId;
                    cmbAction.ItemsSource = Enum.GetValues(typeof(ITV2Lite.ITV2VirtualZoneActions));
                }

                // ActionID is stored as a combo position, not as an enum value, so it only maps
                // back correctly while the enum order stays the same.
                cmbAction.SelectedIndex = selectedIndex;
            }
        }



    }


    /// <summary>
    /// Setting this raises no change notice, which is why every method that replaces it also
    /// reassigns LstDeviceCollection.ItemsSource.
    /// </summary>
    public ObservableCollection<ActionType> TheList { get; set; }

    /// <summary>
    /// Opens a multi-select picker limited to the five device types and appends each newly chosen
    /// object to TheList.
    /// </summary>
    private void AddDeviceClick(object sender, RoutedEventArgs e)
    {
        var objectSelector = new ObjectSelectorWindow(new List<Type>()
                        {
                            typeof(ITV2Lite.Itv2PanelLite),
                            typeof(ITV2Lite.Itv2PartitionLite),
                            typeof(ITV2Lite.Itv2ZoneLite),
                            typeof(ITV2Lite.Itv2VirtualZoneLite),
			                typeof(ITV2Lite.Itv2OutputLite)
                        }, true)
        { Owner = Application.Current.MainWindow, ObjectSelectionMode = SelectionMode.Multiple };
        if (objectSelector.ShowDialog().GetValueOrDefault() && objectSelector.SelectedObjectList.Count > 0)
        {

            foreach (var item in objectSelector.SelectedObjectList)
            {
                var dsoNew = item as CoreDSO;
                // Skips objects whose ObjectID is already listed, so choosing the same device
                // twice adds it once.
                if (dsoNew != null
                    && TheList != null
                    && TheList.Where(i => i.ObjectID == Convert.ToInt32(dsoNew["ObjectID"])).Any() == false)
                {
                    TheList.Add(new ActionType() { Name = dsoNew["Name"].ToString(), ObjectID = Convert.ToInt32(dsoNew["ObjectID"]), Type = Convert.ToString(dsoNew.TypeFullName), dso = dsoNew });
                }
            }

            LstDeviceCollection.ItemsSource = TheList;
            this.DataContext = this;

            // Only the first selected object decides the action enum, even when the selection
            // mixes device types.
            CoreDSO val = objectSelector.SelectedObjectList[0] as CoreDSO;

            if (val != null && val.TypeFullName == ITV2Lite.LiteObjectTypes.Itv2PanelTypeFullName)
            {
                cmbAction.ItemsSource = Enum.GetValues(typeof(ITV2Lite.ITV2PanelActions));
                return;
            }
            if (val != null && val.TypeFullName == ITV2Lite.LiteObjectTypes.Itv2PartitionTypeFullName)
            {
                cmbAction.ItemsSource = Enum.GetValues(typeof(ITV2Lite.ITV2PartitionActions));
                return;
            }
            if (val != null && val.TypeFullName == ITV2Lite.LiteObjectTypes.Itv2ZoneTypeFullName)
            {
                cmbAction.ItemsSource = Enum.GetValues(typeof(ITV2Lite.ITV2ZoneActions));
                return;
            }
            if (val != null && val.TypeFullName == ITV2Lite.LiteObjectTypes.Itv2VirtualZoneTypeFullName)
            {
                cmbAction.ItemsSource = Enum.GetValues(typeof(ITV2Lite.ITV2VirtualZoneActions));
                return;
            }
            if (val != null && val.TypeFullName == ITV2Lite.LiteObjectTypes.Itv2OutputTypeFullName)
            {
                cmbAction.ItemsSource = Enum.GetValues(typeof(ITV2Lite.ITV2OutputActions));
                return;
            }

        }
    }
              
        
     

     /// <summary>
     /// Builds a new collection of the rows whose ObjectID is not in _chklist and swaps it in, so
     /// nothing happens when no box is checked.
     /// </summary>
     private void RemoveDeviceClick(object sender, RoutedEventArgs e)
    {
      if (this.TheList != null && TheList.Count > 0 && _chklist != null && _chklist.Count > 0)
      {
        var templist = new ObservableCollection<ActionType>();
        TheList.ToList().ForEach(i =>
          {
            // A match requires the checkbox Tag text to equal the ObjectID in invariant-culture
            // form.
            if (_chklist.Contains(i.ObjectID.ToString(CultureInfo.InvariantCulture)) == false)
            {
              templist.Add(i);
            }
          });
        this.TheList = templist;
        LstDeviceCollection.ItemsSource = TheList;
        this.DataContext = this;
      
      }
    }

    /// <summary>
    /// Removes the descriptor hook so the static property descriptor no longer holds this control
    /// after it closes.
    /// </summary>
    public override void Shutdown()
    {        
        var md = DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(ActionDevicePicker));
        md?.RemoveValueChanged(this, LoadDeviceInfo);
        base.Shutdown();
    }

    public override void PublishEventsAndMethods()
    {
            
    }

    /// <summary>
    /// Copies the listed devices into ActionList, marks every existing action item for deletion,
    /// then adds one fresh item per entry in ActionList.
    /// </summary>
    public void Save()
    {
        if (this.TheList != null)
        {
            foreach (var item in TheList.Where(item => item.dso != null))
            {
                ActionList.Add(item.dso);
            }
        }
       
       // Only ITV2ActionItemsLite objects are marked, so other container contents survive the
       // rewrite.
       foreach(var obj in _actionLiteObj.Container.ToCollection())
        {   
          if(obj.GetType() == typeof(ITV2Lite.ITV2ActionItemsLite))
          {
            var actionItem = obj as ITV2Lite.ITV2ActionItemsLite;
            if (actionItem != null) actionItem.MarkForDeletion(true, false);
          }
        }

        // Every new item gets the same ActionID, the combo's current index, which is -1 when
        // nothing is selected.
        foreach(var item in ActionList)
        {         
            var newItem = new ITV2Lite.ITV2ActionItemsLite()
            {
                ActionID = cmbAction.SelectedIndex,
                DeviceType = item.TypeFullName,
                DeviceGUID = (Guid)item["GUID"]
            };
             _actionLiteObj.Container.Add(newItem);
        }              
    }

    /// <summary>
    /// Always accepts.
    /// </summary>
    public bool ValidateCoreDSO(object sender, EventArgs e)
    {
        return true;
    }

      /// <summary>
      /// Rejects the action's name when the server already holds an action with that name, showing
      /// a message box and returning false.
      /// </summary>
      public bool ValidateName(CoreDSO dso, string[] changedProps)
      {
        // A new action is always checked, even if Name is not among the changed properties.
        if (dso.State == ObjectState.New)
        {
          object[] args = { this._actionLiteObj.Name};
          var criteria = new CollectionCriteria
          {
            TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(ITV2Lite.ITV2ActionLite)),
            WhereClause = "Name = ?",
            Arguments = args,
            PageSize = int.MaxValue,
            PageNumber = 1,
            RemoteProxyOption = RemoteProxyOption.ActiveDirectOff
          };
          var collection = ClientServerConnection.Instance.FindObservableCollection(criteria, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
          if (collection != null && collection.Count > 0)
          {
            GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("PanelVeldadexDeviceName"), ManagedResources.FindResourceString("VeldadexMessageBoxCaption"), MessageBoxButton.OK);
            return false;
          }
        }
        // For any action, a change to Name triggers the same query, so a new action whose Name
        // changed may be queried twice.
        foreach (string item in changedProps)
        {
          if (item == "Name")
          {
              object[] args = { this._actionLiteObj.Name};
            var criteria = new CollectionCriteria
            {
              TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(ITV2Lite.ITV2ActionLite)),
              WhereClause = "Name = ?",
              Arguments = args,
              PageSize = int.MaxValue,
              PageNumber = 1,
              RemoteProxyOption = RemoteProxyOption.ActiveDirectOff
            };
            var collection = ClientServerConnection.Instance.FindObservableCollection(criteria, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
            if (collection != null && collection.Count > 0)
            {
              GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("PanelVeldadexDeviceName"), ManagedResources.FindResourceString("VeldadexMessageBoxCaption"), MessageBoxButton.OK);
              return false;
            }
          }
        }
        return true;
      }
  
    private void ComboBoxLoaded(object sender, RoutedEventArgs e)
    {
    }

    private void ComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
    }
    
    /// <summary>
    /// Records the row's Tag, which RemoveDeviceClick compares with each row's ObjectID.
    /// </summary>
    private void CheckBoxZoneChecked(object sender, RoutedEventArgs e)
    {
      CheckBox imgSource = (CheckBox)sender;
      if (imgSource.IsChecked != null && imgSource.IsChecked.Value == true)
      {
        _chklist.Add(imgSource.Tag.ToString());
      }      
    }

    /// <summary>
    /// Removes only the first matching entry from _chklist.
    /// </summary>
    private void CheckBoxZoneUnChecked(object sender, RoutedEventArgs e)
    {
      CheckBox imgSource = (CheckBox)sender;
      if (_chklist.Contains(imgSource.Tag.ToString()))
      {
        _chklist.Remove(imgSource.Tag.ToString());
      }
    }
  }
}
