using TORLEVO.Enterprise.Common.EventManagement;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace BRAVEBEX.Enterprise.VeldadexDataServiceObjects
{
    /// <summary>
    /// Action whose child rows are VeldadexElevatorActionItems, held in the base container.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.VeldadexDataServiceObjects")]
    public class VeldadexElevatorAction : CoreActionItem
    {

        /// <summary>
        /// Rejects a name that is empty or only whitespace. A null name passes this check.
        /// </summary>
        protected override void Validate()
        {

            if (Name != null && string.IsNullOrEmpty(Name.Trim()))
            {
               var DALException = new DataServiceException("ErrorNameEmpty");
                DALException.ReasonCode = DataServiceLayerExceptionCode.Unspecified;
                throw DALException;
            }
        }

        protected override void Initialize(bool loadContainer)
        {


            try
            {
                // A new object has nothing stored yet, so there are no items to load.
                if (State != LanneDex.CrossFire.Common.DataServiceLayer.ObjectState.New)
                {
                    if (loadContainer)
                    {
                        //Find the collection in cache ...
                        var col = ClientServerConnection.Instance.FindCollection(typeof(VeldadexElevatorActionItems), "ParentObjectID = ?", this.ObjectID) as LanneDex.CrossFire.Common.DataServiceLayer.IDataServiceCollection;
                        if (col != null)
                        {
                            //.. add to the container ...
                            foreach (DataServiceObject dataObject in col)
                                base.Container.Add(dataObject);

                            // .... and dispose the object used. No point keeping two containers when the aggregate itself holds the same objects
                            col.Dispose();
                        }
                    }
                }
            }
            catch (LanneDex.CrossFire.Common.DataServiceLayer.DataServiceException exException)
            {              
                
                string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception Details: {0}", exException.Message);
                // No items were found: the action still comes up, only without them.
            }

            // Runs after the container is filled, so base initialization sees the loaded
            // items.
            base.Initialize(loadContainer);
        }


        
    }

}
