using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using ITV2ProtocolLibrary;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.PanelOperations
{
    /// <summary>
    /// Writes a panel configuration (the 001 import/export model: zones, outputs, partitions) to the
    /// panel: enters configuration mode with the panel's installer code, writes the zone definitions
    /// and output types of the enabled items, and leaves configuration mode. Used to synchronize the
    /// server's configuration to the panel and to import a configuration file (isImport).
    /// </summary>
    internal class ImportConfiguration : IOperation
    {
        private readonly Itv2PanelController _controller;
        private readonly Panel _configuration;
        private readonly bool _isImport;

        internal ImportConfiguration(Itv2PanelController controller, Panel configuration, bool isImport)
        {
            _controller = controller;
            _configuration = configuration;
            _isImport = isImport;
        }

        public void Send()
        {
            var panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(_controller.LocalPanel.ObjectId);
            if (panel == null || _configuration == null)
            {
                return;
            }

            string protocolType = panel.ProtocolType.ToString();
            var writer = new ConfigurationWrite(_controller);
            writer.PrepareAndSendEnterConfig(panel.InstallerCode);

            // A zone whose stored definition is no panel code (one the server never read: int.MinValue, or
            // its own Unknown) is left as it is on the panel.
            var zoneDefinitions = (_configuration.Zones ?? new List<Zone>())
                .Where(zone => zone != null && zone.IsEnabled && zone.Configuration != null && Enum.IsDefined(typeof(ZoneDefinitions), zone.Configuration.ZoneType))
                .GroupBy(zone => zone.Configuration.ZoneNumber)
                .ToDictionary(group => group.Key, group => (ZoneDefinitions)group.First().Configuration.ZoneType);
            if (zoneDefinitions.Count > 0)
            {
                writer.WriteZoneDefinitions(zoneDefinitions, protocolType);
            }

            var outputTypes = (_configuration.Outputs ?? new List<Output>())
                .Where(output => output != null && output.IsEnabled && output.Configuration != null)
                .GroupBy(output => output.Configuration.OutputNumber)
                .ToDictionary(group => group.Key, group => (OutputTypes)group.First().Configuration.OutputType);
            if (outputTypes.Count > 0)
            {
                writer.WriteOutputTypes(outputTypes, protocolType);
            }

            writer.PrepareAndSendExitConfig();
            if (!_isImport)
            {
                // A synchronization to the panel ends as one from the panel does: Synchronized once the writes are sent.
                _controller.SendStatusCommand(panel, new[] { "SynchronizationStatus", "LastSynchronizeTime" }, new object[] { PanelSynchronizeStatus.Synchronized, DateTime.Now });
                _controller.SendJournalCommand(panel);
            }
            ITV2ServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture,
                "ImportConfiguration.Send: {0} zone definitions and {1} output types sent to panel '{2}' ({3})",
                zoneDefinitions.Count, outputTypes.Count, panel.Name, _isImport ? "import" : "synchronize to panel"));
        }
    }
}
