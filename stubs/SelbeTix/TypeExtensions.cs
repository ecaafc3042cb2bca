// Stand-in for SelbeTix's object/type helpers used by 029 (JALBERIO add-in base).
using System;

namespace SelbeTix
{
    public static class TypeExtensions
    {
        /// <summary>True when the object's runtime type is, derives from or implements the given type.</summary>
        public static bool Implements(this object instance, Type type)
        {
            return instance != null && type != null && type.IsInstanceOfType(instance);
        }
    }
}
