/*
 * Keeps an array of zone rows for binding. It builds the array from GetZones at construction and
 * rebuilds it from the List<IZone> passed as the sender of each UpdateUi. The constructor builds
 * first, then subscribes, then records the current thread as the UI thread. Rebuilds run
 * synchronously on that thread's dispatcher before ZoneStatusRows is announced. Every rebuild
 * creates new row objects instead of updating the existing ones. PageIndex and NumberOfPages are
 * plain notifying values that nothing here sets.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;

using System.Runtime.CompilerServices;
using BRAVEBEX.Intrusion.Common.Interfaces;

namespace BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad
{
    public class ZoneStatusViewModel : INotifyPropertyChanged
    {
        private readonly IVkZoneUiHandler _uiHandler;
        private readonly IVkZoneActionHandler _actionHandler;
        private Thread uiThread;
        private int _numberOfPages;
        private int _pageIndex;

        public ZoneStatusViewModel(IVkZoneUiHandler uiHandler, IVkZoneActionHandler actionHandler)
        {
            _uiHandler = uiHandler;
            _actionHandler = actionHandler;
            SetZoneRows();
            
            
            _uiHandler.UpdateUi += _uiHandler_UpdateUi;

            uiThread = System.Windows.Threading.Dispatcher.CurrentDispatcher.Thread;
        }

        /// <summary>
        /// A sender that is not a List&lt;IZone&gt; replaces the rows with an empty array and
        /// announces that on the calling thread. A valid list is rebuilt on the UI dispatcher. The
        /// announcement is made even when no dispatcher was found and the old rows remain.
        /// </summary>
        private void _uiHandler_UpdateUi(object sender, EventArgs e)
        {
            var list = sender as List<IZone>;

            if (list == null)
            {
                ZoneStatusRows = new ZoneStatusRowsViewModel[0];
                NotifyPropertyChanged("ZoneStatusRows");
                return;
            }
            var dispatcher = System.Windows.Threading.Dispatcher.FromThread(uiThread);
            if (dispatcher != null)
                dispatcher.Invoke(
                    () =>
                    {
                        ZoneStatusRows = new ZoneStatusRowsViewModel[list.Count];

                        for (int i = 0; i < list.Count; i++)
                        {
                            ZoneStatusRows[i] = new ZoneStatusRowsViewModel(list[i], _actionHandler);
                        }
                    });
            NotifyPropertyChanged("ZoneStatusRows");
        }
        /// <summary>
        /// A subscriber whose target is a DispatcherObject owned by another thread gets a queued
        /// DataBind-priority call. All other subscribers are called synchronously on the current
        /// thread.
        /// </summary>
        private void NotifyPropertyChanged(string property)
        {
            var handler = PropertyChanged;
            if (handler == null)
                return;
            Delegate[] dels = handler.GetInvocationList();

            foreach (Delegate del in dels)
            {
                var syncInvoke = del.Target as System.Windows.Threading.DispatcherObject;
                if (syncInvoke != null && !syncInvoke.CheckAccess())
                {
                    syncInvoke.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.DataBind, del, this, new PropertyChangedEventArgs(property));
                }
                else
                {
                    del.DynamicInvoke(this, new PropertyChangedEventArgs(property));
                }
            }
        }

        /// <summary>
        /// Builds one row per zone in GetZones order. It raises no notification, which at
        /// construction time has no subscribers to reach.
        /// </summary>
        private void SetZoneRows()
        {
            var zones = _uiHandler.GetZones();
            ZoneStatusRows = new ZoneStatusRowsViewModel[zones.Length];

            for (int i = 0; i < zones.Length; i++)
            {
                ZoneStatusRows[i] = new ZoneStatusRowsViewModel(zones[i], _actionHandler);
            }
        }
        public ZoneStatusRowsViewModel[] ZoneStatusRows { get; set; }
       


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Unlike NotifyPropertyChanged, this raises the event directly on the calling thread, so
        /// the page properties are never marshalled to a dispatcher.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }

        public int PageIndex
        {
            get { return _pageIndex; }
            set
            {

                _pageIndex = value;
                OnPropertyChanged("PageIndex");
            }
        }

        public int NumberOfPages
        {
            get { return _numberOfPages; }
            set
            {
                _numberOfPages = value;
                OnPropertyChanged("NumberOfPages");
            }
        }


        public object SelectedItem { get; set; }
    }
}
