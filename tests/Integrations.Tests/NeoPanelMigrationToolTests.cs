using System;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Reflection;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using LanneDex.NextGen.Common.SecurityObjects;
using NeoPanelMigrationTool;
using Xunit;

namespace Integrations.Tests
{
    // 059 NeoPanelMigrationTool: what runs without SQL Server (none here): its two EF models load from the
    // resources embedded in the tool, through the tool's own connection strings, and its PIN re-encryption.
    public class NeoPanelMigrationToolTests
    {
        // The tool's private connection-string builders (Program.BuildConnectionString / ...ForPersonnel).
        static string ToolConnectionString(string builder, string server)
        {
            var program = typeof(ACVSCoreEntities).Assembly.GetType("NeoPanelMigrationTool.Program");
            return (string)program.GetMethod(builder, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { server });
        }

        [Fact]
        public void BothModelsLoadFromTheEmbeddedResourcesAndTranslateTheToolsQueries()
        {
            // ITV2DataModel: the panel users the two passes read and save (never opened: no server is asked).
            using (var connection = new EntityConnection(ToolConnectionString("BuildConnectionString", "127.0.0.1,1")))
            using (var context = new ObjectContext(connection))
            {
                context.DefaultContainerName = "ACVSCoreEntities";
                var user = context.MetadataWorkspace.GetItem<EntityType>("ACVSCoreModel.ITV2User", DataSpace.CSpace);
                Assert.Equal(new[] { "ObjectID" }, user.KeyMembers.Select(m => m.Name).ToArray());
                Assert.Contains("UserPin", user.Properties.Select(p => p.Name));
                var sql = context.CreateObjectSet<ITV2User>().ToTraceString();
                Assert.Contains("[UserPin]", sql);
                Assert.Contains("[PersonnelGuid]", sql);
                Assert.Contains("[dbo].[ITV2User]", sql);
            }

            // PersonnelDataModel: the person looked up by GUID in the second pass.
            using (var connection = new EntityConnection(ToolConnectionString("BuildConnectionStringForPersonnel", "127.0.0.1,1")))
            using (var context = new ObjectContext(connection))
            {
                context.DefaultContainerName = "ACVSCoreEntities1";
                Guid? guid = Guid.NewGuid();
                var sql = ((ObjectQuery<NeoPanelMigrationTool.Personnel>)context.CreateObjectSet<NeoPanelMigrationTool.Personnel>("Personnels")
                    .Where(person => person.GUID == guid)).ToTraceString();
                Assert.Contains("[dbo].[Personnel]", sql);
                Assert.Contains("[PIN]", sql);
                Assert.Contains("WHERE", sql);
            }
        }

        [Fact]
        public void AStoredPinReEncryptedAsTheToolDoesDecryptsBackWith139()
        {
            // The first pass: the stored (old-format) PIN decoded with the PINLength system variable, then
            // encrypted with 139's engine; the second pass decrypts it the same way before comparing lengths.
            var user = new ITV2User { UserPin = "4321" };
            int pinLength = CCureSystemVariables.GetSystemVariableInt("Personnel", "PINLength", 4, false);
            int decryptedPin = SecurityObjectUtilities.decodePIN(0, Convert.ToInt32(user.UserPin), pinLength, true);
            user.UserPin = EncryptDecryptEngine.Encrypt(decryptedPin.ToString(), true);

            Assert.NotEqual("4321", user.UserPin);
            Assert.Equal("4321", EncryptDecryptEngine.Decrypt(user.UserPin, true));
        }
    }
}
