/*
 * Installer found by install tools through RunInstaller. Its constructor makes the installed
 * service depend on the server component framework service, which it finds by exact service name,
 * when that service exists on the machine.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace PelvoLia
{
    [RunInstaller(true)]
    public partial class WindowsInstaller : Installer
    {
        public WindowsInstaller()
        {
            InitializeComponent();
            string[] strList = new string[1];

            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController controller in services)
            {
                if (controller.ServiceName == "CrossFireServerComponentFramework")
                {
                    strList[0] = controller.ServiceName;
                    break;
                }
            }
            // The slot stays null when no service matched, so no dependency is set.
            if (strList[0] != null)
            {
                serviceInstaller.ServicesDependedOn = strList;
            }
        }
    }
}
