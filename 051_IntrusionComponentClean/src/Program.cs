using System;
using System.IO;
using System.Diagnostics;

namespace IntrusionComponentClean
{
    class Program
    {
        static void Main(string[] args)
        {
            var utility = new Utility();
            // Services are stopped before any lookup or deletion runs; setserverInstallPath on the
            // next line also stops two more services as a side effect of reading its path.
            StopService.StopAllServices();

            // Each getter swallows its own exceptions and returns null when the registry key or
            // value is missing, so any of these three can be null.
            string setServerInstallPath = utility.setserverInstallPath();
            string setCcureClientPath = utility.setCcureClientPath();
            string setVictorClientPath = utility.setvictorClientPath();
            string ccurespath = null;
            string Serverpath = null;
            String CrossfirPath = null;

            if (!string.IsNullOrEmpty(setCcureClientPath))
            {
                // ccurespath is a fixed subfolder under the client root, e.g. C:\X becomes
                // C:\X\CCURE Client; it stays null when the root is null or empty.
                ccurespath = string.Format(@"{0}\CCURE Client", setCcureClientPath);
            }

            if (!string.IsNullOrEmpty(setServerInstallPath))
            {
                // CrossfirPath is the server root unchanged and Serverpath appends
                // ServerComponents, e.g. D:\App gives D:\App and D:\App\ServerComponents.
                CrossfirPath = string.Format(@"{0}", setServerInstallPath);
                Serverpath = string.Format(@"{0}\ServerComponents", CrossfirPath); 
            }

            string serverComponentName = null;

            // Each array below is a list of file names checked directly inside one folder; a name
            // present in several lists is checked once per folder that uses it.
            string[] victorFilesOnSameFolder = {"BRAVEBEX.Enterprise.Client.VictorIntrusionResourceObjects.dll" ,
                                                "BRAVEBEX.Enterprise.Common.IntrusionEventArgs.dll",
                                                "BRAVEBEX.Enterprise.Common.IntrusionObjects.dll" };

            // Culture subfolder names under the setVictorClientPath root; each one is probed for a
            // single satellite resources DLL.
            string[] victorFilesOnLanguageFolder = { "JA-JP", "TR-TR" , "DA-DK", "PT-BR" , "HU-HU" , "PL-PL" , "NL-NL", "ES-ES", "AR-SA", "ZH-CN", "KO-KR", "IT-IT", "DE-DE", "FR-FR", "ZH-TW", "EN-US" , "CS-CZ", "SV-SE" };

            string[] ccureFilesOnSameFolder =  {"BRAVEBEX.Enterprise.Client.CCureIntrusionResourceObjects.dll",
                                                "BRAVEBEX.Enterprise.Common.CCureIntrusionJournalHelper.dll",
                                                "BRAVEBEX.Enterprise.Common.IntrusionEventArgs.dll" ,
                                                "BRAVEBEX.Enterprise.Common.IntrusionObjects.dll",
                                                "BRAVEBEX.Enterprise.Common.VictorIntrusionJournalHelper.dll" };

            string[] CrossfirFilesOnsamefolder = {"BRAVEBEX.Enterprise.Client.CCureIntrusionResourceObjects.dll" ,
                                                "BRAVEBEX.Enterprise.Common.IntrusionEventArgs.dll",
                                                "BRAVEBEX.Enterprise.Common.IntrusionObjects.dll" };

            string[] serverFilesOnSamefolder = { "BRAVEBEX.Enterprise.Client.CCureIntrusionResourceObjects.dll"
                                                ,"BRAVEBEX.Enterprise.Client.VictorIntrusionResourceObjects.dll",
                                                 "BRAVEBEX.Enterprise.Common.CCureIntrusionJournalHelper.dll"
                                                 ,"BRAVEBEX.Enterprise.Common.IntrusionEventArgs.dll",
                                                 "BRAVEBEX.Enterprise.Common.IntrusionObjects.dll"
                                                 ,"BRAVEBEX.Enterprise.Common.VictorIntrusionJournalHelper.dll",
                                                   "BRAVEBEX.Enterprise.Server.IntrusionServerComponent.dll"};

            // The comparison is an exact string match on FileVersion, so any other version, and a
            // file with no version resource (FileVersion null), is deleted. Nothing in Main
            // catches exceptions, so a delete or version read that throws ends the run before the
            // later folders are checked.
            if (Directory.Exists(Serverpath))
            {
                foreach (var file in serverFilesOnSamefolder)
                {
                    serverComponentName = string.Format(@"{0}\{1}", Serverpath, file);
                    if (File.Exists(serverComponentName) )
                    {
                        FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(serverComponentName);
                        string mFileVersion = myFileVersionInfo.FileVersion;

                        // Used only for the log line and this comparison; the other blocks repeat
                        // the same literal inline.
                        string expRegisryVersion = "2.90.56.0";
                        Console.WriteLine(@"{0},{1}, version in reg : {2}", serverComponentName, myFileVersionInfo, expRegisryVersion);
                        if (mFileVersion != expRegisryVersion)
                        {
                            File.Delete(serverComponentName);
                        }
                    }
                }
            }


            // These files are looked for directly in the server root CrossfirPath, not in its
            // ServerComponents subfolder.
            if (Directory.Exists(CrossfirPath))
            {
                foreach (var file in ccureFilesOnSameFolder)
                {
                    Console.WriteLine(ccureFilesOnSameFolder);
                    serverComponentName = String.Format(@"{0}\{1}", CrossfirPath, file);
                    if (File.Exists(serverComponentName))
                    {
                        FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(serverComponentName);
                        string mFileVersion = myFileVersionInfo.FileVersion;
                        if (mFileVersion != "2.90.56.0")
                        {
                            File.Delete(serverComponentName);
                        }
                    }
                }
            }

            // setVictorClientPath is not checked for null here; Directory.Exists returns false for
            // null, which skips both loops.
            if (Directory.Exists(setVictorClientPath))
            {
                foreach (var file in victorFilesOnSameFolder)
                {
                    string victorcompname = string.Format(@"{0}\{1}", setVictorClientPath, file);
                    if (File.Exists(victorcompname))
                    {
                        FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(victorcompname);
                        string mFileVersion = myFileVersionInfo.FileVersion;
                        if (mFileVersion != "2.90.56.0")
                        {
                            File.Delete(victorcompname);
                        }
                    }
                }

                // Only culture folders that exist are probed; a missing culture folder or
                // resources file is skipped silently.
                foreach (var cultureFolder in victorFilesOnLanguageFolder)
                {
                    string vicLngFolder = string.Format(@"{0}\{1}", setVictorClientPath, cultureFolder);
                    if (Directory.Exists(vicLngFolder))
                    {
                        string specficVctorFile = string.Format(@"{0}\{1}", vicLngFolder, "BRAVEBEX.Enterprise.Client.VictorIntrusionResourceObjects.resources.dll");
                        if (File.Exists(specficVctorFile))
                        {
                            FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(specficVctorFile);
                            string mFileVersion = myFileVersionInfo.FileVersion;
                            if (mFileVersion != "2.90.56.0")
                                File.Delete(specficVctorFile);
                        }
                    }

                }
            }

            // The client subfolder built earlier from setCcureClientPath is checked against
            // CrossfirFilesOnsamefolder.
            if (Directory.Exists(ccurespath))
            {
                foreach (var file in CrossfirFilesOnsamefolder)
                {
                    serverComponentName = String.Format(@"{0}\{1}", ccurespath, file);
                    if (File.Exists(serverComponentName))
                    {
                        FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(serverComponentName);
                        string mFileVersion = myFileVersionInfo.FileVersion;
                        if (mFileVersion != "2.90.56.0")
                        {
                            File.Delete(serverComponentName);
                        }
                    }
                }
            }

        }
       
    }

}
