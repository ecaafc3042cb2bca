/*
 * Reports one keypad indicator's state as serializable event data: the panel id, which LED
 * (PadLED) and its status (PadLEDStatus), both enums declared here. ExtractWSNotification turns it
 * into a WSNotification from the sender's OptimizedObject and this type's full name.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs
{
    using System;
    using System.Runtime.Serialization;
    using LanneDex.CrossFire.Common.Core;
    [Serializable]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs")]
    public class LEDStatusEventArgs : EventArgs, IWSNotification
    {

        public LEDStatusEventArgs(Type objectType,
            int panelId,
            PadLED led,
            PadLEDStatus status)
            : base()
        {
            this.PanelId = panelId;
            this.Led = led;
            this.Status = status;
        }

        [DataMember]
        public int PanelId { get; set; }
        [DataMember]
        public PadLED Led { get; set; }
        [DataMember]
        public PadLEDStatus Status { get; set; }


        public WSNotification ExtractWSNotification(INotifier sender,
            System.Globalization.CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }

    /// <summary>
    /// The members carry explicit values 0x01 to 0x0A and none is zero, so default(PadLED) is 0,
    /// which matches no named LED.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs")]
    public enum PadLED
    {
        [EnumMember]
        Ready = 0x01,
        [EnumMember]
        Armed = 0x02,
        [EnumMember]
        Memory = 0x03,
        [EnumMember]
        Bypass = 0x04,
        [EnumMember]
        Trouble = 0x05,
        [EnumMember]
        Program = 0x06,
        [EnumMember]
        Fire = 0x07,
        [EnumMember]
        Backlight = 0x08,
        [EnumMember]
        AC = 0x09,
        // the DSC keypad (132) names it
        [EnumMember]
        System = 0x0A
    }

    /// <summary>
    /// Off is 0x00, so default(PadLEDStatus) is Off. The data contract writes member names, not
    /// these numbers, so renaming a member changes the wire form.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs")]
    public enum PadLEDStatus
    {
        [EnumMember]
        Off = 0x00,
        [EnumMember]
        On = 0x01,
        [EnumMember]
        Flashing = 0x02
    }
}
