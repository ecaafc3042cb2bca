/*
 * Records one queued pair event, either a creation or a deletion as chosen by CreationFlag,
 * together with its ProcessingOrder. Records compare ascending by that number, so a list of them
 * can be sorted before replay.
 */
using System;
using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex.ServerObjects
{
    /// <summary>
    /// Class to store the sender, args and the processing order.
    /// </summary>
    internal sealed class PersonnelClearanceSequence : IComparable
    {
        /// <summary>
        /// When true, the Creation members hold the event; otherwise the Deletion members do.
        /// </summary>
        private bool _creationFlag;
        private object _creationObject;
        private ObjectCreatedEventArgs _creationArgs;
        private object _deletionObject;
        private ObjectDeletedEventArgs _deletionArgs;
        private int _processingOrder;


        public bool CreationFlag
        {
            get { return _creationFlag; }
            set { _creationFlag = value; }
        }

        public object CreationObject
        {
            get { return _creationObject; }
            set { _creationObject = value; }
        }
        public ObjectCreatedEventArgs CreationArgs
        {
            get { return _creationArgs; }
            set { _creationArgs = value; }
        }

        public object DeletionObject
        {
            get { return _deletionObject; }
            set { _deletionObject = value; }
        }

        public ObjectDeletedEventArgs DeletionArgs
        {
            get { return _deletionArgs; }
            set { _deletionArgs = value; }
        }

        public int ProcessingOrder
        {
            get { return _processingOrder; }
            set { _processingOrder = value; }
        }

        /// <summary>
        /// Compares by ProcessingOrder only. With this at 3, another at 1 gives 1, so this sorts
        /// later; another at 3 gives 0; another at 5 gives -1. A null argument gives -1, and an
        /// object of another type throws InvalidCastException at the cast.
        /// </summary>
        public int CompareTo(object obj)
        {
            var returnValue = -1;
            var otherSequence = (PersonnelClearanceSequence)obj;
            if (otherSequence != null)
            {
                if (otherSequence.ProcessingOrder < ProcessingOrder)
                {
                    returnValue = 1;
                }
                else if (otherSequence.ProcessingOrder == ProcessingOrder)
                {
                    returnValue = 0;
                }
            }

            return returnValue;
        }
    }
}
