/*
 * Sends activate or deactivate requests for the outputs of one device that have a given output
 * type. ActivateDeactivateOuput first finds those outputs by DeviceID and ITV2OutputType. For each
 * one it reads the cached partitions with GroupNumber 1 and takes the group number of the first.
 * It then posts a "Notify" service request to the client interface engine, carrying the output, an
 * activate or deactivate event and Pin. Pin must be set before the call because each event copies
 * it.
 */
using LanneDex.CrossFire.Common.ClientInterfaceLayer;

namespace BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPadImp
{
    using System.Globalization;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;

    public class CommandOutputActionHandler : Interfaces.IVkOutputActionHandler
    {
        private readonly DataServiceObject _dataServiceObject;

        public CommandOutputActionHandler(DataServiceObject dataServiceObject)
        {
            _dataServiceObject = dataServiceObject;
        }

        /// <summary>
        /// Passed unchanged into every activate or deactivate event that this handler sends.
        /// </summary>
        public string Pin { get; set; }

        public void ActivateDeactivateOuput(int outputType, Interfaces.ActivateDeactivate mode)
        {
            // ObjectID is passed in its stored form, not parsed, together with the requested
            // output type.
            object[] arguments = { this._dataServiceObject["ObjectID"], outputType };
            var result = ClientServerConnection.Instance.FindCollection(typeof(Itv2IntrusionOutput), "DeviceID = ? and ITV2OutputType = ?", arguments) as IDataServiceCollection;

            if (result != null)
            {
                foreach (var it in result)
                 { 
                    // The where clause and the arguments are fixed, so every output in the loop
                    // runs the same partition query for GroupNumber 1.
                    string whereClause = null;
                    arguments = new object[0];
                    whereClause = "GroupNumber = ? ";
                    arguments = new object[] { 1 };

                    // CacheOnly limits the lookup to partitions already held on the client.
                    // PageSize int.MaxValue returns all matches in a single page.
                    var criteria = new CollectionCriteria
                    {
                        TypeFullName = typeof(Itv2IntrusionPartition).ToString(),
                        WhereClause = whereClause,
                        Arguments = arguments,
                        PageSize = int.MaxValue,
                        PageNumber = 1,
                        RemoteProxyOption = RemoteProxyOption.CacheOnly
                    };

                    // If the result is not an ObservableDSOCollection, the "as" cast gives null
                    // and this output is skipped.
                    var oc = ClientServerConnection.Instance.FindObservableCollection(criteria, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
                    if (oc != null && oc.Count > 0)
                    {
                        // Uses the first cached area. With no cached area the output is skipped.
                        var part = oc[0];
                        if (mode == Interfaces.ActivateDeactivate.Activate)
                        {
                            // The event carries the output's own ObjectID and type and the
                            // partition's GroupNumber. Because of the filter above, that group
                            // number is 1.
                            var args = new ActivateOutputEventArgs(null, System.Convert.ToInt32(it["ObjectID"]), System.Convert.ToInt32(part["GroupNumber"]), System.Convert.ToInt32(it["ITV2OutputType"]), Pin);
                            ClientServerConnection.Instance.ServiceRequest(
                                typeof(LanneDex.CrossFire.Common.ClientInterfaceLayer.IClientInterfaceEngine).FullName, "Notify",
                                new object[] { it, args, true });
                        }
                        else
                        {
                            var args = new DeactivateOutputEventArgs(null, System.Convert.ToInt32(it["ObjectID"]), System.Convert.ToInt32(part["GroupNumber"]), System.Convert.ToInt32(it["ITV2OutputType"]), Pin);
                            // The same request as for activation, with the output object itself as
                            // the first argument and a deactivate event in place of the activate
                            // one.
                            ClientServerConnection.Instance.ServiceRequest(
                                typeof(LanneDex.CrossFire.Common.ClientInterfaceLayer.IClientInterfaceEngine).FullName, "Notify",
                                new object[] { it, args, true });
                        }
                    }
                }
            }
        }      
    }
}
