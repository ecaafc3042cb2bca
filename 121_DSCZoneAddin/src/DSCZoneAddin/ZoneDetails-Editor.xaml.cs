using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.XPath;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using ObjectIdentifier = LanneDex.CrossFire.Common.DataServiceLayer.ObjectIdentifier;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Windows.Controls;
using System.Security.Cryptography;
using ConnectedPro.Common.DSC.Objects;
using System.Data;
using TORLEVO.Enterprise.Client.Core.Objects;
using System.ComponentModel;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite;
using System.CodeDom.Compiler;
using JALBERIO.Unified.Client.Framework.AddInView;

namespace DSCZoneAddin
{
  public partial class Edit : UserControlBase, INotifyPropertyChanged
  {
    #region Declaration

    #region public

    #region Public - Property Defination

    /// <summary>
    /// Starts collapsed here, unlike ZonePartitionList, which defaults to expanded.
    /// </summary>
    public static readonly DependencyProperty InitiallyExpandedProperty =
        DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(Edit),
        new UIPropertyMetadata(false, null));

    public static readonly DependencyProperty DisplayExpanderProperty =
        DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(Edit),
        new UIPropertyMetadata(true, null));

    public static readonly DependencyProperty TabDisplayNameProperty =
        DependencyProperty.Register("TabDisplayName", typeof(object), typeof(Edit),
                                    new UIPropertyMetadata(ManagedResources.FindResourceString("DSCZoneAddin.Edit1_EditorHeader")));

    public static readonly DependencyProperty TabImageProperty =
                  DependencyProperty.Register("TabImage", typeof(ImageSource), typeof(Edit),
                                              new UIPropertyMetadata(null));

    public static readonly DependencyProperty DataObjectProperty =
        DependencyProperty.Register("DataObject", typeof(object), typeof(Edit));

    #endregion Public - Property Defination

    #region Public - Notify Property change event

    /// <summary>
    /// Notify Property change Event
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion Public - Notify Property change event

    #endregion public

    #region private

    #region Private - Variable Defination
    // Is the data object set (in the uniqueInstance parameter) and loaded?
    private bool _dataObjectLoaded;

    // Is the control loaded?
    private bool _isLoaded;

    // Tells me what state we are in
    private LoadingControl _loadingControl;

    // The HEADER displayed when Loading a control
    private string _header;

    // The ClientObjectLite behind this control
    private ZoneLite _dataObject;

    //  create the Edit Content which we will initialize to a new EditorContainer
    private EditorContainer _content;

    // The Application services from Initialize
    private IAppServices _appServices;

    // The Unique Instance from Initialize
    private string _uniqueInstance;

    // The Optional Args from Initialize
    private DataSet _optionalArgs;

    private ZoneDetailsEditor _zonedetailsEditor;

    #endregion Private - Variable Defination

    #region private - permanent data

    /// <summary>
    /// Set once the save-and-new button is found and collapsed, so later layout passes skip the
    /// tree search.
    /// </summary>
    private bool _saveButtonHided = false;
    /// <summary>
    /// Shared work queue for the breadth-first search; it is cleared at the start of each search.
    /// </summary>
    private Queue<DependencyObject> _toBeSearchedObjects = new Queue<DependencyObject>();
    private ObjectGroupControl _objectGroupControl = null;
    private EventHandler _dataObjectChangedHandler;
    private DsoLiteBase _subscribedDataObject;

    #endregion //private - permanent data

    #endregion private

    #endregion Declaration

    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public Edit()
    {
      // required to initialize variables
      InitializeComponent();

      //
      // set up a listener to the Loaded event. This event is not sent until
      // the Edit contanier has been fully loaded. At that point the CoreDSO
      // passed into this control (if it is not null) is completely loaded and
      // we can see if we should validate if the existing user still has permissions
      // to view and/or modify the contianer.
      //
      Loaded += new RoutedEventHandler(Edit1_Loaded);

      // The save-and-new button may not be in the visual tree yet; each layout pass retries until
      // it is found.
      LayoutUpdated += new EventHandler(Edit_LayoutUpdated);
    }

    void Edit_LayoutUpdated(object sender, EventArgs e)
    {
      HideSaveAndNewButton();
    }

    private void HideSaveAndNewButton()
    {
      if (!_saveButtonHided)
      {
        DependencyObject ob = FindFirstByNameInner(this, "_saveAndNewButton");
        if (ob != null)
        {
          ob.SetValue(UIElement.VisibilityProperty, Visibility.Collapsed);
          _saveButtonHided = true;
        }
      }
    }

    /// <summary>
    /// Breadth-first search below ob, with ob itself not tested; returns the shallowest element
    /// whose Name equals name, or null.
    /// </summary>
    private DependencyObject FindFirstByNameInner(DependencyObject ob, string name)
    {
      _toBeSearchedObjects.Clear();
      AddAllChildrenToQueue(ob);

      while (_toBeSearchedObjects.Count > 0)
      {
        DependencyObject obj = _toBeSearchedObjects.Dequeue();
        if (obj.GetValue(FrameworkElement.NameProperty).ToString() == name)
        {
          return obj;
        }
        AddAllChildrenToQueue(obj);
      }
      return null;
    }

    private void AddAllChildrenToQueue(DependencyObject ob)
    {
      int childrenCount = VisualTreeHelper.GetChildrenCount(ob);
      for (int i = 0; i < childrenCount; i++)
      {
        var obj = VisualTreeHelper.GetChild(ob, i);
        _toBeSearchedObjects.Enqueue(obj);
      }
    }
    #endregion Constructors


    #region Public - Methods


    public override void PublishEventsAndMethods()
    {
    }

    /// <summary>
    /// Remove event handles used by control
    /// </summary>
    public override void Shutdown()
    {
      if (_objectGroupControl != null)
      {
        _objectGroupControl.Shutdown();
        _objectGroupControl = null;
      }

      _loadingControl = null;
      base.Shutdown();
      // By now _objectGroupControl is already null, so Dispose only releases _content and the
      // DataObject value-changed handler.
      Dispose();
    }

    /// <summary>
    /// Nothing happens until Edit1_Loaded has created _content. Content is shown only when a data
    /// object is set and both load flags are true; otherwise a single loading control is shown with
    /// the header text from Initialize.
    /// </summary>
    private void LoadContents()
    {
      // do not perform logic in this method if we are not fully loaded yet.
      if (_content != null)
      {
        if (DataObject != null && _dataObjectLoaded && _isLoaded)
        {
          // Runs each time the content is shown, before it is made visible.
          _objectGroupControl.OnDataObjectInitialized();
          // We have the Data Object, and the Editor is Loaded - get rid of any loading icon
          if (_loadingControl != null)
          {
            // remove the loading icon
            _grid.Children.Remove(_loadingControl);
            _loadingControl = null;
          }

          // Display all the content
          _content.Visibility = Visibility.Visible;
        }
        else
        {
          // Show Loading
          if (_loadingControl == null)
          {
            // Show the Loading Control
            _loadingControl = new LoadingControl();
            _grid.Children.Add(_loadingControl);
            _loadingControl.LoadingText = _header;
          }

          // Hide all the content
          _content.Visibility = Visibility.Collapsed;
        }
      }
    }

    public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
    {
      // setup our Base Storage
      base.Initialize(appServices, uniqueInstance, optionalArgs);

      // Save the AppServices
      _appServices = appServices;

      // Save the Unique Instance
      _uniqueInstance = uniqueInstance;

      // Save the Optional Args
      _optionalArgs = optionalArgs;

      //
      // NOTE: we do not create the controls yet, we wait for the Editor to validate the
      // DataObject (in method Edit1_Loaded)
      //
      CoreDSO coreDso = null;
      object defaultValue = null;
      // The DataObject argument is either a CoreDSO or a string. A string counts as a serialized
      // object identifier only if it contains a comma; the default "0" has none, so nothing is
      // fetched.
      if (Utilities.GetArgValue<object>(optionalArgs, "DataObject", defaultValue) is CoreDSO)
        coreDso = Utilities.GetArgValue<object>(optionalArgs, "DataObject", defaultValue) as CoreDSO;
      else if (Utilities.GetArgValue<string>(optionalArgs, "DataObject", "0").Contains(","))
      {
        ObjectIdentifier objectID = GuiStaticLibrary.XmlDeserializeObjectIdentifier(Utilities.GetArgValue<string>(optionalArgs, "DataObject", "0"));
        coreDso = ClientServerConnection.Instance.FindCoreDSO(objectID, false) as CoreDSO;
      }

      // _dataObjectLoaded becomes true whenever a CoreDSO was found, even if it did not convert to
      // a ZoneLite. The tab image stays unchanged when the created element is not an Image.
      if (coreDso != null)
      {
        _dataObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDso) as ZoneLite;
        Image img = appServices.CreateUIElement(GuiStaticLibrary.GetClientTypeFromDsoType(coreDso.TypeFullName), "ClassImage", null) as Image;
        if (img != null)
          TabImage = img.Source;
        if (_dataObject != null)
        {
          TabDisplayName = _dataObject.Name;
          DataObject = _dataObject;
          DataContext = _dataObject;
        }

        _dataObjectLoaded = true;
      }

      // It defaults to empty text and is used as the loading control's caption.
      _header = Utilities.GetArgValue<string>(optionalArgs, "Header", string.Empty);
    }


    /// <summary>
    /// dispose method - allows consumer to deterministcially call 
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
      if (_dataObjectChangedHandler != null)
      {
        DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(Edit)).RemoveValueChanged(this, _dataObjectChangedHandler);
        _dataObjectChangedHandler = null;
      }
      if (_subscribedDataObject != null)
        _subscribedDataObject.PropertyChanged -= Edit1_PropertyChanged;
      if (_objectGroupControl != null)
      {
        _objectGroupControl.Shutdown();
        _objectGroupControl = null;
      }
    }

    /// <summary>
    /// Dispose method to clean up resources
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing && _content != null)
        _content.Dispose();
    }

    #endregion


    #region Private - Methods

    // Logic for Security which has to be done in the loaded event
    private void Edit1_Loaded(object sender, RoutedEventArgs e)
    {
      // Set first so that LoadContents at the end sees the control as loaded.
      _isLoaded = true;

      // we already have a valid DataObjectLite
      // (It was passed from parent or we already loaded it using the dataObjectIdentifier)
      if (DataObject != null)
      {
        _dataObjectLoaded = true;

        // Whenever DataObject is replaced, the new value's PropertyChanged is hooked; the value
        // must be a DsoLiteBase.
        DependencyPropertyDescriptor dataChange = DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(Edit));

        _dataObjectChangedHandler = delegate
        {
          if (_subscribedDataObject != null)
            _subscribedDataObject.PropertyChanged -= Edit1_PropertyChanged;
          _subscribedDataObject = DataObject as DsoLiteBase;
          _subscribedDataObject.PropertyChanged += new PropertyChangedEventHandler(Edit1_PropertyChanged);
        };
        dataChange.AddValueChanged(this, _dataObjectChangedHandler);

        // An existing group control is reused rather than replaced.
        if (_objectGroupControl == null)
          _objectGroupControl = new ObjectGroupControl(true);

        NameDescriptionControl des = new NameDescriptionControl(true);
        des.ShowEnabled = true;
        des.IsEnabled = true;

        // The sections are handed to EditorContainer in this order.
        UserControl[] controls = new UserControl[] { des,
                                                    new ZoneDetailsEditor(true),
                                                    new ZonePartitionList(true),
                                                    _objectGroupControl,
                                                    new ZoneStatusEditor(true),
                                                  
                                                     };

        // _content must exist before LoadContents runs; otherwise LoadContents does nothing and no
        // loading control appears.
        _content = EditorContainer.CreateGui(controls, DataObject);
        _content.Initialize(_appServices, _uniqueInstance, _optionalArgs);
        _content.ValidateCoreDSO += new EditorContainer.ValidateEventHandler(ValidateCoreDso);

        _grid.Children.Add(_content);

        //
        //  Need to set up an event handler to update the TabDisplayName
        //  if the Name property changes (i.e. they click save and apply)
        //
        _subscribedDataObject = DataObject as DsoLiteBase;
        _subscribedDataObject.PropertyChanged += new PropertyChangedEventHandler(Edit1_PropertyChanged);
      }
      else
      {
        // Without a data object no content is created, so the LoadContents call below changes
        // nothing.
        _dataObjectLoaded = false; // we could not find them
      }
      // Only Run this Once
      Loaded -= new RoutedEventHandler(Edit1_Loaded);

      // NOW we can load the contents because we know the Editor is fully loaded. 
      LoadContents();
    }

    private void Edit1_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      
    }

    private bool ValidateCoreDso(object sender, EventArgs e)
    {
      CoreDSO dso = sender as CoreDSO;
      if (dso != null)
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// The subset flag is not used; the result depends only on the data object and args.
    /// </summary>
    public override bool Compare(DataSet args, bool subset)
    {
      return GuiStaticLibrary.EditorCompare(DataObject as DsoLiteBase, args);
    }

    #endregion Private - Methods

    #region Public - Properties

    public bool InitiallyExpanded
    {
      get { return (bool)GetValue(InitiallyExpandedProperty); }
      set { SetValue(InitiallyExpandedProperty, value); }
    }

    public bool DisplayExpander
    {
      get { return (bool)GetValue(DisplayExpanderProperty); }
      set { SetValue(DisplayExpanderProperty, value); }
    }

    public object TabDisplayName
    {
      get { return GetValue(TabDisplayNameProperty); }
      set { SetValue(TabDisplayNameProperty, value); }
    }

    public ImageSource TabImage
    {
      get { return (ImageSource)GetValue(TabImageProperty); }
      set { SetValue(TabImageProperty, value); }
    }

    public object DataObject
    {
      get { return GetValue(DataObjectProperty); }
      set
      {
        SetValue(DataObjectProperty, value);
        OnPropertyChanged("DataObject");
      }
    }


    public void OnPropertyChanged(string property)
    {

      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(property));
      }
    }

    #endregion Public - Properties
    #region Serializing
    /// <summary>
    /// Returns the Args node, or null when the document has none.
    /// </summary>
    public IXPathNavigable Serializing(IXPathNavigable doc)
    {
      XPathNavigator nav = doc.CreateNavigator();
      nav = nav.SelectSingleNode("*/Args");
      if (nav != null && _dataObject != null)
      {
        // Stored under the name DataObject, which Initialize reads back through its string branch
        // when the stored text contains a comma.
        GuiStaticLibrary.XmlSerializeObjectIdentifier(nav, "DataObject", _dataObject.GetDso().ObjectIdentifier);

      }

      return nav;
    }

    #endregion
  }
}
