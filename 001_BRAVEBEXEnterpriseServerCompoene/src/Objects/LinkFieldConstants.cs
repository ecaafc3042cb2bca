/*
 * Field-name strings equal to their own names; being const, they are inlined into callers, so
 * changing one means recompiling those callers.
 */
namespace BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects
{
    public static class LinkFieldConstants
    {
        public const string GroupNumber = "GroupNumber";
        public const string ZoneNumber = "ZoneNumber";
        public const string OutputNumber = "OutputNumber";
        public const string UserNumber = "UserNumber";
    }
}
