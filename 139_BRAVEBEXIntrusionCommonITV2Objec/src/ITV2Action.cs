/*
 * Defines an action that, when loaded, gathers its ITV2ActionItems children into its container,
 * and that rejects blank names on validation. Children are found by matching their ParentObjectID
 * against this action's ObjectID, which is the value each item copies from its aggregate when it
 * is validated.
 */
using System;
using System.Runtime.Serialization;
using TORLEVO.Enterprise.Common.EventManagement;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;

#pragma warning disable 1591
namespace BRAVEBEX.Intrusion.Common.ITV2Objects
{
    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    [CLSCompliant(false)]
    public class ITV2Action : CoreActionItem
    {
        #region Protected Methods

        /// <summary>
        /// Validates the Action
        /// </summary>
        protected override void Validate()
        {
            // Only an empty or whitespace-only name fails; a null Name passes untouched.
            if (this.Name != null && string.IsNullOrEmpty(this.Name.Trim()))
            {
                throw new DataServiceException("ErrorNameEmpty")
                {
                    ReasonCode = DataServiceLayerExceptionCode.NOT_UNIQUE
                };
            }
        }

        /// <summary>
        /// Initialize method for the CoreActionItem
        /// </summary>
        /// <param name="loadContainer"></param>
        protected override void Initialize(bool loadContainer)
        {
            try
            {
                // New objects have no stored ObjectID yet, so there are no saved children to look
                // up.
                if (State != ObjectState.New)
                {
                    if (loadContainer)
                    {
                        var parameters = new object[] { ObjectID };

                        // For example, an action with ObjectID 42 loads every item row whose
                        // ParentObjectID is 42.
                        var actionItemCollection = ClientServerConnection.Instance.FindCollection(
                                                        typeof(ITV2ActionItems),
                                                        "ParentObjectID = ?",
                                                        parameters) as IDataServiceCollection;

                        if (actionItemCollection != null)
                        {
                            foreach (DataServiceObject actionItem in actionItemCollection)
                            {
                                Container.Add(actionItem);
                            }

                            // Runs only after every item has been added to Container.
                            actionItemCollection.Dispose();
                        }
                    }
                }
            }
            catch (DataServiceException)
            {
                // No child items: the action still comes up, only without them.
            }

            // Always reached, whether the lookup was skipped, succeeded or ended in a swallowed
            // DataServiceException.
            base.Initialize(loadContainer);
        }
        #endregion
    }
}
#pragma warning restore 1591
