using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;

namespace BRAVEBEX.Enterprise.Elevator.TK.RegisterCallAddin
{
    /// <summary>
    /// The register call's door map panel: one row per door whose card read registers a call, with the floor,
    /// the terminal and the side the call is made from.
    /// </summary>
    public partial class RegisterCallElevatorDoorMap : UserControlBase
    {
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register(
            "InitiallyExpanded", typeof(bool), typeof(RegisterCallElevatorDoorMap), new UIPropertyMetadata(false));

        private readonly DRATENEXRegisterCallObjectLite _registerCallLite;
        private readonly ObservableCollection<DRATENEXRegisterCallMapObjectLite> _doorMapList = new ObservableCollection<DRATENEXRegisterCallMapObjectLite>();

        /// <summary>registerCallLite must not be null: Loaded and SaveDetails read its Container.</summary>
        public RegisterCallElevatorDoorMap(bool expanded, DRATENEXRegisterCallObjectLite registerCallLite)
        {
            InitializeComponent();
            _registerCallLite = registerCallLite;
            InitiallyExpanded = expanded;
            SourceSideColumn.ItemsSource = Enum.GetValues(typeof(RegisterCallFloorSide));
            Loaded += RegisterCallElevatorDoorMap_Loaded;
        }

        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        /// <summary>The rows shown in the grid.</summary>
        public ObservableCollection<DRATENEXRegisterCallMapObjectLite> DoorMapList { get { return _doorMapList; } }

        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>Fills the grid once from the register call's stored door maps.</summary>
        private void RegisterCallElevatorDoorMap_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= RegisterCallElevatorDoorMap_Loaded;
            if (_registerCallLite == null || _registerCallLite.State == ObjectState.New)
            {
                return;
            }

            foreach (var map in _registerCallLite.Container.ToCollection().OfType<DRATENEXRegisterCallMapObjectLite>())
            {
                _doorMapList.Add(map);
            }
        }

        /// <summary>Adds a row for each door picked in the selector (front side until changed).</summary>
        private void AddRow(object sender, RoutedEventArgs e)
        {
            var winSelector = new ObjectSelectorWindow(new[] { typeof(DoorLite) }, true);
            if (winSelector.ShowDialog() == true)
            {
                foreach (var selected in winSelector.SelectedObjectList.OfType<CoreDSO>())
                {
                    int doorId;
                    int.TryParse(Convert.ToString(selected["ObjectID"]), out doorId);
                    _doorMapList.Add(new DRATENEXRegisterCallMapObjectLite { DoorID = doorId, SourceSide = RegisterCallFloorSide.FRONT });
                }
            }
        }

        private void DeleteRow(object sender, RoutedEventArgs e)
        {
            var selected = DoorMapGridView.SelectedItem as DRATENEXRegisterCallMapObjectLite;
            if (selected != null)
            {
                _doorMapList.Remove(selected);
            }
        }

        /// <summary>
        /// The host's save: every stored door map of the register call is marked for deletion and each grid row is
        /// added anew (door, floor, terminal, side). Always true.
        /// </summary>
        internal bool SaveDetails(CoreDSO dso)
        {
            foreach (var map in _registerCallLite.Container.ToCollection().OfType<DRATENEXRegisterCallMapObjectLite>())
            {
                map.MarkForDeletion(true, false);
            }

            foreach (var row in _doorMapList)
            {
                _registerCallLite.Container.Add(new DRATENEXRegisterCallMapObjectLite
                {
                    DoorID = row.DoorID,
                    FloorID = row.FloorID,
                    TerminalID = row.TerminalID,
                    SourceSide = row.SourceSide
                });
            }

            return true;
        }
    }
}
