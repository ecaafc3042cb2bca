/*
 * Edits a "late to open" time for each weekday: one hour box and one minute box for each day from
 * Sunday to Saturday, plus a check box that enables or disables all fourteen boxes together. When
 * the control first loads, it takes the panel object from DataObject, makes it the DataContext,
 * and sets the boxes' enabled state to match the check box. SaveObject does not write anything; it
 * only validates the boxes while the check box is checked and shows a message box for the first
 * value that is out of range. SaveCompleted copies the panel object's stored values back into the
 * controls.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using IntrusionLiteObjects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;

namespace IntrusionPanelAddin
{
    /// <summary>
    /// Interaction logic for LateToOpenExpander.xaml
    /// </summary>
    public partial class LateToOpenExpander : UserControlBase, INotifyPropertyChanged
    {      
        #region Dependency Properties

        /// <summary>
        /// Defaults to false, but the constructor always overwrites it with its argument.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
               DependencyProperty.Register("InitiallyExpanded",
                                            typeof(bool),
                                            typeof(LateToOpenExpander),
                                            new UIPropertyMetadata(false));

        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        /// <summary>
        /// Defaults to true.
        /// </summary>
        public static readonly DependencyProperty DisplayExpanderProperty =
             DependencyProperty.Register("DisplayExpander",
                                          typeof(bool),
                                          typeof(LateToOpenExpander),
                                          new UIPropertyMetadata(true));

        /// <summary>
        /// The default header text is looked up once, when the property is registered at type
        /// initialization, so every instance shares that same default.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register("HeaderTitle",
                                        typeof(object),
                                        typeof(LateToOpenExpander),
                                        new UIPropertyMetadata(
                                            ManagedResources.FindResourceString("Itv2LateToOpenHeader")));


        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        public object HeaderTitle {

            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        /// <summary>
        /// No default metadata is given, so the value is null until it is set.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof(LateToOpenExpander));

        /// <summary>
        /// Only assignments made through this CLR setter raise PropertyChanged; bindings and XAML
        /// call SetValue directly and bypass it.
        /// </summary>
        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set { SetValue(DataObjectProperty, value); OnPropertyChanged("DataObject"); }
        } 

        #endregion
       
        #region Class Variables
        /// <summary>
        /// Stays null until the Loaded handler runs, and also stays null if DataObject is not an
        /// Itv2PanelLite.
        /// </summary>
        private Itv2PanelLite panelLite;        
        public event PropertyChangedEventHandler PropertyChanged;        

        #endregion

        #region Constructor
        public LateToOpenExpander(bool expanded)
        {
            // InitializeComponent must run first so that the named boxes and the check box exist
            // before anything uses them.
            InitializeComponent();
            Loaded += LateToOpenExpanderLoaded;            
            InitiallyExpanded = expanded;
        }        

        ///<summary>
        /// Allow only numbers in the text Boxes
        ///</summary>
         
        private void TextBoxInputPreviewTextInput(object sender, TextCompositionEventArgs e)
         {
            // Rejects the whole input if it contains any non-digit, so "5" is accepted and "5a" is
            // dropped; empty text passes because Any() is false.
            var isntValidInput = e.Text.Where(c => !Char.IsDigit(c)).Any();
             if (isntValidInput)
             {
                 // Marking the event handled stops the characters from reaching the text box.
                 e.Handled = true;
                 return;
             }
         }

        #endregion

        #region Control Events
        private void LateToOpenExpanderLoaded(object sender, RoutedEventArgs e)
        {           
            // The "as" cast yields null when DataObject is of any other type, and SaveCompleted
            // handles that case.
            panelLite = DataObject as Itv2PanelLite;
            DataContext = panelLite; 
            // Loaded can fire each time the control re-enters the visual tree, so unsubscribing
            // makes this setup run only once.
            Loaded -= LateToOpenExpanderLoaded;
            
           // Calls the handlers directly with a null event argument to sync the enabled state with
           // the initial check box value; neither handler reads its arguments. A null
           // (indeterminate) IsChecked takes the else branch and disables the boxes.
           if (cmbLateToOpen.IsChecked == true)
           {
               CmbLateToOpenControl_OnChecked(sender, null);
           }
           else
           {
              CmbLateToOpenControl_OnUnchecked(sender, null);
          }
        }
       
        /// <summary>
        /// Event called when the LateToOpen Control is Checked
        /// </summary>      
        private void CmbLateToOpenControl_OnChecked(object sender, RoutedEventArgs e)
        {
            
            // Enables all fourteen hour and minute boxes, two for each day.
            txtSundayHour.IsEnabled = true;
            this.txtSundayMinute.IsEnabled = true;
            this.txtMondayHour.IsEnabled = true;
            this.txtMondayMinute.IsEnabled = true;
            this.txtTuesdayHour.IsEnabled = true;
            this.txtTuesdayMinute.IsEnabled = true;
            this.txtWednesdayHour.IsEnabled = true;
            this.txtWednesdayMinute.IsEnabled = true;
            this.txtThursdayHour.IsEnabled = true;
            this.txtThursdayMinute.IsEnabled = true;
            this.txtFridayHour.IsEnabled = true;
            this.txtFridayMinute.IsEnabled = true;
            this.txtSaturdayHour.IsEnabled = true;
            this.txtSaturdayMinute.IsEnabled = true;
            
       }

        /// <summary>
        /// Event called when the LateToOpen Control is Unchecked
        /// </summary>
        private void CmbLateToOpenControl_OnUnchecked(object sender, RoutedEventArgs e)
        {
            // Disables the same fourteen boxes that the Checked handler enables; the text they
            // hold is left unchanged.
            this.txtSundayHour.IsEnabled = false;
            this.txtSundayMinute.IsEnabled = false;
            this.txtMondayHour.IsEnabled = false;
            this.txtMondayMinute.IsEnabled = false;
            this.txtTuesdayHour.IsEnabled = false;
            this.txtTuesdayMinute.IsEnabled = false;
            this.txtWednesdayHour.IsEnabled = false;
            this.txtWednesdayMinute.IsEnabled = false;
            this.txtThursdayHour.IsEnabled = false;
            this.txtThursdayMinute.IsEnabled = false;
            this.txtFridayHour.IsEnabled = false;
            this.txtFridayMinute.IsEnabled = false;
            this.txtSaturdayHour.IsEnabled = false;
            this.txtSaturdayMinute.IsEnabled = false;	           
        }

        /// <summary>
        /// Event to Save the modifications made to the Control
        /// </summary>
        /// <param name="dsoObject"></param>
        /// <returns></returns>       

        public bool SaveObject(CoreDSO dsoObject)
        {
            // The dsoObject argument is ignored. This returns false if any value is out of range,
            // and true otherwise, including when the check box is unchecked.
            return Validate();
        }

        /// <summary>
        /// Loading the values saved in the LateToOpen Control to the Control
        /// </summary>
        public void SaveCompleted()
         {
            
             // Falls back to a fresh Itv2PanelLite when panelLite is null, so the controls show
             // that object's default values instead of throwing.
             Itv2PanelLite itv2PanelLite = panelLite ?? new Itv2PanelLite();
         
             cmbLateToOpen.IsChecked = itv2PanelLite.LateToOpenControl;
             // Each stored number is formatted with ToString, so a stored hour of 7 appears as "7"
             // with no leading zero.
             this.txtSundayHour.Text = itv2PanelLite.LateToOpenSundayHour.ToString();
             this.txtSundayMinute.Text =itv2PanelLite.LateToOpenSundayMinute.ToString();
             this.txtMondayHour.Text =itv2PanelLite.LateToOpenMondayHour.ToString();
             this.txtMondayMinute.Text = itv2PanelLite.LateToOpenMondayMinute.ToString();
             this.txtTuesdayHour.Text = itv2PanelLite.LateToOpenTuesdayHour.ToString();
             this.txtTuesdayMinute.Text =itv2PanelLite.LateToOpenTuesdayMinute.ToString();
             this.txtWednesdayHour.Text =itv2PanelLite.LateToOpenWednesdayHour.ToString();
             this.txtWednesdayMinute.Text =itv2PanelLite.LateToOpenWednesdayMinute.ToString();
             this.txtThursdayHour.Text =itv2PanelLite.LateToOpenThursdayHour.ToString();
             this.txtThursdayMinute.Text =itv2PanelLite.LateToOpenThursdayMinute.ToString();
             this.txtFridayHour.Text = itv2PanelLite.LateToOpenFridayHour.ToString();
             this.txtFridayMinute.Text =itv2PanelLite.LateToOpenFridayMinute.ToString();
             this.txtSaturdayHour.Text =itv2PanelLite.LateToOpenSaturdayHour.ToString();
             this.txtSaturdayMinute.Text =itv2PanelLite.LateToOpenSaturdayMinute.ToString();
         }

        #endregion

        #region Class Methods
        ///<summary>
        /// Method to Validate the Hour and Minute Values Entered by the user
        ///</summary>
        
        private bool Validate()
        {
            // Validation runs only when IsChecked is exactly true; an unchecked or indeterminate
            // box skips it and returns true.
            if (cmbLateToOpen.IsChecked == true)
             {
                 // Hours are checked before minutes and each check returns on failure, so the user
                 // sees at most one message box per save.
                 if (!(ValidateHour()))
                 {
                     return false;
                 }
                 if (!(ValidateMinute()))
                 {
                     return false;
                 }
             }
                return true;
         }
       
        private void DisplayInvalidMinuteMessage()
        {
            // Shown with the Hand icon and an OK button, using captions and text from the resource
            // strings.
            GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2InvalidMinuteRangeErrorMessage"),
                                               ManagedResources.FindResourceString("Itv2InvalidMinuteEntryCaption"), MessageBoxButton.OK, MessageBoxImage.Hand);
        }

        private void DisplayInvalidHourMessage()
        {
            GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2InvalidHourRangeErrorMessage"),
                                             ManagedResources.FindResourceString("Itv2InvalidHourEntryCaption"), MessageBoxButton.OK, MessageBoxImage.Hand);
        }

        ///<summary>
        ///Method to Check whether the Hour Values Entered by the user lies with in the range 
        ///</summary>
        
        private bool ValidateHour()
        {
            // All seven boxes are parsed before any range check. An empty box or a value above
            // int.MaxValue, for example 2147483648, parses as -1 and so fails the range check.
            int vHour1 = ParseOrInvalid(txtSundayHour.Text);
            int vHour2 = ParseOrInvalid(txtMondayHour.Text);
            int vHour3 = ParseOrInvalid(txtTuesdayHour.Text);
            int vHour4 = ParseOrInvalid(txtWednesdayHour.Text);
            int vHour5 = ParseOrInvalid(txtThursdayHour.Text);
            int vHour6 = ParseOrInvalid(txtFridayHour.Text);
            int vHour7 = ParseOrInvalid(txtSaturdayHour.Text);
            // The days are checked in order from Sunday to Saturday and the method stops at the
            // first failure. For example, with Sunday at 8 and Monday at 24, the Monday check
            // fails, one message is shown, and the method returns false.
            if (!(vHour1 >= 0 && vHour1 <= 23))
            {
                DisplayInvalidHourMessage();
                return false;
            }
            if (!(vHour2 >= 0 && vHour2 <= 23))
            {
                DisplayInvalidHourMessage();
                return false;
            }
            if (!(vHour3 >= 0 && vHour3 <= 23))
            {
                DisplayInvalidHourMessage();
                return false;
            }
            if (!(vHour4 >= 0 && vHour4 <= 23))
            {
                DisplayInvalidHourMessage();
                return false;
            }
            if (!(vHour5 >= 0 && vHour5 <= 23))
            {
                DisplayInvalidHourMessage();
                return false;
            }
            if (!(vHour6 >= 0 && vHour6 <= 23))
            {
                DisplayInvalidHourMessage();
                return false;
            }
            if (!(vHour7 >= 0 && vHour7 <= 23))
            {
                DisplayInvalidHourMessage();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Method to Check whether the Minute Values Entered by the user lies with in the range 
        /// </summary>

        private bool ValidateMinute()
        {
            // The same parsing rules apply as in ValidateHour: an empty box or an overflowing
            // digit string parses as -1 and fails the range check.
            int vMinute1 = ParseOrInvalid(txtSundayMinute.Text);
            int vMinute2 = ParseOrInvalid(txtMondayMinute.Text);
            int vMinute3 = ParseOrInvalid(txtTuesdayMinute.Text);
            int vMinute4 = ParseOrInvalid(txtWednesdayMinute.Text);
            int vMinute5 = ParseOrInvalid(txtThursdayMinute.Text);
            int vMinute6 = ParseOrInvalid(txtFridayMinute.Text);
            int vMinute7 = ParseOrInvalid(txtSaturdayMinute.Text);
            // The range is 0 through 59 inclusive, so 0 and 59 pass while 60 or a parse result of
            // -1 fails.
            if (!(vMinute1 >= 0 && vMinute1 <= 59))
            {
                DisplayInvalidMinuteMessage();
                return false;
            }
            if (!(vMinute2 >= 0 && vMinute2 <= 59))
            {
                DisplayInvalidMinuteMessage();
                return false;
            }
            if (!(vMinute3 >= 0 && vMinute3 <= 59))
            {
                DisplayInvalidMinuteMessage();
                return false;
            }
            if (!(vMinute4 >= 0 && vMinute4 <= 59))
            {
                DisplayInvalidMinuteMessage();
                return false;
            }
            if (!(vMinute5 >= 0 && vMinute5 <= 59))
            {
                DisplayInvalidMinuteMessage();
                return false;
            }
            if (!(vMinute6 >= 0 && vMinute6 <= 59))
            {
                DisplayInvalidMinuteMessage();
                return false;
            }
            if (!(vMinute7 >= 0 && vMinute7 <= 59))
            {
                DisplayInvalidMinuteMessage();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns -1 as a value that lies outside both the hour and the minute range. int.TryParse
        /// also accepts surrounding whitespace and a sign, so " 7" and "+7" both give 7.
        /// </summary>
        private static int ParseOrInvalid(string text)
        {
            int value;
            return int.TryParse(text, out value) ? value : -1;
        }

        /// <summary>
        /// Publishes no events or methods.
        /// </summary>
        public override void PublishEventsAndMethods()
         {
            
        }

        /// <summary>
        /// Adds nothing to the base shutdown.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
        }

        #endregion

        /// <summary>
        /// In this class it is raised only from the DataObject setter; the null check skips raising
        /// the event when there are no subscribers.
        /// </summary>
        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        
        public override void Initialize(JALBERIO.Unified.Client.Framework.Interfaces.IAppServices appServices, string uniqueInstance, System.Data.DataSet optionalArgs)
        {
            // Only forwards to the base initialization.
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }
    }
}
