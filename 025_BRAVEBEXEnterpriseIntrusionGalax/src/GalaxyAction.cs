using System;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects
{
	/// <summary>
	/// Save-time check only rejects a name that is all whitespace or empty after trimming; a null
	/// Name passes, so callers that need a name must enforce it elsewhere.
	/// </summary>
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects")]
	[CLSCompliant(false)]
	public class GalaxyAction : TORLEVO.Enterprise.Common.EventManagement.CoreActionItem
	{
		#region Overrides

		/// <summary>
		/// Gets invoked when the object is saved.
		/// </summary>
		protected override void Validate()
		{
			// A null Name is let through here; only a non-null name is trimmed and tested.
			if (this.Name != null)
			{
				if (string.IsNullOrEmpty(this.Name.Trim()))
				{
					// The message key and RequiredFieldsMissing reason code are what the caller
					// sees, so keep both stable.
					throw new DataServiceException("ErrorNameEmpty") { ReasonCode = DataServiceLayerExceptionCode.RequiredFieldsMissing };
				}
			}
		}


		#endregion
		/// <summary>
		/// Initializes this instance with data from the server.
		/// </summary>
		/// <param name="loadContainer">
		/// <c>true</c> if the content of any containers should be loaded; <c>false</c> otherwise.
		/// </param>
		/// <remarks>
		/// Derived classes should override this method to refresh themselves with the latest data.
		/// </remarks>
		protected override void Initialize( bool loadContainer )
		{
			// Only a DataServiceException from loading children is swallowed; the base is still
			// initialized then, and any other exception is raised to the caller.
			try
			{
				// Only call initialize if the object is in existing state.

				if( State != ObjectState.New )
				{
					// Children are added before base.Initialize runs, so the base sees a filled
					// container.
					if( loadContainer )
					{
						// Find all children of this object and add them to the container.

						var values = new object[] { ObjectID };

						// Children are matched by ParentObjectID equal to this action's ObjectID,
						// which GalaxyActionItems.Validate sets from its aggregate.
						var Children = ClientServerConnection.Instance.FindCollection(typeof(GalaxyActionItems), "ParentObjectID = ?", values) as IDataServiceCollection;

						// The result is cast with as, so a collection of another type is skipped
						// without error.
						if (Children != null)
						{
							foreach (DataServiceObject CurrentChild in Children)
							{
								this.Container.Add(CurrentChild);
							}
							// Dispose is skipped if adding a child throws, because it is not in a
							// finally block.
							Children.Dispose();
						}
					}
				}
			}
			catch( DataServiceException )
			{
				// Occurs if there are no children.
			}
			// Call Initialize on the base class.

			base.Initialize( loadContainer );
		}
	}
}
