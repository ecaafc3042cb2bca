/*
 * Journal log type for intrusion messages: it points to the intrusion format base type and builds
 * a resource name from the runtime type's assembly name.
 */
using System;
using LanneDex.CrossFire.Common.Shared;

namespace BRAVEBEX.Enterprise.Client.CCureIntrusionResourceObjects
{
    public class JournalIntrusionMessage : JournalLogTypeBase
    {
        public override Type FormatBaseType => typeof(JournalIntrusionMessageFormat);

        public override string Name => GetType().Name;

        public override string ResourceName => GetType().Assembly.GetName().Name + ".Properties.Resources";
    }
}
