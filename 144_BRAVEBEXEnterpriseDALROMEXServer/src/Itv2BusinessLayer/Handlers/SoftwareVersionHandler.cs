/*
 * Derives a communicator product id from two numeric values in a panel's software-version message
 * and stores it through the panel persistence provider. Nothing is written if either key is
 * absent, and Default is always returned when no exception occurs.
 */
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{

    internal class SoftwareVersionHandler : IHandler
    {
        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            // The panel is loaded even when the product keys are missing. No try block surrounds
            // this code, so exceptions reach the caller.
            var panelObject =
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(
                        panel.ObjectId);
            if (values.ContainsKey("ProductID_1") && values.ContainsKey("ProductID_2"))
            {
               
                // A value that fails to parse leaves its variable at 0.
                int.TryParse(values["ProductID_1"].ToString(), out int productID_1);
                int.TryParse(values["ProductID_2"].ToString(), out int productID_2);
                // Each number is formatted as at least two lowercase hex digits and then
                // concatenated. For example, 1 and 171 give "01ab", and a failed parse contributes
                // "00". A value above 255 produces more than two digits, such as "100" for 256.
                string productId = productID_1.ToString("x2") +  productID_2.ToString("x2");
                ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetCommunicatoType(panelObject, productId);
            }
            return MessageHandlingReturnType.Default;
        }
    }
}
