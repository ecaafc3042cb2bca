using System;
using System.Linq;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using IntrusionLiteObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using Xunit;

namespace Integrations.Tests
{
    /// <summary>
    /// 126's ITV2 lite objects over the ITV2 data-service objects (137/139), as the ITV2 add-ins use them:
    /// a stored output read into its lite, edited through the lite and written back.
    /// </summary>
    public class IntrusionLiteTests
    {
        private static ClientServerConnection Data => ClientServerConnection.Instance;

        private static Itv2CCureOutput Reload(int objectId)
        {
            return ((DataServiceCollection)Data.FindCollection(typeof(Itv2CCureOutput), "ObjectID = ?", new object[] { objectId }))
                .Cast<Itv2CCureOutput>().Single();
        }

        [Fact]
        public void StoredOutputIsReadAndEditedThroughItsLiteAndWrittenBack()
        {
            string name = "ITV2 output " + Guid.NewGuid();
            var panel = (Itv2CCurePanel)Data.CreateObject(typeof(Itv2CCurePanel));
            panel.Name = "ITV2 panel " + Guid.NewGuid();
            panel.HostIPAddress = "127.0.0.1";
            Data.PersistObject(panel);

            var stored = (Itv2CCureOutput)Data.CreateObject(typeof(Itv2CCureOutput));
            stored.Name = name;
            stored.DeviceID = panel.ObjectID;
            stored.OutputNumber = 1;    // not the main bell (0), whose type is fixed
            stored.ITV2OutputType = ITV2OutputTypeEnum.ArmedStatus;
            stored.IsOption1 = true;
            Data.PersistObject(stored);

            var lite = new Itv2OutputLite(new CoreDSO(Reload(stored.ObjectID)));
            Assert.Equal(name, lite.Name);
            Assert.Equal(Itv2OutputTypeLiteEnum.ArmedStatus, lite.ITV2OutputType);
            Assert.True(lite.IsOption1);
            Assert.False(lite.IsOption2);

            lite.Name = name + " edited";
            lite.ITV2OutputType = Itv2OutputTypeLiteEnum.CommandOutput2;
            lite.IsOption1 = false;
            lite.IsOption2 = true;
            Data.PersistObject(lite.GetCoreDso().ToDataServiceObject());

            var reloaded = Reload(stored.ObjectID);
            Assert.Equal(name + " edited", reloaded.Name);
            Assert.Equal(ITV2OutputTypeEnum.CommandOutput2, reloaded.ITV2OutputType);
            Assert.False(reloaded.IsOption1);
            Assert.True(reloaded.IsOption2);
        }

        [Fact]
        public void OutputWithoutStoredTypeReadsAsNullPgmLikeTheServerObject()
        {
            var lite = new Itv2OutputLite(new CoreDSO(new Itv2CCureOutput()));
            Assert.Equal(Itv2OutputTypeLiteEnum.NullPGM, lite.ITV2OutputType);
        }

        // The virtual keypad's output button (046's row reads AllowedAction, 141's handler sends it) toggles the output.
        [Theory]
        [InlineData(OutputActiveStatusEnum.Inactive, typeof(BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.ActivateOutputEventArgs))]
        [InlineData(OutputActiveStatusEnum.Active, typeof(BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.DeactivateOutputEventArgs))]
        public void KeypadOutputButtonSendsTheActionOppositeToTheOutputsState(OutputActiveStatusEnum status, Type sent)
        {
            ClientServerConnection.Reset();
            var partition = (Itv2IntrusionPartition)Data.CreateObject(typeof(Itv2IntrusionPartition));
            partition.GroupNumber = 1;
            Data.PersistObject(partition);
            var output = (Itv2IntrusionOutput)Data.CreateObject(typeof(Itv2IntrusionOutput));
            output.DeviceID = 7;
            output.ITV2OutputType = ITV2OutputTypeEnum.CommandOutput2;
            output.ActiveStatus = status;
            Data.PersistObject(output);
            var panel = new DataServiceObject();
            panel["ObjectID"] = 7;

            BRAVEBEX.Intrusion.Common.Interfaces.ActivateDeactivate action;
            Enum.TryParse(output.AllowedAction, true, out action);
            new BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPadImp.CommandOutputActionHandler(panel).ActivateDeactivateOuput(output.OutputID, action);

            Assert.IsType(sent, Data.Engine.Sent.Single().Value);
        }

        // A partition's account number is its panel's; a partition with no panel reads 0.
        [Fact]
        public void PartitionAccountNumberIsItsPanelsAndZeroWithoutAPanel()
        {
            var panel = (Itv2CCurePanel)Data.CreateObject(typeof(Itv2CCurePanel));
            panel.Name = "ITV2 panel " + Guid.NewGuid();
            panel.HostIPAddress = "127.0.0.1";
            panel.PanelAccountNumber = "000000004321";
            Data.PersistObject(panel);
            var partition = (Itv2CCurePartition)Data.CreateObject(typeof(Itv2CCurePartition));
            partition.Name = "ITV2 partition " + Guid.NewGuid();
            partition.DeviceID = panel.ObjectID;
            Data.PersistObject(partition);

            var stored = ((DataServiceCollection)Data.FindCollection(typeof(Itv2CCurePartition), "ObjectID = ?", new object[] { partition.ObjectID }))
                .Cast<Itv2CCurePartition>().Single();
            Assert.Equal(4321, new Itv2PartitionLite(new CoreDSO(stored)).AccountNumber);
            Assert.Equal(0, new Itv2PartitionLite(new CoreDSO(new Itv2CCurePartition())).AccountNumber);
        }

        // The ITV2 edit screens (023 040 127 128 129 131) refuse a save, and the panel screen locks its
        // sections, while the panel's SynchronizationStatus, read as the lite enum, is Synchronizing or
        // StartSynchronization; the server (144) writes that field as PanelSynchronizeStatus.
        [Theory]
        [InlineData(PanelSynchronizeStatus.Synchronizing, SynchronizationStatusLiteEnum.Synchronizing)]
        [InlineData(PanelSynchronizeStatus.StartSynchronization, SynchronizationStatusLiteEnum.StartSynchronization)]
        [InlineData(PanelSynchronizeStatus.Synchronized, SynchronizationStatusLiteEnum.Synchronized)]
        public void PanelSynchronizationTheServerWritesIsReadAsTheStateTheEditScreensCheck(PanelSynchronizeStatus written, SynchronizationStatusLiteEnum read)
        {
            var panel = (Itv2CCurePanel)Data.CreateObject(typeof(Itv2CCurePanel));
            panel.Name = "ITV2 panel " + Guid.NewGuid();
            panel.HostIPAddress = "127.0.0.1";
            panel.SynchronizationStatus = written;
            Data.PersistObject(panel);

            var stored = ((DataServiceCollection)Data.FindCollection(typeof(Itv2CCurePanel), "ObjectID = ?", new object[] { panel.ObjectID }))
                .Cast<Itv2CCurePanel>().Single();
            var dso = new CoreDSO(stored);
            Assert.Equal(read, (SynchronizationStatusLiteEnum)dso["SynchronizationStatus"]);
            Assert.Equal(read, new Itv2PanelLite(dso).SynchronizationStatus);
        }
    }
}
