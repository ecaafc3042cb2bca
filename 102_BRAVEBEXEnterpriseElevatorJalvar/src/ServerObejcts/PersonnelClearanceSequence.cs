/*
 * Holds one queued item for personnel clearance processing: a flag, a created object with its
 * ObjectCreatedEventArgs, a deleted object with its ObjectDeletedEventArgs, and a processing
 * order. Instances compare only by ProcessingOrder, so sorting a collection of them puts lower
 * orders first.
 */
namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ServerObejcts
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using LanneDex.CrossFire.Common.Core;

    /// <summary>
    /// Equals and the comparison operators are not overridden, so two sequences with the same order
    /// compare as 0 yet are still unequal by reference.
    /// </summary>
    [SuppressMessage( "Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes" )]
    public sealed class PersonnelClearanceSequence : IComparable
    {
        /* Private members */
        private Boolean _creationFlag;
        private Object _creationObject;
        private ObjectCreatedEventArgs _creationArgs;
        private Object _deletionObject;
        private ObjectDeletedEventArgs _deletionArgs;
        /// <summary>
        /// This is the only value CompareTo looks at; the other fields never affect ordering.
        /// </summary>
        private Int32 _processingOrder;
        /* Private members */

        /* Public Properties */
        public Boolean CreationFlag
        {
            get { return _creationFlag; }
            set { _creationFlag = value; }
        }
        
        public Object CreationObject
        {
            get { return _creationObject; }
            set { _creationObject = value; }
        }

        public ObjectCreatedEventArgs CreationArgs
        {
            get { return _creationArgs; }
            set { _creationArgs = value; }
        }

        public Object DeletionObject
        {
            get { return _deletionObject; }
            set { _deletionObject = value; }
        }

        public ObjectDeletedEventArgs DeletionArgs
        {
            get { return _deletionArgs; }
            set { _deletionArgs = value; }
        }

        public Int32 ProcessingOrder
        {
            get { return _processingOrder; }
            set { _processingOrder = value; }
        }
        /* Public Properties */


        /* Public members */

        /// <summary>
        /// Compares this sequence with another one by processing order.
        /// </summary>
        /// <param name="obj">The sequence to compare with.</param>
        /// <returns>1 if this one comes later, 0 if equal, otherwise -1.</returns>
        public Int32 CompareTo( Object obj )
        {
            // -1 is kept when obj is null or when the other sequence has a higher order, so a null
            // sorts after this one.
            Int32 result = -1;
            // A non-null argument of another type makes this cast throw InvalidCastException,
            // while null passes through to the check below.
            PersonnelClearanceSequence seq = ( PersonnelClearanceSequence )obj;
            if ( seq != null )
            {
                // For example, this order 5 against another order 3 gives 1, so the order-3 item
                // comes first in an ascending sort.
                if ( seq.ProcessingOrder < this._processingOrder )
                {
                    result = 1;
                }
                else
                {
                    if ( seq.ProcessingOrder == this._processingOrder )
                    {
                        result = 0;
                    }
                }
            }
            return result;
        }
        /* Public members */

    }
}
