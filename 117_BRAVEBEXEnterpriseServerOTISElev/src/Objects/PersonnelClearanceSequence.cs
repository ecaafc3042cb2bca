/*
 * Holds one buffered create or delete notification for a personnel clearance pair, together with
 * its position in the transaction. OnPersonnelClearancePairObjectCreated and
 * OnPersonnelClearancePairObjectDeleted fill one in when a transaction has more than one change.
 * SortPersonnelClearanceObjectSequence adds it to the list for its transaction identifier and
 * re-sorts that list through CompareTo. When the list reaches the transaction's total, it replays
 * each entry, choosing the create or delete handler by CreationFlag.
 */
namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    using System;
    using LanneDex.CrossFire.Common.Core;

    /// <summary>
    /// Personnel clearance sequence is to identify personnel clearance object sequence.
    /// </summary>
    internal sealed class PersonnelClearanceSequence : IComparable
    {
        #region Private Fields

        /// <summary>
        /// Selects which fields are read on replay: true uses CreationObject and CreationArgs,
        /// false uses DeletionObject and DeletionArgs, and the callers leave the other pair unset.
        /// </summary>
        private bool _creationFlag;
        private object _creationObject;
        private ObjectCreatedEventArgs _creationArgs;
        private object _deletionObject;
        private ObjectDeletedEventArgs _deletionArgs;
        /// <summary>
        /// Taken from the pair's ProcessingOrder value, or 0 when that value is null.
        /// </summary>
        private int _processingOrder;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Is creation flag(true for creation,false for deletion)
        /// </summary>
        public bool CreationFlag
        {
            get
            {
                return _creationFlag;
            }
            set
            {
                _creationFlag = value;
            }
        }

        /// <summary>
        /// Object to be created
        /// </summary>
        public object CreationObject
        {
            get
            {
                return _creationObject;
            }
            set
            {
                _creationObject = value;
            }
        }

        /// <summary>
        /// Arguments for object to be created
        /// </summary>
        public ObjectCreatedEventArgs CreationArgs
        {
            get
            {
                return _creationArgs;
            }
            set
            {
                _creationArgs = value;
            }
        }

        /// <summary>
        /// Object to be deleted
        /// </summary>
        public object DeletionObject
        {
            get
            {
                return _deletionObject;
            }
            set
            {
                _deletionObject = value;
            }
        }

        /// <summary>
        /// Arguments for object to be deleted
        /// </summary>
        public ObjectDeletedEventArgs DeletionArgs
        {
            get
            {
                return _deletionArgs;
            }
            set
            {
                _deletionArgs = value;
            }
        }

        /// <summary>
        /// Processing order of object in the transaction.
        /// </summary>
        public int ProcessingOrder
        {
            get
            {
                return _processingOrder;
            }
            set
            {
                _processingOrder = value;
            }
        }

        #endregion Public Properties

        #region Public Methods

        public int CompareTo(object obj)
        {
            int returnVal = -1;
            // A direct cast: an object of another type throws InvalidCastException, while null
            // passes through and leaves the result at -1.
            PersonnelClearanceSequence personnelObject = (PersonnelClearanceSequence)obj;
            if (personnelObject != null)
            {
                if (personnelObject.ProcessingOrder < _processingOrder)
                {
                    returnVal = 1;
                }
                else if (personnelObject.ProcessingOrder == _processingOrder)
                {
                    returnVal = 0;
                }
            }

            // Orders ascending by ProcessingOrder: with this at 3, another at 1 gives 1, another
            // at 3 gives 0, and another at 5 keeps -1.
            return returnVal;
        }
        #endregion Public Methods
    }
}
