/*
 * Builds an ordered list of type tokens from a type's public properties by reflection and uses it
 * as a binary layout. ParseIt reads one value per token from a BinaryReader into an ArrayList, and
 * FormatBinStruct writes an object's property values to bytes in the same order. A token is the
 * property type name; for a string it is "String" plus the width after the first underscore in the
 * property name; for an array it is either the whole array type name or the element name repeated.
 * The order GetProperties returns is the field order. Integers use the reader's and writer's
 * little-endian form, while Single is read big-endian.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities
{
    public class ParseStructure
    {
        [DllImport("Ws2_32.dll")]
        public static extern uint htonl(uint time);

        /// <summary>
        /// Reads a big-endian IEEE float by reversing the first four bytes and reading them
        /// little-endian; 3F 80 00 00 becomes 00 00 80 3F and yields 1.0f. Fewer than four input
        /// bytes throw IndexOutOfRangeException.
        /// </summary>
        private float ConvertFloat(byte[] bytValue)
        {
            byte[] bytRevFloat = new byte[4];

            bytRevFloat[0] = bytValue[3];
            bytRevFloat[1] = bytValue[2];
            bytRevFloat[2] = bytValue[1];
            bytRevFloat[3] = bytValue[0];

            using (BinaryReader binReader = new BinaryReader(new MemoryStream(bytRevFloat)))
            {
                return binReader.ReadSingle();
            }
        }


        /// <summary>
        /// Flattens a property whose type is declared inside another type. It adds that type's
        /// tokens in place by the same rules and recurses for deeper nesting, so a nested struct
        /// with two UInt16 properties adds "UInt16" twice. Activator.CreateInstance needs a value
        /// type or a parameterless constructor, else it throws.
        /// </summary>
        private void GetNestedDataType(System.Type ObjType, System.Collections.ArrayList arrDataTypes)
        {

            System.Reflection.PropertyInfo[] propertyInfo = Activator.CreateInstance(ObjType).GetType().GetProperties();
            for (int intProperty = 0; intProperty < propertyInfo.Length; intProperty++)
            {
                if (propertyInfo[intProperty].PropertyType.MemberType.Equals(MemberTypes.NestedType))
                {
                    GetNestedDataType(propertyInfo[intProperty].PropertyType, arrDataTypes);
                }
                else if (propertyInfo[intProperty].PropertyType.Name.Equals("String"))
                {
                    GetStringDataType(propertyInfo[intProperty], arrDataTypes);
                }
                else if (propertyInfo[intProperty].PropertyType.IsArray)
                {
                    GetArrayDataType(propertyInfo[intProperty], arrDataTypes);
                }
                else
                {
                    arrDataTypes.Add(propertyInfo[intProperty].PropertyType.Name);
                }

            }
        }

        /// <summary>
        /// Appends "String" plus the text after the first underscore, so "Name_32" gives
        /// "String32". A name with no underscore throws IndexOutOfRangeException. The width must be
        /// one ParseIt handles: 8, 16, 32, 60 or 64.
        /// </summary>
        private void GetStringDataType(System.Reflection.PropertyInfo propertyInfo, System.Collections.ArrayList arrDataTypes)
        {
            String[] splitValue = propertyInfo.Name.Split('_');
            arrDataTypes.Add(propertyInfo.PropertyType.Name + splitValue[1]);
        }

        /// <summary>
        /// Expands a fixed-size array into one element token per slot; a UInt32[] property named
        /// "Data_4" adds "UInt32" four times, the name cut at '['. A non-numeric suffix throws
        /// FormatException, one above 32767 throws OverflowException, and 0 adds nothing.
        /// </summary>
        private void GetArrayDataType(System.Reflection.PropertyInfo propertyInfo, System.Collections.ArrayList arrDataTypes)
        {
            String[] splitValue = propertyInfo.Name.Split('_');
            int arraySize = Convert.ToInt16(splitValue[1]);
            splitValue = (propertyInfo.PropertyType.Name).Split('[');
            for (int countArray = 0; countArray < arraySize; countArray++)
            {
                arrDataTypes.Add(splitValue[0].ToString());
            }
        }

        /// <summary>
        /// Feeds FormatBinStructOLD. Unlike GetDataTypes_BinStruct, it expands array properties
        /// into element tokens. The ArrayList is copied into a string array at the end.
        /// </summary>
        private System.String[] GetDataTypes(System.Type objType)
        {
            System.Reflection.PropertyInfo[] mstructInfo = objType.GetProperties();
            System.Collections.ArrayList arrDataTypes = new System.Collections.ArrayList();
            System.String[] mstrReturnTypes;

            for (int count = 0; count < mstructInfo.Length; count++)
            {
                if (mstructInfo[count].PropertyType.MemberType.Equals(MemberTypes.NestedType))
                {
                    GetNestedDataType(mstructInfo[count].PropertyType, arrDataTypes);
                }
                else if (mstructInfo[count].PropertyType.Name.Equals("String"))
                {
                    GetStringDataType(mstructInfo[count], arrDataTypes);
                }
                else if (mstructInfo[count].PropertyType.IsArray)
                {
                    GetArrayDataType(mstructInfo[count], arrDataTypes);
                }
                else
                {
                    arrDataTypes.Add(mstructInfo[count].PropertyType.Name.ToString());
                }
            }

            mstrReturnTypes = new System.String[arrDataTypes.Count];
            for (int count = 0; count < arrDataTypes.Count; count++)
            {
                mstrReturnTypes[count] = (string)arrDataTypes[count];
            }

            return mstrReturnTypes;

        }

        /// <summary>
        /// Array properties stay as one token such as "Byte[]" or "UInt32[]", matching the BYTE[]
        /// and UINT32[] cases in ParseIt and FormatBinStruct. Nested and string properties still
        /// expand as in GetDataTypes.
        /// </summary>
        private System.String[] GetDataTypes_BinStruct(System.Type objType)
        {
            System.Reflection.PropertyInfo[] propertyInfo = objType.GetProperties();
            System.Collections.ArrayList arrDataTypes = new System.Collections.ArrayList();
            System.String[] mstrReturnTypes;

            for (int intIndex = 0; intIndex < propertyInfo.Length; intIndex++)
            {
                if (propertyInfo[intIndex].PropertyType.MemberType.Equals(MemberTypes.NestedType))
                {
                    GetNestedDataType(propertyInfo[intIndex].PropertyType, arrDataTypes);
                }
                else if (propertyInfo[intIndex].PropertyType.Name.Equals("String"))
                {
                    GetStringDataType(propertyInfo[intIndex], arrDataTypes);
                }
                else
                {
                    arrDataTypes.Add(propertyInfo[intIndex].PropertyType.Name.ToString());
                }
            }

            mstrReturnTypes = new System.String[arrDataTypes.Count];
            for (int intType = 0; intType < arrDataTypes.Count; intType++)
            {
                mstrReturnTypes[intType] = (string)arrDataTypes[intType];
            }

            return mstrReturnTypes;

        }


        /// <summary>
        /// Reads one value per token and returns them boxed in an ArrayList. Positions follow the
        /// token list, not the property list, since a nested type adds several tokens. Numeric
        /// reads throw EndOfStreamException at the end of the stream, while ReadBytes returns fewer
        /// bytes than asked. An unknown token, such as a string width not listed, throws.
        /// </summary>
        public System.Collections.ArrayList ParseIt(System.IO.BinaryReader binReader, System.Type objType)
        {
            try
            {
                System.String[] strDataTypes = GetDataTypes_BinStruct(objType);
                System.Collections.ArrayList arrLstValues = new System.Collections.ArrayList(strDataTypes.Length);

                System.Reflection.PropertyInfo[] propInfo = objType.GetProperties();

                for (int count = 0; count < strDataTypes.Length; count++)
                {
                    switch (strDataTypes[count].ToUpper().ToString())
                    {
                        case "UINT32":
                            arrLstValues.Add(binReader.ReadUInt32());
                            break;
                        case "UINT16":
                            arrLstValues.Add(binReader.ReadUInt16());
                            break;
                        case "SINGLE":
                            byte[] values = new Byte[4];
                            values = binReader.ReadBytes(4);
                            arrLstValues.Add(ConvertFloat(values));
                            break;
                        // Read as raw bytes, so each field consumes exactly its width in bytes.
                        // The same applies to STRING8, 16 and 64.
                        case "STRING32":
                            // UTF-8 decoding keeps any NUL padding in the returned string; only
                            // STRING60 decodes as ASCII.
                            string strVar = System.Text.Encoding.UTF8.GetString(binReader.ReadBytes(32));
                            arrLstValues.Add(strVar);
                            break;
                        case "STRING8":
                            string strVar8 = System.Text.Encoding.UTF8.GetString(binReader.ReadBytes(8));
                            arrLstValues.Add(strVar8);
                            break;
                        case "STRING64":
                            string strVar64 = System.Text.Encoding.UTF8.GetString(binReader.ReadBytes(64));
                            arrLstValues.Add(strVar64);
                            break;
                        case "STRING60":
                            byte[] bytVar = binReader.ReadBytes(60);
                            string strVarWithNull = System.Text.ASCIIEncoding.ASCII.GetString(bytVar);
                            arrLstValues.Add(strVarWithNull);
                            break;
                        case "STRING16":
                            string strVar16 = System.Text.Encoding.UTF8.GetString(binReader.ReadBytes(16));
                            arrLstValues.Add(strVar16);
                            break;
                        case "INT32":
                            arrLstValues.Add(binReader.ReadInt32());
                            break;
                        case "BYTE":
                            arrLstValues.Add(binReader.ReadByte());
                            break;
                        case "INT64":
                            arrLstValues.Add(binReader.ReadInt64());
                            break;
                        case "DECIMAL":
                            // ReadDecimal consumes 16 bytes, the same layout
                            // BinaryWriter.Write(decimal) produces in FormatBinStruct.
                            arrLstValues.Add(binReader.ReadDecimal());
                            break;
                        case "BYTE[]":
                            // applicable only if the byte array is at the end of the structure.
                            int byteArraySize = Convert.ToInt32(arrLstValues[strDataTypes.Length - 2].ToString());
                            arrLstValues.Add(binReader.ReadBytes(byteArraySize));
                            break;
                        default:
                            throw (new System.Exception("Failed to Read Binary Reader"));
                    }
                }
                return (arrLstValues);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Collects the property values boxed in an ArrayList instead of bytes, checking each
        /// against the expanded token list. Tokens are indexed by property position, so they line
        /// up only when each property yields exactly one token. Only UInt32, Byte, UInt16, Int32
        /// and Int64 are accepted; any other token throws.
        /// </summary>
        public System.Collections.ArrayList FormatBinStructOLD(Object objDataEntity, System.Type objType)
        {
            System.String[] strDataTypes = GetDataTypes(objType);
            System.Collections.ArrayList arrLstValues = new System.Collections.ArrayList(strDataTypes.Length);

            try
            {
                System.Reflection.PropertyInfo[] propInfo = objType.GetProperties();

                for (int count = 0; count < propInfo.Length; count++)
                {
                    object objValue = propInfo[count].GetValue(objDataEntity, null);

                    switch (strDataTypes[count].ToUpper().ToString())
                    {
                        case "UINT32":
                            arrLstValues.Add((UInt32)objValue);
                            break;
                        case "BYTE":
                            arrLstValues.Add((byte)objValue);
                            break;
                        case "UINT16":
                            arrLstValues.Add((UInt16)objValue);
                            break;
                        case "INT32":
                            arrLstValues.Add((Int32)objValue);
                            break;
                        case "INT64":
                            arrLstValues.Add((Int64)objValue);
                            break;
                        default:
                            throw (new System.Exception("Failed to Read Binary Reader"));
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return (arrLstValues);
        }
        /// <summary>
        /// Serializes an object in property order with BinaryWriter, so multi-byte integers come
        /// out little-endian. Tokens are indexed by property position, so each property must yield
        /// exactly one token. String tokens such as "String32" have no case here and throw.
        /// </summary>
        public byte[] FormatBinStruct(Object objDataEntity, System.Type objType)
        {
            MemoryStream memStream = new MemoryStream();
            BinaryWriter binWriter = new BinaryWriter(memStream);
            System.String[] strDataTypes = GetDataTypes_BinStruct(objType);
            try
            {
                System.Reflection.PropertyInfo[] propInfo = objType.GetProperties();

                for (int count = 0; count < propInfo.Length; count++)
                {
                    object objValue = propInfo[count].GetValue(objDataEntity, null);

                    switch (strDataTypes[count].ToUpper().ToString())
                    {
                        case "UINT32":
                            binWriter.Write((UInt32)objValue);
                            break;
                        case "BYTE":
                            binWriter.Write((byte)objValue);
                            break;
                        case "UINT16":
                            binWriter.Write((UInt16)objValue);
                            break;
                        case "INT32":
                            binWriter.Write((Int32)objValue);
                            break;
                        case "INT64":
                            binWriter.Write((Int64)objValue);
                            break;
                        case "DECIMAL":
                            binWriter.Write((decimal)objValue);
                            break;
                        case "UINT32[]":
                            int[] buffer = (int[])objValue;
                            // Copies the array's raw memory, four bytes per element in the host's
                            // byte order, with no element count written before it.
                            var byteArray = new byte[buffer.Length * 4];
                            System.Buffer.BlockCopy(buffer, 0, byteArray, 0, byteArray.Length);
                            binWriter.Write(byteArray);
                            break;
                        case "BYTE[]":
                            // BinaryWriter.Write(byte[]) adds no length prefix. A reader must take
                            // the length from an earlier field, as ParseIt's BYTE[] case does with
                            // the value just before the array.
                            byte[] byteBuffer = (byte[])objValue;
                            byte[] byteArrayBuffer = new byte[byteBuffer.Length];
                            System.Buffer.BlockCopy(byteBuffer, 0, byteArrayBuffer, 0, byteArrayBuffer.Length);
                            binWriter.Write(byteArrayBuffer);
                            break;
                        default:
                            throw (new System.Exception("Failed to Read Binary Reader"));
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            // ToArray returns only the bytes written, not the stream's spare capacity.
            return memStream.ToArray();
        }


    }
}
