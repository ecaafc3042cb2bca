/*
 * Maps each two-letter event identifier to the human-readable text held in its Description
 * attribute, the same attribute that CommandType uses for its hex command strings. No member sets
 * a value, so each one takes its position in the list, counting up from zero.
 */
using System.ComponentModel;

namespace GalaxyProtocolLibrary.Common
{
    /// <summary>
    /// list of event
    /// </summary>
    public enum EventResponse
    {
        /// <summary>
        /// AR is value 0, and each later member is one more than the one before it. The members are
        /// kept in alphabetical order, so adding a new one in between renumbers every member after
        /// it. That matters wherever a value is stored or cast to and from an int.
        /// </summary>
        [Description("AC Restoral")]
        AR,
        [Description("AC Trouble")]
        AT,
        [Description("Burglary Alarm")]
        BA,
        [Description("Burg Bypass")]
        BB,
        [Description("Burg Cancel")]
        BC,
        [Description("Burg Troub rest")]
        BJ,
        [Description("Burglary Rest")]
        BR,
        [Description("Burg Trouble")]
        BT,
        [Description("Burg Unbypass")]
        BU,
        [Description("Burg Confirm")]
        BV,
        [Description("Burglary Test")]
        BX,
        /// <summary>
        /// CA is value 11, and its text is the same as CP's (value 17). The description alone
        /// therefore does not identify a single member, so anything that maps text back to a member
        /// needs another way to tell these two apart.
        /// </summary>
        [Description("Auto Closing")]
        CA,
        [Description("Closing Extend")]
        CE,
        [Description("Close Area")]
        CG,
        [Description("Fail to Close")]
        CI,
        [Description("Late to Set")]
        CJ,
        [Description("Closing Report")]
        CL,
        /// <summary>
        /// CP is value 17, and it shares its description text with CA above.
        /// </summary>
        [Description("Auto Closing")]
        CP,
        [Description("Recent Close")]
        CR,
        [Description("Late to Open")]
        CT,
        [Description("Acces Denied")]
        DD,
        [Description("Door Forced")]
        DF,
        [Description("Acces Granted")]
        DG,
        [Description("Acces Lockout")]
        DK,
        [Description("Door propped")]
        DT,
        [Description("Expan Trouble")]
        ET,
        [Description("Fire Alarm")]
        FA,
        [Description("Fire Bypass")]
        FB,
        [Description("Fire Troub rest")]
        FJ,
        [Description("Fire Restoral")]
        FR,
        [Description("Fire Trouble")]
        FT,
        [Description("Fire Unbypass")]
        FU,
        [Description("Fire Test")]
        FX,
        [Description("Holdup Alarm")]
        HA,
        [Description("Holdup Bypass")]
        HB,
        [Description("Hold Troub rest")]
        HJ,
        [Description("Hold Restoral")]
        HR,
        [Description("Holdup Trouble")]
        HT,
        [Description("Hold Unbypass")]
        HU,
        [Description("Code Tamper")]
        JA,
        [Description("Log Threshold")]
        JL,
        [Description("Time changed")]
        JT,
        [Description("Program begin")]
        LB,
        [Description("Listen in Ended")]
        LE,
        [Description("Listen in Begin")]
        LF,
        [Description("Line Restore")]
        LR,
        [Description("Line Trouble")]
        LT,
        [Description("Local Prog end")]
        LX,
        [Description("Medical Alarm")]
        MA,
        [Description("Medical Restral")]
        MR,
        [Description("Open Area")]
        OG,
        [Description("Early Open")]
        OK,
        [Description("Open Report")]
        OP,
        [Description("Disarm alarm")]
        OR,
        [Description("Panic Alarm")]
        PA,
        [Description("Panic Bypass")]
        PB,
        [Description("Pan Troub rest")]
        PJ,
        [Description("Panic Restoral")]
        PR,
        [Description("Panic Trouble")]
        PT,
        [Description("Panic Unbypas")]
        PU,
        [Description("Relay closed")]
        RC,
        [Description("Prog denied")]
        RD,
        [Description("Relay open")]
        RO,
        [Description("Automatic test")]
        RP,
        [Description("Power Up")]
        RR,
        [Description("Prog success")]
        RS,
        [Description("Manual test")]
        RX,
        [Description("Tamper Alarm")]
        TA,
        [Description("Test End")]
        TE,
        [Description("Tamper Restor")]
        TR,
        [Description("Test Start")]
        TS,
        [Description("RF Inter Rest")]
        XH,
        [Description("RF Interference")]
        XQ,
        [Description("RF Batt Rest")]
        XR,
        [Description("RF Battery Trob")]
        XT,
        [Description("Comms Fail")]
        YC,
        [Description("Comm Restoral")]
        YK,
        [Description("Sys Batt Rest")]
        YR,
        /// <summary>
        /// YT is the last member and has value 78, so the 79 members cover 0 to 78. Casting an int
        /// outside that range still compiles, but the result has no member name and no Description
        /// attribute.
        /// </summary>
        [Description("Sys Batt Troub")]
        YT,
    }
}
