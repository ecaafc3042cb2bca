using System;
using System.ComponentModel;
using System.Resources;
using System.Globalization;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Common.EventManagement;

namespace BRAVEBEX.Enterprise.Common.IxteRex
{
    /// <summary>
    /// <para>This class represents a BelreRenAction.
    /// </para>
    /// </summary>
    /// <category>User Interface Objects</category>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IxteRex")]
    public class BelreRenAction : CoreActionItem
    {
        /// <summary>
        /// Validates the object name.
        /// </summary>
        protected override void Validate()
        {
            // A null name is let through, while a name of only whitespace is rejected, so "   "
            // fails with IncompleteObject.
            if (this.Name != null && String.IsNullOrEmpty(this.Name.Trim()))
            {
                DataServiceException exception = new DataServiceException("ErrorNameEmpty");
                exception.ReasonCode = DataServiceLayerExceptionCode.IncompleteObject;
                throw exception;
            }
        }

        /// <summary>
        /// Called after instantiation of an object.
        /// </summary>
        /// <remarks>
        /// This method should be overridden by subclasses to initialize
        /// the <see cref="DataServiceObject.Container"/>, for example,
        /// which commonly contains children relationships for quick access
        /// and iteration. If subclasses override this method, they should
        /// call this base functionality.
        /// </remarks>
        protected override void Initialize(bool loadContainer)
        {
            try
            {
                // Only saved objects have child rows to load; a new object has no ObjectID that
                // children could point to.
                if (this.State != ObjectState.New && loadContainer)
                {
                    object[] parameters = {
	       						this.ObjectID};
                    IDataServiceCollection actionItems;
                    // Child action items are found by ParentObjectID, which
                    // BelreRenActionItems.Validate copies from its aggregate.
                    actionItems = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof(BelreRenActionItems), "ParentObjectID = ?", parameters) as IDataServiceCollection;
                    if (actionItems != null)
                    {
                        foreach (DataServiceObject item in actionItems)
                        {
                            this.Container.Add(item);
                        }
                        // The collection is disposed only when the lookup returned one.
                        actionItems.Dispose();
                    }
                }
                // The base initialization runs last, after the children are in the Container.
                base.Initialize(loadContainer);
            }
            catch (DataServiceException DSENotFoundException)
            {
                // The action has no children: it still comes up, only without its items.
                string message = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception Details: {0}", DSENotFoundException.Message);
                base.Initialize(loadContainer);
            }
        }

    }
}
