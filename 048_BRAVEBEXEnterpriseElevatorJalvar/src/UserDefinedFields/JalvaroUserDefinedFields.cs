/*
 * Adds three user-defined fields to a supported type: an enumeration field named JalvaroCallType
 * and two integer port fields, JalvaroPrimaryPort and JalvaroRedundantPort.
 * CreateEventUserDefinedFields runs the call type step first, then the port step. For each field,
 * the code asks the server for a UdfFieldDef with the supported type's ObjectID and the field
 * name. Only when none is found does it create one through ClientServerConnection, fill in its
 * settings and labels, and hand it to PersistUDF. Each field is saved on its own, so an exception
 * partway through can leave earlier fields created and later ones not.
 */
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using System;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.UserDefinedFields
{
    /// <summary>
    /// Creates the Jalvaro event fields on the given supported type. Each field is created only
    /// if no field of that name exists there, so repeated calls do not make duplicates.
    /// </summary>
    public static class JalvaroUserDefinedFields
    {
        /// <summary>
        /// The call type field is created before the port fields. Neither step uses the other's
        /// result.
        /// </summary>
        public static void CreateEventUserDefinedFields(UdfSupportedType supportedType)
        {
            CreateCallTypeUdf(supportedType);
            CreateCallTypePortUdfs(supportedType);
        }

        /// <summary>
        /// Both port fields follow the same pattern: optional integers limited to 0 through
        /// int.MaxValue. The primary port defaults to 5050 and the redundant port to 5051. These
        /// limits and defaults are assigned as strings because DefaultValue, MinValue and MaxValue
        /// are set from text here.
        /// </summary>
        private static void CreateCallTypePortUdfs(UdfSupportedType supportedType)
        {
            // Primary Call Type Port Udf
            UdfFieldDef portUdf = (UdfFieldDef)(ClientServerConnection.Instance.FindObject(typeof(UdfFieldDef), "UdfSupportedTypeID = ? AND Name =?", ((CoreUdfSupportedType)supportedType).ObjectID, "JalvaroPrimaryPort") as DataServiceObject);
            // The lookup key is the supported type's ObjectID plus the name, so the same name
            // under another supported type counts as absent and is created there too. A found
            // DataServiceObject that is not a UdfFieldDef makes the cast throw
            // InvalidCastException.
            if (portUdf == null)
            {
                // If CreateObject returns something that is not a UdfFieldDef, 'as' gives null and
                // this field is skipped without an error.
                portUdf = ClientServerConnection.Instance.CreateObject(typeof(UdfFieldDef)) as UdfFieldDef;
                if (portUdf != null)
                {
                    ((CoreUdfFieldDef)portUdf).Name = "JalvaroPrimaryPort";
                    ((CoreUdfFieldDef)portUdf).FieldType = (UdfFieldType)UdfFieldType.Integer;
                    ((CoreUdfFieldDef)portUdf).Mandatory = (UdfMandatory)UdfMandatory.Optional;
                    ((CoreUdfFieldDef)portUdf).DefaultValue = "5050";
                    ((CoreUdfFieldDef)portUdf).Description = "Jalvaro Primary Call Type Port";
                    ((CoreUdfFieldDef)portUdf).MinValue = "0";
                    ((CoreUdfFieldDef)portUdf).MaxValue = int.MaxValue.ToString();
                    ((CoreUdfFieldDef)portUdf).Uniqueness = default(UdfUniqueness);
                    ((CoreUdfFieldDef)portUdf).UdfSupportedTypeID = ((CoreUdfSupportedType)supportedType).ObjectID;
                    // The label XML sets English as the base language with one English label. Its
                    // LabelTag equals the field's Name.
                    portUdf.XmlEncodedLabels = @"<TranslateableLabel xmlns:i=""http://www.w3.org/2001/XMLSchema-instance"" xmlns=""http://schemas.datacontract.org/2004/07/LanneDex.CrossFire.Common.Shared""><BaseLanguage>en</BaseLanguage><LabelDictionary xmlns:d2p1=""http://schemas.microsoft.com/2003/10/Serialization/Arrays""><d2p1:KeyValueOfstringstring><d2p1:Key>en</d2p1:Key><d2p1:Value>Jalvaro Primary Port</d2p1:Value></d2p1:KeyValueOfstringstring></LabelDictionary><LabelTag>JalvaroPrimaryPort</LabelTag></TranslateableLabel>";
                    JalvaroUserDefinedFields.PersistUDF(portUdf);
                }
            }

            // Redundant Call Type Port 
            UdfFieldDef redundantPortUdf = (UdfFieldDef)(ClientServerConnection.Instance.FindObject(typeof(UdfFieldDef), "UdfSupportedTypeID = ? AND Name =?", ((CoreUdfSupportedType)supportedType).ObjectID, "JalvaroRedundantPort") as DataServiceObject);
            if (redundantPortUdf == null)
            {
                redundantPortUdf = ClientServerConnection.Instance.CreateObject(typeof(UdfFieldDef)) as UdfFieldDef;
                if (redundantPortUdf != null)
                {
                    ((CoreUdfFieldDef)redundantPortUdf).Name = "JalvaroRedundantPort";
                    ((CoreUdfFieldDef)redundantPortUdf).FieldType = (UdfFieldType)UdfFieldType.Integer;
                    ((CoreUdfFieldDef)redundantPortUdf).Mandatory = (UdfMandatory)UdfMandatory.Optional;
                    ((CoreUdfFieldDef)redundantPortUdf).DefaultValue = "5051";
                    ((CoreUdfFieldDef)redundantPortUdf).Description = "Jalvaro Redundant Call Type Port";
                    ((CoreUdfFieldDef)redundantPortUdf).MinValue = "0";
                    ((CoreUdfFieldDef)redundantPortUdf).MaxValue = int.MaxValue.ToString();
                    ((CoreUdfFieldDef)redundantPortUdf).Uniqueness = default(UdfUniqueness);
                    ((CoreUdfFieldDef)redundantPortUdf).UdfSupportedTypeID = ((CoreUdfSupportedType)supportedType).ObjectID;
                    redundantPortUdf.XmlEncodedLabels = @"<TranslateableLabel xmlns:i=""http://www.w3.org/2001/XMLSchema-instance"" xmlns=""http://schemas.datacontract.org/2004/07/LanneDex.CrossFire.Common.Shared""><BaseLanguage>en</BaseLanguage><LabelDictionary xmlns:d2p1=""http://schemas.microsoft.com/2003/10/Serialization/Arrays""><d2p1:KeyValueOfstringstring><d2p1:Key>en</d2p1:Key><d2p1:Value>Jalvaro Redundant Port</d2p1:Value></d2p1:KeyValueOfstringstring></LabelDictionary><LabelTag>JalvaroRedundantPort</LabelTag></TranslateableLabel>";
                    JalvaroUserDefinedFields.PersistUDF(redundantPortUdf);
                }
            }

        }

        /// <summary>
        /// Builds the call type field as an optional enumeration with a text length of 0 to 50 and
        /// two values, CallByProfile and CallByID. Both values are added to the field's Container
        /// before PersistUDF is called.
        /// </summary>
        private static void CreateCallTypeUdf(UdfSupportedType supportedType)
        {
            UdfFieldDef udf = (UdfFieldDef)(ClientServerConnection.Instance.FindObject(typeof(UdfFieldDef), "UdfSupportedTypeID = ? AND Name =?", ((CoreUdfSupportedType)supportedType).ObjectID, "JalvaroCallType") as DataServiceObject);
            if (udf == null)
            {
                udf = ClientServerConnection.Instance.CreateObject(typeof(UdfFieldDef)) as UdfFieldDef;
                if (udf != null)
                {
                    ((CoreUdfFieldDef)udf).Name = "JalvaroCallType";
                    ((CoreUdfFieldDef)udf).FieldType = (UdfFieldType)UdfFieldType.Enumeration;
                    ((CoreUdfFieldDef)udf).Mandatory = (UdfMandatory)UdfMandatory.Optional;
                    ((CoreUdfFieldDef)udf).DefaultValue = "CallByID";
                    ((CoreUdfFieldDef)udf).Description = "Jalvaro Call Type for Events";
                    ((CoreUdfFieldDef)udf).MinLength = 0;
                    ((CoreUdfFieldDef)udf).MaxLength = 50;
                    ((CoreUdfFieldDef)udf).MinValue = "";
                    ((CoreUdfFieldDef)udf).MaxValue = "";
                    udf.XmlEncodedLabels = @"<TranslateableLabel xmlns:i=""http://www.w3.org/2001/XMLSchema-instance"" xmlns=""http://schemas.datacontract.org/2004/07/LanneDex.CrossFire.Common.Shared""><BaseLanguage>en</BaseLanguage><LabelDictionary xmlns:d2p1=""http://schemas.microsoft.com/2003/10/Serialization/Arrays""><d2p1:KeyValueOfstringstring><d2p1:Key>en</d2p1:Key><d2p1:Value>Jalvaro Call Type</d2p1:Value></d2p1:KeyValueOfstringstring></LabelDictionary><LabelTag>JalvaroCallType</LabelTag></TranslateableLabel>";
                    ((CoreUdfFieldDef)udf).Uniqueness = default(UdfUniqueness);
                    // Each enum value is created on its own. If CreateObject does not yield a
                    // UdfEnumValue, that value is left out and the field is still persisted.
                    UdfEnumValue enumValueRecord = ClientServerConnection.Instance.CreateObject(typeof(UdfEnumValue)) as UdfEnumValue;
                    if (enumValueRecord != null)
                    {
                        enumValueRecord.Name = "CallByProfile";
                        enumValueRecord.DisplayableLabels = "CallByProfile";
                        // FieldID is copied from the new field's ObjectID before the field is
                        // persisted, so it holds whatever ObjectID the field has after
                        // CreateObject.
                        enumValueRecord.FieldID = ((CoreUdfFieldDef)udf).ObjectID;
                        ((DataServiceObject)udf).Container.Add(enumValueRecord);
                    }
                    UdfEnumValue enumValueRecord2 = ClientServerConnection.Instance.CreateObject(typeof(UdfEnumValue)) as UdfEnumValue;
                    if (enumValueRecord2 != null)
                    {
                        // CallByID is also the field's DefaultValue, set above, so change this
                        // name and the default together.
                        enumValueRecord2.Name = "CallByID";
                        enumValueRecord2.DisplayableLabels = "CallByID";
                        enumValueRecord2.FieldID = ((CoreUdfFieldDef)udf).ObjectID;
                        ((DataServiceObject)udf).Container.Add(enumValueRecord2);
                    }
                    ((CoreUdfFieldDef)udf).UdfSupportedTypeID = ((CoreUdfSupportedType)supportedType).ObjectID;
                    JalvaroUserDefinedFields.PersistUDF(udf);
                }
            }
        }

        /// <summary>
        /// Sends the field definition to the server through PersistObject, with null as the second
        /// argument.
        /// </summary>
        private static void PersistUDF(UdfFieldDef udfField)
        {
            ServerResult result = ClientServerConnection.Instance.PersistObject(udfField, null);
            if (result != null)
            {
                CrossFireServerFault fault = result.Fault;
            }
        }

    }
}
