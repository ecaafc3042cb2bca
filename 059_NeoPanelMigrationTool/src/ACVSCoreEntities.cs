/*
 * Entity Framework context over the ACVSCore database that exposes ITV2User rows, together with
 * the entity class those rows map to. The constructor opens the connection at once and turns off
 * lazy loading and proxy creation, so the loaded rows are plain tracked objects. Because
 * OnModelCreating throws, the model has to come from the metadata named in the connection string.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace NeoPanelMigrationTool
{
    public class ACVSCoreEntities : DbContext
    {
        public ACVSCoreEntities(string strConnectionString)
            : base(strConnectionString)
        {
            this.Database.Connection.Open();
            this.Configuration.LazyLoadingEnabled = false;
            this.Configuration.ProxyCreationEnabled = false;
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
        
        public virtual DbSet<ITV2User> ITV2User { get; set; }
    }

    public class ITV2User
    {
        public int ObjectID { get; set; }
        public string ClassType { get; set; }
        public int? FolderID { get; set; }
        public int? DeviceID { get; set; }
        public bool? Template { get; set; }
        public int? UserIndex { get; set; }
        public string UserPin { get; set; }
        public bool IsSupervisor { get; set; }
        public bool IsZoneBypass { get; set; }
        public bool IsBellSquack { get; set; }
        public bool IsDuressCode { get; set; }
        public bool isRemoteAccess { get; set; }
        public bool IsOneTimeUse { get; set; }
        /// <summary>
        /// Nullable; the personnel-update pass in Program skips users whose value is null or
        /// Guid.Empty.
        /// </summary>
        public System.Guid? PersonnelGuid { get; set; }
    }
}
