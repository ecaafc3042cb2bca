namespace BRAVEBEX.Enterprise.Elevator.Veldadex.DopClearanceAddin
{
    #region NameSpaces

    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;

    #endregion

    /// <summary>
    /// Interaction logic for ComboLiftBox.xaml
    /// </summary>
    public partial class ComboLiftBox : UserControl
    {
        #region DependencyProperty

        /// <summary>
        /// Contains the all available Items in the elevator zone.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(
            "ItemsSource",
            typeof(ObservableCollection<string>),
            typeof(ComboLiftBox), new FrameworkPropertyMetadata(null, OnItemsSourceChanged));

        /// <summary>
        /// Contains the selected elevator zones.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register(
            "SelectedItems",
            typeof(ObservableCollection<string>),
            typeof(ComboLiftBox),
            new FrameworkPropertyMetadata(null, OnSelectedItemsChanged));

        /// <summary>
        /// Contains the selected elevator zones as a comma separated string.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(
            "Text",
            typeof(string),
            typeof(ComboLiftBox), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Contains the default selected elevator zones as a comma separated string.
        /// </summary>
        public static readonly DependencyProperty DefaultTextProperty =
            DependencyProperty.Register(
                 "DefaultText"
             , typeof(string)
             , typeof(ComboLiftBox)
             , new UIPropertyMetadata(string.Empty));

        #endregion

        /// <summary>
        /// Field which holds all the Drop Down menu items.
        /// </summary>
        private ObservableCollection<Lift> _liftList;

        /// <summary>
        /// Initializes a new instance of the <see cref="ComboLiftBox"/> class.
        /// </summary>
        public ComboLiftBox()
        {
            this.InitializeComponent();
            // Created once and afterwards only cleared and refilled.
            this._liftList = new ObservableCollection<Lift>();
        }

        #region Get/Set

        /// <summary>
        /// Gets or sets the available Elevator zone list. 
        /// </summary>
        public ObservableCollection<string> ItemsSource
        {
            get { return (ObservableCollection<string>)this.GetValue(ItemsSourceProperty); }
            set { this.SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selected elevator zone list.
        /// </summary>
        public ObservableCollection<string> SelectedItems
        {
            get { return (ObservableCollection<string>)this.GetValue(SelectedItemsProperty); }
            set { this.SetValue(SelectedItemsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selected elevator zones as a comma separated string.
        /// </summary>
        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the default selected elevator zones as a comma separated string.
        /// </summary>
        public string DefaultText
        {
            get { return (string)this.GetValue(DefaultTextProperty); }
            set { this.SetValue(DefaultTextProperty, value); }
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Call back if the Items Source dependency property has changed calls the method to 
        /// fill the drop down list. 
        /// </summary>
        /// <param name="d">Items Source property</param>
        /// <param name="e">Items Source Changed event argument</param>
        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ComboLiftBox control = (ComboLiftBox)d;
            control.DisplayInControl();
        }

        /// <summary>
        /// Call back if the Selected Nodes dependency property has changed calls the methods to 
        /// select the matching lifts and set the text. 
        /// </summary>
        /// <param name="d">Selected Items Source property</param>
        /// <param name="e">Selected Items Source Changed event argument</param>
        private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ComboLiftBox control = (ComboLiftBox)d;
            // The lifts must be marked before SetText reads their flags.
            control.SelectNodes();
            control.SetText();
            ComboLiftBox.Fire(control);
        }

        /// <summary>
        /// Hook called after the selection has changed.
        /// </summary>
        /// <param name="control">The control whose selection has changed</param>
        private static void Fire(object control)
        {
        }

        /// <summary>
        /// This method sets the  checkbox  selection when click the checkbox.
        /// </summary>
        /// <param name="sender">event fire object</param>
        /// <param name="e">event type </param>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox chkAll = (CheckBox)sender;
            int liftsCount = 0;
            // The "All" entry is recognised only by its displayed text.
            if ((string)chkAll.Content == "All")
            {
                // Checking or clearing "All" copies its state to every entry, including "All"
                // itself.
                foreach (Lift lift in this._liftList)
                {
                    if (chkAll.IsChecked == true)
                    {
                        lift.IsSelected = true;
                    }
                    else
                    {
                        lift.IsSelected = false;
                    }

                    liftsCount++;
                }
            }

            else if (chkAll.IsChecked != true)
            {
                foreach (Lift lift in this._liftList.Where(l => l.LiftId == "All"))
                {
                    lift.IsSelected = false;
                }
            }

            liftsCount += this._liftList.Count(s => s.IsSelected == true);

            // SetText rebuilds the text only when SelectedItems is non-null, which
            // SetSelectedItems guarantees, so this order matters.
            this.SetSelectedItems();
            this.SetText();
        }

        /// <summary>
        /// Set Select Elevator zone modern dropdown list with Selected Items source.
        /// </summary>
        private void SelectNodes()
        {
            if (this.SelectedItems == null)
            {
                return;
            }

            foreach (Lift lift in this._liftList)
            {
                lift.IsSelected = false;
            }

            // Every entry is cleared first, then only ids found in the list are checked. Unknown
            // ids are ignored.
            foreach (string keyValue in this.SelectedItems)
            {
                Lift lift = this._liftList.FirstOrDefault(
                    delegate(Lift i)
                    {
                        return i.LiftId == keyValue;
                    });

                if (lift != null)
                {
                    lift.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Given Selected Items Source all lifts set the Selected Items. 
        /// </summary>
        private void SetSelectedItems()
        {
            if (this.SelectedItems == null)
            {
                // Assigning a new collection raises OnSelectedItemsChanged, which runs SelectNodes
                // and SetText before the list is cleared below.
                this.SelectedItems = new ObservableCollection<string>(this._liftList.Where(l => l.IsSelected == true).Select(l => l.LiftId));
            }

            // The collection is cleared and refilled in place, so the same instance is kept and
            // the property-changed callback is not run again.
            this.SelectedItems.Clear();
            foreach (Lift lift in this._liftList)
            {
                if (lift.IsSelected == true && this.ItemsSource.Count > 0)
                {
                    // The "All" entry is a Lift like the others, so when it is checked, "All" is
                    // also added to SelectedItems.
                    this.SelectedItems.Add(lift.LiftId);
                }
            }
        }

        /// <summary>
        /// Display in the drop down list.
        /// </summary>
        private void DisplayInControl()
        {
            // Rebuilding creates new Lift objects, so earlier check states are dropped; the
            // current selection is reapplied at the end.
            this._liftList.Clear();

            if (this.ItemsSource != null && this.ItemsSource.Count > 0)
            {
                // "All" is added first, and only when there is at least one lift.
                this._liftList.Add(new Lift("All"));
            }

            foreach (string title in this.ItemsSource ?? Enumerable.Empty<string>())
            {
                Lift item = new Lift(title);
                this._liftList.Add(item);
            }

            // The same collection instance is assigned each time, and the check boxes bind to its
            // Lift objects.
            CmbSelectLift.ItemsSource = this._liftList;
            this.SelectNodes();
            this.SetText();
        }

        /// <summary>
        /// Given Selected Items sets the Combobox Text.
        /// </summary>
        private void SetText()
        {
            if (this.SelectedItems != null)
            {
                var stb = new StringBuilder();

                foreach (Lift lift in this._liftList)
                {
                    // "All" is the first entry in the list, so when it is checked the text becomes
                    // just "All" and the individual ids are not listed.
                    if (lift.IsSelected == true && lift.LiftId == "All")
                    {
                        // The builder is reset so that any ids appended before "All" are
                        // discarded.
                        stb = new StringBuilder();
                        stb.Append("All");
                        break;
                    }
                    else if (lift.IsSelected == true && lift.LiftId != "All")
                    {
                        stb.Append(lift.LiftId);
                        stb.Append(',');
                    }
                }

                // Each id is appended with a trailing comma, so the last one is trimmed here; with
                // lifts A and C checked, "A,C," becomes "A,C".
                this.Text = stb.ToString().TrimEnd(new char[] { ',' });
            }

            // Falls back to DefaultText when no lift is checked, or when SelectedItems is null and
            // Text is still empty.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = this.DefaultText;
            }
        }

        #endregion
    }
}
