/*
 * Turns a command name string into a new instance of the matching protocol command object,
 * returning null when the name is not recognised. Each call builds a fresh object, so callers do
 * not share command state between calls, and the caller must check for null before using the
 * result.
 */
using ProtocolInterface;
using GalaxyProtocolLibrary;
using GalaxyProtocolLibrary.RemoteProgrammingCommands;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ProtocolLibrary
{
    /// <summary>
    /// Proctocol Message Factory. Convert the command name into the specific command object
    /// </summary>
    public class ProtocolMessageFactory 
    {
        /// <summary>
        /// Get Command for the command name
        /// </summary>
        /// <param name="cmdName">Command name</param>
        /// <returns>Instanced command or null if don't know the command</returns>
        public static IProtocolCommand GetCommand(string cmdName)
        {
            // A switch on a string compares exactly and case-sensitively, so "statusrequest"
            // matches nothing; a null name also matches no case and reaches the default.
            switch (cmdName)
            {
                // The external name and the class name differ here, so a search for the class name
                // will not find this string.
                case "ConnectToPanel":
                    return new InitializationCommand();
                case "SystemStatusRequest":
                    return new SystemStatusRequestCommand();
                case "StatusRequest":
                    return new StatusRequestCommand();
                case "RioSwitchInformationProgramming":
                    return new RioSwitchInformationProgrammingCommand();
                case "AreaInformationProgramming":
                    return new AreaInformationProgrammingCommand();
                case "ZoneInformationProgramming":
                    return new ZoneInformationProgrammingRequestCommand();
                case "OutputInformationProgramming":
                    return new OutputInformationProgrammingRequestCommand();
                case "UserInformationProgramming":
                    return new UserInformationProgrammingRequestCommand();
                // "PollDataCommand" and "PollCommand" are separate entries that create different
                // classes.
                case "PollDataCommand":
                    return new PollDataCmd();
                case "PollCommand":
                    return new PollCmd();
                case "DataAck":
                    return new DataAckcmd();
                case "OutputActiveCommand":
                    return new OutputActivecmd();
                case "OutputInActiveCommand":
                    return new OutputInActivecmd();
                case "ArmSystemCommand":
                    return new ArmSystemcmd();
                case "DisarmSystemCommand":
                    return new DisarmSystemcmd();
                case "BypassZoneCommand":
                    return new BypassZonecmd();
                case "ResetBypassedZoneCommand":
                    return new ResetBypassedZoneCmd();
                case "KeypadCommand":
                    return new Keypadcmd();
                
                // Unknown names give null rather than an exception.
                default:
                    return null;
            }
        }
    }
}
