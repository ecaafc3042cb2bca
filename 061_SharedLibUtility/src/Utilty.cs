/*
 * Sets SharedDlls registry values for a fixed set of server files. UpdateSharedLibReferenceCount
 * first reads the install directory through GetServerInstallPath. It then gets a count from
 * GetIntegrationsCount, which calls SearchForIntegration once per registry view. Finally it writes
 * that count under each listed file's full path. Every method logs exceptions to the console and
 * rethrows them, so a failure anywhere stops the update and reaches the caller.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SharedLibUtility
{
    class Utilty
    {
        /// <summary>
        /// Each entry is trimmed and appended to the ServerComponents folder path, and the result
        /// becomes one value name under SharedDlls.
        /// </summary>
        static readonly List<string> sharedFilesList = new List<string>() { "BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor.dll",
    "BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor.dll.config",
    "BRAVEBEX.Enterprise.Server.ConcurrentTaskLibrary.dll",
    "BRAVEBEX.Enterprise.Server.ProtocolInterface.dll",
    "BRAVEBEX.Enterprise.Server.RetryManagerLibrary.dll",
    "BRAVEBEX.Enterprise.Server.SystemTimeChangeEvents.dll",
    "BRAVEBEX.Enterprise.Server.TransportLibrary.dll",
    "BRAVEBEX.Enterprise.Server.TransportLibrary.v2.dll",
     "MonotonicClockLibrary.dll",
    "BRAVEBEX.Intrusion.Server.CommunicationManager.dll",
    "BRAVEBEX.Enterprise.Server.Utilities.dll",
    "BRAVEBEX.Enterprise.Server.Retry.Harness.dll"};

        /// <summary>
        /// Subkey names are matched against these entries exactly and case-sensitively, so a subkey
        /// not spelled exactly as listed is not counted.
        /// </summary>
        static readonly List<string> integrationNames = new List<string>()
        {
            "Bosch",
            "Surgard",
            "Galaxy",
            "DMP",
            "VELDADEX",
            "OTIS",
            "BelreRen",
            "Jalvaro",
            "GOReader",
            "Entrapass",
            "DALROMEX"
        };

        /// <summary>
        /// Adds the counts from the 64-bit and 32-bit views, so an integration registered in both
        /// views counts twice. For example, 2 matches in one view and 1 in the other give 3.
        /// </summary>
        public static Int32 GetIntegrationsCount()
        {
            Int32 totalInstalledIntegrations = 0;
            // This path is only logged here; SearchForIntegration keeps its own copy, so both
            // strings must be changed together.
            string integrationsKey = "SOFTWARE\\Ralsavio Electronics Corporation";
            Console.WriteLine("Integration Installer - GetIntegrationsCount called - Registry key : " + integrationsKey);

            try
            {
                //Fetch total count from 64bit registry
                Int32 integrationssCountInRegistry64 = SearchForIntegration(RegistryView.Registry64);

                //Fetch total count from 32bit registry
                Int32 integrationssCountInRegistry32 = SearchForIntegration(RegistryView.Registry32);

                totalInstalledIntegrations = integrationssCountInRegistry64 + integrationssCountInRegistry32;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Integration Installer - Exception in setserverInstallPath {0} ", ex);
                throw ex;
            }
            return totalInstalledIntegrations;
        }

        /// <summary>
        /// Opens HKLM in the requested view and counts the vendor key's subkeys whose names appear
        /// in integrationNames. If the key is missing, it returns 0.
        /// </summary>
        public static Int32 SearchForIntegration(RegistryView registryView)
        {
            Int32 totalFound = 0;
            string integrationsKey = "SOFTWARE\\Ralsavio Electronics Corporation";
            try
            {
                using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
                using (var key = baseKey.OpenSubKey(integrationsKey))
                {
                    if (key != null)
                    {
                        string[] keyNames = key.GetSubKeyNames();
                        foreach (string integration in keyNames)
                        {
                            Console.WriteLine("Integration Installer - Existing Integration name : " + integration);
                        }

                        if (keyNames != null && keyNames.Length > 0)
                        {
                            // Subkey names not found in integrationNames are logged above but are
                            // not counted.
                            totalFound = keyNames.Count(str => integrationNames.Contains(str));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Integration Installer - Exception in SearchForIntegration {0} ", ex);
                throw ex;
            }
            return totalFound;
        }

        /// <summary>
        /// Opening the key writable needs write access to HKLM, and without it the exception goes
        /// up to Main. Nothing is written if the key, the install path or the directory is missing.
        /// </summary>
        public static bool UpdateSharedLibReferenceCount()
        {
            bool result = false;
            try
            {
                // The explicit WOW6432Node path reaches the 32-bit registry's SharedDlls key from
                // a 64-bit view.
                string keyPath = "SOFTWARE\\WOW6432Node\\Microsoft\\Windows\\CurrentVersion\\SharedDlls";
                RegistryKey dllKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath, true);
                if (dllKey != null)
                {
                    string ServerInstallPath = GetServerInstallPath();
                    if (!string.IsNullOrEmpty(ServerInstallPath) && System.IO.Directory.Exists(ServerInstallPath))
                    {
                        string pathBase = ServerInstallPath + "\\ServerComponents\\";
                        // The count is computed once before the loop. If 3 integrations are found,
                        // each of the 12 listed files gets the value 3, and a count of 0 is still
                        // written.
                        Int32 incrementCountBy = GetIntegrationsCount();
                        if (sharedFilesList != null)
                        {
                            foreach (string file in sharedFilesList)
                            {
                                string sharedFile = pathBase + file.Trim();
                                // Passing an Int32 stores a DWORD, and any existing value for that
                                // path is overwritten with the count rather than added to it.
                                dllKey.SetValue(sharedFile, incrementCountBy);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Integration Installer - Exception in setserverInstallPath {0} ", ex);
                result = false;
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Returns the InstallDir value as a string, or null when the key or the value is missing.
        /// </summary>
        public static string GetServerInstallPath()
        {
            string ServerInstallPath = null;
            try
            {
                RegistryKey _key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Renvenor\\CrossFire");
                if (_key != null)
                {
                    ServerInstallPath = _key.GetValue("InstallDir")?.ToString();
                }
            }
            catch (System.Exception ex)
            {
                Console.WriteLine("Integration Installer - Exception in setserverInstallPath {0}", ex);
                throw ex;
            }
            return ServerInstallPath;
        }


    }
}
