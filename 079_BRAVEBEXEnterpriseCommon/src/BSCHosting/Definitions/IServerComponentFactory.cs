/*
 * Describes what a server component host needs: name and installer strings, plus a method that
 * builds the component instance.
 */
using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.Common.BSCHosting.Definitions
{
    public interface IServerComponentFactory
    {
        string ClassName { get; }

        string ServiceName { get; }

        string InstallerDisplayName { get; }

        string InstallerDescription { get; }

        string InstallerServiceName { get; }

       
        ServerComponent CreateServerComponent();

    }
}
