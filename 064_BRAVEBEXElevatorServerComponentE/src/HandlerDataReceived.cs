/*
 * Declares a callback signature that receives a byte buffer and a size from an IP address.
 */
namespace BRAVEBEX.Elevator.ServerComponent.ElleTia
{
    public delegate void HandlerDataReceived(string IPAddress, byte[] rxData, int size);
}
