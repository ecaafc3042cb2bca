/*
 * Defines a journal log type that ties GalaxyMessageFormat messages to a name taken from the
 * runtime class and to this assembly's resources.
 */
using TORLEVO.Enterprise.Common.Journal;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;

namespace BRAVEBEX.Intrusion.Galaxy.Client.VictorResourceObjects
{
    public class JournalGalaxyMessage : CoreJournalLogTypeBase
    {
        public override Type FormatBaseType
        {
            get
            { return typeof(GalaxyMessageFormat); }
        }

        public override string Name
        {
            get
            { return GetType().Name; }
        }

        public override string ResourceName
        {                                
            // An assembly named X yields "X.Properties.Resources", built from the assembly name
            // rather than the namespace.
            get
            { return GetType().Assembly.GetName().Name + ".Properties.Resources"; }
        }
    }
}
