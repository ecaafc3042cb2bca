/*
 * Second Entity Framework context on the same database, exposing Personnel rows and set up like
 * the ITV2User context: connection opened in the constructor, lazy loading and proxies off, and
 * the model taken from connection-string metadata.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace NeoPanelMigrationTool
{
    public class ACVSCoreEntities1 : DbContext
    {
        public ACVSCoreEntities1(string strConnectionString)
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
        
        public virtual DbSet<Personnel> Personnels { get; set; }
    }
}
