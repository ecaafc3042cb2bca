/*
 * Reads install locations from HKLM registry values and returns null when the key or value is
 * missing. setserverInstallPath also stops two services after reading its path, waiting without a
 * time limit for each one to reach Stopped. StopPausedOrPending handles the paused and
 * transitional states. Any exception, including one from the service calls, is swallowed, and the
 * path that was already read is still returned.
 */
using Microsoft.Win32;
using System;
using System.ServiceProcess;
using System.Threading;

namespace IntrusionComponentClean
{
    public class Utility
    {
        public string setCcureClientPath()
        {
            string ccurespath = null;
            string CCUEREnterpriseClient64Bit = @"SOFTWARE\Ralsavio Electronics Corporation\SWHSystem\Setup";

            try
            {
                // OpenSubKey returns null for a missing key, so GetValue throws and the catch
                // leaves null; a value that is found is converted with ToString.
                ccurespath = Registry.LocalMachine.OpenSubKey(CCUEREnterpriseClient64Bit).GetValue("Client_InstallLocation").ToString();
            }
            catch (Exception)
            {
            }
            return ccurespath;
        }

        public string setserverInstallPath()
        {
            string serverpath = null;
            string CCUEREnterpriseServer64Bit = @"SOFTWARE\Renvenor\CrossFire";

            try
            {
                // serverpath is assigned before the service work, so it is still returned if a
                // service call below throws.
                serverpath = Registry.LocalMachine.OpenSubKey(CCUEREnterpriseServer64Bit).GetValue("InstallDir").ToString();

                ServiceController sc = new ServiceController("CrossFire");

                // WaitForStatus without a timeout blocks until the state is reached, so a service
                // that never stops hangs the program here.
                if (!sc.Status.Equals(ServiceControllerStatus.Stopped))
                {
                    // Can't simply call Stop unless we established that it is Running.
                    if (sc.Status.Equals(ServiceControllerStatus.Running) || sc.Status.Equals(ServiceControllerStatus.StartPending))
                    {
                        // A StartPending service must reach Running before Stop is issued.
                        sc.WaitForStatus(ServiceControllerStatus.Running);
                        sc.Stop();
                        sc.WaitForStatus(ServiceControllerStatus.Stopped);
                    }
                    else
                    {
                        StopPausedOrPending(sc);
                        sc.WaitForStatus(ServiceControllerStatus.Stopped);
                    }
                    sc.Close();
                    // The fixed 90-second pause happens only when the first service was not
                    // already Stopped.
                    Thread.Sleep(90000);
                }

                // The second service is reached only if nothing above threw; a missing first
                // service makes Status throw, and this block is skipped.
                ServiceController scprov = new ServiceController("CrossFireServerComponentFramework");

                if (!scprov.Status.Equals(ServiceControllerStatus.Stopped))
                {
                    // Can't simply call Stop unless we established that it is Running.
                    if (scprov.Status.Equals(ServiceControllerStatus.Running) || scprov.Status.Equals(ServiceControllerStatus.StartPending))
                    {
                        scprov.WaitForStatus(ServiceControllerStatus.Running);
                        scprov.Stop();
                        scprov.WaitForStatus(ServiceControllerStatus.Stopped);
                    }
                    else
                    {
                        StopPausedOrPending(scprov);
                        scprov.WaitForStatus(ServiceControllerStatus.Stopped);
                    }
                    scprov.Close();
                }
            }
            catch (Exception)
            {
            }
            return serverpath;
        }

        /// <summary>
        /// Lets a service settle from ContinuePending or PausePending, then stops it if it is Running or Paused.
        /// </summary>
        private static void StopPausedOrPending(ServiceController service)
        {
            // For StopPending, or any state after settling that is neither Running nor Paused, no
            // Stop is sent, and the caller simply waits for Stopped.
            if (service.Status.Equals(ServiceControllerStatus.ContinuePending))
                service.WaitForStatus(ServiceControllerStatus.Running);
            else if (service.Status.Equals(ServiceControllerStatus.PausePending))
                service.WaitForStatus(ServiceControllerStatus.Paused);
            if (service.Status.Equals(ServiceControllerStatus.Running) || service.Status.Equals(ServiceControllerStatus.Paused))
                service.Stop();
        }

        public string setvictorClientPath()
        {
            string vicpath = null;
            string VictorEnterprise64Bit = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\victor unified client";
            try
            {
                // Same null-on-missing behaviour as the other getters; here the value comes from
                // an uninstall entry's InstallLocation.
                vicpath = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(VictorEnterprise64Bit).GetValue("InstallLocation").ToString();
            }
            catch (Exception)
            {
            }
            return vicpath;
        }
    }
}
