
/*
 * Holds a zone's name, index and number; a new instance starts with an empty name and -1 in both
 * numeric fields.
 */
namespace IntrusionPanelAddin
{
    public class VirtualZone
        {
            #region CTor

            public VirtualZone()
            {
                Name = string.Empty;
                Index = -1;
                ZoneNumber = -1;
            }
            public string Name { get; set; }
            public int Index { get; set; }
            public int ZoneNumber { get; set; }
            #endregion
        }
}
