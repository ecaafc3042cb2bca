/*
 * Fills an object's public properties by reflection from a flat ArrayList, reading values front to
 * back through one cursor field. AssignVal walks the top-level properties. A property whose type
 * is a nested type is built recursively by SetNestedTypeValue, and inside nested types, array
 * properties read a count taken from their name through SetArrayTypeValue. The cursor is never
 * reset, so reusing an instance continues where the previous call stopped.
 */
using System;
using System.Collections;
using System.Reflection;

namespace BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities
{
    public class AssignValues
    {
        /// <summary>
        /// Index of the next unread entry in values, advanced by all three methods.
        /// </summary>
        private int intCount;

        private object SetNestedTypeValue(Type objType, ArrayList values)
        {
            object parentArr = Activator.CreateInstance(objType);
            PropertyInfo[] propertiesValues = parentArr.GetType().GetProperties();
            for (int p = 0; p < propertiesValues.Length; p++)
            {
                if (propertiesValues[p].PropertyType.MemberType.Equals(MemberTypes.NestedType))
                {
                    object childArr = SetNestedTypeValue(propertiesValues[p].PropertyType, values);
                    propertiesValues[p].SetValue(parentArr, childArr, null);
                }
                else if (propertiesValues[p].PropertyType.IsArray)
                {
                    Array SetBaseValues = SetArrayTypeValue(propertiesValues[p].Name, values);
                    propertiesValues[p].SetValue(parentArr, SetBaseValues, null);
                }
                else
                {
                    // PropertyInfo.SetValue does no numeric conversion, so each value's runtime
                    // type must match the property type; a boxed int for a byte property throws.
                    propertiesValues[p].SetValue(parentArr, values[intCount], null);
                    intCount = intCount + 1;
                }
            }
            return parentArr;
        }

        private Array SetArrayTypeValue(String strVarName, ArrayList values)
        {
            char separator = '_';
            // The length comes from the text after the first underscore, so a property named
            // Floors_4 reads 4 values; a name without an underscore, or with non-numeric text
            // there, throws.
            int arrLength = Convert.ToInt16(strVarName.Split(separator)[1]);

            ArrayList arrArr = new ArrayList();

            for (int leftOut = 0; leftOut < arrLength; leftOut++)
            {
                arrArr.Add(values[intCount]);
                intCount = intCount + 1;
            }
            // The array's element type is taken from the first value read; a length of 0 leaves
            // the list empty, and reading index 0 throws.
            return arrArr.ToArray(arrArr[0].GetType());
        }

        public void AssignVal(Object parent, Type typeInfo, ArrayList values)
        {
            try
            {
                // Values must be listed in the order GetProperties returns, which .NET does not
                // guarantee to match declaration order.
                PropertyInfo[] objPropertyInfo = typeInfo.GetProperties();
                for (int p = 0; p < objPropertyInfo.Length; p++)
                {
                    if (objPropertyInfo[p].PropertyType.MemberType.Equals(MemberTypes.NestedType))
                    {
                        object objNested = SetNestedTypeValue(objPropertyInfo[p].PropertyType, values);
                        objPropertyInfo[p].SetValue(parent, objNested, null);
                    }
                    else { objPropertyInfo[p].SetValue(parent, values[intCount], null); intCount = intCount + 1; }
                }
            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }

        }



    }
}
