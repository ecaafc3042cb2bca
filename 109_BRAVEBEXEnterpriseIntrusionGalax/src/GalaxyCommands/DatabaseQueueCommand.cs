/*
 * Queue work item that hands a command type, a panel and a value dictionary to the business
 * layer's ProcessData when a queue processor runs it. Process writes trace lines before and after
 * that call. It writes any exception to the trace log instead of rethrowing. It always raises
 * ProcessingCompleted from its finally block with this item's QueueIdentifier.
 */
using System;
using System.Globalization;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using GalaxyProtocolLibrary.Common;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.GalaxyCommands
{
    internal class DatabaseQueueCommand:ICommand
    {
        #region Private Member Variables
        private readonly CommandType _commandIdentifier;
        private readonly GalaxyLocalPanel _panel;
        private readonly System.Collections.Generic.Dictionary<string, object> _values;
        private readonly GalaxyPanelController _controller;
        #endregion

        #region Internal Constructor
        /// <summary>
        /// Stores references only. The dictionary is not copied, so entries the caller changes
        /// before Process runs are seen by ProcessData.
        /// </summary>
        internal DatabaseQueueCommand(CommandType commandIdentifier, GalaxyLocalPanel panel, System.Collections.Generic.Dictionary<string, object> values,GalaxyPanelController controller)
        {
            _commandIdentifier = commandIdentifier;
            _panel = panel;
            _values = values;
            _controller = controller;
        }
        #endregion

        #region ICommand Members

        /// <summary>
        /// For IComand member Process
        /// </summary>
        public void Process()
        {
            try
            {
                // The Added and Finished lines bracket ProcessData. An Added line with no matching
                // Finished line means the call threw, and the exception line follows it.
                GalaxyServerHelper.WriteTraceLog(string.Format("Processing database queue message Added: {0}", _commandIdentifier));

                ServerComponentKnownObjects.Instance.GalaxyBusinesslayerProvider.ProcessData(_commandIdentifier,
                            _panel, _values);

                GalaxyServerHelper.WriteTraceLog(string.Format("Processing database queue message Finished: {0}", _commandIdentifier));
            }
            catch (Exception exception)
            {
                GalaxyServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture,
                              "Exception: DatabaseQueueCommand : Process().  Exception Details: {0}",
                              exception.Message));
            }
            finally
            {
                //called on processing complete to signal the QueueProcessor internal threads
                if (ProcessingCompleted != null)
                {
                    // Raised whether ProcessData succeeded or threw; the arguments are the same in
                    // both cases.
                    ProcessingCompleted(this, new CommandEventArguments(false, 0, 0,
                                                                           QueueIdentifier));
                }
            }
        }

        /// <summary>
        /// For IComand member Timeout
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// For IComand member ProcessingCompleted
        /// </summary>
        public event EventHandler<CommandEventArguments> ProcessingCompleted;

        /// <summary>
        /// For IComand member QueueIdentifier
        /// </summary>
        public int QueueIdentifier { get; set; }

        /// <summary>
        /// For IComand member RetryCount
        /// </summary>
        public int RetryCount { get; set; }

        #endregion
    }
}
