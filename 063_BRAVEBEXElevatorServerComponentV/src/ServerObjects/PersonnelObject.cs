/*
 * Holds an ObjectID and an AlternateShunt flag given at construction, with the standard dispose
 * pattern: the finalizer calls Dispose(false), and the managed release step has an empty body.
 */
using System;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex.ServerObjects
{
    /// <summary>
    ///     Class to hold Person Object
    /// </summary>
    public class PersonnelObject : IDisposable
    {
        public PersonnelObject(int objectId, bool alternateShunt)
        {
            ObjectID = objectId;
            AlternateShunt = alternateShunt;
        }

        public int ObjectID { get; set; }
        public bool AlternateShunt { get; set; }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after an explicit Dispose keeps the finalizer from calling
            // Dispose(false) later.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseManagedResources();
            }
        }

        void ReleaseManagedResources()
        {
        }

        ~PersonnelObject() // the finalizer
        {
            Dispose(false);
        }

        #endregion
    }
}
