/*
 * Describes a keypad display cursor as serializable event data: the panel id, a cursor style from
 * PadCurorType, and a line and column position. PadCurorType is declared alongside and is
 * serialized by member name.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs
{
    using System;
    using System.Runtime.Serialization;
    using LanneDex.CrossFire.Common.Core;

    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs")]
    public class LCDCursorEventArgs : EventArgs, IWSNotification
    {
        public LCDCursorEventArgs(Type objectType,
            int panelID,
            PadCurorType curorType,
            int lineNumber,
            int columnNumber)
            : base()
        {
            this.PanelID = panelID;
            this.CurorType = curorType;
            this.LineNumber = lineNumber;
            this.ColumnNumber = columnNumber;
        }

        [DataMember]
        public int PanelID { get; set; }
        
        [DataMember]
        public PadCurorType CurorType { get; set; }
        
        [DataMember]
        public int LineNumber { get; set; }

        [DataMember]
        public int ColumnNumber { get; set; }

        public WSNotification ExtractWSNotification(INotifier sender, System.Globalization.CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }

    /// <summary>
    /// With no explicit values the members number from zero: Off is 0, Normal 1, Block 2. The data
    /// contract writes the names, so renaming a member breaks existing readers, while reordering
    /// changes only casts to and from int.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs")]
    public enum PadCurorType
    {
        [EnumMember]
        Off,
        [EnumMember]
        Normal,
        [EnumMember]
        Block
    }
}
