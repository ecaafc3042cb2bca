/*
 * Checks that the virtual keypad's partition action handler turns arm and disarm calls into
 * requests captured by the connection engine, and that the timeout watcher fires an item added
 * right after the watcher is created. Each handler test resets the shared ClientServerConnection
 * singleton through NewHandler, so Sent holds only that test's request. The panel's ObjectID and
 * the handler's Pin are then read back from the captured event args.
 */
using System.Linq;
using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using Xunit;

namespace Integrations.Tests
{
    /// <summary>ITV2 virtual keypad (141): key presses on the partition buttons become arm/disarm
    /// requests sent to the server through the client interface engine's Notify.</summary>
    public class VirtualKeypadTests
    {
        private static ITV2VirtualKeyPadImp.VkPartitionActionHandler NewHandler()
        {
            // Sent is shared static state, so resetting it must come before each test acts.
            // Without the reset, Single() would fail on requests left over from earlier tests.
            ClientServerConnection.Reset();
            var panel = new DataServiceObject();
            panel["ObjectID"] = 7;
            return new ITV2VirtualKeyPadImp.VkPartitionActionHandler(panel) { Pin = "1234" };
        }

        [Fact]
        public void ArmButtonSendsPartitionArmWithModePinAndPanel()
        {
            var handler = NewHandler();

            // The mode is passed as the string "AwayArm", and the assertion below expects it to
            // come out as PartitionArmedStateEnum.AwayArm.
            handler.ArmPartition("AwayArm", 2);

            var args = Assert.IsType<PartitionArmEventArgs>(ClientServerConnection.Instance.Engine.Sent.Single().Value);
            Assert.Equal(7, args.ObjectId);
            Assert.Equal(2, args.PartitionNumber);
            Assert.Equal("1234", args.AccessCode);
            Assert.Equal(PartitionArmedStateEnum.AwayArm, args.ArmMode);
        }

        [Fact]
        public void ArmWithDisarmModeSendsDisarmRequest()
        {
            var handler = NewHandler();

            // A Disarm mode passed to ArmPartition produces PartitionDisarmEventArgs instead of
            // arm args.
            handler.ArmPartition(PartitionArmedStateEnum.Disarm, 3);

            var args = Assert.IsType<PartitionDisarmEventArgs>(ClientServerConnection.Instance.Engine.Sent.Single().Value);
            Assert.Equal(3, args.PartitionNumber);
            Assert.Equal("1234", args.AccessCode);
        }

        [Fact]
        public void TimeOutWatcherFiresAnItemAddedRightAfterItIsMade()
        {
            // Fifty fresh watchers give the add-right-after-creation path many chances to miss its
            // item.
            for (int i = 0; i < 50; i++)
            {
                var watcher = new ITV2VirtualKeyPadImp.TimeOutWatcher();
                var fired = new System.Threading.ManualResetEventSlim();
                watcher.AddToTimeOutWatcher("due", 20, (data, id) => fired.Set());

                // A two-second wait leaves a wide margin over the item's timeout of 20.
                Assert.True(fired.Wait(2000), "watcher " + i + " never fired");
                watcher.StopTimeOutManager();
            }
        }
    }
}
