/*
 * Edits a single floor record and checks it before a save. On first load the control takes the
 * floor from DataObject and makes it the binding context. SaveReceiver then runs the landing index
 * check, then the name check when a DSO is given, and last re-reads the floor from DataObject.
 * Both checks query records of the floor DSO type, online with offline fallback, and show a
 * message box and return false on a clash or a bad value. The _floorLite field is the state that
 * the load handler, both validators and the save share.
 */
namespace BRAVEBEX.Enterprise.Elevator.Telmerio.FloorAddin
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Input;

    using TORLEVO.Enterprise.Client.Core.Objects;

    using JALBERIO.Unified.Client.Core.Misc;
    using JALBERIO.Unified.Client.Framework;
    using JALBERIO.Unified.Client.Framework.AddIn;
    using JALBERIO.Unified.Client.Framework.Interfaces;

    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.NextGen.AccessMisc;
    using BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects;

    /// <summary>
    /// Interaction logic for FloorDetails.xaml
    /// </summary>
    public partial class FloorDetails : UserControlBase, INotifyPropertyChanged
    {
        #region Member Variables

        /// <summary>
        /// The floor being edited. It is set from DataObject on the first Loaded and again after a
        /// successful save, and it is null when DataObject is not a TelmerioEsFloorLite.
        /// </summary>
        private TelmerioEsFloorLite _floorLite;

        #endregion Member Variables

        #region Constructors

        /// <summary>
        /// The flag only seeds InitiallyExpanded; the data object is picked up later, in the Loaded
        /// handler.
        /// </summary>
        public FloorDetails(bool expanded)
        {
            this.InitializeComponent();
            this.Loaded += this.ReceiverGeneralEditor_Loaded;
            this.InitiallyExpanded = expanded;
        }

        /// <summary>
        /// Returns false when a record of the floor DSO type already has the floor's name, or when
        /// any step throws. A new object is always checked by name. Any object is also checked when
        /// changedProps contains "Name", so a new object whose name changed is queried twice.
        /// </summary>
        private bool ValidateName(CoreDSO dso, string[] changedProps)
        {
            try
            {
                if (dso.State == ObjectState.New)
                {
                    // The name is read from _floorLite, not from dso.
                    object[] criteriaParams = { this._floorLite.Name };

                    // Matches on Name alone, with a single page of int.MaxValue rows so that every
                    // match comes back; results may come from offline data when the server cannot
                    // be reached.
                    var criteria = new CollectionCriteria
                                   {
                                       TypeFullName =
                                           GuiStaticLibrary.GetDsoTypeFromClientType(typeof(TelmerioEsFloorLite)),
                                       WhereClause = "Name = ?",
                                       Arguments = criteriaParams,
                                       PageSize = int.MaxValue,
                                       PageNumber = 1,
                                       RemoteProxyOption =
                                           RemoteProxyOption.OnlineWithOfflineFallBack
                                   };

                    // Any returned record counts as a duplicate.
                    if (ClientServerConnection.Instance.FindObservableCollection(criteria, false, CultureInfo.CurrentCulture) is ObservableDSOCollection retColl && retColl.Count > 0)
                    {
                        GuiStaticLibrary.DisplayMessageBox(
                            ManagedResources.FindResourceString("OtisFloorAddin_ExistErrorMessage"),
                            ManagedResources.FindResourceString("OtisMessageBoxCaption"),
                            MessageBoxButton.OK
                        );
                        return false;
                    }
                }

                // changedProps is enumerated directly, so a null array throws and the catch below
                // returns false.
                foreach (string propName in changedProps)
                {
                    if (propName == "Name")
                    {
                        object[] criteriaParams =
                        {
                            this._floorLite.Name
                        };

                        var criteria = new CollectionCriteria
                                       {
                                           TypeFullName =
                                               GuiStaticLibrary
                                                   .GetDsoTypeFromClientType(
                                                       typeof(TelmerioEsFloorLite)),
                                           WhereClause = "Name = ?",
                                           Arguments = criteriaParams,
                                           PageSize = int.MaxValue,
                                           PageNumber = 1,
                                           RemoteProxyOption =
                                               RemoteProxyOption
                                                   .OnlineWithOfflineFallBack
                                       };

                        if (ClientServerConnection.Instance.FindObservableCollection(criteria, false, CultureInfo.CurrentCulture) is ObservableDSOCollection retColl &&
                            retColl.Count > 0)
                        {
                            GuiStaticLibrary.DisplayMessageBox(
                                ManagedResources.FindResourceString(
                                    "OtisFloorAddin_ExistErrorMessage"),
                                ManagedResources.FindResourceString("OtisMessageBoxCaption"),
                                MessageBoxButton.OK
                            );
                            return false;
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                string exDetails = string.Format(CultureInfo.InvariantCulture, "Exception:  ValidateName().  Exception Details: {0}", ex.Message);
            }

            // Reached only after an exception.
            return false;
        }

        /// <summary>
        /// Checks run in a fixed order: the landing index first, so a bad index is reported before
        /// any name clash, then the name check, which is skipped when dso is null. Only when both
        /// pass is _floorLite refreshed from DataObject and true returned. An exception also yields
        /// false.
        /// </summary>
        public bool SaveReceiver(CoreDSO dso)
        {
            try
            {
                if (!this.ValidateLandingIndex())
                {
                    return false;
                }

                if (dso != null && !this.ValidateName(dso, dso.ChangedProperties))
                {
                    return false;
                }

                this._floorLite = this.DataObject as TelmerioEsFloorLite;

                return true;
            }
            catch (Exception ex)
            {
                string exDetails = string.Format(CultureInfo.InvariantCulture, "Exception:  SaveReceiver().  Exception Details: {0}", ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Accepts landing indexes from -127 to 127, with leading zeros allowed. Empty text or text
        /// that is not an integer falls through to the index error message at the end.
        /// </summary>
        private bool ValidateLandingIndex()
        {
            string landingIndex = this.TxtLandingIndex.Text;
            int landingValue;
            // int.TryParse also accepts surrounding white space and a leading plus sign, which the
            // patterns below then reject. For example, "+5" parses to 5 but fails the positive
            // pattern.
            if (!string.IsNullOrEmpty(landingIndex) && int.TryParse(landingIndex, out landingValue))
            {
                // Negative values must lie from -1 to -127: "-0127" passes, while "-128" fails
                // because 128 is outside the 120–127 alternative.
                if (landingValue < 0)
                {
                    if (!Regex.IsMatch(landingIndex, @"^-?0*([0-9]{1,2}|1[01][0-9]|12[0-7])$"))
                    {
                        GuiStaticLibrary.DisplayMessageBox(
                            ManagedResources.FindResourceString(
                                "OtisFloorAddin_LandingIndexError"),
                            ManagedResources.FindResourceString("OtisMessageBoxCaption"),
                            MessageBoxButton.OK
                        );
                        return false;
                    }
                }
                else
                {
                    // Zero skips both patterns, so "0" or "000" goes straight to the uniqueness
                    // check.
                    if ((landingValue > 0))
                    {
                        // Positive values must lie from 1 to 127. "200" fails because three-digit
                        // values are allowed only as 100–119 or 120–127.
                        if (!Regex.IsMatch(landingIndex, @"^0*([0-9]{1,2}|1[01][0-9]|12[0-7])$"))
                        {
                            GuiStaticLibrary.DisplayMessageBox(
                                ManagedResources.FindResourceString("OtisFloorAddin_LandingIndexError"),
                                ManagedResources.FindResourceString("OtisMessageBoxCaption"),
                                MessageBoxButton.OK
                            );
                            return false;
                        }
                    }
                }

                // Uniqueness is checked only for new floors, and the query uses the floor's
                // LandingIndex property rather than the parsed text.
                if (this._floorLite.State == ObjectState.New)
                {
                    object[] criteriaParams =
                    {
                        this._floorLite.LandingIndex
                    };

                    var criteria = new CollectionCriteria
                                   {
                                       TypeFullName =
                                           GuiStaticLibrary.GetDsoTypeFromClientType(typeof(TelmerioEsFloorLite)),
                                       WhereClause = "LandingIndex = ?",
                                       Arguments = criteriaParams,
                                       PageSize = int.MaxValue,
                                       PageNumber = 1,
                                       RemoteProxyOption =
                                           RemoteProxyOption.OnlineWithOfflineFallBack
                                   };

                    // Any existing record with the same landing index blocks the save with the
                    // not-unique message.
                    if (ClientServerConnection.Instance.FindObservableCollection(criteria, false, CultureInfo.CurrentCulture) is ObservableDSOCollection retColl && retColl.Count > 0)
                    {
                        GuiStaticLibrary.DisplayMessageBox(
                            ManagedResources.FindResourceString(
                                "OtisFloorAddin_LandingIndexNotUnique"),
                            ManagedResources.FindResourceString("OtisMessageBoxCaption"),
                            MessageBoxButton.OK
                        );
                        return false;
                    }
                }

                return true;
            }

            // Reached when the text is empty or does not parse as an int, for example "abc" or a
            // number beyond int range.
            GuiStaticLibrary.DisplayMessageBox(
                ManagedResources.FindResourceString("OtisFloorAddin_LandingIndexError"),
                ManagedResources.FindResourceString("OtisMessageBoxCaption"),
                MessageBoxButton.OK
            );
            return false;
        }

        public void SaveDone()
        {
        }

        /// <summary>
        /// Rejects the whole text composition if any character is not a digit, by marking the event
        /// handled before the text box takes it. A minus sign is therefore blocked wherever this
        /// handler is attached, while Char.IsDigit still lets non-Latin decimal digits through.
        /// </summary>
        void TextBoxInputPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The loop stops at the first non-digit, so it acts as an Any check.
            foreach (char c in e.Text.Where(c => !Char.IsDigit(c)))
            {
                e.Handled = true;
                break;
            }
        }

        #endregion Constructors

        #region Overrides

        public override void PublishEventsAndMethods()
        {
        }

        public override void Shutdown()
        {
            base.Shutdown();
        }

        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        #endregion Overrides

        #region Methods

        /// <summary>
        /// Runs only on the first Loaded, because it unhooks itself. XAML bindings resolve against
        /// the floor, and the floor is null when DataObject is not an TelmerioEsFloorLite.
        /// </summary>
        private void ReceiverGeneralEditor_Loaded(object sender, RoutedEventArgs e)
        {
            this._floorLite = this.DataObject as TelmerioEsFloorLite;
            this.DataContext = this._floorLite;

            // WPF can raise Loaded again when the control is re-added to a visual tree; unhooking
            // keeps such a reload from replacing the floor and the context.
            this.Loaded -= this.ReceiverGeneralEditor_Loaded;
        }

        #endregion Methods

        #region Dependency Properties

        /// <summary>
        /// Defaults to false; the constructor overwrites it from its argument.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register(
                "InitiallyExpanded",
                typeof(bool),
                typeof(FloorDetails),
                new UIPropertyMetadata(false)
            );

        public bool InitiallyExpanded
        {
            get => (bool)this.GetValue(InitiallyExpandedProperty);
            set => this.SetValue(InitiallyExpandedProperty, value);
        }

        /// <summary>
        /// Defaults to true, unlike InitiallyExpanded.
        /// </summary>
        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register(
                "DisplayExpander",
                typeof(bool),
                typeof(FloorDetails),
                new UIPropertyMetadata(true)
            );

        public bool DisplayExpander
        {
            get => (bool)this.GetValue(DisplayExpanderProperty);
            set => this.SetValue(DisplayExpanderProperty, value);
        }

        /// <summary>
        /// The default resource string is looked up once, when the type's static fields are
        /// initialised, and is shared by every instance.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register(
                "HeaderTitle",
                typeof(object),
                typeof(FloorDetails),
                new UIPropertyMetadata(ManagedResources.FindResourceString("OtisFloorAddinDetails"))
            );

        public object HeaderTitle
        {
            get => this.GetValue(HeaderTitleProperty);
            set => this.SetValue(HeaderTitleProperty, value);
        }

        /// <summary>
        /// No metadata is given, so the default is null and no change callback runs; the Loaded
        /// handler reads the value only once.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register(
            "DataObject",
            typeof(object),
            typeof(FloorDetails)
        );

        /// <summary>
        /// Only writes through this wrapper raise PropertyChanged; a binding or a SetValue call
        /// that writes the dependency property directly skips it.
        /// </summary>
        public object DataObject
        {
            get => this.GetValue(DataObjectProperty);
            set
            {
                this.SetValue(DataObjectProperty, value);
                this.OnPropertyChanged("DataObject");
            }
        }

        /// <summary>
        /// Does nothing when no handler is subscribed; callers pass the property name as a literal
        /// string.
        /// </summary>
        public void OnPropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }

        #endregion Dependency Properties

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
