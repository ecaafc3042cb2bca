// Stand-in for the LanneDex CrossFire client's navigation framework
// (LanneDex.CrossFire.Client.NavigationFramework): the tree extenders that place our object types in
// the client's object tree.
namespace LanneDex.CrossFire.Client.NavigationFramework
{
    /// <summary>Base of a tree extender. No member is called yet: the parts that extend the tree add
    /// the ones they override (SupportedTypesForNode, SupportedTypesForCreation, ...).</summary>
    public abstract class CrossFireTreeExtender { }
}
