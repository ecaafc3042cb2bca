/*
 * Wraps XmlSerializer to turn objects into XML strings or files and back again, with an optional
 * caller-given root element name. Serializers built with a root name are cached in a static
 * dictionary keyed by type and name and guarded by a lock, so all instances share them.
 * Serializers without a root name are created on each call. Every public method swallows
 * exceptions and reports failure as null, false or default(T).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport
{
    public class Itv2XmlSerializer
    {
        /// <summary>
        /// Entries are never removed, so the cache grows by one for each distinct type and root
        /// name pair. The dictionary itself is not thread safe, which is why access goes through
        /// the lock.
        /// </summary>
        private static readonly Dictionary<Tuple<Type, string>, XmlSerializer> RootSerializers =
            new Dictionary<Tuple<Type, string>, XmlSerializer>();

        /// <summary>
        /// XmlSerializer reuses only the serializers built from the type alone; one built with a
        /// root attribute loads a new assembly each time, so it is built once a type and root name.
        /// </summary>
        private static XmlSerializer GetRootSerializer(Type type, XmlRootAttribute xmlRoot)
        {
            // Only the element name enters the key, so other XmlRootAttribute settings such as a
            // namespace would not tell two entries apart. Every caller here builds the attribute
            // from the name alone.
            var key = Tuple.Create(type, xmlRoot.ElementName);
            lock (RootSerializers)
            {
                XmlSerializer serializer;
                if (!RootSerializers.TryGetValue(key, out serializer))
                    RootSerializers[key] = serializer = new XmlSerializer(type, xmlRoot);
                return serializer;
            }
        }

        public string Serialize<T>(T actualObject, string rootElementName = null)
        {
            if (actualObject == null)
                return null;
            var builder = new StringWriter();
            try
            {
                // A null or empty root name falls back to the root element the type defines for
                // itself.
                var xmlRoot = !string.IsNullOrEmpty(rootElementName)
                    ? new XmlRootAttribute(rootElementName)
                    : null;
                var releaseXmlSerializer = xmlRoot != null
                    ? GetRootSerializer(typeof(T), xmlRoot)
                    : new XmlSerializer(typeof(T));
                // Mapping the empty prefix to the empty namespace stops XmlSerializer from adding
                // the default xsi and xsd declarations on the root. The file overload does not do
                // this.
                var emptyNameSpace = new XmlSerializerNamespaces();
                emptyNameSpace.Add(string.Empty, string.Empty);
                releaseXmlSerializer.Serialize(builder, actualObject, emptyNameSpace);
                // Because the output goes through a StringWriter, the XML declaration states
                // UTF-16.
                return builder.GetStringBuilder().ToString();
            }
            catch (Exception)
            {
                // A failure returns null, the same result as a null input, so callers cannot tell
                // the two apart.
                return null;
            }
            finally
            {
                builder.Close();
            }
        }

        /// <summary>
        /// A call with just an object and one string binds to the string-returning overload and
        /// treats that string as a root name. Writing to a file needs all three arguments or a
        /// named fileName.
        /// </summary>
        public bool Serialize<T>(T actualObject, string fileName, string rootElementName = null)
        {
            if (actualObject == null)
                return false;

            try
            {
                var xmlRoot = !string.IsNullOrEmpty(rootElementName)
                    ? new XmlRootAttribute(rootElementName)
                    : null;
                var releaseXmlSerializer = xmlRoot != null
                    ? GetRootSerializer(typeof(T), xmlRoot)
                    : new XmlSerializer(typeof(T));
                // The using block closes the stream on every path, including when serialization
                // throws.
                using (Stream file = new FileStream(fileName, FileMode.Create))
                {
                    // FileMode.Create replaces any existing file. If serialization fails partway,
                    // whatever was already written stays on disk and the method returns false.
                    releaseXmlSerializer.Serialize(file, actualObject);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public T DeserializeFromFile<T>(string fileName, string rootElementName = null)
        {
            // A null or empty file name returns default(T) without touching the disk.
            if (string.IsNullOrEmpty(fileName))
                return default(T);

            try
            {
                var xmlRoot = !string.IsNullOrEmpty(rootElementName)
                    ? new XmlRootAttribute(rootElementName)
                    : null;
                var releaseXmlSerializer = xmlRoot != null
                    ? GetRootSerializer(typeof(T), xmlRoot)
                    : new XmlSerializer(typeof(T));

                // The using block closes the stream also when Deserialize throws.
                using (Stream file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    // If the document's root does not match the expected name, Deserialize throws;
                    // the catch below turns that into default(T).
                    return (T)releaseXmlSerializer.Deserialize(file);
                }
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// Returns the derserialized (from xml) object.
        /// </summary>
        /// <param name="xmlData"></param>
        public T Deserialize<T>(string xmlData ,string rootElementName = null)
        {
            // Only null is checked here. An empty string still reaches Deserialize, which throws,
            // so the result is also default(T).
            if (xmlData == null)
                return default(T);
            try
            {
                using (TextReader reader = new StringReader(xmlData))
                {
                    var encryptionSerializer = !string.IsNullOrEmpty(rootElementName)
                        ? GetRootSerializer(typeof(T), new XmlRootAttribute(rootElementName))
                        : new XmlSerializer(typeof(T));
                    return (T)encryptionSerializer.Deserialize(reader);
                }
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }
}
