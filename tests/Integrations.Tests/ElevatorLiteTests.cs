using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects;
using BRAVEBEX.Enterprise.Objects.BelriBex;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using Xunit;

namespace Integrations.Tests
{
    /// <summary>
    /// Veldadex WPF add-ins 089, 090: the lite rules their edit screens' saves rest on, over the
    /// in-memory data service. The screens themselves are WPF and are followed through the code, not run.
    /// </summary>
    public class ElevatorLiteTests
    {
        private static ClientServerConnection Data => ClientServerConnection.Instance;

        public ElevatorLiteTests() { ClientServerConnection.Reset(); }

        /// <summary>
        /// The elevator editor (090) stores "neither Open nor Lock" as the lite's None; the driver (063) must read
        /// it on the elevator system object as Specific, the disconnected landing matrix.
        /// </summary>
        [Fact]
        public void ElevatorEditorsNoLockChoiceReachesTheSystemAsTheSpecificMask()
        {
            var lite = new ElevatorLite(new CoreDSO(new VeldadexCCUREES { Name = "Tower A" }));

            lite.GlobalDisconnectedMaskID = Definitions.DOPDisconnectLock.None;
            var saved = (VeldadexCCUREES)lite.GetCoreDso().ToDataServiceObject();
            Assert.Equal(BRAVEBEX.Enterprise.Common.ElevatorObjects.DOPDisconnectLock.Specific, saved.GlobalDisconnectedMaskID);

            lite.GlobalDisconnectedMaskID = Definitions.DOPDisconnectLock.Lock;
            saved = (VeldadexCCUREES)lite.GetCoreDso().ToDataServiceObject();
            Assert.Equal(BRAVEBEX.Enterprise.Common.ElevatorObjects.DOPDisconnectLock.Lock, saved.GlobalDisconnectedMaskID);
        }

        /// <summary>
        /// The DOP clearance map grid (089) shows each row's landing matrix by the name of the stored default
        /// landing matrix whose ObjectID the row holds; an ID with no matrix shows nothing.
        /// </summary>
        [Fact]
        public void DopClearanceMapRowShowsItsDefaultLandingMatrixByName()
        {
            var lobby = new VeldadexESDefaultLandingMatrix { Name = "Lobby only" };
            Data.PersistObject(lobby);
            Data.PersistObject(new VeldadexESDefaultLandingMatrix { Name = "All floors" });

            var row = new DopClearanceLandingMatrixMapLite { LandingMatrixID = lobby.ObjectID };
            Assert.Equal("Lobby only", row.LandingMatrixName);

            row.LandingMatrixID = 9999;
            Assert.Equal(string.Empty, row.LandingMatrixName);
        }

        /// <summary>
        /// The elevator action list (056) shows the action of an action's first item; a first item with no action
        /// stored shows "NoneSelected" instead of failing the column.
        /// </summary>
        [Fact]
        public void ActionListShowsNoneSelectedForAFirstItemWithNoActionStored()
        {
            var action = new BRAVEBEX.Enterprise.VeldadexDataServiceObjects.VeldadexElevatorAction { Name = "Lobby hours" };
            Data.PersistObject(action);
            var item = new BRAVEBEX.Enterprise.VeldadexDataServiceObjects.VeldadexElevatorActionItems { ParentObjectID = action.ObjectID, DeviceType = "Floor" };
            item["ActionID"] = null; // the nullable column as the database gives it back with nothing stored
            Data.PersistObject(item);

            Assert.Equal("NoneSelected", new VeldadexActionLite(new CoreDSO(action)).ActionName);
        }
    }
}
