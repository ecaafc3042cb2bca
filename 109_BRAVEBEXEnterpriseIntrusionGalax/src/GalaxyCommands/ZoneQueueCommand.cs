/*
 * Queue work item that writes journal entries for a zone's changed properties. It keeps the zone
 * and the change arguments given to its constructor. When run, it passes each changed property,
 * together with the zone, to GalaxyZoneController.JournalLog. Exceptions are written to the trace
 * log, and ProcessingCompleted is raised in every case.
 */
using System;
using System.Globalization;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.GalaxyCommands
{
    /// <summary>
    /// Zone Queue Command Object. This class is used to used to journal when the Edit zone command sent from the card holder config.
    /// </summary>
    internal class ZoneQueueCommand : ICommand
    {
        public int QueueIdentifier { get; set; }
      
        public int Timeout { get; set; }
      
        public int RetryCount { get; set; }

        public event EventHandler<CommandEventArguments> ProcessingCompleted;

        /// <summary>
        /// Change details whose ChangedProperties decide which journal entries are written.
        /// </summary>
        private readonly ObjectChangedEventArgs objectChangedEventArgs;

        /// <summary>
        /// Zone passed to JournalLog for every changed property.
        /// </summary>
        private readonly Zone intrusionZone;

        internal ZoneQueueCommand(Zone galaxyIntrusionZone, ObjectChangedEventArgs galaxyObjectChangedEventArgs)
        {
            intrusionZone = galaxyIntrusionZone;
            this.objectChangedEventArgs = galaxyObjectChangedEventArgs;
        }

        /// <summary>
        /// For IComand member Process. This function to Journal the event
        /// </summary>
        public void Process()
        {
            try
            {
                // Null change arguments mean nothing is journaled and no trace lines are written,
                // but completion is still raised.
                if (objectChangedEventArgs != null)
                {
                    var changedPropertys = objectChangedEventArgs.ChangedProperties;

                    GalaxyServerHelper.WriteTraceLog("GalaxyZoneObjectChanged : Journal Logging in loop : Process Start");

                    // Properties are journaled in ChangedProperties order. An exception from one
                    // entry stops the rest, because the catch sits outside the loop.
                    foreach (var propertyGroup in changedPropertys)
                    {
                        GalaxyZoneController.JournalLog(propertyGroup.Property, intrusionZone);
                    }

                    GalaxyServerHelper.WriteTraceLog("GalaxyZoneObjectChanged : Journal Logging in loop : Process End");

                }                   
            }
            catch (Exception exception)
            {
                GalaxyServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture,
                             "Exception: ZoneQueueJournal : Exception Details: {0}",
                             exception.Message));
            }
            finally
            {
                //called on processing complete to signal the QueueProcessor internal threads
                if (ProcessingCompleted != null)
                {
                    // Raised with the same arguments whether journaling succeeded or threw.
                    ProcessingCompleted(this, new CommandEventArguments(false, 0, 0,
                        this.QueueIdentifier));
                }
            }
        }
    }
}
