/*
 * Holds a zone's name, number and identifier as settable properties.
 */
using System;

namespace PartitionAddin
{
    public class ZoneInfo
    {
        public string Name { get; set; }
        public int ZoneNumber { get; set; }
        public Guid GUID { get; set; }
    }
}
