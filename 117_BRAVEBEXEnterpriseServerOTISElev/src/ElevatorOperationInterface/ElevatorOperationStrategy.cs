namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.ElevatorOperationInterface
{
    /// <summary>
    /// Each elevator operation derives from this and receives the raw packet plus a caller-supplied
    /// argument.
    /// </summary>
    public abstract class ElevatorOperationStrategy
    {
        /// <summary>
        /// This abstract method is used to process a particular elevator operation 
        /// </summary>
        /// <param name="packet">Elevator Operation data packet</param>
        /// <param name="obj">Elevator Operation object</param>
        public abstract void ProcessElevatorOperation(byte[] packet, object obj);
    }
}
