// Stand-in for the LanneDex CrossFire client's navigation framework
// (LanneDex.CrossFire.Client.NavigationFramework): the tree extenders that place our object types in
// the client's object tree.
using System;
using System.Windows.Forms;
using LanneDex.CrossFire.Common.Core;

namespace LanneDex.CrossFire.Client.NavigationFramework
{
    /// <summary>Base of a tree extender: the client asks it which types go under a node (null for the
    /// root), which can be created or templated there, and the text and images of class folders.
    /// An extender answers null for what it does not add.</summary>
    public abstract class CrossFireTreeExtender
    {
        public virtual Type[] SupportedTypesForNode(Type node) { return null; }
        public virtual Type[] SupportedTypesForNode(Type node, ObjectKey key) { return SupportedTypesForNode(node); }
        public virtual Type[] SupportedTypesForCreation(Type node) { return null; }
        public virtual Type[] SupportedTypesForTemplateCreation(Type node) { return null; }
        public virtual string DisplayTextForClassFolder(Type node) { return null; }
        public virtual ImageList ClassFoldersImageList { get { return null; } }
    }
}
