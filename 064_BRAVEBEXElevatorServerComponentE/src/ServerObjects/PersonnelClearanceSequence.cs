/*
 * Holds one pending creation or deletion of a personnel-clearance pair while the rest of its
 * transaction arrives, and orders such entries by ProcessingOrder. CreationFlag decides which pair
 * of fields is meaningful: true uses CreationObject and CreationArgs, and false uses
 * DeletionObject and DeletionArgs. List.Sort in SortPersonnelClearanceObjectSequence relies on
 * CompareTo to put the entries of one transaction in order before they are applied.
 */
using System;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects
{
    /// <summary>
    /// This Class is used by Xfire Server to store the PersonnelClearancePair call in a transaction. This is used to process the callbacks in an order
    /// </summary>
    internal sealed class PersonnelClearanceSequence : IComparable
    {
#region Private Member Variables

        private bool _creationFlag;
        private object _creationObject;
        private ObjectCreatedEventArgs _creationArgs;
        private object _deletionObject;
        private ObjectDeletedEventArgs _deletionArgs;
        /// <summary>
        /// Position of the change within its transaction, taken from the notification's
        /// ProcessingOrder field or set to 0 when that field is absent. It is the only sort key.
        /// </summary>
        private int _processingOrder;

#endregion Private Member Variables

#region Public Properties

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

#region IComparable Members

        /// <summary>
        /// Orders entries ascending by ProcessingOrder. It returns 1 when the other entry's order
        /// is lower, 0 when the orders are equal, and -1 when the other is higher or obj is null.
        /// Example: this entry has order 2 and the other has 0, which gives 1, so this entry sorts
        /// after. An argument of another type makes the cast throw InvalidCastException. List.Sort
        /// is not stable, so entries with equal orders may end up in either order.
        /// </summary>
        public int CompareTo(object obj)
        {
            int result = -1;
            PersonnelClearanceSequence clearanceObj = (PersonnelClearanceSequence)obj;
            if (clearanceObj != null)
            {
                if (clearanceObj.ProcessingOrder < _processingOrder)
                {
                    result = 1;
                }
                else if (clearanceObj.ProcessingOrder == _processingOrder)
                {
                    result = 0;
                }
            }

            return result;
        }

#endregion
    }
}
