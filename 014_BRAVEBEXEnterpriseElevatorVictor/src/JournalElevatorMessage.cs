/*
 * Identifies the elevator journal log type. It names JournalElevatorMessageFormat as the base type
 * of its formats and takes its name and resource table from the runtime type.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Common.Journal;

namespace BRAVEBEX.Enterprise.Elevator.Victor.JournalMessageTypes
{
    /// <summary>
    /// Elevator journal log type
    /// </summary>
    public class JournalElevatorMessage : CoreJournalLogTypeBase
    {
        #region get only proeprties to help identify the class

        ///<inheritdoc/>
        public override Type FormatBaseType
        {
            get
            {
                return typeof(JournalElevatorMessageFormat);
            }
        }

        ///<inheritdoc/>
        public override string Name
        {
            get
            {
                // A subclass reports its own class name here.
                return GetType().Name;
            }
        }

        ///<inheritdoc/>
        public override string ResourceName
        {
            // For an assembly named A, this yields A.Properties.Resources, taken from the runtime
            // type's assembly.
            get { return GetType().Assembly.GetName().Name + ".Properties.Resources"; }
        }
        #endregion

    }
}
