// Stand-in for the TORLEVO client's extension helpers on edited objects (namespace
// TORLEVO.Enterprise.Client.Framework.Utilities; kept in this assembly because they know the lites).
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Client.Core.Misc;

namespace TORLEVO.Enterprise.Client.Framework.Utilities
{
    public static class CoreExtensions
    {
        /// <summary>The object identifier an editor argument carries as XML.</summary>
        public static ObjectIdentifier XmlDeserializeObjectIdentifier(this string xml)
        {
            using (var reader = new System.IO.StringReader(xml))
            {
                return (ObjectIdentifier)new System.Xml.Serialization.XmlSerializer(typeof(ObjectIdentifier)).Deserialize(reader);
            }
        }

        /// <summary>The data-service values behind an edited object: a lite's CoreDSO, or the CoreDSO itself.</summary>
        public static CoreDSO GetDataObject(this object dataObject)
        {
            var lite = dataObject as DsoLiteBase;
            return lite != null ? lite.GetCoreDso() : dataObject as CoreDSO;
        }
    }
}
