/*
 * Scans a folder for DLL files, loads each, and builds a list pairing every public concrete class
 * that implements IAlarmFilterSupported with the TypeDescription reported by a new instance of it.
 * An error while loading a file, listing its types or creating an instance ends the work on that
 * file only. Devices already found in that file stay in the list, and the scan goes on with the
 * next file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BRAVEBEX.Enterprise.Common.AlarmFWInterface;

namespace BRAVEBEX.Enterprise.Common.AlarmFWCommonUILibrary
{
	public class Common
	{

        /// <summary>
        /// Get the list of supportable device.
        /// </summary>
        /// <param name="folder">the folder name.</param>
        /// <returns>The device list.</returns>
        public List<AlarmSupportedDevice> GetDevices(string folder)
        {
            List<AlarmSupportedDevice> devices = new List<AlarmSupportedDevice>();

            // A null folder gives an empty list, and so does a folder with no DLLs.
            if (folder != null)
            {
                // Only the folder itself is searched, not its subfolders.
                string[] dllFiles = Directory.GetFiles(folder, "*.dll");
                Assembly assembly;
                Type[] interfaces;
                foreach (string file in dllFiles)
                {
                    try
                    {
                        assembly = Assembly.LoadFile(file);
                        // GetTypes throws if any type in the file cannot be loaded, which skips
                        // the whole file.
                        foreach (var type in assembly.GetTypes())
                        {
                            // Abstract classes are skipped, since creating one throws, which
                            // would drop the rest of that file.
                            if (type != null && type.IsClass && !type.IsAbstract && !type.IsNotPublic)
                            {
                                interfaces = type.GetInterfaces();
                                if (interfaces.Contains(typeof(IAlarmFilterSupported)))
                                {
                                    // Needs a public parameterless constructor; without one this
                                    // throws and the rest of the file is skipped.
                                    var instance = Activator.CreateInstance(type) as IAlarmFilterSupported;
                                    if (instance != null)
                                    {
                                        devices.Add(new AlarmSupportedDevice
                                        {
                                            Name = instance.TypeDescription,
                                            DeviceType = type
                                        });
                                    }
                                }
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // Only the message is kept, so one bad file never stops the scan.
                        string mess = ex.Message;
                    }

                }
            }

            return devices;

        }
    }



}
