/*
 * Runs two installer utilities in-process by loading their assemblies and invoking Main, after
 * writing install locations under HKEY_LOCAL_MACHINE and building files in a unique temp folder.
 * Afterwards each test checks which files remain or which registry values were written. Both tests
 * write machine-wide keys, so they need rights to change HKEY_LOCAL_MACHINE. They sit in one class
 * because xUnit runs the tests of a class one after another. A finally block always removes the
 * keys and the temp root, even when an assert fails.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using Microsoft.CSharp;
using Microsoft.Win32;
using Xunit;

namespace Integrations.Tests
{
    // 051 and 061 read the same machine keys, so their tests share one class and never run at once.
    public class InstallerUtilityTests
    {
        /// <summary>
        /// The utilities find their folders through these keys; the value names set below
        /// (InstallDir, Client_InstallLocation, InstallLocation) must be the ones the programs
        /// read.
        /// </summary>
        const string ServerKey = @"SOFTWARE\Renvenor\CrossFire";
        const string ClientKey = @"SOFTWARE\Ralsavio Electronics Corporation\SWHSystem\Setup";
        const string VictorKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\victor unified client";
        const string SharedDllsKey = @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\SharedDlls";

        /// <summary>
        /// Assembly.Load by name needs the assembly to be resolvable from the test's probe path,
        /// and Main is found whether public or not. A missing type or method gives a
        /// NullReferenceException, and exceptions from Main come out wrapped in
        /// TargetInvocationException.
        /// </summary>
        static void RunMain(string assemblyName, string typeName)
        {
            var main = Assembly.Load(assemblyName).GetType(typeName)
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            main.Invoke(null, new object[] { new string[0] });
        }

        /// <summary>
        /// The compiled library holds only a file version attribute and is named after that
        /// version, so two versions can sit side by side in the root. The copies placed below
        /// differ only in this version.
        /// </summary>
        static string Library(string folder, string version)
        {
            var path = Path.Combine(folder, version + ".dll");
            var options = new CompilerParameters { GenerateExecutable = false, OutputAssembly = path };
            var result = new CSharpCodeProvider().CompileAssemblyFromSource(options,
                "[assembly: System.Reflection.AssemblyFileVersion(\"" + version + "\")] class V {}");
            Assert.False(result.Errors.HasErrors);
            return path;
        }

        /// <summary>
        /// File.Copy without overwrite throws if the target exists, so each path can be placed only
        /// once per run.
        /// </summary>
        static string Place(string source, string folder, string name)
        {
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, name);
            File.Copy(source, path);
            return path;
        }

        /// <summary>
        /// Passing false makes DeleteSubKeyTree ignore missing keys. The whole SharedDlls key is
        /// deleted, not only the values the program wrote, and then the temp tree is removed
        /// recursively.
        /// </summary>
        static void Cleanup(string root)
        {
            foreach (var key in new[] { ServerKey, ClientKey, VictorKey, SharedDllsKey })
                Registry.LocalMachine.DeleteSubKeyTree(key, false);
            Directory.Delete(root, true);
        }

        [Fact]
        public void IntrusionComponentClean_DeletesListedLibrariesOfOtherVersions()
        {
            // The GUID in "N" format gives 32 hex digits with no hyphens, so repeated or
            // concurrent runs never share a folder.
            var root = Path.Combine(Path.GetTempPath(), "clean-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            try
            {
                string server = Path.Combine(root, "server"), client = Path.Combine(root, "client"), victor = Path.Combine(root, "victor");
                Registry.LocalMachine.CreateSubKey(ServerKey).SetValue("InstallDir", server);
                Registry.LocalMachine.CreateSubKey(ClientKey).SetValue("Client_InstallLocation", client);
                Registry.LocalMachine.CreateSubKey(VictorKey).SetValue("InstallLocation", victor);
                var current = Library(root, "2.90.56.0");
                var old = Library(root, "2.80.1.0");
                var components = Path.Combine(server, "ServerComponents");
                // Listed names are placed at the current and the old version in the components
                // folder, the server root, a client subfolder and a language subfolder, so the
                // asserts cover every location the program searches.
                var keptServer = Place(current, components, "BRAVEBEX.Enterprise.Common.IntrusionObjects.dll");
                var oldServer = Place(old, components, "BRAVEBEX.Enterprise.Server.IntrusionServerComponent.dll");
                var oldRoot = Place(old, server, "BRAVEBEX.Enterprise.Common.IntrusionEventArgs.dll");
                // Unlisted.dll has the old version but must survive, which shows that only listed
                // file names are touched.
                var unlisted = Place(old, server, "Unlisted.dll");
                var oldClient = Place(old, Path.Combine(client, "CCURE Client"), "BRAVEBEX.Enterprise.Common.IntrusionObjects.dll");
                var keptVictor = Place(current, victor, "BRAVEBEX.Enterprise.Common.IntrusionObjects.dll");
                var oldLanguage = Place(old, Path.Combine(victor, "DE-DE"), "BRAVEBEX.Enterprise.Client.VictorIntrusionResourceObjects.resources.dll");

                RunMain("IntrusionComponentClean", "IntrusionComponentClean.Program");

                Assert.True(File.Exists(keptServer));
                Assert.True(File.Exists(keptVictor));
                Assert.True(File.Exists(unlisted));
                Assert.False(File.Exists(oldServer));
                Assert.False(File.Exists(oldRoot));
                Assert.False(File.Exists(oldClient));
                Assert.False(File.Exists(oldLanguage));
            }
            finally
            {
                Cleanup(root);
            }
        }

        [Fact]
        public void SharedLibUtility_WritesACountForEverySharedServerLibrary()
        {
            var root = Path.Combine(Path.GetTempPath(), "shared-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            try
            {
                // The install folder is the empty temp root with no ServerComponents folder, so
                // the counts below are written without any of those files existing.
                Registry.LocalMachine.CreateSubKey(ServerKey).SetValue("InstallDir", root);
                // A value written before the run must still hold 7 afterwards, so the program adds
                // values without clearing the key.
                Registry.LocalMachine.CreateSubKey(SharedDllsKey).SetValue("unrelated", 7);

                RunMain("SharedLibUtility", "SharedLibUtility.Program");

                var counts = Registry.LocalMachine.OpenSubKey(SharedDllsKey);
                var prefix = root + "\\ServerComponents\\";
                // Entries use the full path under InstallDir plus ServerComponents, and each count
                // is written as 0.
                Assert.Equal(0, counts.GetValue(prefix + "BRAVEBEX.Enterprise.Server.TransportLibrary.v2.dll"));
                Assert.Equal(0, counts.GetValue(prefix + "MonotonicClockLibrary.dll"));
                // 13 names means the program's 12 entries plus the pre-existing "unrelated" value.
                Assert.Equal(13, counts.GetValueNames().Length);
                Assert.Equal(7, counts.GetValue("unrelated"));
            }
            finally
            {
                Cleanup(root);
            }
        }
    }
}
