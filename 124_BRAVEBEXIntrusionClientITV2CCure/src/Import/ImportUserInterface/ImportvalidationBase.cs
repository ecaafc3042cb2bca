/*
 * Abstract base for the results of a validation pass: users to create, keyed by string, plus a
 * record count and flags for the optional columns.
 */
using System.Collections.Generic;


namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserInterface
{
    public abstract class ImportvalidationBase
    {
        public virtual Dictionary<string, Itv2UserListForImport> Itv2UsersToBeCreatedForPanels { get; set; }
        public virtual int Itv2UsersRecords { get; set; }
        public virtual bool IsRegisterIDColumnExists { get; set; }
        public virtual bool IsPanelAccountNumberColumnExists { get; set; }
        public virtual bool IsSystemContactColumnExists { get; set; }
    }
}
