/*
 * Maps each value of an enum type to a display object, either its own name or a ResourceDictionary
 * entry; the type-name overload resolves the type, then delegates to the resource overload.
 */
using System;
using System.Windows;
using System.Collections.Generic;

namespace ConnectedPro.Client.RENBELIX.PanelAddin
{
    public static class EnumClass
    {
        public static Dictionary<Object, Object> GetEnumDict(Type type)
        {
            Array arr = Enum.GetValues(type);
            Dictionary<Object, Object> dict = new Dictionary<Object, Object>();
            foreach (var item in arr)
            {
                dict.Add(item, item.ToString());
            }
            return dict;
        }

        public static Dictionary<Object, Object> GetEnumDict(ResourceDictionary resources, string typeName)
        {
            // An unresolvable name gives null, and Enum.GetValues then throws
            // ArgumentNullException.
            Type type = Type.GetType(typeName);
            return GetEnumDict(resources, type);
        }

        public static Dictionary<Object, Object> GetEnumDict(ResourceDictionary resources, Type type)
        {
            Array arr = Enum.GetValues(type);
            Dictionary<Object, Object> dict = new Dictionary<Object, Object>();
            foreach (var item in arr)
            {
                // For value Red of enum N.Color the key is "N.Color_Red"; a missing key stores
                // null.
                dict.Add(item, resources[type.FullName + "_" + item.ToString()]);
            }
            return dict;
        }
    }
}
