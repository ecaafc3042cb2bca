/*
 * Journal log type for ITv2 messages; it names ITV2MessageFormat as the base type of its format
 * strings and points to the resource set of its own assembly.
 */
using TORLEVO.Enterprise.Common.Journal;

namespace BRAVEBEX.Intrusion.Client.ITV2VictorResourceObjects
{
    public class JournalITV2Message : CoreJournalLogTypeBase
    {
        public override string Name
        {
            get
            {
                // NOTE: This MUST MUST MUST match the class name of this journal type.
                return this.GetType().Name;
            }
        }

        #region Overrides to provide content

        public override string ResourceName
        {
            // An assembly named A yields "A.Properties.Resources".
            get { return this.GetType().Assembly.GetName().Name + ".Properties.Resources"; }
        }

        public override System.Type FormatBaseType
        {
            get { return typeof(ITV2MessageFormat); }
        }
        #endregion
    }
}
