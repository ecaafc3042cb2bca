/*
 * Stops a fixed set of Windows services and the services that depend on them, falling back to
 * killing the hosting process when a stop does not finish. StopAllServices first kills one named
 * process if it is running. Then, for each name in _ourServices, it stops dependents depth-first
 * before the service itself, allowing up to three minutes per wait. When a stop fails,
 * StopServices calls KillService, which takes the executable name from the service's registry
 * ImagePath and passes it to KillProcess. Most failures are caught with empty handlers, so one
 * service failing does not stop the loop over the rest.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;

namespace IntrusionComponentClean
{
    public static class StopService
    {
        /// <summary>
        /// Service names for ServiceController; a name that is not installed makes the DisplayName
        /// read throw, and the empty catch moves on to the next name.
        /// </summary>
        static readonly string[] _ourServices = new[]
                                                    {
                                                        "LanneDex AutoUpdate Installer","LanneDex AutoUpdate Service","CrossFire",
                                                        "RenvenorESS","stunnel"
                                                    };

        /// <summary>
        /// Stops all services but returns silently if any individual stop fails.
        /// </summary>
        internal static void StopAllServices()
        {
            // The process is killed by name before the service loop; the second argument is passed
            // as serviceName, which KillProcess does not read.
            if (Process.GetProcessesByName("LanneDex.NextGen.HardwareInterface.Nantucket.GlobalAntipassbackManager").Any())
                KillProcess("LanneDex.NextGen.HardwareInterface.Nantucket.GlobalAntipassbackManager", "LanneDex.NextGen.HardwareInterface.Nantucket.GlobalAntipassbackManager");
            var timeout = new TimeSpan(0, 0, 3, 0, 0);  // 3 minutes timeout
            foreach (var servicename in _ourServices)
            {
                var thisService = new ServiceController(servicename);
                try
                {
                    // dispName is unused; the read forces the service lookup so that a missing
                    // service throws here, before any stop is attempted.
                    var dispName = thisService.DisplayName;
                    // Dependents are handled before the service itself, each with the same
                    // timeout.
                    StopDependentServices(thisService, timeout);
                    StopServices(thisService, timeout);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Recursively stop dependent services of the service passed.
        /// </summary>
        private static void StopDependentServices(ServiceController serviceToStop, TimeSpan timeout)
        {
            // Depth-first: a dependent's own dependents are stopped before it, so the deepest
            // services stop first; each stop result is discarded.
            foreach (var service in serviceToStop.DependentServices)
            {
                if (service.DependentServices.Any())
                    StopDependentServices(service, timeout);

                var stopped = StopServices(service, timeout);
            }
        }

        /// <summary>
        /// Stops the service and waits until it is fully stopped.
        /// </summary>
        private static bool StopServices(ServiceController serviceToStop, TimeSpan timeout)
        {
            try
            {
                // For a running service it requests a stop, pauses 2 seconds, then waits up to the
                // timeout. On expiry WaitForStatus throws, and the empty catch drops through to
                // the kill step. Paused or StartPending services match no branch and also fall
                // through.
                if (serviceToStop.Status == ServiceControllerStatus.Running)
                {
                    serviceToStop.Stop();
                    Thread.Sleep(2000);
                    serviceToStop.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                }
                else if (serviceToStop.Status == ServiceControllerStatus.StopPending)
                {
                    serviceToStop.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                }
                else if (serviceToStop.Status == ServiceControllerStatus.Stopped)
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }

            // Kill the service as it did not stop voluntarily.
            try
            {
                // Only an exception here yields false; a false result from KillService does not
                // change the true returned below.
                if (serviceToStop.Status != ServiceControllerStatus.Stopped)
                    if (!KillService(serviceToStop))
                    {
                        var currentStatus = serviceToStop.Status;
                    }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines the exe name for the given service, kills the process.
        /// </summary>
        private static bool KillService(ServiceController serviceToKill)
        {
            try
            {
                // An empty name means there was no registry entry or readable ImagePath; in that
                // case success only means the service already reports Stopped.
                string procName = GetProcessNameFromServiceName(serviceToKill.ServiceName);
                if (procName.Length == 0)
                {
                    return (serviceToKill.Status == ServiceControllerStatus.Stopped);
                }
                return KillProcess(procName, serviceToKill.ServiceName);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Fetches the exe name from the service name.
        /// </summary>
        private static string GetProcessNameFromServiceName(string serviceName)
        {
            var hkLocalMachine = Registry.LocalMachine;
            var processName = "";
            try
            {
                // Service configuration sits under this key, and its ImagePath value holds the
                // executable command line.
                string keyPath = string.Format(@"System\CurrentControlSet\Services\{0}", serviceName);
                hkLocalMachine = hkLocalMachine.OpenSubKey(keyPath);
                if (hkLocalMachine == null)
                    return "";
                // A missing ImagePath casts to null and Trim throws; the catch leaves processName
                // empty.
                string imagePath = ((string)hkLocalMachine.GetValue("ImagePath")).Trim();
                // Quoted paths may carry arguments after the closing quote; unquoted paths go
                // straight to GetFileNameWithoutExtension.
                if (imagePath.StartsWith("\""))
                    imagePath = ParseWithQuotes(imagePath);
                processName = Path.GetFileNameWithoutExtension(imagePath);
            }
            catch (Exception)
            {
            }
            finally
            {
                // Closes the opened subkey, or the LocalMachine root if OpenSubKey threw before
                // the reassignment.
                if (hkLocalMachine != null)
                    hkLocalMachine.Close();
            }
            return processName;
        }

        /// <summary>
        /// Parses and cleans the quoted exe path.
        /// </summary>
        private static string ParseWithQuotes(string imagePath)
        {
            // Example: "C:\A B\s.exe" /x gives start 0 and end 13; Substring yields "C:\A B\s.exe
            // and the Trim removes the leading quote. A missing closing quote makes end -1, so
            // Substring throws, and GetProcessNameFromServiceName catches it.
            int start = imagePath.IndexOf('"');
            int end = imagePath.IndexOf('"', start + 1);
            imagePath = imagePath.Substring(start, end - start);
            imagePath = imagePath.Trim('"');
            return imagePath;
        }

        /// <summary>
        /// Kill a process if it is running.
        /// </summary>
        private static bool KillProcess(string processName, string serviceName)
        {
            try
            {
                // Kills only the first matching process, then waits 10 seconds. It reports success
                // when fewer instances remain than before, and also when none was running at the
                // start.
                var allProcessess = Process.GetProcessesByName(processName);
                int totalRunningProcesses = allProcessess.Count();
                if (allProcessess.Any())
                {
                    allProcessess[0].Kill();
                    Thread.Sleep(10000);
                    allProcessess = Process.GetProcessesByName(processName);
                    if (allProcessess.Count() < totalRunningProcesses)
                    {
                        return true;
                    }
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
