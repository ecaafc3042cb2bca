/*
 * Four error categories; None is value 0, so it is the default.
 */
namespace BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport
{
    public enum ErorrType
    {
        None,
        Server,
        Validation,
        Exception
    }
}
