/*
 * Declares a contract of three parameterless methods that return nothing: Create, Update and Find.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2PersistenceLayer
{
    internal interface IPersisteble
    {
        void Create();
        void Update();
        void Find();
    }
}
