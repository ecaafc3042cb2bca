/*
 * Stores the panel's reported capacity limits on the panel record, then creates its partitions
 * numbered 1 through the reported partition count, returning ProceedToNext unless the panel is
 * null.
 */
using LanneDex.CrossFire.Common.Shared;
using System;
using System.Collections.Generic;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.Server;

using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    class SystemCapabilitiesHandler : IHandler
    {
        public MessageHandlingReturnType Handle(Models.Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                // A null panel returns Default, the only path that does not return ProceedToNext.
                if (panel == null)
                {
                    return MessageHandlingReturnType.Default;
                }
                object maxZones = Utility.GetValue(values, "MaxZones");
                object maxUsers = Utility.GetValue(values, "MaxUsers");
                object maxPartitions = Utility.GetValue(values, "MaxPartitions");
                object maxFobs = Utility.GetValue(values, "MaxFOBs");
                object maxProxTags = Utility.GetValue(values, "MaxProxTags");
                object maxOutputs = Utility.GetValue(values, "MaxOutputs");

                // Names and values are paired by position, and some stored names differ from the
                // message keys (MaxFob for MaxFOBs), so both arrays must be edited together.
                string[] propertyNames = new string[] { "MaxZones", "MaxUsers", "MaxPartitions", "MaxFob", "MaxProxTag", "MaxOutput" };
                object[] propertyValues = new object[] { maxZones, maxUsers, maxPartitions, maxFobs, maxProxTags, maxOutputs };
                ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.UpdateObject(panel.ObjectKey, propertyNames, propertyValues);
                // Example: MaxPartitions 4 creates partitions 1, 2, 3 and 4; a null value converts
                // to 0 and creates none.
                for (int i = 1; i <= Convert.ToInt32(maxPartitions); i++)
                {
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.CreatePartition(i, panel);
                }
            }
            catch (Exception exception)
            {
                // An exception stops partition creation part way; partitions already created and
                // the limits already stored stay.
                Utility.LogException(exception, "SystemCapabilitiesHandler.Handle().", panel.Name);
            }
            return MessageHandlingReturnType.ProceedToNext;
        }

        public MessageHandlingReturnType GetHandleType()
        {
            return MessageHandlingReturnType.ProceedToNext;
        }
    }
}
