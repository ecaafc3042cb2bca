/*
 * A WPF control that edits a personnel group: the DataObject dependency property supplies the
 * edited object, which the first Loaded event casts to GroupLite and makes the DataContext.
 * ValidateName queries the server for stored groups with the same name and blocks the save with a
 * message box on a match. SaveReceiver re-reads DataObject and stamps the personnel group type on
 * it. ValidateName depends on _groupLite having been set by Loaded or SaveReceiver first; if it is
 * null, the exception is caught and validation fails.
 */
#region Using Directives
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.Core;
using LanneDex.NextGen.Common.SecurityObjects;
#endregion Using Directives

namespace BRAVEBEX.Enterprise.Elevator.Victor.GroupAddin
{
    using TORLEVO.Enterprise.Client.Framework.AddIn;
    using System.ComponentModel;
    using System.Data;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.Objects;

    /// <summary>
    /// Interaction logic for ElevatorPersonalGroupEditor.xaml
    /// </summary>
    public partial class ElevatorPersonalGroupEditor : UserControlBase, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Assigned from DataObject by the Loaded handler and by SaveReceiver, and read by
        /// ValidateName for the name to check.
        /// </summary>
        private GroupLite _groupLite;

        /// <summary>
        /// Registered without metadata, so its default is null; any value can be stored, and a
        /// value that is not a GroupLite casts to null wherever this control reads it.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register
            (
                "DataObject",
                typeof(object),
                typeof(ElevatorPersonalGroupEditor)
            );

        #endregion

        #region Construction


        /// <summary>
        /// Initializes a new instance of the <see cref="ElevatorPersonalGroupEditor"/> class.
        /// </summary>
        /// <param name="expanded">if set to <c>true</c> [expanded].</param>
        public ElevatorPersonalGroupEditor(bool expanded)
        {
            InitializeComponent();
            // The handler removes itself on its first run, so the DataContext is set once; a
            // DataObject assigned after loading does not rebind the view.
            this.Loaded += ReceiverGeneralEditor_Loaded;
        }


        /// <summary>
        /// Validates the name.
        /// </summary>
        /// <param name="dso">The dso.</param>
        /// <param name="changedProps">The changed props.</param>
        /// <returns></returns>
        private bool ValidateName(CoreDSO dso, string[] changedProps)
        {
            // Any failure, including a null _groupLite, a null changedProps or a failing query,
            // makes validation return false rather than throw.
            try
            {
                // A new object is always checked, whatever changedProps holds. For example, a new
                // group named "Lobby" while a stored "Lobby" group exists gives a count of 1, so
                // the message is shown and false is returned.
                if (dso.State == ObjectState.New)
                {
                    object[] args = { _groupLite.Name };
                    // Name is passed as the single parameter of the where clause. PageSize
                    // int.MaxValue with page 1 returns every match in one page.
                    var cc = new CollectionCriteria
                             {
                                 TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(GroupLite)),
                                 WhereClause = "Name = ?",
                                 Arguments = args,
                                 PageSize = int.MaxValue,
                                 PageNumber = 1,
                                 RemoteProxyOption = RemoteProxyOption.Local
                             };
                    var check = ClientServerConnection.Instance.FindObservableCollection(cc,
                                                                                          false,
                                                                                          CultureInfo.CurrentCulture) as
                                ObservableDSOCollection;
                    // A null result, whether none was returned or the cast failed, is treated as
                    // no duplicate.
                    if (check != null && check.Count > 0)
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("ElevatorPersonalGroupAddin_ExistErrorMessage"),
                                                           ManagedResources.FindResourceString("ElevatorServerCaption"), MessageBoxButton.OK);
                        return false;
                    }
                }
                // For a stored object the query runs only when "Name" is among the changed
                // properties. Each occurrence of "Name" repeats the same query, and a new object
                // that is also listed as renamed is queried twice.
                foreach (var prop in changedProps)
                {
                    if (prop == "Name")
                    {
                        object[] args = { _groupLite.Name };
                        var cc = new CollectionCriteria
                        {
                            TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(GroupLite)),
                            WhereClause = "Name = ?",
                            Arguments = args,
                            PageSize = int.MaxValue,
                            PageNumber = 1,
                            RemoteProxyOption = RemoteProxyOption.Local
                        };
                        var check = ClientServerConnection.Instance.FindObservableCollection(cc,
                                                                                              false,
                                                                                              CultureInfo.CurrentCulture) as
                                    ObservableDSOCollection;
                        if (check != null && check.Count > 0)
                        {
                            GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("ElevatorPersonalGroupAddin_ExistErrorMessage"),
                                                               ManagedResources.FindResourceString("ElevatorServerCaption"), MessageBoxButton.OK);
                            return false;
                        }
                    }
                }
                // Reached when no query found a match, including when the object is not new and
                // its name did not change.
                return true;
            }
            catch (Exception exception)
            {
                var exceptionString =
                    string.Format(CultureInfo.InvariantCulture, "Exception:  ValidateName().  Exception Details: {0}",
                                  exception.Message);
                return false;
            }

        }

        #endregion

        #region Public Method

        #region SaveReceiver(CoreDSO dso)
        /// <summary>
        /// Sets the group type of the data object.
        /// </summary>
        /// <param name="dso">The dso.</param>
        /// <returns></returns>
        public bool SaveReceiver(CoreDSO dso)
        {
            try
            {
                // Re-reads DataObject instead of trusting the cached field, so a value set after
                // loading is the one that is stamped. A non-GroupLite value is skipped, and true
                // is still returned.
                _groupLite = DataObject as GroupLite;
                if (_groupLite != null)
                {
                    // The type is stored as a fully qualified type-name string, not as a Type.
                    _groupLite.GroupType = "LanneDex.NextGen.Common.SecurityObjects.Personnel";
                }
                return true;
            }
            catch (Exception exception)
            {
                var exceptionString =
                    string.Format(CultureInfo.InvariantCulture, "Exception:  SaveReceiver().  Exception Details: {0}",
                                  exception.Message);
                return false;
            }

        }


        #endregion

        #region SaveDone()
        /// <summary>
        /// Saves the done.
        /// </summary>
        public void SaveDone()
        {

        }

        #endregion


        #endregion

        #region Private Method

        /// <summary>
        /// Accepts only digits in the text input.
        /// </summary>
        private void TextBoxInputPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The first non-digit marks the whole composition handled, so "12a" is rejected
            // entirely, not trimmed to "12". Char.IsDigit also accepts Unicode decimal digits
            // outside ASCII.
            foreach (var aChar in e.Text.Where(c => !Char.IsDigit(c)))
            {
                e.Handled = true;
                return;
            }
        }


        #endregion

        #region AddIn Overrides

        /// <summary>
        /// Publishes the events and methods.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }


        /// <summary>
        /// Shutdowns this instance.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
        }

        /// <summary>
        /// Initializes the specified app services.
        /// </summary>
        /// <param name="appServices">The app services.</param>
        /// <param name="uniqueInstance"> </param>
        /// <param name="optionalArgs">The optional args.</param>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }


        #endregion

        private void ReceiverGeneralEditor_Loaded(object sender, RoutedEventArgs e)
        {
            // A DataObject that is not a GroupLite leaves both the field and the DataContext null,
            // so the bindings show nothing.
            _groupLite = DataObject as GroupLite;
            DataContext = _groupLite;
            // Unsubscribing keeps a later Loaded, such as after the control is re-added to the
            // visual tree, from rebinding.
            this.Loaded -= ReceiverGeneralEditor_Loaded;
        }

        #region INotifyPropertyChanged

        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                SetValue(DataObjectProperty, value);
                // Bindings and styles write through SetValue directly, bypassing this setter, so
                // PropertyChanged is raised only for assignments made through this property.
                OnPropertyChanged("DataObject");
            }
        }


        public void OnPropertyChanged(string property)
        {
            // The null check avoids a NullReferenceException when nothing has subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
