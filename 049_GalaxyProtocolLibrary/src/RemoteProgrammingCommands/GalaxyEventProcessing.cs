/*
 * Turns raw event text from a Galaxy panel connection into an EventInfo, then fills in a readable
 * description and a category for it. ProcessEventResponseMessageString strips a leading marker
 * from a received line. ParseEventReceived picks out the event code and the slash-separated
 * modifiers. ParseGalaxyEventMessage switches on that code and either sets a fixed resource text
 * itself or hands off to one of the Process…Event helpers. Each helper reads EventMessage, matches
 * it against fixed keywords in a set order, and writes ActualMessage, Type and sometimes
 * ZoneNumber back onto the same instance it received. The helpers keep no state of their own;
 * every result travels on the EventInfo.
 */
using GalaxyProtocolLibrary.Common;
using System;
using System.Linq;
using Properties = BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ProtocolLibrary.Properties;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    /// <summary>Galaxy Event Processing.</summary>
    public static class GalaxyEventProcessing
    {
        /// <summary>Parse event recieved.</summary>
        /// <param name="eventReceived">event received.</param>
        /// <returns>event information.</returns>
        public static EventInfo ParseEventReceived(string eventReceived)
        {
            // Starts from a fresh EventInfo. If no EventResponse name occurs anywhere in the text,
            // this object is returned with none of its fields assigned by this method, so callers
            // get an empty result rather than an exception.
            var eventInfo = new EventInfo();
            // Walks the EventResponse values in the order Enum.GetValues yields them, which is
            // sorted by underlying value. It keeps only names found anywhere in the text, not just
            // at its start. Both paths below end with break, so only the first matching name is
            // used: if two names occur, the one with the lower underlying value decides EventCode.
            // The Where filter is lazy, so no further names are tested once the loop breaks.
            foreach (var eventResponse in Enum.GetValues(typeof(EventResponse))
                .Cast<EventResponse>().Where(eventResponse => eventReceived.Contains(eventResponse.ToString())))
            {
                // The enum name itself, not its numeric value, becomes EventCode.
                // ParseGalaxyEventMessage later switches on this string, so a name only gets a
                // description when it equals one of that method's case labels.
                eventInfo.EventCode = eventResponse.ToString();

                // Text without a slash is treated as a single field and handled by the Identifier
                // assignment below instead of the modifier loop.
                if (eventReceived.Contains(@"/"))
                {
                    // Every piece is handled, including the one before the first slash. For text
                    // shaped like "XX/tiVALUE/piVALUE", the first piece "XX" falls to the final
                    // else and sets ZoneNumber to its characters after the second one, here an
                    // empty string. The later pieces then fill DateTime and PeripheralModifier.
                    var additionalEventMessages = eventReceived.Split(new char[] { '/' });
                    // Pieces are applied left to right, so a prefix that appears twice keeps the
                    // later value. Every piece without a known prefix writes ZoneNumber, so the
                    // last of those pieces decides it.
                    foreach (var additionalEventMessage in additionalEventMessages)
                    {
                        // Each prefix is two characters and the stored value is everything after
                        // it. A piece shorter than two characters makes Substring(2) throw
                        // ArgumentOutOfRangeException, which is not caught here. This includes the
                        // empty piece produced by two adjacent slashes or by a trailing slash.
                        if (additionalEventMessage.StartsWith(@"ti"))
                        {
                            // DateTime.Parse reads the text after "ti" with the current culture's
                            // formats. Text it cannot read throws FormatException out of this
                            // method, and any modifiers already stored for earlier pieces stay on
                            // the discarded object.
                            eventInfo.DateTime = DateTime.Parse(additionalEventMessage.Substring(2));
                        }
                        else if (additionalEventMessage.StartsWith(@"ri"))
                        {
                            // The ri, pi and id values are stored as raw strings without trimming
                            // or checks. Later helpers in this class test PeripheralModifier only
                            // against string.Empty, and UserModifier only against null.
                            eventInfo.GroupModifier = additionalEventMessage.Substring(2);
                        }
                        else if (additionalEventMessage.StartsWith(@"pi"))
                        {
                            eventInfo.PeripheralModifier = additionalEventMessage.Substring(2);
                        }
                        else if (additionalEventMessage.StartsWith(@"id"))
                        {
                            // UserModifier is what ProcessClosingReportEvent checks for null to
                            // decide whether a full set gets Type User.
                            eventInfo.UserModifier = additionalEventMessage.Substring(2);
                        }
                        else
                        {
                            // Any piece without one of the four prefixes lands here, even one that
                            // is not numeric. ZoneNumber takes that piece's text after its first
                            // two characters. This is also how the leading code piece writes
                            // ZoneNumber when it has no known prefix.
                            eventInfo.ZoneNumber = additionalEventMessage.Substring(2);
                        }
                    }
                    // Leaves the outer loop after the slash-separated form, so Identifier is never
                    // set for text that contains a slash.
                    break;
                }

                // Without slashes, everything after the first two characters becomes Identifier.
                // For example, a two-character text that matched a two-letter name yields an empty
                // Identifier.
                eventInfo.Identifier = eventReceived.Substring(2);
                // Stops after the first matching enum name, the same as the slash path.
                break;
            }

            // Returns the filled object, or the untouched one when no name matched.
            return eventInfo;
        }

        /// <summary>Process Event string message.</summary>
        /// <param name="message">event message.</param>
        /// <returns>Processed string.</returns>
        public static string ProcessEventResponseMessageString(string message)
        {
            // Any exception inside is turned into a null return. Examples are a null message, or
            // the message "A" where Substring(2) runs past the end. Callers must therefore tell
            // null (failure) apart from an empty string (unrecognised first character).
            try
            {
                // Stays empty when the message starts with none of "#", "N", "O" or "A". Such
                // messages come back as an empty string, not unchanged.
                string processedReceivedStr = string.Empty;
                // Only the first character is tested, in this order. For example, "#abc" yields
                // "abc".
                if (message.StartsWith("#"))
                {
                    processedReceivedStr = message.Substring(1);
                }
                else if (message.StartsWith("N") || message.StartsWith("O"))
                {
                    // Reassigning the parameter only changes the local copy; the caller's string
                    // is not affected.
                    message = message.Substring(1);
                    processedReceivedStr = message;
                }
                else if (message.StartsWith("A"))
                {
                    // "A" drops two characters, so "A1abc" yields "abc" and "A1" yields an empty
                    // string. A lone "A" throws inside Substring and the catch below returns null.
                    message = message.Substring(2);
                    processedReceivedStr = message;
                }

                return processedReceivedStr;
            }
            catch (Exception)
            {
                // Swallows every exception type, so the cause of a failure is not passed on to the
                // caller.
                return null;
            }
        }

        /// <summary>Parse EventInfo Message.</summary>
        /// <param name="galaxyEventInfo">galaxy eventInfo.</param>
        /// <returns>eventDescription.</returns>
        public static EventInfo ParseGalaxyEventMessage(EventInfo galaxyEventInfo)
        {
            // Fallback result for an EventCode that matches no case label: a new object carrying
            // only ControllerID. An unknown code therefore loses every other field of the input,
            // including EventCode and EventMessage. Each matched case instead returns the input
            // object itself, changed in place.
            EventInfo eventInfo = new EventInfo() { ControllerID = galaxyEventInfo.ControllerID };

            // The switch compares EventCode by ordinal, case-sensitive equality. A null EventCode
            // matches no label and falls to the fallback above.
            switch (galaxyEventInfo.EventCode)
            {
                case "AR": // AC RESTORAL REPORT
                    // Helpers receive the input object itself and return that same instance. Its
                    // ActualMessage and Type, and for some helpers ZoneNumber, are overwritten
                    // before the result is assigned here.
                    eventInfo = ProcessAcRestoralEvent(galaxyEventInfo);
                    break;
                case "AT": // AC TROUBLE REPORT
                    eventInfo = ProcessAcTroubleEvent(galaxyEventInfo);
                    break;
                case "BA": // BURGLARY ALARM
                    eventInfo = ProcessBurglaryAlarmEvent(galaxyEventInfo);
                    break;
                case "BB": // BURGLARY BYPASS
                    eventInfo = ProcessBurgBypassEvent(galaxyEventInfo);
                    break;
                case "BC": // BURG CANCEL
                    eventInfo = ProcessBurgCancelEvent(galaxyEventInfo);
                    break;
                case "BJ": // BURG TROUBLE RESTORAL
                    eventInfo = ProcessBurgTroubRestEvent(galaxyEventInfo);
                    break;
                case "BR": // BURGLARY RESTORE REPORT
                    eventInfo = ProcessBurglaryRestEvent(galaxyEventInfo);
                    break;
                case "BT": // BURG TROUBLE – REPORT
                    eventInfo = ProcessBurgTroubleEvent(galaxyEventInfo);
                    break;
                case "BU": // BURGLARY UNBYPASS
                    eventInfo = ProcessBurgUnbypassEvent(galaxyEventInfo);
                    break;
                case "BV": // TWO INDEPENDENT ALARMS
                    // Inline cases like this one set a fixed resource text without looking at
                    // EventMessage. They choose Type from the resource groups Event, Module, Zone
                    // and User, then return the input object.
                    galaxyEventInfo.ActualMessage = Properties.Resources.TwoIndependantAlarms;
                    galaxyEventInfo.Type = Properties.Resources.Event;
                    eventInfo = galaxyEventInfo;
                    break;
                case "BX": // BURGLARY TEST
                    eventInfo = ProcessBurglaryTestEvent(galaxyEventInfo);
                    break;
                case "CA": // AUTOMATIC SET
                    // CA, CI, CJ, CP, CR and CT set only ActualMessage. Type keeps whatever value
                    // the input object already carried, which may be null or left over from
                    // earlier processing.
                    galaxyEventInfo.ActualMessage = Properties.Resources.AutomaticSet;
                    eventInfo = galaxyEventInfo;
                    break;
                case "CE": // CLOSING EXTEND
                    eventInfo = ProcessClosingExtendEvent(galaxyEventInfo);
                    break;
                case "CG": // CLOSING AREA
                    eventInfo = ProcessClosingAreaEvent(galaxyEventInfo);
                    break;
                case "CI": // FAIL TO SET
                    galaxyEventInfo.ActualMessage = Properties.Resources.FailToset;
                    eventInfo = galaxyEventInfo;
                    break;
                case "CJ": // LATE TO SET
                    galaxyEventInfo.ActualMessage = Properties.Resources.LateToSet;
                    eventInfo = galaxyEventInfo;
                    break;
                case "CL": // CLOSING REPORT
                    eventInfo = ProcessClosingReportEvent(galaxyEventInfo);
                    break;
                case "CP": // FORCED SET AFTER ALARM
                    galaxyEventInfo.ActualMessage = Properties.Resources.RearmAfterAlarm;
                    eventInfo = galaxyEventInfo;
                    break;
                case "CR": // RECENT CLOSE
                    galaxyEventInfo.ActualMessage = Properties.Resources.PreviousAlarmWasWithin5MinsOfSet;
                    eventInfo = galaxyEventInfo;
                    break;
                case "CT": // ENTRY TIME OUT
                    galaxyEventInfo.ActualMessage = Properties.Resources.EntryTimeout;
                    eventInfo = galaxyEventInfo;
                    break;
                case "DD": // MAX TAG UNKNOWN
                    // DD, DF and DT give fixed texts with Type Module; the parsed ZoneNumber and
                    // modifiers are left as they were.
                    galaxyEventInfo.ActualMessage = Properties.Resources.MAXTagUnknown;
                    galaxyEventInfo.Type = Properties.Resources.Module;
                    eventInfo = galaxyEventInfo;
                    break;
                case "DF": // DOOR FORCED
                    galaxyEventInfo.ActualMessage = Properties.Resources.DoorContactBroken;
                    galaxyEventInfo.Type = Properties.Resources.Module;
                    eventInfo = galaxyEventInfo;
                    break;
                case "DT": // MAX DOOR LEFT OPEN
                    galaxyEventInfo.ActualMessage = Properties.Resources.MAXDoorLeftOpen;
                    galaxyEventInfo.Type = Properties.Resources.Module;
                    eventInfo = galaxyEventInfo;
                    break;
                case "DK": // ACCESS LOCKOUT
                    // Access lockout and access granted each pick among a few exact keywords in
                    // their helpers.
                    eventInfo = ProcessAccesLockoutEvent(galaxyEventInfo);
                    break;
                case "DG": // ACCESS GRANTED
                    eventInfo = ProcessAccesGrantedEvent(galaxyEventInfo);
                    break;
                case "ET": // RFN VMM MEMORY FAIL
                    // ET is reported as a Module event with a fixed text, whatever EventMessage
                    // holds.
                    galaxyEventInfo.ActualMessage = Properties.Resources.RFNVMMemFailure;
                    galaxyEventInfo.Type = Properties.Resources.Module;
                    eventInfo = galaxyEventInfo;
                    break;
                case "FA": // FIRE ALARM
                    eventInfo = ProcessFireAlarmEvent(galaxyEventInfo);
                    break;
                case "FB": // FIRE BYPASS
                    eventInfo = ProcessFireBypassEvent(galaxyEventInfo);
                    break;
                case "FJ": // FIRE TROUBLE RESTORAL
                    eventInfo = ProcessFireTroubRestEvent(galaxyEventInfo);
                    break;
                case "FR": // FIRE RESTORAL
                    eventInfo = ProcessFireRestoralEvent(galaxyEventInfo);
                    break;
                case "FT": // FIRE TROUBLE
                    eventInfo = ProcessFireTroubleEvent(galaxyEventInfo);
                    break;
                case "FX": // FIRE TEST
                    eventInfo = ProcessFireTestEvent(galaxyEventInfo);
                    break;
                case "FU": // FIRE UNBYPASS
                    // FU, HU and PU all produce the same resource text with Type Zone. Only the
                    // incoming code tells them apart afterwards.
                    galaxyEventInfo.ActualMessage = Properties.Resources.UnomittedRearm;
                    galaxyEventInfo.Type = Properties.Resources.Zone;
                    eventInfo = galaxyEventInfo;
                    break;
                case "HB": // HOLDUP BYPASS
                    eventInfo = ProcessHoldupBypassEvent(galaxyEventInfo);
                    break;
                case "HA": // HOLDUP ALARM
                    eventInfo = ProcessHoldupAlarmEvent(galaxyEventInfo);
                    break;
                case "HR": // HOLDUP RESTORAL
                    eventInfo = ProcessHoldRestoralEvent(galaxyEventInfo);
                    break;
                case "HJ": // HOLDUP TROUBLE RESTORAL
                    eventInfo = ProcessHoldTroubRestEvent(galaxyEventInfo);
                    break;
                case "HT": // HOLDUP TROUBLE
                    eventInfo = ProcessHoldupTroubleEvent(galaxyEventInfo);
                    break;
                case "HU": // HOLDUP UNBYPASS
                    galaxyEventInfo.ActualMessage = Properties.Resources.UnomittedRearm;
                    galaxyEventInfo.Type = Properties.Resources.Zone;
                    eventInfo = galaxyEventInfo;
                    break;
                case "JL": // LOOG90FULL
                    // JL, LB, LX, OK, RP, RR and RX are fixed texts with Type Event.
                    galaxyEventInfo.ActualMessage = Properties.Resources.Log90Full;
                    galaxyEventInfo.Type = Properties.Resources.Event;
                    eventInfo = galaxyEventInfo;
                    break;
                case "JT": // TIME DATE MODIFIED
                    galaxyEventInfo.ActualMessage = Properties.Resources.TimeDateModified;
                    // JT, MA, MR and TE are fixed texts with Type User.
                    galaxyEventInfo.Type = Properties.Resources.User;
                    eventInfo = galaxyEventInfo;
                    break;
                case "JA": // CODE ALARM
                    // Code alarms go to ProcessCodeTamperEvent, which always sets Type Module.
                    eventInfo = ProcessCodeTamperEvent(galaxyEventInfo);
                    break;
                case "LB": // ENGINEEER MODE ENTERED
                    galaxyEventInfo.ActualMessage = Properties.Resources.EngineerModeEntered;
                    galaxyEventInfo.Type = Properties.Resources.Event;
                    eventInfo = galaxyEventInfo;
                    break;
                case "LE": // LISTEN IN ENDED
                    galaxyEventInfo.ActualMessage = Properties.Resources.ListedinEnded;
                    galaxyEventInfo.Type = Properties.Resources.Module;
                    eventInfo = galaxyEventInfo;
                    break;
                case "LF": // LISTEN IN BEGIN
                    galaxyEventInfo.ActualMessage = Properties.Resources.ListeninBegin;
                    galaxyEventInfo.Type = Properties.Resources.Module;
                    eventInfo = galaxyEventInfo;
                    break;
                case "LX": // ENGINEEER MODE EXITED
                    galaxyEventInfo.ActualMessage = Properties.Resources.EngineerModeExited;
                    galaxyEventInfo.Type = Properties.Resources.Event;
                    eventInfo = galaxyEventInfo;
                    break;
                case "LT": // LINE TROUBLE
                    // Line trouble and line restore force ZoneNumber to "6" inside their helpers
                    // and may fall back to the raw EventMessage as text.
                    eventInfo = ProcessLineTroubleEvent(galaxyEventInfo);
                    break;
                case "LR": // LINE RESTORE
                    eventInfo = ProcessLineRestoreEvent(galaxyEventInfo);
                    break;
                case "MA": // MEDICAL BUTTON ALARM
                    galaxyEventInfo.ActualMessage = Properties.Resources.GUIMedicalBttonAlarm;
                    galaxyEventInfo.Type = Properties.Resources.User;
                    eventInfo = galaxyEventInfo;
                    break;
                case "MR": // MEDICAL BUTTON RESTORE
                    galaxyEventInfo.ActualMessage = Properties.Resources.GUIMedicalBttonRestr;
                    galaxyEventInfo.Type = Properties.Resources.User;
                    eventInfo = galaxyEventInfo;
                    break;
                case "OK": // UNSET EARLY EVENT
                    galaxyEventInfo.ActualMessage = Properties.Resources.UnsetEarly;
                    galaxyEventInfo.Type = Properties.Resources.Event;
                    eventInfo = galaxyEventInfo;
                    break;
                case "OG": // OPEN AREA EVENT
                    eventInfo = ProcessOpenAreaEvent(galaxyEventInfo);
                    break;
                case "OP": // OPENING REPORT EVENT
                    eventInfo = ProcessOpenReportEvent(galaxyEventInfo);
                    break;
                case "OR": // DISARM ALARM EVENT
                    eventInfo = ProcessDisarmalarmEvent(galaxyEventInfo);
                    break;
                case "PB": // PANIC ALARM BYPASS EVENT
                    eventInfo = ProcessPanicBypassEvent(galaxyEventInfo);
                    break;
                case "PA": // PANIC ALARM EVENT
                    eventInfo = ProcessPanicAlarmEvent(galaxyEventInfo);
                    break;
                case "PJ": // PAN TROUBLE RESTORAL EVENT
                    eventInfo = ProcessPanTroubRestEvent(galaxyEventInfo);
                    break;
                case "PR": // PANIC RESTORAL EVENT
                    eventInfo = ProcessPanicRestoralEvent(galaxyEventInfo);
                    break;
                case "PT": // PANIC TROUBLE EVENT
                    eventInfo = ProcessPanicTroubleEvent(galaxyEventInfo);
                    break;
                case "PU": // PANIC UNBYPASS EVENT
                    galaxyEventInfo.ActualMessage = Properties.Resources.UnomittedRearm;
                    galaxyEventInfo.Type = Properties.Resources.Zone;
                    eventInfo = galaxyEventInfo;
                    break;
                case "RC": // RELAY CLOSED EVENT
                    eventInfo = ProcessRelayclosedEvent(galaxyEventInfo);
                    break;
                case "RO": // RELAY OPEN EVENT
                    eventInfo = ProcessRelayopenEvent(galaxyEventInfo);
                    break;
                case "RD": // ZONE DENIED EVENT
                    // RD is a fixed Zone-type text; the parsed ZoneNumber is kept.
                    galaxyEventInfo.ActualMessage = Properties.Resources.ZoneDeniedRemAcc;
                    galaxyEventInfo.Type = Properties.Resources.Zone;
                    eventInfo = galaxyEventInfo;
                    break;
                case "RP": // AUTO TEST EVENT
                    galaxyEventInfo.ActualMessage = Properties.Resources.AutomaticTest;
                    galaxyEventInfo.Type = Properties.Resources.Event;
                    eventInfo = galaxyEventInfo;
                    break;
                case "RR": // Boot UP RESTORAL EVENT
                    galaxyEventInfo.ActualMessage = Properties.Resources.BootUp;
                    galaxyEventInfo.Type = Properties.Resources.Event;
                    eventInfo = galaxyEventInfo;
                    break;
                case "RX": // Engineer TEST EVENT
                    galaxyEventInfo.ActualMessage = Properties.Resources.EngineerTest;
                    galaxyEventInfo.Type = Properties.Resources.Event;
                    eventInfo = galaxyEventInfo;
                    break;
                case "RS": // Remote Programming Success
                    eventInfo = ProcessProgsuccessEvent(galaxyEventInfo);
                    break;
                case "TE": // WALK TEST FINISHIED
                    galaxyEventInfo.ActualMessage = Properties.Resources.WalkTestFinished;
                    galaxyEventInfo.Type = Properties.Resources.User;
                    eventInfo = galaxyEventInfo;
                    break;
                case "TS": // TEST START
                    eventInfo = ProcessTestStartEvent(galaxyEventInfo);
                    break;
                case "XH": // RF JAMMING RESTRD EVENT
                    // EventMessage is compared only with string.Empty. A null EventMessage is not
                    // equal to it and takes the else branch. There, string concatenation treats
                    // null as empty, so ActualMessage becomes just PeripheralModifier.
                    if (galaxyEventInfo.EventMessage == string.Empty)
                    {
                        galaxyEventInfo.ActualMessage = Properties.Resources.RFJammingRestrd;
                    }
                    else
                    {
                        // EventMessage and PeripheralModifier are joined with no separator: "X"
                        // and "Y" give "XY".
                        galaxyEventInfo.ActualMessage = galaxyEventInfo.EventMessage + galaxyEventInfo.PeripheralModifier;
                    }

                    galaxyEventInfo.Type = Properties.Resources.Module;
                    eventInfo = galaxyEventInfo;
                    break;
                case "XQ": // RF JAMMING EVENT
                    // Same rule as XH: an empty EventMessage gives the fixed jamming text,
                    // otherwise EventMessage followed directly by PeripheralModifier.
                    if (galaxyEventInfo.EventMessage == string.Empty)
                    {
                        galaxyEventInfo.ActualMessage = Properties.Resources.RFJamming;
                    }
                    else
                    {
                        galaxyEventInfo.ActualMessage = galaxyEventInfo.EventMessage + galaxyEventInfo.PeripheralModifier;
                    }

                    galaxyEventInfo.Type = Properties.Resources.Module;
                    eventInfo = galaxyEventInfo;
                    break;
                case "XR": // RF BATTERY LOW RESTORE EVENT
                    galaxyEventInfo.ActualMessage = Properties.Resources.RFBatteryLowRestrd;
                    galaxyEventInfo.Type = Properties.Resources.Zone;
                    // XR and XT overwrite ZoneNumber with the fixed value "8", replacing whatever
                    // ParseEventReceived stored from unprefixed pieces.
                    galaxyEventInfo.ZoneNumber = "8";
                    eventInfo = galaxyEventInfo;
                    break;
                case "XT": // RF BATTERY LOW EVENT
                    galaxyEventInfo.ActualMessage = Properties.Resources.RFBatteryLow;
                    galaxyEventInfo.Type = Properties.Resources.Zone;
                    galaxyEventInfo.ZoneNumber = "8";
                    eventInfo = galaxyEventInfo;
                    break;
                case "YC": // Software RS485 COMMS Lost event
                    // Joins EventMessage, a single space and the resource text. An empty
                    // EventMessage therefore gives a result that starts with a space.
                    galaxyEventInfo.ActualMessage = galaxyEventInfo.EventMessage + " " + Properties.Resources.TelModuleLostRS485;
                    galaxyEventInfo.Type = Properties.Resources.Event;
                    // YC and YK overwrite ZoneNumber with the fixed value "7".
                    galaxyEventInfo.ZoneNumber = "7";
                    eventInfo = galaxyEventInfo;
                    break;
                case "YK": // Software RS485 COMMS Restored event
                    galaxyEventInfo.ActualMessage = galaxyEventInfo.EventMessage + " " + Properties.Resources.TelModuleRestRS485;
                    galaxyEventInfo.Type = Properties.Resources.Event;
                    galaxyEventInfo.ZoneNumber = "7";
                    eventInfo = galaxyEventInfo;
                    break;
                case "YR": // System restoral event
                    // System battery restore and trouble use separate helpers. In those helpers
                    // the Type depends on whether ZoneNumber or PeripheralModifier is non-empty.
                    eventInfo = ProcessSysBattRestEvent(galaxyEventInfo);
                    break;
                case "YT": // System trouble event
                    eventInfo = ProcessSysBattTroubEvent(galaxyEventInfo);
                    break;
                case "TA": // Tamper Alarm
                    // Tamper alarm and tamper restore decide between Zone and Module results from
                    // keywords plus ZoneNumber and PeripheralModifier.
                    eventInfo = ProcessTamperAlarmEvent(galaxyEventInfo);
                    break;
                case "TR": // Tamper Restoral
                    eventInfo = ProcessTamperRestorEvent(galaxyEventInfo);
                    break;
            }

            // Either the fallback object with only ControllerID, or the input object updated by
            // the matched case.
            return eventInfo;
        }

        /// <summary>Process AC Restoral event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessAcRestoralEvent(EventInfo eventInfo)
        {
            // Every helper follows one pattern. It starts with an empty description (and type),
            // tests EventMessage against keywords in an else-if chain so the first hit wins, then
            // writes ActualMessage and Type unconditionally. A message that matches nothing
            // therefore clears fields to empty strings instead of keeping earlier values.
            // EventMessage must be non-null, since instance methods are called on it.
            string eventDescription = string.Empty;
            string type = string.Empty;
            string message = eventInfo.EventMessage;
            // Contains lets any message holding "AC FAIL", whether alone or inside longer text,
            // land here with ZoneNumber set to "2". The exact-match tests further down are reached
            // only by messages containing neither "AC FAIL" nor "CU-AC".
            if (message.Contains("AC FAIL"))
            {
                eventDescription = Properties.Resources.ACFailzonerestored;
                eventInfo.ZoneNumber = "2";
                type = Properties.Resources.Zone;
            }
            else if (message.Contains("CU-AC"))
            {
                // "CU-AC" anywhere in the message also gives Type Zone and ZoneNumber "2".
                eventDescription = Properties.Resources.ControlUnitacrestored;
                eventInfo.ZoneNumber = "2";
                type = Properties.Resources.Zone;
            }
            else if (message.Equals("AC FAIL"))
            {
                eventDescription = Properties.Resources.ModuleACfailrestored;
                type = Properties.Resources.Module;
            }
            else if (message.Equals("CU FUSE"))
            {
                // Only "CU FUSE" gets Type Event. The fuse names below get Module, and ZoneNumber
                // keeps its parsed value for all of them.
                eventDescription = Properties.Resources.ControlUnitfuserestored;
                type = Properties.Resources.Event;
            }
            else if (message.Equals("FUSE AUX1"))
            {
                eventDescription = Properties.Resources.Aux1fuserestored;
                type = Properties.Resources.Module;
            }
            else if (message.Equals("FUSE AUX2"))
            {
                eventDescription = Properties.Resources.Aux2fuserestored;
                type = Properties.Resources.Module;
            }
            else if (message.Equals("FUSE BELL"))
            {
                eventDescription = Properties.Resources.Bellfuserestored;
                type = Properties.Resources.Module;
            }
            else if (message.Equals("FUSE"))
            {
                // "FUSE" must be the whole message. Longer fuse names such as "FUSE AUX1" are
                // handled by their own exact tests above.
                eventDescription = Properties.Resources.Audiofuserestored;
                type = Properties.Resources.Module;
            }

            // With no match, ActualMessage and Type both become empty strings while ZoneNumber is
            // left unchanged.
            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = type;
            return eventInfo;
        }

        /// <summary>Process AC Trouble Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessAcTroubleEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string type = string.Empty;
            string message = eventInfo.EventMessage;
            // Every test in this helper is an exact match, so "AC FAIL" must be the whole message.
            // Only this first branch sets ZoneNumber to "2".
            if (message.Equals("AC FAIL"))
            {
                eventDescription = Properties.Resources.ACFailzonetrouble;
                eventInfo.ZoneNumber = "2";
                type = Properties.Resources.Zone;
            }
            else if (message.Equals("CU-AC"))
            {
                // "CU-AC" gives Type Zone but, unlike the restoral helper, leaves ZoneNumber as
                // parsed.
                eventDescription = Properties.Resources.ControlUnitACtrouble;
                type = Properties.Resources.Zone;
            }
            else if (message.Equals("AC FAIL"))
            {
                eventDescription = Properties.Resources.ModuleACfailtrouble;
                type = Properties.Resources.Module;
            }
            else if (message.Equals("CU FUSE"))
            {
                // As in the restoral helper, only the control unit fuse is typed Event; the
                // remaining fuse names are Module.
                eventDescription = Properties.Resources.Controlunitfusetrouble;
                type = Properties.Resources.Event;
            }
            else if (message.Equals("FUSE AUX1"))
            {
                eventDescription = Properties.Resources.Aux1fusetrouble;
                type = Properties.Resources.Module;
            }
            else if (message.Equals("FUSE AUX2"))
            {
                eventDescription = Properties.Resources.Aux2fusetrouble;
                type = Properties.Resources.Module;
            }
            else if (message.Equals("FUSE BELL"))
            {
                eventDescription = Properties.Resources.Bellfusetrouble;
                type = Properties.Resources.Module;
            }
            else if (message.Equals("FUSE"))
            {
                eventDescription = Properties.Resources.Audiofusetrouble;
                type = Properties.Resources.Module;
            }

            // No match clears ActualMessage and Type to empty strings.
            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = type;
            return eventInfo;
        }

        /// <summary>Process Burglary Alarm Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessBurglaryAlarmEvent(EventInfo eventInfo)
        {
            // Type is always Zone here, even when no keyword matches and ActualMessage ends up
            // empty.
            string eventDescription = string.Empty;

            string message = eventInfo.EventMessage;
            // All tests use Contains, so the order decides overlapping keywords. For example, a
            // message containing both "EXIT" and "SECURITY" gets the exit description because
            // "EXIT" is tested first.
            if (message.Contains("EXIT"))
            {
                eventDescription = Properties.Resources.Exitzonealarm;
            }
            else if (message.Contains("INTRUDER"))
            {
                eventDescription = Properties.Resources.Intruderzonealarm;
            }
            else if (message.Contains("24 HOURS"))
            {
                eventDescription = Properties.Resources.hour24zonealarm;
            }
            else if (message.Contains("SECURITY"))
            {
                eventDescription = Properties.Resources.Securityzonealarm;
            }
            else if (message.Contains("DUAL"))
            {
                eventDescription = Properties.Resources.Dualzonealarm;
            }
            else if (message.Contains("SEC FINAL"))
            {
                eventDescription = Properties.Resources.Securefinalzonealarm;
            }
            else if (message.Contains("PRT FINAL"))
            {
                eventDescription = Properties.Resources.Partfinalzonealarm;
            }
            else if (message.Contains("PRT ENTRY"))
            {
                eventDescription = Properties.Resources.Partentryzonealarm;
            }
            else if (message.Contains("BEAM PAIR"))
            {
                eventDescription = Properties.Resources.Beampairzonealarm;
            }
            else if (message.Contains("VIDEO") && !message.Contains("VIDEO EXT"))
            {
                // The "VIDEO" test excludes "VIDEO EXT". Text with "VIDEO EXT", which also
                // contains "VIDEO", therefore reaches the next branch and gets the video-exit
                // description.
                eventDescription = Properties.Resources.Videozonealarm;
            }
            else if (message.Contains("VIDEO EXT"))
            {
                eventDescription = Properties.Resources.Videoexitzonealarm;
            }
            else if (message.Contains("CUSTOM A"))
            {
                eventDescription = Properties.Resources.CustomAzonealarm;
            }
            else if (message.Contains("CUSTOM B"))
            {
                eventDescription = Properties.Resources.CustomBzonealarm;
            }
            else if (message.Contains("MASK"))
            {
                eventDescription = Properties.Resources.Maskzonealarm;
            }
            else if (message.Contains("INT ALARM"))
            {
                // "INT ALARM" maps to the intruder delay alarm text, not to the "INTRUDER" text
                // above.
                eventDescription = Properties.Resources.IntruderDelayalarm;
            }
            else if (message.Contains("URGENT"))
            {
                eventDescription = Properties.Resources.Urgentzonealarm;
            }
            else if (message.Contains("VIBRATION"))
            {
                eventDescription = Properties.Resources.Vibrationzonealarm;
            }
            else if (message.Contains("ATM-1"))
            {
                // Each of the four ATM keywords has its own resource text.
                eventDescription = Properties.Resources.ATM1zonealarm;
            }
            else if (message.Contains("ATM-2"))
            {
                eventDescription = Properties.Resources.ATM2zonealarm;
            }
            else if (message.Contains("ATM-3"))
            {
                eventDescription = Properties.Resources.ATM3zonealarm;
            }
            else if (message.Contains("ATM-4"))
            {
                eventDescription = Properties.Resources.ATM4zonealarm;
            }
            else if (message.Contains("ALARM EXT"))
            {
                eventDescription = Properties.Resources.Extendzonealarm;
            }
            else if (message.Contains("T/O BURGL"))
            {
                // "T/O BURGL" is tested last, so a message that also holds any keyword above gets
                // that keyword's description instead.
                eventDescription = Properties.Resources.Entrytimeoutwithzone;
            }

            // Type is set to Zone regardless of the match, so only ActualMessage shows whether a
            // keyword was recognised.
            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = Properties.Resources.Zone;
            return eventInfo;
        }

        /// <summary>Process Burglary Bypass Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessBurgBypassEvent(EventInfo eventInfo)
        {
            // Type is chosen per branch: zone omissions get Zone, a group omission gets User, and
            // vibration and ATM omissions get Event. No match leaves both fields empty.
            string eventDescription = string.Empty;
            string type = string.Empty;

            string message = eventInfo.EventMessage;
            // Every test is exact except "GRP OMIT", which is found anywhere in the message.
            if (message.Equals("OMITTED"))
            {
                eventDescription = Properties.Resources.Zoneomitted;
                type = Properties.Resources.Zone;
            }
            else if (message.Equals("FORCEOMT"))
            {
                // "FORCEOMT", written without a space, must match exactly to get the
                // force-omit-after-rearm text.
                eventDescription = Properties.Resources.Forceomitafterrearm;
                type = Properties.Resources.Zone;
            }
            else if (message.Contains("GRP OMIT"))
            {
                eventDescription = Properties.Resources.Groupomitted;
                type = Properties.Resources.User;
            }
            else if (message.Equals("OMIT VIBS"))
            {
                eventDescription = Properties.Resources.OmitVibrationzone;
                type = Properties.Resources.Event;
            }
            else if (message.Equals("OMIT-ATM1"))
            {
                // The four ATM omissions use exact names with a hyphen, such as "OMIT-ATM1"; each
                // gets its own text with Type Event.
                eventDescription = Properties.Resources.OmitATM1zone;
                type = Properties.Resources.Event;
            }
            else if (message.Equals("OMIT-ATM2"))
            {
                eventDescription = Properties.Resources.OmitATM2zone;
                type = Properties.Resources.Event;
            }
            else if (message.Equals("OMIT-ATM3"))
            {
                eventDescription = Properties.Resources.OmitATM3zone;
                type = Properties.Resources.Event;
            }
            else if (message.Equals("OMIT-ATM4"))
            {
                eventDescription = Properties.Resources.OmitATM4zone;
                type = Properties.Resources.Event;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = type;
            return eventInfo;
        }

        /// <summary>Process Burglary Cancel Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessBurgCancelEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string type = string.Empty;

            string message = eventInfo.EventMessage;
            // Two exact keywords: "KSW CANCL" gives Type Zone and "CANCEL" gives Type User. Any
            // other text clears both fields, including "CANCEL" with extra characters.
            if (message.Equals("KSW CANCL"))
            {
                eventDescription = Properties.Resources.KeyswitchCancel;
                type = Properties.Resources.Zone;
            }
            else if (message.Equals("CANCEL"))
            {
                eventDescription = Properties.Resources.Cancelbyuser;
                type = Properties.Resources.User;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = type;
            return eventInfo;
        }

        /// <summary>Process Burglary Trouble Resoral Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessBurgTroubRestEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string message = eventInfo.EventMessage;
            // "LOW RES" and "HIGH RES" give the same resistance-restored text. Contains means
            // either may sit inside longer text. Type is always Zone.
            if (message.Contains("LOW RES"))
            {
                eventDescription = Properties.Resources.Restorzoneresistance;
            }
            else if (message.Contains("HIGH RES"))
            {
                eventDescription = Properties.Resources.Restorzoneresistance;
            }
            else if (message.Contains("RF SUPER"))
            {
                // Because "RF SUPER" is tested before "FAULT", a message holding both gets the RF
                // supervision text.
                eventDescription = Properties.Resources.RFSupFailRestored;
            }
            else if (message.Contains("FAULT"))
            {
                // "FAULT" is the last keyword; unmatched text leaves ActualMessage empty with Type
                // still Zone.
                eventDescription = Properties.Resources.ZoneinFaultRestored;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = Properties.Resources.Zone;
            return eventInfo;
        }

        /// <summary>Process Burgluary Restoral Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessBurglaryRestEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string message = eventInfo.EventMessage;
            // Same keyword list and order as ProcessBurglaryAlarmEvent, but with restored texts.
            // Matching is Contains-based and the first hit wins.
            if (message.Contains("EXIT"))
            {
                eventDescription = Properties.Resources.ExitZoneTypeRestored;
            }
            else if (message.Contains("INTRUDER"))
            {
                eventDescription = Properties.Resources.IntruderZoneRestored;
            }
            else if (message.Contains("24 HOURS"))
            {
                eventDescription = Properties.Resources.TwentyFourHourZoneRestored;
            }
            else if (message.Contains("SECURITY"))
            {
                eventDescription = Properties.Resources.SecurityZoneRestored;
            }
            else if (message.Contains("DUAL"))
            {
                eventDescription = Properties.Resources.DualZoneRestored;
            }
            else if (message.Contains("SEC FINAL"))
            {
                eventDescription = Properties.Resources.SecureFinalZoneRest;
            }
            else if (message.Contains("PRT FINAL"))
            {
                eventDescription = Properties.Resources.PartFinalZoneRestored;
            }
            else if (message.Contains("PRT ENTRY"))
            {
                eventDescription = Properties.Resources.PartEntryZoneRestored;
            }
            else if (message.Contains("BEAM PAIR"))
            {
                eventDescription = Properties.Resources.BeamPairZoneRest;
            }
            else if (message.Contains("VIDEO") && !message.Contains("VIDEO EXT"))
            {
                // As in the alarm helper, "VIDEO EXT" is kept out of the plain video branch so it
                // reaches its own restoral text.
                eventDescription = Properties.Resources.VideoZoneRestored;
            }
            else if (message.Contains("VIDEO EXT"))
            {
                eventDescription = Properties.Resources.VideoExitZoneRest;
            }
            else if (message.Contains("CUSTOM A"))
            {
                eventDescription = Properties.Resources.CustomAZoneRest;
            }
            else if (message.Contains("CUSTOM B"))
            {
                eventDescription = Properties.Resources.CustomBZoneRest;
            }
            else if (message.Contains("MASK"))
            {
                eventDescription = Properties.Resources.MaskZoneRestored;
            }
            else if (message.Contains("INT ALARM"))
            {
                // "INT ALARM" maps to the intruder delay restored text.
                eventDescription = Properties.Resources.IntruderDelayRestored;
            }
            else if (message.Contains("URGENT"))
            {
                eventDescription = Properties.Resources.UrgentZoneRestored;
            }
            else if (message.Contains("VIBRATION"))
            {
                eventDescription = Properties.Resources.VibrationZoneRestored;
            }
            else if (message.Contains("ATM-1"))
            {
                eventDescription = Properties.Resources.ATM1ZoneRestored;
            }
            else if (message.Contains("ATM-2"))
            {
                eventDescription = Properties.Resources.ATM2ZoneRestored;
            }
            else if (message.Contains("ATM-3"))
            {
                eventDescription = Properties.Resources.ATM3ZoneRestored;
            }
            else if (message.Contains("ATM-4"))
            {
                eventDescription = Properties.Resources.ATM4ZoneRestored;
            }
            else if (message.Contains("ALARM EXT"))
            {
                eventDescription = Properties.Resources.AlarmExtendZoneRest;
            }
            else if (message.Contains("T/O BURGL"))
            {
                // Entry timeout restore is the last keyword tested.
                eventDescription = Properties.Resources.EntryTimeoutRestore;
            }

            // Type is always Zone; an unmatched message leaves ActualMessage empty.
            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = Properties.Resources.Zone;
            return eventInfo;
        }

        /// <summary>Process Burgluary Un Bypass Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessBurgUnbypassEvent(EventInfo eventInfo)
        {
            // "GRP OMIT" anywhere in the message gives Type User. The ATM names give Type Event.
            // "FORCE OMT", with a space, must match exactly and gives Type Zone. Anything else
            // clears both fields.
            string eventDescription = string.Empty;
            string type = string.Empty;
            string message = eventInfo.EventMessage;
            if (message.Contains("GRP OMIT"))
            {
                eventDescription = Properties.Resources.GroupUnomitted;
                type = Properties.Resources.User;
            }
            else if (message.Equals("OMIT-ATM1"))
            {
                // ATM keywords are exact; for example, "OMIT-ATM1" must be the whole message.
                eventDescription = Properties.Resources.UnomitATM1Zone;
                type = Properties.Resources.Event;
            }
            else if (message.Equals("OMIT-ATM2"))
            {
                eventDescription = Properties.Resources.UnomitATM2Zone;
                type = Properties.Resources.Event;
            }
            else if (message.Equals("OMIT-ATM3"))
            {
                eventDescription = Properties.Resources.UnomitATM3Zone;
                type = Properties.Resources.Event;
            }
            else if (message.Equals("OMIT-ATM4"))
            {
                eventDescription = Properties.Resources.UnomitATM4Zone;
                type = Properties.Resources.Event;
            }
            else if (message.Equals("FORCE OMT"))
            {
                // The unbypass keyword here is "FORCE OMT" with a space, and it is compared
                // exactly.
                eventDescription = Properties.Resources.UnomittedAfterRearm;
                type = Properties.Resources.Zone;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = type;
            return eventInfo;
        }

        /// <summary>Process Burglary Test Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessBurglaryTestEvent(EventInfo eventInfo)
        {
            // Every branch is an exact match. The message is compared with each name in turn until
            // one equals it, and longer or differently cased text matches nothing. Type is always
            // Zone, and ActualMessage becomes empty for an unlisted name.
            string eventDescription = string.Empty;
            string message = eventInfo.EventMessage;
            if (message.Equals("FINAL"))
            {
                eventDescription = Properties.Resources.FinalZoneTested;
            }
            else if (message.Equals("EXIT"))
            {
                eventDescription = Properties.Resources.ExitZoneTested;
            }
            else if (message.Equals("INTRUDER"))
            {
                // "INTRUDER" and, further down, "INT DELAY" both map to the same
                // IntrudDelayZoneTested text.
                eventDescription = Properties.Resources.IntrudDelayZoneTested;
            }
            else if (message.Equals("24 HOURS"))
            {
                eventDescription = Properties.Resources.TwentyFourHourZoneTested;
            }
            else if (message.Equals("SECURITY"))
            {
                eventDescription = Properties.Resources.SecurityZoneTested;
            }
            else if (message.Equals("DUAL"))
            {
                eventDescription = Properties.Resources.DualZoneTested;
            }
            else if (message.Equals("SEC FINAL"))
            {
                eventDescription = Properties.Resources.SecureFinalZoneTest;
            }
            else if (message.Equals("PRT FINAL"))
            {
                eventDescription = Properties.Resources.PartFinalZoneTested;
            }
            else if (message.Equals("PRT ENTRY"))
            {
                eventDescription = Properties.Resources.PartEntryZoneTested;
            }
            else if (message.Equals("BEAM PAIR"))
            {
                eventDescription = Properties.Resources.BeamPairZoneTested;
            }
            else if (message.Equals("VIDEO"))
            {
                eventDescription = Properties.Resources.VideoZoneTested;
            }
            else if (message.Equals("VIDEO EXT"))
            {
                eventDescription = Properties.Resources.VideoExitZoneTested;
            }
            else if (message.Equals("CUSTOM A"))
            {
                eventDescription = Properties.Resources.CustomAZoneTested;
            }
            else if (message.Equals("CUSTOM B"))
            {
                eventDescription = Properties.Resources.CustomBZoneTested;
            }
            else if (message.Equals("MASK"))
            {
                eventDescription = Properties.Resources.MaskZoneTested;
            }
            else if (message.Equals("INT DELAY"))
            {
                eventDescription = Properties.Resources.IntrudDelayZoneTested;
            }
            else if (message.Equals("URGENT"))
            {
                eventDescription = Properties.Resources.UrgentZoneTested;
            }
            else if (message.Equals("VIBRATION"))
            {
                eventDescription = Properties.Resources.VibrationZoneTested;
            }
            else if (message.Equals("ATM-1"))
            {
                eventDescription = Properties.Resources.ATM1ZoneTested;
            }
            else if (message.Equals("ATM-2"))
            {
                eventDescription = Properties.Resources.ATM2ZoneTested;
            }
            else if (message.Equals("ATM-3"))
            {
                eventDescription = Properties.Resources.ATM3ZoneTested;
            }
            else if (message.Equals("ATM-4"))
            {
                eventDescription = Properties.Resources.ATM4ZoneTested;
            }
            else if (message.Equals("ALARM EXT"))
            {
                eventDescription = Properties.Resources.AlarmExtendZoneTest;
            }
            else if (message.Equals("SOAK TEST"))
            {
                // "SOAK TEST" is described as soak test activity rather than a test result.
                eventDescription = Properties.Resources.SoakTestZoneAct;
            }
            else if (message.Equals("PA UNSET"))
            {
                eventDescription = Properties.Resources.PAUnsetZoneTested;
            }
            else if (message.Equals("EXITGUARD"))
            {
                eventDescription = Properties.Resources.ExitguardZoneTested;
            }
            else if (message.Equals("KSW RESET"))
            {
                eventDescription = Properties.Resources.KswResetZoneTested;
            }
            else if (message.Equals("SET LOG"))
            {
                eventDescription = Properties.Resources.SetLogZoneTested;
            }
            else if (message.Equals("SEC DELAY"))
            {
                eventDescription = Properties.Resources.SecurityDelZoneTested;
            }
            else if (message.Equals("RM ACCESS"))
            {
                eventDescription = Properties.Resources.RemAccZoneTested;
            }
            else if (message.Equals("LOG"))
            {
                eventDescription = Properties.Resources.LogZoneTested;
            }
            else if (message.Equals("AC FAIL"))
            {
                // The remaining names cover supply, line, battery and tamper zones as well as
                // system-function zones, each tested exactly.
                eventDescription = Properties.Resources.ACFailZoneTested;
            }
            else if (message.Equals("LINE FAIL"))
            {
                eventDescription = Properties.Resources.LineFailZoneTested;
            }
            else if (message.Equals("BATT LOW"))
            {
                eventDescription = Properties.Resources.BatteryLowZoneTested;
            }
            else if (message.Equals("BELL TAMP"))
            {
                eventDescription = Properties.Resources.BellTamperZoneTested;
            }
            else if (message.Equals("TAMPER"))
            {
                eventDescription = Properties.Resources.TamperZoneTested;
            }
            else if (message.Equals("SPARE"))
            {
                eventDescription = Properties.Resources.SpareZoneTested;
            }
            else if (message.Equals("LINK"))
            {
                eventDescription = Properties.Resources.LinkZoneTested;
            }
            else if (message.Equals("PA DEL/SL"))
            {
                // The PA names are exact, so "PA" matches only the bare two letters, never "PA
                // DELAY" or "PA SILENT".
                eventDescription = Properties.Resources.PADelaySilZoneTested;
            }
            else if (message.Equals("PA DELAY"))
            {
                eventDescription = Properties.Resources.PADelayZoneTested;
            }
            else if (message.Equals("PA SILENT"))
            {
                eventDescription = Properties.Resources.PASilentZonTested;
            }
            else if (message.Equals("PA"))
            {
                eventDescription = Properties.Resources.PAZoneTested;
            }
            else if (message.Equals("KEYSWITCH"))
            {
                eventDescription = Properties.Resources.KeyswitchZoneTested;
            }
            else if (message.Equals("PUSH SET"))
            {
                eventDescription = Properties.Resources.PushSetZoneTested;
            }
            else if (message.Equals("ENTRY"))
            {
                eventDescription = Properties.Resources.EntryZoneTested;
            }

            // Type is Zone for every outcome of this helper.
            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = Properties.Resources.Zone;
            return eventInfo;
        }

        /// <summary>Process Closing Extending Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessClosingExtendEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string type = string.Empty;
            string message = eventInfo.EventMessage;
            // Contains-based: "EXTENSION" gives the auto-arm extend text and "PREWARN" the prewarn
            // text, both with Type User. Text holding both gets the extension text because it is
            // tested first.
            if (message.Contains("EXTENSION"))
            {
                eventDescription = Properties.Resources.Autoarmextendelay;
                type = Properties.Resources.User;
            }
            else if (message.Contains("PREWARN"))
            {
                eventDescription = Properties.Resources.Autoarmprewarndelay;
                type = Properties.Resources.User;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = type;
            return eventInfo;
        }

        /// <summary>Process Closing Area Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessClosingAreaEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string type = string.Empty;
            string message = eventInfo.EventMessage;
            // "PART SET" anywhere gives Type User; "KSW P/SET" gives Type Zone. A message
            // containing both takes the User branch.
            if (message.Contains("PART SET"))
            {
                eventDescription = Properties.Resources.Partsetbyuser;
                type = Properties.Resources.User;
            }
            else if (message.Contains("KSW P/SET"))
            {
                eventDescription = Properties.Resources.Partsetbykeyswitch;
                type = Properties.Resources.Zone;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = type;
            return eventInfo;
        }

        /// <summary>Process Closing Report Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessClosingReportEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string type = string.Empty;
            string message = eventInfo.EventMessage;
            // The branch order picks the Type. A full set with UserModifier present gets User. A
            // keyswitch set with ZoneNumber present gets Zone. A full set with PeripheralModifier
            // present gets Event. A full set with neither modifier gets the automatic-set text.
            // These tests compare with null, not with an empty string, so a modifier holding ""
            // still counts as present.
            if (message.Contains("FULL SET") && eventInfo.UserModifier != null)
            {
                eventDescription = Properties.Resources.Fullset;
                type = Properties.Resources.User;
            }
            else if (message.Contains("KSW SET") && eventInfo.ZoneNumber != null)
            {
                // ParseEventReceived writes ZoneNumber for each unprefixed slash-separated piece,
                // so slash-separated text usually reaches this test with ZoneNumber non-null.
                eventDescription = Properties.Resources.Keyswitchset;
                type = Properties.Resources.Zone;
            }
            else if (message.Contains("FULL SET") && eventInfo.PeripheralModifier != null)
            {
                eventDescription = Properties.Resources.Fullset;
                type = Properties.Resources.Event;
            }
            else if (message.Contains("FULL SET"))
            {
                // Reached when "FULL SET" appears and both UserModifier and PeripheralModifier are
                // null. A "KSW SET" message with null ZoneNumber matches no branch and clears both
                // fields.
                eventDescription = Properties.Resources.AutomaticSet;
                type = Properties.Resources.Event;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = type;
            return eventInfo;
        }

        /// <summary>Process AccesGranted Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessAccesGrantedEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string message = eventInfo.EventMessage;
            // Exact, case-sensitive tests: "LEGAL CD" gives the legal-code text and "Valid" the
            // accepted-tag text. The mixed case of "Valid" must match exactly, because
            // string.Equals(string) compares ordinally.
            if (message.Equals("LEGAL CD"))
            {
                eventDescription = Properties.Resources.Legalcodeentered;
            }
            else if (message.Equals("Valid"))
            {
                eventDescription = Properties.Resources.MAXtagaccepted;
            }

            eventInfo.ActualMessage = eventDescription;
            // Type is always User, even when neither keyword matches and ActualMessage is empty.
            eventInfo.Type = Properties.Resources.User;
            return eventInfo;
        }

        /// <summary>Process Access Lockout Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessAccesLockoutEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string type = string.Empty;
            string message = eventInfo.EventMessage;
            // Exact keywords: "ILL-CODE" and "Reject Card" give Type User, and "FOB REJCT" gives
            // Type Zone. No match clears both fields.
            if (message.Equals("ILL-CODE"))
            {
                eventDescription = Properties.Resources.Illegalcodeentry;
                type = Properties.Resources.User;
            }
            else if (message.Equals("Reject Card"))
            {
                eventDescription = Properties.Resources.IllegalMAXtag;
                type = Properties.Resources.User;
            }
            else if (message.Equals("FOB REJCT"))
            {
                eventDescription = Properties.Resources.RFFobDeleted;
                type = Properties.Resources.Zone;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = type;
            return eventInfo;
        }

        /// <summary>Process Fire Alarm Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessFireAlarmEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string type = string.Empty;
            // Only the exact text "FIRE" is recognised. Anything else clears ActualMessage and
            // also Type, unlike the fire helpers below, which fix Type to Zone.
            if (eventInfo.EventMessage.Equals("FIRE"))
            {
                eventDescription = Properties.Resources.Firezonealarm;
                type = Properties.Resources.Zone;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = type;
            return eventInfo;
        }

        /// <summary>Process Fire Bypass Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessFireBypassEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string message = eventInfo.EventMessage;
            // "OMITTED" gives the fire-specific omitted text. "FORCEOMT" gives the shared
            // force-omit text that the burglary, hold-up and panic bypass helpers also use. The ==
            // and Equals tests are both ordinal, so they behave the same.
            if (message.Equals("OMITTED"))
            {
                eventDescription = Properties.Resources.Firezoneommitted;
            }
            else if (message == "FORCEOMT")
            {
                eventDescription = Properties.Resources.Forceomitafterrearm;
            }

            // Type is Zone for every outcome.
            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = Properties.Resources.Zone;
            return eventInfo;
        }

        /// <summary>Process Fire Trouble Resoral Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessFireTroubRestEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string message = eventInfo.EventMessage;
            // Both resistance keywords produce the same restored text. The tests are exact and
            // Type is always Zone.
            if (message.Equals("LOW RES"))
            {
                eventDescription = Properties.Resources.Restorzoneresistance;
            }
            else if (message == "HIGH RES")
            {
                eventDescription = Properties.Resources.Restorzoneresistance;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = Properties.Resources.Zone;
            return eventInfo;
        }

        /// <summary>Process Fire Trouble Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessFireTroubleEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string message = eventInfo.EventMessage;
            // Unlike the restoral helper, low and high resistance get distinct texts; exact
            // matches, Type Zone.
            if (message.Equals("LOW RES"))
            {
                eventDescription = Properties.Resources.LowResistanceonZone;
            }
            else if (message == "HIGH RES")
            {
                eventDescription = Properties.Resources.HighResistanceonZone;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = Properties.Resources.Zone;
            return eventInfo;
        }

        /// <summary>Process Fire Test Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessFireTestEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string message = eventInfo.EventMessage;
            // Exact "FIRE" means the fire zone was tested; exact "SOAK TEST" means soak test
            // activity on a fire zone.
            if (message.Equals("FIRE"))
            {
                eventDescription = Properties.Resources.Firezonetested;
            }
            else if (message == "SOAK TEST")
            {
                eventDescription = Properties.Resources.Soaktestfirezoneact;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = Properties.Resources.Zone;
            return eventInfo;
        }

        /// <summary>Process Fire Restoral Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessFireRestoralEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            // Only exact "FIRE" yields text. Type stays Zone even when it does not match.
            if (eventInfo.EventMessage.Equals("FIRE"))
            {
                eventDescription = Properties.Resources.Firezonerestored;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = Properties.Resources.Zone;
            return eventInfo;
        }

        /// <summary>Process Holdup Alarm Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessHoldupAlarmEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string type = string.Empty;
            string message = eventInfo.EventMessage;
            // "DURESS" is the only result with Type User; the three PA variants give Type Zone.
            // All tests are exact, and no match clears both fields.
            if (message.Equals("DURESS"))
            {
                eventDescription = Properties.Resources.Duresswithcode;
                type = Properties.Resources.User;
            }
            else if (message.Equals("PA SILENT"))
            {
                eventDescription = Properties.Resources.PASilentzonealarm;
                type = Properties.Resources.Zone;
            }
            else if (message.Equals("PA DEL/SL"))
            {
                eventDescription = Properties.Resources.PADelaySilentzonealarm;
                type = Properties.Resources.Zone;
            }
            else if (message.Equals("PA UNSET"))
            {
                eventDescription = Properties.Resources.PAUnsetzonealarm;
                type = Properties.Resources.Zone;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = type;
            return eventInfo;
        }

        /// <summary>Process Holdup Bypass Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessHoldupBypassEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string message = eventInfo.EventMessage;
            // Same shape as the fire bypass helper but with the hold-up omitted text; "FORCEOMT"
            // gives the shared force-omit text.
            if (message.Equals("OMITTED"))
            {
                eventDescription = Properties.Resources.Holdupzoneommitted;
            }
            else if (message == "FORCEOMT")
            {
                eventDescription = Properties.Resources.Forceomitafterrearm;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = Properties.Resources.Zone;
            return eventInfo;
        }

        /// <summary>Process Holdup Trouble Restoral Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessHoldTroubRestEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string message = eventInfo.EventMessage;
            // Low and high resistance both map to the shared restored text; exact matches, Type
            // Zone.
            if (message.Equals("LOW RES"))
            {
                eventDescription = Properties.Resources.Restorzoneresistance;
            }
            else if (message == "HIGH RES")
            {
                eventDescription = Properties.Resources.Restorzoneresistance;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = Properties.Resources.Zone;
            return eventInfo;
        }

        /// <summary>Process Hold Trouble Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessHoldupTroubleEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string message = eventInfo.EventMessage;
            // Low and high resistance give distinct texts; exact matches, Type Zone.
            if (message.Equals("LOW RES"))
            {
                eventDescription = Properties.Resources.LowResistanceonZone;
            }
            else if (message == "HIGH RES")
            {
                eventDescription = Properties.Resources.HighResistanceonZone;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = Properties.Resources.Zone;
            return eventInfo;
        }

        /// <summary>Process Hold Restoral Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessHoldRestoralEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string message = eventInfo.EventMessage;
            // Recognises the three PA variants exactly; "DURESS" has no restoral text here. Type
            // is always Zone.
            if (message.Equals("PA SILENT"))
            {
                eventDescription = Properties.Resources.PASilentzonerestored;
            }
            else if (message.Equals("PA DEL/SL"))
            {
                eventDescription = Properties.Resources.PADelaySilentzonerest;
            }
            else if (message.Equals("PA UNSET"))
            {
                eventDescription = Properties.Resources.PAUnsetzonerestored;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = Properties.Resources.Zone;
            return eventInfo;
        }

        /// <summary>Process Code Tamper Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessCodeTamperEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string message = eventInfo.EventMessage;
            // "WRONG CD" and "INVALID CD" are matched exactly. Type is always Module, even with no
            // match.
            if (message.Equals("WRONG CD"))
            {
                eventDescription = Properties.Resources.Wrongcodealarmact;
            }
            else if (message.Equals("INVALID CD"))
            {
                eventDescription = Properties.Resources.InvalidCodeentered;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = Properties.Resources.Module;
            return eventInfo;
        }

        /// <summary>Process Line Restoral Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessLineRestoreEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string message = eventInfo.EventMessage;
            // Only an exact "LINE FAIL" picks a resource text. Which text it gets depends on
            // PeripheralModifier first, then ZoneNumber. Both are compared with string.Empty, so a
            // null modifier counts as non-empty.
            if (message.Equals("LINE FAIL"))
            {
                // PeripheralModifier is tested before ZoneNumber, so a message carrying both is
                // described as a module line failure.
                if (eventInfo.PeripheralModifier != string.Empty)
                {
                    eventDescription = Properties.Resources.ModuleTellinefailrest;
                    // This Type is provisional. The steps after the if block set Type again, so
                    // the final value depends only on PeripheralModifier.
                    eventInfo.Type = Properties.Resources.Module;
                }
                else if (eventInfo.ZoneNumber != string.Empty)
                {
                    eventDescription = Properties.Resources.ZoneTellinefailrest;
                    eventInfo.Type = Properties.Resources.Zone;
                }

                // Runs for any "LINE FAIL" message. With both modifiers empty, ActualMessage is
                // briefly cleared to "" before the fallback below restores the raw text.
                eventInfo.ActualMessage = eventDescription;
            }

            // Any non-empty message that produced no resource text is shown as-is. For example,
            // "LINE FAIL" with both modifiers empty ends with ActualMessage "LINE FAIL". An empty
            // EventMessage skips both assignments, so ActualMessage keeps the value it had on
            // entry.
            if (eventDescription == string.Empty && message != string.Empty)
            {
                eventInfo.ActualMessage = message;
            }

            // ZoneNumber is overwritten only after the ZoneNumber test above, so that test still
            // sees the parsed value. Every result of this helper carries "6".
            eventInfo.ZoneNumber = "6";
            eventInfo.Type = Properties.Resources.Zone;

            // Final Type is Module when PeripheralModifier is non-empty (null included) and Zone
            // otherwise, whichever branch ran above.
            if (eventInfo.PeripheralModifier != string.Empty)
            {
                eventInfo.Type = Properties.Resources.Module;
            }

            return eventInfo;
        }

        /// <summary>Process Line Trouble Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessLineTroubleEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string message = eventInfo.EventMessage;
            // Same flow as ProcessLineRestoreEvent but with trouble texts. An exact "LINE FAIL"
            // chooses the module or zone text, other non-empty messages are shown raw, and
            // ZoneNumber ends as "6".
            if (message.Equals("LINE FAIL"))
            {
                // Module text wins when PeripheralModifier is non-empty; the zone text needs an
                // empty PeripheralModifier and a non-empty ZoneNumber.
                if (eventInfo.PeripheralModifier != string.Empty)
                {
                    eventDescription = Properties.Resources.ModuleTellinefailtrouble;
                    eventInfo.Type = Properties.Resources.Module;
                }
                else if (eventInfo.ZoneNumber != string.Empty)
                {
                    eventDescription = Properties.Resources.ZoneTellinefailtrouble;
                    eventInfo.Type = Properties.Resources.Zone;
                }

                eventInfo.ActualMessage = eventDescription;
            }

            // Raw-message fallback; an empty EventMessage leaves ActualMessage as it was on entry.
            if (eventDescription == string.Empty && message != string.Empty)
            {
                eventInfo.ActualMessage = message;
            }

            // Fixed ZoneNumber and a Zone default, switched to Module below when
            // PeripheralModifier is non-empty.
            eventInfo.ZoneNumber = "6";
            eventInfo.Type = Properties.Resources.Zone;

            if (eventInfo.PeripheralModifier != string.Empty)
            {
                eventInfo.Type = Properties.Resources.Module;
            }

            return eventInfo;
        }

        /// <summary>Process Open Area Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessOpenAreaEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string type = string.Empty;
            string message = eventInfo.EventMessage;
            // The exact "KSW UNSET" test comes first because the Contains("UNSET") test below
            // would also match it. "KSW UNSET" gives the keyswitch part-unset text with Type Zone.
            // Any other text containing "UNSET" gives the part-unset text with Type User.
            if (message.Equals("KSW UNSET"))
            {
                eventDescription = Properties.Resources.Keyswitchpartunset;
                type = Properties.Resources.Zone;
            }
            else if (message.Contains("UNSET"))
            {
                eventDescription = Properties.Resources.PartUnset;
                type = Properties.Resources.User;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = type;
            return eventInfo;
        }

        /// <summary>Process Open Report Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessOpenReportEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string type = string.Empty;
            string message = eventInfo.EventMessage;
            // Same order as ProcessOpenAreaEvent with full-unset texts. The exact "KSW UNSET"
            // gives Type Zone, and any other text containing "UNSET" gives Type User.
            if (message.Equals("KSW UNSET"))
            {
                eventDescription = Properties.Resources.Keyswitchunset;
                type = Properties.Resources.Zone;
            }
            else if (message.Contains("UNSET"))
            {
                eventDescription = Properties.Resources.Unset;
                type = Properties.Resources.User;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = type;
            return eventInfo;
        }

        /// <summary>Process Disarm Alarm Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessDisarmalarmEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string type = string.Empty;
            string message = eventInfo.EventMessage;
            // Six reset keywords tested with Contains, all giving Type User. The first hit in the
            // listed order wins; for example, text containing both "SYS RESET" and "PA RESET" gets
            // the burglar-alarm reset text. No match clears both fields.
            if (message.Contains("SYS RESET"))
            {
                eventDescription = Properties.Resources.AllBurglarAlarmsReset;
                type = Properties.Resources.User;
            }
            else if (message.Contains("PA RESET"))
            {
                eventDescription = Properties.Resources.AllPAalarmsreset;
                type = Properties.Resources.User;
            }
            else if (message.Contains("TAMP RST"))
            {
                eventDescription = Properties.Resources.AllTamperAlarmsReset;
                type = Properties.Resources.User;
            }
            else if (message.Contains("LF RESET"))
            {
                eventDescription = Properties.Resources.LineFailReset;
                type = Properties.Resources.User;
            }
            else if (message.Contains("FAULT RST"))
            {
                eventDescription = Properties.Resources.FaultsReset;
                type = Properties.Resources.User;
            }
            else if (message.Contains("PF RESET"))
            {
                eventDescription = Properties.Resources.PowerFailureReset;
                type = Properties.Resources.User;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = type;
            return eventInfo;
        }

        /// <summary>Process Panic Alarm Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessPanicAlarmEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string type = string.Empty;
            string message = eventInfo.EventMessage;
            // Exact "PA" and "DELAY ALM" give the two panic texts with Type Zone. Any other text,
            // including "PA" with extra characters, clears ActualMessage and Type.
            if (message.Equals("PA"))
            {
                eventDescription = Properties.Resources.PAzonealarm;
                type = Properties.Resources.Zone;
            }
            else if (message.Equals("DELAY ALM"))
            {
                eventDescription = Properties.Resources.PADelayzonealarm;
                type = Properties.Resources.Zone;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = type;
            return eventInfo;
        }

        /// <summary>Process Tamper Alarm Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessTamperAlarmEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string type = string.Empty;
            string message = eventInfo.EventMessage;
            // Exact "TAMPER" is a zone tamper only when ZoneNumber is non-empty. With ZoneNumber
            // empty it falls through to the Contains("TAMPER") module branch below, which needs a
            // non-empty PeripheralModifier. For example, EventMessage "TAMPER", ZoneNumber "" and
            // PeripheralModifier "X" give Type Module and ActualMessage "TAMPER".
            if (message.Equals("TAMPER") && eventInfo.ZoneNumber != string.Empty)
            {
                eventDescription = Properties.Resources.TamperZoneAlarm;
                // Zone-type tamper results mostly overwrite ZoneNumber with a fixed value: "3"
                // here and for bell, lid, CV and channel tampers, "4" for the auxiliary tamper,
                // and "5" for the wall tamper.
                eventInfo.ZoneNumber = "3";
                type = Properties.Resources.Zone;
            }
            else if (message.Equals("BELL TAMP"))
            {
                eventDescription = Properties.Resources.BellTamperZoneAlarm;
                eventInfo.ZoneNumber = "3";
                type = Properties.Resources.Zone;
            }
            else if (message.Equals("LID TAMP"))
            {
                eventDescription = Properties.Resources.LidTamperAlarm;
                eventInfo.ZoneNumber = "3";
                type = Properties.Resources.Zone;
            }
            else if (message.Equals("AUX TAMP"))
            {
                eventDescription = Properties.Resources.AuxilaryTamperAlarm;
                eventInfo.ZoneNumber = "4";
                type = Properties.Resources.Zone;
            }
            else if (message.Equals("TAMP S/C"))
            {
                eventDescription = Properties.Resources.TamperShortCircuit;
                // The short and open circuit tamper branches leave ZoneNumber as parsed. The early
                // ActualMessage assignment is rewritten with the same value at the end.
                eventInfo.ActualMessage = eventDescription;
                type = Properties.Resources.Zone;
            }
            else if (message.Equals("TAMP O/C"))
            {
                eventDescription = Properties.Resources.TamperOpenCircuit;
                eventInfo.ActualMessage = eventDescription;
                type = Properties.Resources.Zone;
            }
            else if (message.Contains("MISSING"))
            {
                // "MISSING" anywhere in the message gives Type Module. The text is non-empty on
                // this path, so the conditional yields the raw EventMessage as the displayed
                // description.
                eventDescription = eventInfo.EventMessage == string.Empty ? Properties.Resources.MissingModuleAlarm : eventInfo.EventMessage;
                type = Properties.Resources.Module;
            }
            else if (message.Contains("TAMPER") && eventInfo.PeripheralModifier != string.Empty)
            {
                // Catches tamper messages not matched above, including longer text containing
                // "TAMPER", as long as PeripheralModifier is non-empty. The message text itself
                // becomes the description.
                eventDescription = eventInfo.EventMessage == string.Empty ? Properties.Resources.ModuleTamper : eventInfo.EventMessage;
                type = Properties.Resources.Module;
            }
            else if (message.Equals("CV TAMP") && eventInfo.ZoneNumber != string.Empty)
            {
                // "CV TAMP" needs a non-empty ZoneNumber and then sets it to "3"; with ZoneNumber
                // empty it matches no later branch.
                eventDescription = Properties.Resources.VoltageTamperOnZone;
                eventInfo.ZoneNumber = "3";
                type = Properties.Resources.Zone;
            }
            else if (message.Contains("MAX TAMP") && eventInfo.ZoneNumber == string.Empty)
            {
                // "MAX TAMP" is a module result only when ZoneNumber is exactly empty. A null
                // ZoneNumber is not equal to string.Empty, so it skips this branch.
                eventDescription = eventInfo.EventMessage == string.Empty ? Properties.Resources.MAXModuleTamper : eventInfo.EventMessage;
                type = Properties.Resources.Module;
            }
            else if (message.Equals("WALL TAMP"))
            {
                // "WALL TAMP" has no ZoneNumber precondition in this helper and always sets it to
                // "5".
                eventDescription = Properties.Resources.WallTamperZoneAlarm;
                eventInfo.ZoneNumber = "5";
                type = Properties.Resources.Zone;
            }
            else if (message.Equals("MASK TAMP") && eventInfo.ZoneNumber != string.Empty)
            {
                // "MASK TAMP" needs a non-empty ZoneNumber and keeps it as parsed rather than
                // writing a fixed value.
                eventDescription = Properties.Resources.MaskTamperZoneAlarm;
                type = Properties.Resources.Zone;
            }
            else if (message.Equals("CHAN TAMP") && eventInfo.ZoneNumber != string.Empty)
            {
                eventDescription = Properties.Resources.AudioChannelTamper;
                eventInfo.ZoneNumber = "3";
                type = Properties.Resources.Zone;
            }
            else if (message.Contains("DCM TAMP"))
            {
                // "DCM TAMP", "DOOR TMP" and "FNC TMP" anywhere in the message give Type Module,
                // with the raw message as the description.
                eventDescription = eventInfo.EventMessage == string.Empty ? Properties.Resources.DCMTamper : eventInfo.EventMessage;
                type = Properties.Resources.Module;
            }
            else if (message.Contains("DOOR TMP"))
            {
                eventDescription = eventInfo.EventMessage == string.Empty ? Properties.Resources.DCMDoorStatusTamp : eventInfo.EventMessage;
                type = Properties.Resources.Module;
            }
            else if (message.Contains("FNC TMP"))
            {
                eventDescription = eventInfo.EventMessage == string.Empty ? Properties.Resources.DCMDoorFuncTamper : eventInfo.EventMessage;
                type = Properties.Resources.Module;
            }

            // No match clears ActualMessage and Type to empty strings; ZoneNumber keeps any value
            // written above.
            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = type;
            return eventInfo;
        }

        /// <summary>Process Relay Closed Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessRelayclosedEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string message = eventInfo.EventMessage;
            // Six exact names. "CUSTOM A" and "CUSTOM B" share the same closed text, and Type is
            // always Zone, even with no match.
            if (message.Equals("LINK"))
            {
                eventDescription = Properties.Resources.LinkZoneClosed;
            }
            else if (message.Equals("LOG"))
            {
                eventDescription = Properties.Resources.LogZoneClosed;
            }
            else if (message.Equals("LOG DELAY"))
            {
                eventDescription = Properties.Resources.LogDelayZoneClosed;
            }
            else if (message.Equals("CUSTOM A"))
            {
                eventDescription = Properties.Resources.ZoneClose;
            }
            else if (message.Equals("CUSTOM B"))
            {
                eventDescription = Properties.Resources.ZoneClose;
            }
            else if (message.Equals("EXITGUARD"))
            {
                eventDescription = Properties.Resources.ExitguardZoneClosed;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = Properties.Resources.Zone;
            return eventInfo;
        }

        /// <summary>Relay open event processing.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessRelayopenEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string message = eventInfo.EventMessage;
            // Mirror of ProcessRelayclosedEvent with opened texts. The two custom names share one
            // text, and Type is always Zone.
            if (message.Equals("LINK"))
            {
                eventDescription = Properties.Resources.LinkZoneOpened;
            }
            else if (message.Equals("LOG"))
            {
                eventDescription = Properties.Resources.LogZoneOpened;
            }
            else if (message.Equals("LOG DELAY"))
            {
                eventDescription = Properties.Resources.LogDelayZoneOpened;
            }
            else if (message.Equals("CUSTOM A"))
            {
                eventDescription = Properties.Resources.ZoneOpend;
            }
            else if (message.Equals("CUSTOM B"))
            {
                eventDescription = Properties.Resources.ZoneOpend;
            }
            else if (message.Equals("EXITGUARD"))
            {
                eventDescription = Properties.Resources.ExitguardZoneOpened;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = Properties.Resources.Zone;
            return eventInfo;
        }

        /// <summary>Process Burglary Trouble Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessBurgTroubleEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string message = eventInfo.EventMessage;
            // Five exact keywords, with low and high resistance getting distinct texts. Type is
            // always Zone, so an unmatched message only empties ActualMessage.
            if (message.Equals("LOW RES"))
            {
                eventDescription = Properties.Resources.LowResistanceonZone;
            }
            else if (message.Equals("HIGH RES"))
            {
                eventDescription = Properties.Resources.HighResistanceonZone;
            }
            else if (message.Equals("RF SUPER"))
            {
                eventDescription = Properties.Resources.RFSupervisionFail;
            }
            else if (message.Equals("MASKED"))
            {
                eventDescription = Properties.Resources.ZoneMasked;
            }
            else if (message.Equals("FAULT"))
            {
                eventDescription = Properties.Resources.ZoneinFaultstate;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = Properties.Resources.Zone;
            return eventInfo;
        }

        /// <summary>Process Panic Bypass Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessPanicBypassEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string message = eventInfo.EventMessage;
            // "OMITTED" gives the panic-zone omitted text and "FORCEOMT" the shared force-omit
            // text; Type is always Zone.
            if (message.Equals("OMITTED"))
            {
                eventDescription = Properties.Resources.PAzoneomitted;
            }
            else if (message == "FORCEOMT")
            {
                eventDescription = Properties.Resources.Forceomitafterrearm;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = Properties.Resources.Zone;
            return eventInfo;
        }

        /// <summary>Process Panic Trouble Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessPanicTroubleEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string message = eventInfo.EventMessage;
            // Low and high resistance give distinct texts; exact matches, Type Zone.
            if (message.Equals("LOW RES"))
            {
                eventDescription = Properties.Resources.LowResistanceonZone;
            }
            else if (message == "HIGH RES")
            {
                eventDescription = Properties.Resources.HighResistanceonZone;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = Properties.Resources.Zone;
            return eventInfo;
        }

        /// <summary>Process Panic Restoral Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessPanicRestoralEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string message = eventInfo.EventMessage;
            // Exact "PA" and "DELAY ALM" give the two panic restored texts; Type stays Zone on no
            // match.
            if (message.Equals("PA"))
            {
                eventDescription = Properties.Resources.PAzonerestored;
            }
            else if (message.Equals("DELAY ALM"))
            {
                eventDescription = Properties.Resources.PADelayzonerestored;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = Properties.Resources.Zone;
            return eventInfo;
        }

        /// <summary>Process Panic Trouble Restoral Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessPanTroubRestEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string message = eventInfo.EventMessage;
            // Both resistance keywords share the restored text; Type Zone.
            if (message.Equals("LOW RES"))
            {
                eventDescription = Properties.Resources.Restorzoneresistance;
            }
            else if (message == "HIGH RES")
            {
                eventDescription = Properties.Resources.Restorzoneresistance;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = Properties.Resources.Zone;
            return eventInfo;
        }

        /// <summary>Process Progsuccess Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessProgsuccessEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string type = string.Empty;
            string message = eventInfo.EventMessage;
            // Exact "RM ACCESS" gives Type Zone and "REM CALL" gives Type Module; anything else
            // clears both fields.
            if (message.Equals("RM ACCESS"))
            {
                eventDescription = Properties.Resources.Zoneallowedremacc;
                type = Properties.Resources.Zone;
            }
            else if (message.Equals("REM CALL"))
            {
                eventDescription = Properties.Resources.Remotecallcomplete;
                type = Properties.Resources.Module;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = type;
            return eventInfo;
        }

        /// <summary>Process Test Start Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessTestStartEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string type = string.Empty;
            string message = eventInfo.EventMessage;
            // Contains-based: "WALK TEST" gives Type User and "ARC TEST" gives Type Test, the only
            // helper here that uses that resource. A message holding both takes the walk-test
            // branch.
            if (message.Contains("WALK TEST"))
            {
                eventDescription = Properties.Resources.WalkTestStarted;
                type = Properties.Resources.User;
            }
            else if (message.Contains("ARC TEST"))
            {
                eventDescription = Properties.Resources.RRIArcTest;
                type = Properties.Resources.Test;
            }

            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = type;
            return eventInfo;
        }

        /// <summary>Process Tamper Restoral Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessTamperRestorEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string type = string.Empty;
            string message = eventInfo.EventMessage;
            // Unlike the alarm helper, this first test uses Contains. Any message containing
            // "TAMPER" becomes the zone tamper restoral while ZoneNumber is non-empty, with
            // ZoneNumber set to "3". The module branch further down is reached only when
            // ZoneNumber is exactly empty.
            if (message.Contains("TAMPER") && eventInfo.ZoneNumber != string.Empty)
            {
                eventDescription = Properties.Resources.Tamperzonerestored;
                eventInfo.ZoneNumber = "3";
                type = Properties.Resources.Zone;
            }
            else if (message.Equals("BELL TAMP"))
            {
                eventDescription = Properties.Resources.BellTamperzonerest;
                eventInfo.ZoneNumber = "3";
                type = Properties.Resources.Zone;
            }
            else if (message.Equals("LID TAMP"))
            {
                eventDescription = Properties.Resources.LidTamperrestored;
                eventInfo.ZoneNumber = "3";
                type = Properties.Resources.Zone;
            }
            else if (message.Equals("AUX TAMP"))
            {
                eventDescription = Properties.Resources.AuxilaryTamperrest;
                eventInfo.ZoneNumber = "4";
                type = Properties.Resources.Zone;
            }
            else if (message.Equals("TAMP S/C"))
            {
                eventDescription = Properties.Resources.Tampershortcircuitrest;
                // Short and open circuit restorals leave ZoneNumber as parsed, like their alarm
                // counterparts.
                eventInfo.ActualMessage = eventDescription;
                type = Properties.Resources.Zone;
            }
            else if (message.Equals("TAMP O/C"))
            {
                eventDescription = Properties.Resources.Tamperopencircuitrest;
                eventInfo.ActualMessage = eventDescription;
                type = Properties.Resources.Zone;
            }
            else if (message.Contains("MISSING"))
            {
                // Raw-message description with Type Module; the text is non-empty whenever
                // "MISSING" was found.
                eventDescription = eventInfo.EventMessage == string.Empty ? Properties.Resources.Missingmodulerest : eventInfo.EventMessage;
                type = Properties.Resources.Module;
            }
            else if (message.Contains("TAMPER") && eventInfo.PeripheralModifier != string.Empty)
            {
                eventDescription = eventInfo.EventMessage == string.Empty ? Properties.Resources.ModuleTamperrest : eventInfo.EventMessage;
                type = Properties.Resources.Module;
            }
            else if (message.Equals("CV TAMP") && eventInfo.ZoneNumber != string.Empty)
            {
                eventDescription = Properties.Resources.Voltagetamperrest;
                eventInfo.ZoneNumber = "3";
                type = Properties.Resources.Zone;
            }
            else if (message.Contains("MAX TAMP") && eventInfo.ZoneNumber == string.Empty)
            {
                // As in the alarm helper, "MAX TAMP" needs ZoneNumber to equal string.Empty
                // exactly.
                eventDescription = eventInfo.EventMessage == string.Empty ? Properties.Resources.MAXModuleTamprest : eventInfo.EventMessage;
                type = Properties.Resources.Module;
            }
            else if (message.Equals("WALL TAMP") && eventInfo.ZoneNumber != string.Empty)
            {
                // Here "WALL TAMP" requires a non-empty ZoneNumber before setting it to "5".
                eventDescription = Properties.Resources.Walltamperzonerest;
                eventInfo.ZoneNumber = "5";
                type = Properties.Resources.Zone;
            }
            else if (message.Equals("MASK TAMP") && eventInfo.ZoneNumber != string.Empty)
            {
                eventDescription = Properties.Resources.Masktamperzonerest;
                // "MASK TAMP" restoral sets ZoneNumber to "3" after checking that it is non-empty.
                eventInfo.ZoneNumber = "3";
                type = Properties.Resources.Zone;
            }
            else if (message.Equals("CHAN TAMP") && eventInfo.ZoneNumber != string.Empty)
            {
                eventDescription = Properties.Resources.AudioChanneltamprest;
                eventInfo.ZoneNumber = "3";
                type = Properties.Resources.Zone;
            }
            else if (message.Contains("DCM TAMP"))
            {
                // The DCM, door-status and door-function tamper restorals give Type Module, with
                // the raw message as the description.
                eventDescription = eventInfo.EventMessage == string.Empty ? Properties.Resources.DCMTamperrest : eventInfo.EventMessage;
                type = Properties.Resources.Module;
            }
            else if (message.Contains("DOOR TMP"))
            {
                eventDescription = eventInfo.EventMessage == string.Empty ? Properties.Resources.DCMDoorStTamprest : eventInfo.EventMessage;
                type = Properties.Resources.Module;
            }
            else if (message.Contains("FNC TMP"))
            {
                eventDescription = eventInfo.EventMessage == string.Empty ? Properties.Resources.DCMDoorFncTmprest : eventInfo.EventMessage;
                type = Properties.Resources.Module;
            }

            // No match clears ActualMessage and Type; ZoneNumber keeps any fixed value written
            // above.
            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = type;
            return eventInfo;
        }

        /// <summary>Process System Battery Restoral Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessSysBattRestEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string type = string.Empty;
            string message = eventInfo.EventMessage;
            // Exact "BATT LOW" with a non-empty ZoneNumber gives Type Zone. Exact "CU" gives Type
            // Event. The later Contains tests need a non-empty PeripheralModifier and give Type
            // Module with the raw message as text. For example, "BATT LOW" with ZoneNumber "" and
            // PeripheralModifier "X" reaches the third branch: ActualMessage "BATT LOW", Type
            // Module.
            if (message.Equals("BATT LOW") && eventInfo.ZoneNumber != string.Empty)
            {
                eventDescription = Properties.Resources.BatteryLowrestored;
                type = Properties.Resources.Zone;
            }
            else if (message.Equals("CU"))
            {
                eventDescription = Properties.Resources.Controlunitbattrestore;
                type = Properties.Resources.Event;
            }
            else if (message.Contains("BATT LOW") && eventInfo.PeripheralModifier != string.Empty)
            {
                // The message is non-empty on this path, so the raw EventMessage becomes the
                // description.
                eventDescription = eventInfo.EventMessage == string.Empty ? Properties.Resources.ModBatteryLowrest : eventInfo.EventMessage;
                type = Properties.Resources.Module;
            }
            else if (message.Contains("BATT FUSE") && eventInfo.PeripheralModifier != string.Empty)
            {
                eventDescription = eventInfo.EventMessage == string.Empty ? Properties.Resources.BatteryFuserestored : eventInfo.EventMessage;
                type = Properties.Resources.Module;
            }
            else if (message.Contains("FUSE A2P") && eventInfo.PeripheralModifier != string.Empty)
            {
                eventDescription = eventInfo.EventMessage == string.Empty ? Properties.Resources.NFA2PFuserestored : eventInfo.EventMessage;
                type = Properties.Resources.Module;
            }
            else if (message.Contains("LOW VOLTS") && eventInfo.PeripheralModifier != string.Empty)
            {
                eventDescription = eventInfo.EventMessage == string.Empty ? Properties.Resources.ModuleLowVoltsrest : eventInfo.EventMessage;
                type = Properties.Resources.Module;
            }

            // A message matching none of the keywords, or matching one without the needed
            // modifier, clears both fields.
            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = type;
            return eventInfo;
        }

        /// <summary>Process System Battery trouble Event.</summary>
        /// <param name="eventInfo">event info.</param>
        /// <returns>event info.</returns>
        public static EventInfo ProcessSysBattTroubEvent(EventInfo eventInfo)
        {
            string eventDescription = string.Empty;
            string type = string.Empty;
            string message = eventInfo.EventMessage;
            // Same shape as ProcessSysBattRestEvent with trouble texts.
            if (message.Equals("BATT LOW") && eventInfo.ZoneNumber != string.Empty)
            {
                eventDescription = Properties.Resources.BatteryLow;
                type = Properties.Resources.Zone;
            }
            else if (message.Contains("CU"))
            {
                eventDescription = Properties.Resources.ControlunitBatteryLow;
                type = Properties.Resources.Event;
            }
            else if (message.Contains("BATT LOW") && eventInfo.PeripheralModifier != string.Empty)
            {
                // Module battery, fuse and voltage troubles need a non-empty PeripheralModifier
                // and show the raw message.
                eventDescription = eventInfo.EventMessage == string.Empty ? Properties.Resources.ModuleBatteryLow : eventInfo.EventMessage;
                type = Properties.Resources.Module;
            }
            else if (message.Contains("BATT FUSE") && eventInfo.PeripheralModifier != string.Empty)
            {
                eventDescription = eventInfo.EventMessage == string.Empty ? Properties.Resources.BatteryFuseblown : eventInfo.EventMessage;
                type = Properties.Resources.Module;
            }
            else if (message.Contains("FUSE A2P") && eventInfo.PeripheralModifier != string.Empty)
            {
                eventDescription = eventInfo.EventMessage == string.Empty ? Properties.Resources.NFA2PFuseblown : eventInfo.EventMessage;
                type = Properties.Resources.Module;
            }
            else if (message.Contains("LOW VOLTS") && eventInfo.PeripheralModifier != string.Empty)
            {
                eventDescription = eventInfo.EventMessage == string.Empty ? Properties.Resources.ModuleLowVolts : eventInfo.EventMessage;
                type = Properties.Resources.Module;
            }

            // Unmatched text clears ActualMessage and Type to empty strings.
            eventInfo.ActualMessage = eventDescription;
            eventInfo.Type = type;
            return eventInfo;
        }
    }
}
