using System;
using System.Globalization;
using System.Net;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;


namespace BRAVEBEX.Enterprise.Elevator.Common
{
    public class Helper
    {
        /// <summary>
        /// finding object of ObjectType in Cache using Object Id
        /// </summary>
        /// <param name="objectId">Get Object Id</param>
        /// <param name="objectType">type whose instance to be returned</param>
        /// <returns>CoreDSO</returns>
        public CoreDSO FindObjectByObjectId(int objectId, Type objectType)
        {
            // GetObjectFromCache matches the property names against their values by index, so the
            // two arrays must stay the same length.
            var propertyNames = new string[1];
            var propertyValues = new string[1];

            try
            {
                propertyNames[0] = "ObjectID";
                // The invariant culture keeps the ID free of culture-specific formatting when it
                // is compared against the cached property.
                propertyValues[0] = objectId.ToString(CultureInfo.InvariantCulture);
                var controller = BaseServerComponent.GetObjectFromCache(objectType, propertyNames, propertyValues);

                // When several objects match, only the first is returned. An empty or null result
                // becomes null.
                if (controller != null && controller.Length > 0)
                {
                    return controller[0];
                }

                return null;
            }
            catch (Exception ex)
            {
                // The inner exception is rethrown when there is one; otherwise the original
                // exception is rethrown.
                if (ex.InnerException == null)
                {
                    throw;
                }

                throw ex.InnerException;
            }
        }

        /// <summary>
        /// finding all instances of ObjectType in Cache using Object Id
        /// </summary>
        /// <param name="objectId">Get Object Id</param>
        /// <param name="objectType">type whose instance to be returned</param>
        /// <returns>CoreDSO</returns>
        public CoreDSO[] FindAllObjectByObjectId(int objectId, Type objectType)
        {
            var propertyNames = new string[1];
            var propertyValues = new string[1];

            try
            {
                propertyNames[0] = "ObjectID";
                propertyValues[0] = objectId.ToString(CultureInfo.InvariantCulture);
                var foundObjects = BaseServerComponent.GetObjectFromCache(objectType, propertyNames, propertyValues);

                // An empty array is turned into null, so callers need to check for null, not for
                // Length.
                if (foundObjects != null && foundObjects.Length > 0)
                {
                    return foundObjects;
                }

                return null;
            }
            catch (Exception ex)
            {
                if (ex.InnerException == null)
                {
                    throw;
                }

                throw ex.InnerException;
            }
        }

        /// <summary>
        /// finds any Core object from cache
        /// </summary>
        /// <param name="typeObject"></param>
        /// <param name="property"></param>
        /// <param name="propertyValues"></param>
        /// <returns>CoreDSO[]</returns>
        public CoreDSO[] FindAnyObjectFromCache(Type typeObject, string[] property, object[] propertyValues)
        {
            try
            {

                return BaseServerComponent.GetObjectFromCache(typeObject, property, propertyValues);
            }
            catch (Exception ex)
            {
                if (ex.InnerException == null)
                {
                    throw;
                }

                throw ex.InnerException;
            }
        }

        /// <summary>
        /// Get broadcast address from IPAddress and SubnetMask
        /// </summary>
        /// <param name="address">IPAddress</param>
        /// <param name="subnetMask">SubnetMask</param>
        /// <returns>Boradcast IPAddress</returns>
        public IPAddress GetBroadcastAddress(IPAddress address, IPAddress subnetMask)
        {
            var ipAdressBytes = address.GetAddressBytes();
            var subnetMaskBytes = subnetMask.GetAddressBytes();

            // This check is needed because IPv4 uses 4 bytes and IPv6 uses 16. Mixing them would
            // index past the shorter array.
            if (ipAdressBytes.Length != subnetMaskBytes.Length)
            {
                throw new ArgumentException("Lengths of IP address and subnet mask do not match.");
            }

            var broadcastAddress = new byte[ipAdressBytes.Length];
            for (var i = 0; i < broadcastAddress.Length; i++)
            {
                broadcastAddress[i] = (byte) (ipAdressBytes[i] | ~subnetMaskBytes[i]);
            }

            return new IPAddress(broadcastAddress);
        }

        /// <summary>
        /// Decides what event type is generated based on messageType coming in from controllers.
        /// </summary>
        /// <param name="messageType"></param>
        /// <returns></returns>
        public Enums.CardSwipe GetMessageType(string messageType)
        {
            // Any unmatched text, including null, "InvalidCard" and "DoubleSwipe", falls back to
            // CardRejected. Matching is ordinal and case-sensitive.
            var eventType = Enums.CardSwipe.CardRejected;
            switch (messageType)
            {
                case "CardAdmitted":
                    eventType = Enums.CardSwipe.CardAdmitted;
                    break;
                case "CardRejected":
                    eventType = Enums.CardSwipe.CardRejected;
                    break;
            }
            return eventType;
        }

    }
}
