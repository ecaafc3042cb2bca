/*
 * Queued command that loads every zone stored for one device, found by the integer id given at
 * construction, and applies scheduled actions to them through
 * ITV2ActionObject.DoAction4ScheduleOnZones. The controller is used only for the panel name in the
 * exception log. Errors are logged and swallowed, and ProcessingCompleted is always raised with no
 * response expected.
 */
using System;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2Commands.ScheduledActionCommands
{
    internal class ZoneScheduledActionCommand : ICommand
    {
        private readonly Itv2PanelController _controller;
        /// <summary>
        /// Used as the device id in the zone lookup, unlike the GUID keys that the output and
        /// partition commands use.
        /// </summary>
        private int _panelObjectId;
        internal ZoneScheduledActionCommand(Itv2PanelController controller, int panelObjectId)
        {
            _controller = controller;
            _panelObjectId = panelObjectId;
        }

        public void Process()
        {
            try
            {
                var zones = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindAllZoneBasedOnDeviceId(_panelObjectId);

                // A null or empty lookup result skips the action call entirely, so
                // DoAction4ScheduleOnZones never receives an empty array from here.
                if(zones!=null && zones.Length!=0)
                     ITV2ActionObject.DoAction4ScheduleOnZones(zones);
            }

            catch (Exception ex)
            {
                Utility.LogException(ex, "ZoneScheduledActionCommand : Process()", _controller.LocalPanel.Name);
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
        public int Timeout { get; set; }
        public int RetryCount { get; set; }

        public event EventHandler<CommandEventArguments> ProcessingCompleted;
    }
}
