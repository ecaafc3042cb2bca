using System;
using LanneDex.CrossFire.Common.Shared;
using System.Linq;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureResourceObjects
{
    /// <summary>
    /// Journal log entry type for the panel messages. Its formats are the classes derived from the
    /// type returned by FormatBaseType.
    /// </summary>
    public class JournalITV2Message : JournalLogTypeBase
    {
        /// <summary>
        /// Get the FormatBaseType. Required by JournalLogTypeBase inheritance.
        /// Create one or more format objects derived from the type identified here.
        /// </summary>
        public override Type FormatBaseType
        {
            get { return typeof(ITV2MessageFormat); }
        }

        /// <summary>
        /// Gets the name of this Log entry type.
        /// Can be used to refer by name vs Int type ID.
        /// </summary>
        public override string Name
        {
            // This comes from the runtime type, so a derived class reports its own class name, not
            // this one.
            get { return GetType().Name; }
        }

        /// <summary>
        /// The name of the resource to use when fetching format strings for this log entry
        /// </summary>
        public override string ResourceName
        {
            // This follows the assembly name. Renaming the assembly changes where format strings
            // are looked up.
            get { return GetType().Assembly.GetName().Name + ".Properties.Resources"; }
        }
    }
}
