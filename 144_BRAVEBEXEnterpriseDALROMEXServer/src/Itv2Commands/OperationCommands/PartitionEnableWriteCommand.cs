/*
 * Queued command that writes a partition's enable or disable state to a panel. It delegates to
 * Itv2PartitionController.WritePartitionEnableStatusToPanel, passing the panel, partition and flag
 * captured at construction. Any exception is logged under the panel's name rather than propagated.
 * ProcessingCompleted is raised in every case, with no response expected and with this command's
 * QueueIdentifier.
 */
using System;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2Commands.OperationCommands
{
    internal class PartitionEnableWriteCommand : ICommand
    {
        private Itv2IntrusionPanel _itv2PanelObject;
        private Itv2IntrusionPartition _itv2IntrusionPartition;
        /// <summary>
        /// True requests enabling the partition and false requests disabling it; the value is
        /// passed through unchanged.
        /// </summary>
        private bool _isEnable;
        internal PartitionEnableWriteCommand(Itv2IntrusionPanel itv2PanelObject, Itv2IntrusionPartition itv2IntrusionPartition, bool isEnable)
        {
            _isEnable = isEnable;
            _itv2IntrusionPartition = itv2IntrusionPartition;
            _itv2PanelObject = itv2PanelObject;
        }
        public void Process()
        {
            try
            {
                Itv2PartitionController.WritePartitionEnableStatusToPanel(_itv2PanelObject, _itv2IntrusionPartition,
                    _isEnable);
            }

            catch (Exception ex)
            {
                Utility.LogException(ex, "PartitionEnableWriteCommand : Process()", _itv2PanelObject.Name);
            }

            finally
            {
                if (ProcessingCompleted != null)
                {
                    ProcessingCompleted(this,
                        new CommandEventArguments(false, 0, 0, QueueIdentifier));
                }
            }
        }

        public int QueueIdentifier { get; set; }
        /// <summary>
        /// Timeout and RetryCount are only stored; Process reads neither of them.
        /// </summary>
        public int Timeout { get; set; }
        public int RetryCount { get; set; }

        public event EventHandler<CommandEventArguments> ProcessingCompleted;
    }
}
