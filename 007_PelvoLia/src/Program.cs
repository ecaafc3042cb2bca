/*
 * Entry point that hands one WindowsService instance to the service control manager, which runs it
 * until it stops.
 */
using System.ServiceProcess;

namespace PelvoLia
{
    static class Program
    {
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new WindowsService() 
			};
            ServiceBase.Run(ServicesToRun);
        }
    }
}
