/*
 * Persists an ITV2 keypad as a CoreEdgeDevice under the class name ITV2Keypad. It adds image,
 * type, boot-version and language-version text, plus panel and keypad numbers. Each property reads
 * and writes the base indexer by column name. String getters map null to an empty string, and
 * integer getters map it to 0.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Intrusion.Common.ITV2Objects
{
    /// <summary>
    /// The Guid attribute fixes the type's COM identity; the persistent class name and the
    /// data-contract namespace come from the other two attributes.
    /// </summary>
    [PersistentClass("ITV2Keypad", false)]
    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    [Guid("E4BB7EEB-7554-4F7C-A210-7BCDE2430CBF")]
    public class Itv2IntrusionKeypad : CoreEdgeDevice
    {
        /// <summary>
        /// The column is declared at 100 characters. Null reads as empty, so an empty value and a
        /// missing one look the same.
        /// </summary>
        [PersistentProperty("ImageFileInformation", DbType.String, Size = 100, IsIndex = false, Nullable = true)]
        public virtual string ImageFileInformation
        {
            get
            {
                var value = this["ImageFileInformation"];

                if (value == null)
                {
                    return string.Empty;
                }

                return value.ToString();
            }

            set
            {
                this["ImageFileInformation"] = value;
            }
        }

        /// <summary>
        /// The Type of the Keypad
        /// </summary>
        [PersistentProperty("Type", DbType.String, Size = 100, Nullable = true, IsIndex = false)]
        public virtual string Type
        {
            // Free-form text; nothing here checks it against known keypad types.
            get
            {
                var value = this["Type"];

                if (value == null)
                {
                    return string.Empty;
                }

                return value.ToString();
            }

            set
            {
                this["Type"] = value;
            }
        }

        /// <summary>
        /// Boot Code Version of the keypad
        /// </summary>
        [PersistentProperty("BootVersion", DbType.String, Size = 100, Nullable = true, IsIndex = false)]
        public virtual string BootVersion
        {
            // Version text is stored exactly as given, with no parsing or format check.
            get
            {
                var value = this["BootVersion"];

                if (value == null)
                {
                    return string.Empty;
                }

                return value.ToString();
            }

            set
            {
                this["BootVersion"] = value;
            }
        }

        /// <summary>
        /// The Language Code of the keypad.
        /// </summary>
        [PersistentProperty("LanguageVersion", DbType.String, Size = 100, Nullable = true, IsIndex = false)]
        public virtual string LanguageVersion
        {
            get
            {
                var value = this["LanguageVersion"];

                if (value == null)
                {
                    return string.Empty;
                }

                return value.ToString();
            }

            set
            {
                this["LanguageVersion"] = value;
            }
        }

        /// <summary>
        /// Represents the Panel ID for the device
        /// </summary>
        [PersistentProperty("PanelID", DbType.Int32, IsIndex = false, Nullable = true)]
        public virtual int PanelID
        {
            get
            {
                object value = this["PanelID"];

                if (value == null)
                {
                    // Unlike the ITV2 action items, a missing ID reads as 0 here, so a stored 0
                    // and no value cannot be told apart.
                    return 0;
                }

                // The cast requires a boxed int; any other stored type throws
                // InvalidCastException.
                return (int)value;
            }

            set
            {
                this["PanelID"] = value;
            }
        }

        /// <summary>
        /// KeypadNumber
        /// </summary>
        [PersistentProperty("KeypadNumber", DbType.Int32, Size = 100, IsIndex = false, Nullable = true)]
        public virtual int KeypadNumber
        {
            get
            {
                object value = this["KeypadNumber"];

                if (value == null)
                {
                    // Uses the same 0 fallback as PanelID. Numbering and range are not checked
                    // here, so any int, including negative ones, can be stored.
                    return 0;
                }

                return (int)value;
            }

            set
            {
                this["KeypadNumber"] = value;
            }
        }
    }
}
