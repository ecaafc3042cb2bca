#region Using Directives
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.AddIn;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using System.Data;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.NextGen.Common.SecurityObjects;
#endregion Using Directives

namespace BRAVEBEX.Enterprise.Elevator.Victor.GroupAddin
{
    /// <summary>
    /// Interaction logic for ElevatorPersonalGroupMembers.xaml.
    /// </summary>
    public partial class ElevatorPersonalGroupMembers : UserControlBase, INotifyPropertyChanged
    {
        #region Fields

        private ObservableCollection<GroupMemberLite> _groupMemberList;
        /// <summary>
        /// The group comes from the constructor, not from DataObject. All member changes are
        /// written to its Container.
        /// </summary>
        private readonly GroupLite _groupLiteObj;
        private GroupMemberLite _groupMemberLite;
        private int _selectedPerson;

        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register(
                "InitiallyExpanded",
                typeof(bool),
                typeof(ElevatorPersonalGroupMembers),
                new UIPropertyMetadata(false)
                );

        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register(
                "DisplayExpander",
                typeof(bool),
                typeof(ElevatorPersonalGroupMembers),
                new UIPropertyMetadata(true)
                );

        /// <summary>
        /// The default title is looked up once, when the type initializes, and is shared by every
        /// instance.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register(
                "HeaderTitle",
                typeof(object),
                typeof(ElevatorPersonalGroupMembers),
                new UIPropertyMetadata(ManagedResources.FindResourceString("ElevatorPersonalGroupAddinMemberHeader"))
                );

        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register(
                "DataObject",
                typeof(object),
                typeof(ElevatorPersonalGroupMembers)
            );

        #endregion

        #region Property

        public ObservableCollection<GroupMemberLite> GroupMemberList
        {
            // This never returns null: the list is created on first read and then kept.
            get { return _groupMemberList ?? (_groupMemberList = new ObservableCollection<GroupMemberLite>()); }
        }

        public int SelectedIndex
        {
            get { return _selectedPerson; }
            set
            {
                _selectedPerson = value;
                OnPropertyChanged("SelectedIndex");
            }
        }

        #endregion

        #region Construction


        /// <summary>
        /// Initializes a new instance of the <see cref="ElevatorPersonalGroupMembers"/> class.
        /// </summary>
        /// <param name="expanded">if set to <c>true</c> [expanded].</param>
        /// <param name="groupLite"> </param>
        public ElevatorPersonalGroupMembers(bool expanded, GroupLite groupLite)
        {
            InitializeComponent();
            _groupLiteObj = groupLite;
            this.Loaded += Edit_Loaded;
            InitiallyExpanded = expanded;
        }


        /// <summary>
        /// Edits the loaded.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing keeps a second Loaded from adding the group's members to the list
            // twice.
            this.Loaded -= Edit_Loaded;
            // The grid is bound before the early return, so it always shows GroupMemberList even
            // when nothing is loaded into it.
            PersonalMemberGridView.ItemsSource = GroupMemberList;
            // DataObject only decides whether members are loaded; the members themselves are read
            // from _groupLiteObj.
            if (DataObject == null)
            {
                return;
            }
            // Only a saved group that has members fills the list. A new or empty group starts with
            // no rows.
            if (_groupLiteObj.State != ObjectState.New && _groupLiteObj.Container.Count > 0)
            {
                foreach (
                    var member in
                        _groupLiteObj.Container.ToCollection<object>())
                {
                    // The exact type comparison skips container items of any other type, including
                    // types derived from GroupMemberLite.
                    if (member.GetType() == typeof(GroupMemberLite))
                    {
                        _groupMemberLite = member as GroupMemberLite;
                        if (_groupMemberLite != null)
                        {
                            GroupMemberList.Add(_groupMemberLite);
                        }
                    }
                }
            }
            else
            {
                _groupMemberLite = new GroupMemberLite();
            }
        }


        public bool ValidateCoreDso(object sender, EventArgs e)
        {
            // Returns true only when the sender is a CoreDSO.
            var coreDso = sender as CoreDSO;
            if (coreDso == null)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region AddIn  Overrides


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

        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// Gets or sets a value indicating whether [initially expanded].
        /// </summary>
        /// <value><c>true</c> if [initially expanded]; otherwise, <c>false</c>.</value>
        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set
            {
                SetValue(InitiallyExpandedProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether [display expander].
        /// </summary>
        /// <value><c>true</c> if [display expander]; otherwise, <c>false</c>.</value>
        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set
            {
                SetValue(DisplayExpanderProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the header title.
        /// </summary>
        /// <value>The header title.</value>
        public object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set
            {
                SetValue(HeaderTitleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the data object.
        /// </summary>
        /// <value>The data object.</value>
        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }


        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="property">The property.</param>
        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion


        /// <summary>
        /// Adds the grid row.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void AddGridRow(object sender, RoutedEventArgs e)
        {
            if (GroupMemberList == null) return;
            var member = new GroupMemberLite();
            // New rows get the personnel group type. Each row goes into both the grid list and the
            // group's container.
            member.GroupType = "LanneDex.NextGen.Common.SecurityObjects.Personnel";
            GroupMemberList.Add(member);
            _groupLiteObj.Container.Add(member);
        }

        /// <summary>
        /// Deletes the row.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void DeleteRow(object sender, RoutedEventArgs e)
        {
            //check if a row is selected
            if (PersonalMemberGridView.SelectedIndex != -1)
            {
                // The row is removed from the grid list only. Save rebuilds the container from
                // this list.
                GroupMemberList.Remove(PersonalMemberGridView.SelectedItem as GroupMemberLite);
            }
        }

        private void PersonalMemberGridView_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {

            var aMember = e.Row.Item as GroupMemberLite;
            if (aMember == null)
            {
                return;
            }
            if (e.EditAction == DataGridEditAction.Commit)
            {
                Dispatcher.BeginInvoke(new DispatcherOperationCallback((param) =>
                    {
                        return null;

                    }), DispatcherPriority.Background, aMember);
            }
        }

        /// <summary>
        /// Marks the group's current members for deletion and adds the listed members.
        /// </summary>
        public void Save()
        {
            // Every container item must be a GroupMemberLite, because the foreach cast throws
            // otherwise. Rows added by AddGridRow are already in the container, so they are marked
            // too.
            foreach (GroupMemberLite gm in _groupLiteObj.Container)
            {
                gm.MarkForDeletion(true, false);
            }
            foreach (var member in GroupMemberList)
            {
                // Fresh objects are added because the originals were just marked for deletion. For
                // example, a group loaded with 2 members plus 1 added row has 3 items, all 3
                // marked. Then 3 new ones are added, for 6 entries of which 3 are flagged.
                var m = new GroupMemberLite
                        {
                            TargetObjectID = member.TargetObjectID,
                            GroupType = member.GroupType
                        };
                _groupLiteObj.Container.Add(m);
            }
        }

        /// <summary>
        /// Adds the member.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void AddMember(object sender, RoutedEventArgs e)
        {
            // get the selected object
            var objectSelector = new ObjectSelectorWindow(new List<Type> 
                                                            { typeof(PersonnelLite) }, true)
                                            {ObjectSelectionMode = SelectionMode.Single};
            if (objectSelector.ShowDialog() == true)
            {
                if (objectSelector.SelectedObjectList.Count > 0)
                {
                    var aCoreDso = objectSelector.SelectedObjectList[0] as CoreDSO;
                    if (aCoreDso != null)
                    {
                        int objId;
                        // If parsing fails, objId stays 0 and the row gets target ID 0.
                        int.TryParse(aCoreDso["ObjectID"].ToString(), out objId);

                        // The chosen person is applied only to the selected row. With no row
                        // selected, the choice is dropped.
                        var member = PersonalMemberGridView.SelectedItem as GroupMemberLite;
                        if (member != null)
                        {
                            member.TargetObjectID = objId;
                            var gridRow =
                                (DataGridRow)(PersonalMemberGridView.ItemContainerGenerator.ContainerFromIndex(PersonalMemberGridView.SelectedIndex));
                            var txtBoxName = FindChild<TextBox>(gridRow, "TxtLandingMatrix");
                            // The shown name is looked up from the target ID and written straight
                            // into the cell's TextBox. It does not come from a binding.
                            txtBoxName.Text = GuiStaticLibrary.GetNameOfObject("LanneDex.NextGen.Common.SecurityObjects.Personnel",
                                                        member.TargetObjectID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This is a depth-first search that returns the first T found. A null parent gives null.
        /// With an empty name, the first T of any name is returned.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName)
      where T : DependencyObject
        {
            // Confirm parent is valid.
            if (parent == null) return null;

            T foundChild = null;

            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                // If the child is not of the request child type child
                var childType = child as T;
                // Children that are not T are still searched, since a match may sit deeper in the
                // tree.
                if (childType == null)
                {
                    // recursively drill down the tree
                    foundChild = FindChild<T>(child, childName);

                    // If the child is found, break so we do not overwrite the found child. 
                    if (foundChild != null) break;
                }
                else if (!string.IsNullOrEmpty(childName))
                {
                    // A T whose name does not match is searched into as well, so a nested T with
                    // the right name is still found.
                    var frameworkElement = child as FrameworkElement;
                    // If the child's name is set for search
                    if (frameworkElement != null && frameworkElement.Name == childName)
                    {
                        // if the child's name is of the request name
                        foundChild = (T)child;
                        break;
                    }

                    // recursively drill down the tree
                    foundChild = FindChild<T>(child, childName);

                    // If the child is found, break so we do not overwrite the found child. 
                    if (foundChild != null) break;
                }
                else
                {
                    foundChild = (T)child;
                    break;
                }
            }

            return foundChild;
        }

        private void TxtLandingMatrix_OnTextChanged(object sender, TextChangedEventArgs e)
        {
        }
    }
}
