/*
 * Defines the OTIS action data object and how it loads. Validate rejects a name that is present
 * but all whitespace, raising a DataServiceException with a ValidationFailure reason code. For an
 * action that already exists, Initialize can query the OtisActionItems rows whose ParentObjectID
 * equals this action's ObjectID and add each one to Container. It then hands over to the base
 * initialization.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using TORLEVO.Enterprise.Common.EventManagement;

namespace BRAVEBEX.Enterprise.OTISDataServiceObjects
{
    [DataContract(Namespace = "BRAVEBEX.Enterprise.OTISDataServiceObjects")]
    public partial class OtisAction : CoreActionItem
    {
        
        /// <summary>
        /// A null Name passes. Only a name that trims to empty, such as "   ", is rejected.
        /// </summary>
        protected override void Validate()
        {
            if (Name != null)
            {
				if (string.IsNullOrEmpty(Name.Trim()))
				{
					throw new DataServiceException("ErrorNameEmpty")
					{
						ReasonCode = DataServiceLayerExceptionCode.ValidationFailure             
					};

				}
            }
        }

        protected override void Initialize(bool loadContainer)
        {
            try
            {
                // A New object has no stored ObjectID yet, so there are no child rows to query.
                if (State != ObjectState.New )
                {
                    if (loadContainer)
                    {
                        // The single argument fills the one "?" placeholder in the filter below.
                        object[] args = { ObjectID };
                        using (var actionitems = ClientServerConnection.Instance.FindCollection(typeof(OtisActionItems),
                                                                                                        "ParentObjectID = ?", args) as IDataServiceCollection)
                        {
                            if (actionitems != null)
                                foreach (DataServiceObject item in actionitems)
                                {
                                    // Items go into Container in the order the collection returns
                                    // them, with no check for duplicates.
                                    Container.Add(item);
                                }
                        }
                    }
                }
            }
            catch (DataServiceException ex)
            {
                // The action has no child items: it still comes up, only without them. Any other
                // exception is raised to the caller.
                string exceptionDetails = String.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
            }

            // This runs after the child loading, including when a DataServiceException from the
            // lookup was caught above.
            base.Initialize(loadContainer);
        }
    }
}
