using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.DopClearanceAddin
{
    /// <summary>
    /// The DOP clearance landing matrix's map panel: one row per default landing matrix the clearance grants, with
    /// its call type, priority and lifts. The lifts are stored as the map's Lifts bytes, one selected lift number
    /// per byte, which is how the driver (062's ProtocolLib) reads them (the non-zero bytes).
    /// </summary>
    public partial class DopClearanceMap : UserControlBase
    {
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register(
            "InitiallyExpanded", typeof(bool), typeof(DopClearanceMap), new UIPropertyMetadata(false));

        private readonly DopClearanceLandingMatrixLite _dopClearanceLite;
        private readonly ObservableCollection<DopClearanceLandingMatrixMapLite> _mapList = new ObservableCollection<DopClearanceLandingMatrixMapLite>();
        private readonly ObservableCollection<string> _liftNumbers = new ObservableCollection<string>(Enumerable.Range(1, 8).Select(n => n.ToString()));

        /// <summary>dopClearanceLite must not be null: Loaded and SaveDetails read its Container.</summary>
        public DopClearanceMap(bool expanded, DopClearanceLandingMatrixLite dopClearanceLite)
        {
            InitializeComponent();
            _dopClearanceLite = dopClearanceLite;
            InitiallyExpanded = expanded;
            Loaded += DopClearanceMap_Loaded;
        }

        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        /// <summary>The rows shown in the grid.</summary>
        public ObservableCollection<DopClearanceLandingMatrixMapLite> MapList { get { return _mapList; } }

        /// <summary>The lift numbers offered in each row's lift box.</summary>
        public ObservableCollection<string> LiftNumbers { get { return _liftNumbers; } }

        public override void Initialize(IAppServices appServices, string uniqueInstance, System.Data.DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>Fills the grid once from the stored maps, each row's lift box from its Lifts bytes.</summary>
        private void DopClearanceMap_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= DopClearanceMap_Loaded;
            if (_dopClearanceLite == null || _dopClearanceLite.State == ObjectState.New)
            {
                return;
            }

            foreach (var item in _dopClearanceLite.Container.ToCollection())
            {
                var map = item as DopClearanceLandingMatrixMapLite;
                if (map != null)
                {
                    byte[] lifts = map.Lifts as byte[] ?? new byte[0];
                    map.SelectedItems = new ObservableCollection<string>(lifts.Where(b => b != 0).Select(b => b.ToString()));
                    _mapList.Add(map);
                }
            }
        }

        /// <summary>Adds a row for each default landing matrix picked in the selector.</summary>
        private void AddRow(object sender, RoutedEventArgs e)
        {
            var winSelector = new ObjectSelectorWindow(new[] { typeof(DefaultLandingMatrixLite) }, true);
            if (winSelector.ShowDialog() == true)
            {
                foreach (var selected in winSelector.SelectedObjectList.OfType<CoreDSO>())
                {
                    int landingMatrixId;
                    int.TryParse(Convert.ToString(selected["ObjectID"]), out landingMatrixId);
                    _mapList.Add(new DopClearanceLandingMatrixMapLite
                    {
                        LandingMatrixID = landingMatrixId,
                        CallType = 0,
                        Priority = 0,
                        SelectedItems = new ObservableCollection<string>()
                    });
                }
            }
        }

        private void DeleteRow(object sender, RoutedEventArgs e)
        {
            var selected = MapGridView.SelectedItem as DopClearanceLandingMatrixMapLite;
            if (selected != null)
            {
                _mapList.Remove(selected);
            }
        }

        /// <summary>
        /// The host's save: every stored map of the clearance is marked for deletion and each grid row is added
        /// anew (landing matrix, call type, priority, and the selected lifts as Lifts bytes). Always true.
        /// </summary>
        internal bool SaveDetails(CoreDSO dso)
        {
            foreach (var item in _dopClearanceLite.Container.ToCollection())
            {
                var map = item as DopClearanceLandingMatrixMapLite;
                if (map != null)
                {
                    map.MarkForDeletion(true, false);
                }
            }

            foreach (var row in _mapList)
            {
                byte[] lifts = (row.SelectedItems ?? new ObservableCollection<string>())
                    .Select(s => { byte liftNumber; return byte.TryParse(s, out liftNumber) ? liftNumber : (byte)0; })
                    .Where(b => b != 0)
                    .ToArray();
                _dopClearanceLite.Container.Add(new DopClearanceLandingMatrixMapLite
                {
                    LandingMatrixID = row.LandingMatrixID,
                    CallType = row.CallType,
                    Priority = row.Priority,
                    Lifts = lifts
                });
            }

            return true;
        }
    }
}
