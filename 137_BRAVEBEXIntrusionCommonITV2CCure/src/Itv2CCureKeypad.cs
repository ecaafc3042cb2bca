/*
 * Defines a keypad type that inherits all behaviour from Itv2IntrusionKeypad and adds only class
 * attributes: a data contract in its own namespace, a user-selectable marker, a description key,
 * and a forced upcast from the base keypad type.
 */
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

namespace BRAVEBEX.Intrusion.Common.ITV2CCureObjects
{
    /// <summary>
    /// The data contract namespace is part of the serialized identity, so changing it would stop
    /// data written under the current namespace from being read back as this type.
    /// </summary>
    [DataContractAttribute(Namespace = "BRAVEBEX.Intrusion.Common.ITV2CCureObjects")]
    [UserSelectable]
    [ClassDescription(typeof(Itv2CCureKeypad),
                      "Itv2CCureKeypadDescription")]
    [ForceUpcastFromBaseType(BaseTypeToUpcast="BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionKeypad")]
    public class Itv2CCureKeypad : Itv2IntrusionKeypad
    {
        #region Constructor
        /// <summary>
        /// This CCure Itv2Keypad
        /// </summary>
        public Itv2CCureKeypad() : base()
        {

        }
        #endregion

        
    }
}
