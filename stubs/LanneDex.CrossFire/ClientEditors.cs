// Stand-in for LanneDex CrossFire host members first needed by the client editors and add-ins (alarm-filter
// add-in 066, Victor group add-in 017, Telmerio add-ins 034/042/045/092-096): the object identifier an
// editor is handed (LanneDex.CrossFire.Common.DataServiceLayer), the criteria of a dynamic view
// (LanneDex.CrossFire.Common.Core) and the current workstation (LanneDex.CrossFire.Common.Objects).
using System;
using System.IO;
using System.Xml.Serialization;

namespace LanneDex.CrossFire.Common.DataServiceLayer
{
    /// <summary>Identifies a stored object (type, id, GUID); travels as XML in editor arguments.</summary>
    [Serializable]
    public class ObjectIdentifier
    {
        public string TypeFullName { get; set; }
        public int ObjectID { get; set; }
        public Guid Guid { get; set; }
        /// <summary>The object's key (its values: the object id) (first named by 063).</summary>
        public LanneDex.CrossFire.Common.Core.ObjectKey Key { get { return new LanneDex.CrossFire.Common.Core.ObjectKey(this); } }
        /// <summary>The key values (the object id), as the ITV2 client (124) reads them.</summary>
        public object[] Values { get { return new object[] { ObjectID }; } }
    }
}

namespace LanneDex.CrossFire.Common.Core
{
    /// <summary>How much of each object a collection carries.</summary>
    public enum CollectionOptions
    {
        Summary,
    }

    /// <summary>Criteria of a live (observable) collection, as a dynamic view is handed them in XML.</summary>
    public class ObservableCollectionCriteria : CollectionCriteria
    {
        /// <summary>Where the collection is looked for.</summary>
        public enum SearchType
        {
            Offline,
        }

        public SearchType Location { get; set; }
        public CollectionOptions CollectionOptions { get; set; }

        /// <summary>The criteria as XML text.</summary>
        public string ToXml()
        {
            var writer = new StringWriter();
            new XmlSerializer(typeof(ObservableCollectionCriteria)).Serialize(writer, this);
            return writer.ToString();
        }
    }
}

namespace LanneDex.CrossFire.Common.Objects
{
    /// <summary>The workstation the client runs on.</summary>
    public class Workstation
    {
        private static readonly Workstation current = new Workstation();
        public static Workstation Current { get { return current; } }
        public string Name { get { return Environment.MachineName; } }
    }
}
