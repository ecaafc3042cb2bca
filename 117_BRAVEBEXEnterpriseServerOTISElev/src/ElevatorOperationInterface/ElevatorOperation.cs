namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.ElevatorOperationInterface
{
    /// <summary>
    /// This is an Facade class to call the Elevator Operation process logic using a specified operation class.
    /// </summary>
    class ElevatorOperation
    {
        private readonly ElevatorOperationStrategy _strategy;
                
        /// <summary>
        /// Used to initialize the Elevator operation Strategy
        /// </summary>
        /// <param name="strategy">Is an instance of Elevator Operation by inheriting the ElevatorOperationStrategy abstract class</param>
        public ElevatorOperation(ElevatorOperationStrategy strategy)
        {
            // Not checked for null, so a null strategy fails only when a packet is processed.
            _strategy = strategy;
        }

        /// <summary>
        /// This is used to call the Elevator operation strategy 
        /// </summary>
        /// <param name="packet">Data packet to be processed</param>
        /// <param name="arg">Users arguments to process the data packet</param>
        public void SetProcessDeviceDataStrategy(byte[] packet, object arg)
        {
            // The packet and argument go to the strategy unchanged; any validation belongs to the
            // strategy.
            _strategy.ProcessElevatorOperation(packet, arg);
        }
    }
}
