// The CrossFire client components of the OTIS objects, which register 072's five editors. Each registers its object type's editor the way 071/073/074 register theirs,
// opens it by default (Edit) and drops the view, journal-search and export commands.
using System.Windows.Forms;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using BRAVEBEX.Enterprise.Client.OTIS.GUIScreens;
using BRAVEBEX.Enterprise.Client.TELMERIO;
using BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects;

namespace BRAVEBEX.Enterprise.Client.OTIS
{
    /// <summary>The commands every OTIS client component removes from the default set.</summary>
    public abstract class OTISClientComponentBase : PlatformClientComponent
    {
        public override void RegisterExecutors()
        {
            base.RegisterExecutors();
            this.Executors.Remove(ViewExecutor.MenuID);
            this.Executors.Remove(PopupViewExecutor.MenuID);
            this.Executors.Remove(ViewCurrentTabExecutor.MenuID);
            if (this.Executors.Contains(FindInJournalLogExecutor.MenuID))
            {
                this.Executors.Remove(FindInJournalLogExecutor.MenuID);
            }
            if (this.Executors.Contains(ExportSelectionExecutor.MenuID))
            {
                this.Executors.Remove(ExportSelectionExecutor.MenuID);
            }
        }
    }

    /// <summary>The OTIS elevator system (DES/DER): its editor, and maintenance mode on/off.</summary>
    [ClientComponent(typeof(OTISCCUREES), DefaultVerb = EditExecutor.MenuID, IconResourceName = "ElevatorIcon", ImageResourceName = "ElevatorIcon")]
    public class OTISESClientComponent : OTISClientComponentBase
    {
        [ClientComponentEditUI]
        public Control ClientComponentEditUI
        {
            get { return new OTISESEditor(); }
        }

        public override void RegisterExecutors()
        {
            base.RegisterExecutors();
            if (!this.Executors.Contains(typeof(MaintenanceModeOnExecutor).FullName))
                this.Executors.Add(typeof(MaintenanceModeOnExecutor).FullName, new MaintenanceModeOnExecutor());
            if (!this.Executors.Contains(typeof(MaintenanceModeOffExecutor).FullName))
                this.Executors.Add(typeof(MaintenanceModeOffExecutor).FullName, new MaintenanceModeOffExecutor());
        }
    }

    /// <summary>An OTIS default landing matrix.</summary>
    [ClientComponent(typeof(OTISCCUREDefaultLandingMatrix), DefaultVerb = EditExecutor.MenuID, IconResourceName = "LandingMatrixIcon", ImageResourceName = "LandingMatrixIcon")]
    public class OTISDefaultLandingMatrixClientComponent : OTISClientComponentBase
    {
        [ClientComponentEditUI]
        public Control ClientComponentEditUI
        {
            get { return new OTISDefaultLandingMatrixEditor(); }
        }
    }

    /// <summary>An OTIS DOP clearance landing matrix.</summary>
    [ClientComponent(typeof(OTISCCUREDOPClearanceLandingMatrix), DefaultVerb = EditExecutor.MenuID, IconResourceName = "DOPCLM", ImageResourceName = "DOPCLM")]
    public class OTISDOPClearanceLandingMatrixClientComponent : OTISClientComponentBase
    {
        [ClientComponentEditUI]
        public Control ClientComponentEditUI
        {
            get { return new OTISDOPClearanceLandingMatrixEditor(); }
        }
    }

    /// <summary>The OTIS user types (personnel groups to elevator user types).</summary>
    [ClientComponent(typeof(OTISCCUREElevatorDirectCall), DefaultVerb = EditExecutor.MenuID, IconResourceName = "ConfigureIcon", ImageResourceName = "ConfigureIcon")]
    public class OTISUserTypeClientComponent : OTISClientComponentBase
    {
        [ClientComponentEditUI]
        public Control ClientComponentEditUI
        {
            get { return new OTISUserTypeEditor(); }
        }
    }

    /// <summary>The OTIS ICD version / heartbeat configuration.</summary>
    [ClientComponent(typeof(OTISCCUREICDHeartBeatConfig), DefaultVerb = EditExecutor.MenuID, IconResourceName = "ConfigureIcon", ImageResourceName = "ConfigureIcon")]
    public class OTISICDHeartbeatConfigClientComponent : OTISClientComponentBase
    {
        [ClientComponentEditUI]
        public Control ClientComponentEditUI
        {
            get { return new OTISICDHeartbeatConfigEditor(); }
        }
    }
}
