/*
 * Plain data holders. LandingMatrixList keeps three integers, and its constructor sets
 * ConnectedMatrix and CallType to 0. DummyClass keeps three string columns.
 */
namespace BRAVEBEX.Enterprise.Elevator.Veldadex.DirectElevatorAddin
{
    public class LandingMatrixList
    {
        private int _disconnectedMatrix;

        public LandingMatrixList()
        {
            ConnectedMatrix = 0;
            CallType = 0;
        }

        public int CallType { get; set; }

        public int ConnectedMatrix { get; set; }

        public int DisconnectedMatrix
        {
            get { return _disconnectedMatrix; }
            set { _disconnectedMatrix = value; }
        }        

    }
    /// <summary>
    /// DirectElevatorDoorMap's ButtonBase_OnClick adds new instances to its private collection.
    /// </summary>
    public class DummyClass
    {
        public string Column1 { get; set; }
        public string Column2 { get; set; }
        public string Column3 { get; set; }
        
    }

}
