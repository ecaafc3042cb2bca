using System;
using System.Globalization;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.GalaxyCommands
{
    /// <summary>
    /// This class marks the panel synchronization as complete.
    /// This event will be called after complete journal synchronization.
    /// </summary>
    internal class SynchronizationCompleteJournal: ICommand
    {
        #region Private Member Variables

        private readonly Panel _panel;
        private readonly GalaxyPanelController _controller;
        #endregion

        #region Constructor

        /// <summary>
        /// Synchronization complete journal message constructor function
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="controller"></param>
        public SynchronizationCompleteJournal(Panel panel, GalaxyPanelController controller)
        {
            _panel = panel;
            this._controller = controller;
        }
        #endregion

        #region ICommand Members

        /// <summary>
        /// For IComand member Process, This function is called once journal is synchronized for panel, after completing all journal.
        /// This function sets the synchronization status and time of the panel and journals the completed status.
        /// </summary>
        public void Process()
        {
            // The status is set first, then the time, then the journal entry. A failure in one
            // step leaves the later steps undone.
            try
            {
                //Set synchronization status to complete in panel
                ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.SetSynchronizationStatus(
                    _panel.ObjectKey, PanelSynchronizeStatus.Synchronized);

                // Only ArgumentException is caught here; any other exception escapes after the
                // finally block has run.
                ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.SetLastSynchronizeTime(
                    _panel.ObjectKey);

                GalaxyServerComponent.IntrusionFrameworkJournalHelper.JournalPanelSynchronizationStatusActivity(_panel, PanelSynchronizeStatus.Synchronized);
            }
            catch (ArgumentException exception)
            {
                GalaxyServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture,
                   "Exception: SynchronizationComplete.Process().Exception Details: {0}",
                   exception.Message));
            }
            finally
            {
                // The finally block always clears the controller's current operation, so the
                // controller is freed even when persisting the status failed.
                this._controller.OperationComplete = true;
                this._controller.CurrentOperation = OperationEnums.Unknown;
                if (ProcessingCompleted != null)
                {
                    ProcessingCompleted(this, new CommandEventArguments(false, 0, 0, 
                        this.QueueIdentifier));
                }
            }
        }

        /// <summary>
        /// For IComand member QueueIdentifie
        /// </summary>
        public int QueueIdentifier { get; set; }

        /// <summary>
        /// For IComand member Timeout
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// For IComand member RetryCount
        /// </summary>
        public int RetryCount { get; set; }

        public event EventHandler<CommandEventArguments> ProcessingCompleted;
        #endregion

    }
}
