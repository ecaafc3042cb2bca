using System;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.ElevatorOperationInterface
{
    [AttributeUsage(AttributeTargets.All)]
    public class ElevatorOperationTypeAttribute : Attribute
    {
        /// <summary>
        /// This property is used to get/set and validate the elevator operation attribute type
        /// </summary>
        public Type OperationTypeAttribute { get; set; }

        /// <summary>
        /// The constructor initializes the elevator operation attribute
        /// </summary>
        /// <param name="type">Elevator Operation Attribute type</param>
        public ElevatorOperationTypeAttribute(Type type)
        {
            // A null type is ignored, leaving OperationTypeAttribute null, so readers of the
            // attribute must allow for it.
            if (type != null)
            {
                OperationTypeAttribute = type;
            }
        }
    }
}
