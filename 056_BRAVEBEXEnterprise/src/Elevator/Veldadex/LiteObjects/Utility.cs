/*
 * Returns defaultvalue when obj is null; otherwise casts obj to T, which throws if the type
 * differs.
 */
using System;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects
{
    public class Utility
    {
        public static T ConvertToType<T>(Object obj, T defaultvalue)
        {
            if (null == obj)
            {
                return defaultvalue;
            }
            return (T)obj;
        }
    }
}
