using System.ServiceProcess;

namespace OTISElevatorDriverService
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            // Blocks here dispatching service control requests until the service stops.
            ServiceBase.Run(new ServiceBase[] { new WindowsService() });
        }
    }
}
