/*
 * A user control that holds a week of late-to-open times as an hour box and a minute box for each
 * day, plus a checkbox that enables or disables all fourteen boxes. On its first Loaded event it
 * takes its partition from DataObject as the data context and applies the checkbox's starting
 * state once. Typed text is limited to digits. SaveObject requires every hour to be 0–23 and every
 * minute 0–59; it shows one message box for the first bad box and returns false.
 */
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Itv2PartitionLite = IntrusionLiteObjects.Itv2PartitionLite;

namespace PartitionAddin
{
    /// <summary>
    /// Interaction logic for LateToOpenExpander.xaml
    /// </summary>
    public partial class LateToOpenExpander : UserControlBase, INotifyPropertyChanged
    {
        #region Fields

        #region Public DependencyProperty Properties

        /// <summary>
        /// Defaults to false, but the constructor always overwrites it with its argument.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(LateToOpenExpander), new UIPropertyMetadata(false));

        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(LateToOpenExpander), new UIPropertyMetadata(true));

        /// <summary>
        /// The default header is looked up from resources once, when the type's static fields
        /// initialize, so every instance shares that same default text.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register("HeaderTitle", typeof(Object), typeof(LateToOpenExpander), new UIPropertyMetadata(ManagedResources.FindResourceString("Itv2LateToOpenHeader")));

        /// <summary>
        /// Read only by the Loaded handler, so it must be set before the control first loads to
        /// reach the data context.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
           DependencyProperty.Register("DataObject", typeof(Object), typeof(LateToOpenExpander));

        #endregion Public DependencyProperty Properties

        /// <summary>
        /// Set in the Loaded handler and used as the DataContext; it is null when DataObject is not
        /// an Itv2PartitionLite.
        /// </summary>
        private Itv2PartitionLite partitionLite;
        #endregion Fields

        #region Constructors

        public LateToOpenExpander(bool expanded)
        {
            this.InitializeComponent();
            Loaded += this.LateToOpenExpanderLoaded;

            InitiallyExpanded = expanded;
        }


        /// <summary>
        /// Rejects the whole input if any character in it is not a digit, so "1a" adds nothing to
        /// the box. The Validate methods still check the text that ends up in the box.
        /// </summary>
        private void TextBoxInputPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The body runs at most once: the first non-digit marks the event handled, which keeps
            // that text out of the box.
            foreach (char c in e.Text.Where(c => !char.IsDigit(c)))
            {
                e.Handled = true;
                return;
            }
        }

        #endregion Constructors
        private void LateToOpenExpanderLoaded(object sender, RoutedEventArgs e)
        {
            partitionLite = DataObject as Itv2PartitionLite;
            DataContext = partitionLite;

            // Detaching the handler makes it run on the first Loaded only. A later Loaded, for
            // example after the control is re-added to the visual tree, does not reset
            // DataContext.
            Loaded -= LateToOpenExpanderLoaded;

            // Calling the matching handler directly brings the fourteen boxes in line with the
            // checkbox's value at load time. Passing null args works because neither handler reads
            // them.
            if (cmbLateToOpen.IsChecked.GetValueOrDefault())
            {
                CmbLateToOpenControl_OnChecked(sender, null);
            }
            else
            {
                CmbLateToOpenControl_OnUnchecked(sender, null);
            }
        }

        /// <summary>
        /// The Unchecked handler below disables exactly the same fourteen boxes. A box added to one
        /// list must be added to the other, or it will stay enabled or disabled.
        /// </summary>
        private void CmbLateToOpenControl_OnChecked(object sender, RoutedEventArgs e)
        {
            txtSundayHour.IsEnabled = true;
            txtSundayMinute.IsEnabled = true;
            txtMondayHour.IsEnabled = true;
            txtMondayMinute.IsEnabled = true;
            txtTuesdayHour.IsEnabled = true;
            txtTuesdayMinute.IsEnabled = true;
            txtWednesdayHour.IsEnabled = true;
            txtWednesdayMinute.IsEnabled = true;
            txtThursdayHour.IsEnabled = true;
            txtThursdayMinute.IsEnabled = true;
            txtFridayHour.IsEnabled = true;
            txtFridayMinute.IsEnabled = true;
            txtSaturdayHour.IsEnabled = true;
            txtSaturdayMinute.IsEnabled = true;
        }

        private void CmbLateToOpenControl_OnUnchecked(object sender, RoutedEventArgs e)
        {
            txtSundayHour.IsEnabled = false;
            txtSundayMinute.IsEnabled = false;
            txtMondayHour.IsEnabled = false;
            txtMondayMinute.IsEnabled = false;
            txtTuesdayHour.IsEnabled = false;
            txtTuesdayMinute.IsEnabled = false;
            txtWednesdayHour.IsEnabled = false;
            txtWednesdayMinute.IsEnabled = false;
            txtThursdayHour.IsEnabled = false;
            txtThursdayMinute.IsEnabled = false;
            txtFridayHour.IsEnabled = false;
            txtFridayMinute.IsEnabled = false;
            txtSaturdayHour.IsEnabled = false;
            txtSaturdayMinute.IsEnabled = false;
        }

        /// <summary>
        /// The dsoObject argument is not used and nothing is written here. The result is only
        /// whether the entered times pass validation.
        /// </summary>
        public bool SaveObject(CoreDSO dsoObject)
        {
           return Validate();
        }

        /// <summary>
        /// Hours are checked before minutes, and each check stops at its first bad box, so a call
        /// shows at most one message box. With Sunday hour "24" and Monday minute "75", only the
        /// hour message appears. The checkbox state is not consulted.
        /// </summary>
        private bool Validate()
        {
            if (!ValidateHour())
            {
                return false;
            }

            if (!ValidateMinute())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Both message helpers read their text and caption from resources and show an OK button
        /// with the Hand icon.
        /// </summary>
        private void DisplayInvalidMinuteMessage()
        {
            GuiStaticLibrary.DisplayMessageBox(
                ManagedResources.FindResourceString("Itv2InvalidMinuteRangeErrorMessage"),
                ManagedResources.FindResourceString("Itv2InvalidMinuteEntryCaption"),
                MessageBoxButton.OK, MessageBoxImage.Hand);
        }

        private void DisplayInvalidHourMessage()
        {
            GuiStaticLibrary.DisplayMessageBox(
                ManagedResources.FindResourceString("Itv2InvalidHourRangeErrorMessage"),
                ManagedResources.FindResourceString("Itv2InvalidHourEntryCaption"),
                MessageBoxButton.OK, MessageBoxImage.Hand);
        }

        /// <summary>
        /// Returns -1 for any text that int.TryParse rejects: "7" gives 7, while "" or "x" gives
        /// -1. A typed "-1" also gives -1, and both fail the range checks because they are below 0.
        /// </summary>
        private static int ToIntOrInvalid(string text)
        {
            int value;
            return int.TryParse(text, out value) ? value : -1;
        }

        /// <summary>
        /// All seven boxes are converted before any range check. Text that is empty, non-numeric
        /// or beyond int range converts to -1, so such a box shows the hour message.
        /// </summary>
        private bool ValidateHour()
        {
            var sunHourValue = ToIntOrInvalid(txtSundayHour.Text);
            var monHourValue = ToIntOrInvalid(txtMondayHour.Text);
            var tueHourValue = ToIntOrInvalid(txtTuesdayHour.Text);
            var wedHourValue = ToIntOrInvalid(txtWednesdayHour.Text);
            var thuHourValue = ToIntOrInvalid(txtThursdayHour.Text);
            var friHourValue = ToIntOrInvalid(txtFridayHour.Text);
            var satHourValue = ToIntOrInvalid(txtSaturdayHour.Text);

            // Days are checked from Sunday to Saturday, with 0–23 inclusive: "23" passes and "24"
            // fails. Only the first failing day is reported.
            if (sunHourValue < 0 || sunHourValue > 23)
            {
                DisplayInvalidHourMessage();
                return false;
            }

            if (monHourValue < 0 || monHourValue > 23)
            {
                DisplayInvalidHourMessage();
                return false;
            }

            if (tueHourValue < 0 || tueHourValue > 23)
            {
                DisplayInvalidHourMessage();
                return false;
            }

            if (wedHourValue < 0 || wedHourValue > 23)
            {
                DisplayInvalidHourMessage();
                return false;
            }

            if (thuHourValue < 0 || thuHourValue > 23)
            {
                DisplayInvalidHourMessage();
                return false;
            }

            if (friHourValue < 0 || friHourValue > 23)
            {
                DisplayInvalidHourMessage();
                return false;
            }

            if (satHourValue < 0 || satHourValue > 23)
            {
                DisplayInvalidHourMessage();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Conversion works as in ValidateHour: all seven boxes are converted first, and empty or
        /// non-numeric text fails the range check.
        /// </summary>
        private bool ValidateMinute()
        {
            var sunMinValue = ToIntOrInvalid(txtSundayMinute.Text);
            var monMinValue = ToIntOrInvalid(txtMondayMinute.Text);
            var tueMinValue = ToIntOrInvalid(txtTuesdayMinute.Text);
            var wedMinValue = ToIntOrInvalid(txtWednesdayMinute.Text);
            var thuMinValue = ToIntOrInvalid(txtThursdayMinute.Text);
            var friMinValue = ToIntOrInvalid(txtFridayMinute.Text);
            var satMinValue = ToIntOrInvalid(txtSaturdayMinute.Text);

            // Same order as the hour checks, with 0–59 inclusive: "59" passes and "60" fails.
            if (sunMinValue < 0 || sunMinValue > 59)
            {
                DisplayInvalidMinuteMessage();
                return false;
            }

            if (monMinValue < 0 || monMinValue > 59)
            {
                DisplayInvalidMinuteMessage();
                return false;
            }

            if (tueMinValue < 0 || tueMinValue > 59)
            {
                DisplayInvalidMinuteMessage();
                return false;
            }

            if (wedMinValue < 0 || wedMinValue > 59)
            {
                DisplayInvalidMinuteMessage();
                return false;
            }

            if (thuMinValue < 0 || thuMinValue > 59)
            {
                DisplayInvalidMinuteMessage();
                return false;
            }

            if (friMinValue < 0 || friMinValue > 59)
            {
                DisplayInvalidMinuteMessage();
                return false;
            }

            if (satMinValue < 0 || satMinValue > 59)
            {
                DisplayInvalidMinuteMessage();
                return false;
            }
            return true;
        }

        #region Public Methods

        /// <summary>
        /// Publishes nothing; the method is left empty on purpose here.
        /// </summary>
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

        public bool InitiallyExpanded
        {
            get { return ((bool)GetValue(InitiallyExpandedProperty)); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        public bool DisplayExpander
        {
            get { return ((bool)GetValue(DisplayExpanderProperty)); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        public Object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        #endregion Public Methods

        #region Public DependencyProperty Properties

        /// <summary>
        /// PropertyChanged is raised only when this CLR setter is used. WPF bindings, styles and
        /// direct SetValue calls set the dependency property without running it, so they raise no
        /// notification.
        /// </summary>
        public Object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                SetValue(DataObjectProperty, value);
                this.OnPropertyChanged("DataObject");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;



        #endregion Public DependencyProperty Properties
        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        public void OnPropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
    }
}
