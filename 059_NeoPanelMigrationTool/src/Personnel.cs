using System;

namespace NeoPanelMigrationTool
{
    /// <summary>
    /// One personnel row of the PersonnelDataModel (the entity class its model generated, as ITV2User is
    /// for ITV2DataModel); only the columns the migration reads.
    /// </summary>
    public class Personnel
    {
        public Guid GUID { get; set; }
        public int PIN { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
