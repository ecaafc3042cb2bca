using System;
using TORLEVO.Enterprise.Common.Journal;

namespace BRAVEBEX.Enterprise.Client.VictorIntrusionResourceObjects
{
    /// <summary>
    /// Intrusion system journal message class. Used to classify intrusion system messages
    /// </summary>
    public class JournalIntrusionMessage : CoreJournalLogTypeBase
    {
        /// <summary>
        /// Gets the Format Base Type for these messages from within this library
        /// </summary>
        public override Type FormatBaseType
        {
            // Journal entries of this type are formatted through JournalIntrusionMessageFormat and
            // the classes that derive from it.
            get { return typeof(JournalIntrusionMessageFormat); }
        }

        /// <summary>
        /// Gets the name of this class
        /// </summary>
        public override string Name
        {
            // The runtime type name is used, so a subclass reports its own name rather than this
            // one.
            get { return GetType().Name; }
        }

        /// <summary>
        /// Gets the location of the translatable strings from within this library
        /// </summary>
        public override string ResourceName
        {
            // This builds the embedded resource base name from the assembly name. For example, an
            // assembly named Foo gives "Foo.Properties.Resources", so renaming the assembly moves
            // where translations are looked up.
            get { return GetType().Assembly.GetName().Name + ".Properties.Resources"; }
        }
    }
}
