/*
 * Turns a command name into a new IProtocolCommand object that wraps the message sequence for that
 * action. GetCommand tests the name against a fixed chain of literals, comparing upper-invariant
 * forms, so case is ignored for all but one name. The first match builds and returns a fresh
 * instance, and nothing is cached between calls. Several names are aliases that give the same
 * command class. A name that matches nothing, or any exception raised while matching or
 * constructing, ends in a null result instead of a throw.
 */
using System;
using ProtocolInterface;
using GalaxyProtocolLibrary.RemoteProgrammingCommands;
using GalaxyProtocolLibrary.Messages;

namespace GalaxyProtocolLibrary
{
    /// <summary>
    /// Holds no state, so the shared Instance and any other instance give identical results.
    /// </summary>
    public class CommandFactory : IProtocolCommandFactory
    {
        /// <summary>
        /// Shared instance, created when the type is first initialized. The class declares no
        /// constructor, so the default public one still lets callers create their own.
        /// </summary>
        public static readonly CommandFactory Instance =
            new CommandFactory();

        /// <summary>
        /// Callers must check for null before using the result. Example: "pollcommand" becomes
        /// "POLLCOMMAND", which equals "PollCommand".ToUpperInvariant(), so the call returns a new
        /// PollCmd.
        /// </summary>
        public IProtocolCommand GetCommand(string commandName)
        {
            // A null commandName throws NullReferenceException at the first ToUpperInvariant call.
            // The empty catch below swallows it, so null input also returns null.
            try
            {
                // Each branch upper-cases commandName again and compares it with the upper-cased
                // literal. So "CONNECTTOPANEL" and "connecttopanel" both return the full
                // connection sequence.
                if (commandName.ToUpperInvariant() == "ConnectToPanel".ToUpperInvariant())
                {
                    return new InitializationCommand();
                }
                else if (commandName.ToUpperInvariant() == "RioSwitchInformationProgramming".ToUpperInvariant())
                {
                    return new RioSwitchInformationProgrammingCommand();
                }
                else if (commandName.ToUpperInvariant() == "AreaInformationProgramming".ToUpperInvariant())
                {
                    return new AreaInformationProgrammingCommand();
                }
                else if (commandName.ToUpperInvariant() == "ZoneInformationProgramming".ToUpperInvariant())
                {
                    return new ZoneInformationProgrammingRequestCommand();
                }
                else if (commandName.ToUpperInvariant() == "OutputInformationProgramming".ToUpperInvariant())
                {
                    return new OutputInformationProgrammingRequestCommand();
                }
                else if (commandName.ToUpperInvariant() == "UserInformationProgramming".ToUpperInvariant())
                {
                    return new UserInformationProgrammingRequestCommand();
                }
                else if (commandName.ToUpperInvariant() == "SystemStatusRequest".ToUpperInvariant())
                {
                    return new SystemStatusRequestCommand();
                }
                else if (commandName == "StatusRequest")
                {
                    return new StatusRequestCommand();
                }
                else if (commandName.ToUpperInvariant() == "PollDataCommand".ToUpperInvariant())
                {
                    return new PollDataCmd();
                }
                else if (commandName.ToUpperInvariant() == "PollCommand".ToUpperInvariant())
                {
                    return new PollCmd();
                }
                else if (commandName.ToUpperInvariant() == "DataAck".ToUpperInvariant())
                {
                    return new DataAckcmd();
                }
                else if (commandName.ToUpperInvariant() == "ArmSystemCommand".ToUpperInvariant())
                {
                    return new ArmSystemcmd();
                }
            
                else if (commandName.ToUpperInvariant() == "DisarmSystemCommand".ToUpperInvariant())
                {
                    return new DisarmSystemcmd();
                }
                else if (commandName.ToUpperInvariant() == "BypassZoneCommand".ToUpperInvariant())
                {

                    return new BypassZonecmd();
                }
                else if (commandName.ToUpperInvariant() == "ResetBypassedZoneCommand".ToUpperInvariant())
                {
                    return new ResetBypassedZoneCmd();
                }
                else if (commandName.ToUpperInvariant() == "OutputInActiveCommand".ToUpperInvariant())
                {
                    return new OutputInActivecmd();
                }
                else if (commandName.ToUpperInvariant() == "OutputActiveCommand".ToUpperInvariant())
                {
                    return new OutputActivecmd();
                }
                else if (commandName.ToUpperInvariant() == "GroupArmSystemCommand".ToUpperInvariant())
                {
                    return new GroupArmSystemCmd();
                }
                else if (commandName.ToUpperInvariant() == "GroupDisarmSystemCommand".ToUpperInvariant())
                {
                    return new GroupDisarmSystemCmd();
                }
                else if (commandName.ToUpperInvariant() == "GroupBypassZoneCommand".ToUpperInvariant())
                {

                    return new GroupBypassZonecmd();
                }
                else if (commandName.ToUpperInvariant() == "GroupResetBypassedZoneCommand".ToUpperInvariant())
                {
                    return new GroupResetBypassedZoneCmd();
                }
                else if (commandName.ToUpperInvariant() == "GroupOutputInActiveCommand".ToUpperInvariant())
                {
                    return new GroupOutputInActivecmd();
                }
                else if (commandName.ToUpperInvariant() == "GroupOutputActiveCommand".ToUpperInvariant())
                {
                    return new GroupOutputActivecmd();
                }
                else if (commandName.ToUpperInvariant() == "KeypadCommand".ToUpperInvariant())
                {
                    return new Keypadcmd();
                }
                // The Galaxy server component's own names (109): its handshake, status polls and
                // alarm channel exchange, and its synchronization downloads, which are this
                // library's information programming requests.
                else if (commandName.ToUpperInvariant() == "SystemInfoCommand".ToUpperInvariant())
                {
                    // The names from here through "NewEventsCommand" produce classes that no
                    // earlier name in the chain returns.
                    return new SystemInfocmd();
                }
                else if (commandName.ToUpperInvariant() == "SystemControlCommand".ToUpperInvariant())
                {
                    return new SystemControlcmd();
                }
                else if (commandName.ToUpperInvariant() == "SystemStatusCommand".ToUpperInvariant())
                {
                    return new SystemStatuscmd();
                }
                else if (commandName.ToUpperInvariant() == "DummyCommand".ToUpperInvariant())
                {
                    return new Dummycmd();
                }
                else if (commandName.ToUpperInvariant() == "OEMIdentifierCommand".ToUpperInvariant())
                {
                    return new OEMIdentifiercmd();
                }
                else if (commandName.ToUpperInvariant() == "NewEventsCommand".ToUpperInvariant())
                {
                    return new NewEventscmd();
                }
                // Its manual-action group commands (zone, area and output numbers as int[]).
                else if (commandName.ToUpperInvariant() == "SetAreas".ToUpperInvariant())
                {
                    return new GroupArmSystemCmd();
                }
                else if (commandName.ToUpperInvariant() == "UnsetAreas".ToUpperInvariant())
                {
                    return new GroupDisarmSystemCmd();
                }
                else if (commandName.ToUpperInvariant() == "DeactivateInputs".ToUpperInvariant())
                {
                    return new GroupBypassZonecmd();
                }
                else if (commandName.ToUpperInvariant() == "ClearinputMemory_SetInput".ToUpperInvariant())
                {
                    return new GroupResetBypassedZoneCmd();
                }
                else if (commandName.ToUpperInvariant() == "ActivateOutputs".ToUpperInvariant())
                {
                    return new GroupOutputActivecmd();
                }
                else if (commandName.ToUpperInvariant() == "DeactivateOutputs".ToUpperInvariant())
                {
                    return new GroupOutputInActivecmd();
                }
                else if (commandName.ToUpperInvariant() == "Command_Download_FirmwareInfo".ToUpperInvariant())
                {
                    // The four download names reuse the information-programming commands. No
                    // download alias exists for users, so UserInformationProgrammingRequestCommand
                    // is reachable only through "UserInformationProgramming".
                    return new RioSwitchInformationProgrammingCommand();
                }
                else if (commandName.ToUpperInvariant() == "Command_Download_Area_Config".ToUpperInvariant())
                {
                    return new AreaInformationProgrammingCommand();
                }
                else if (commandName.ToUpperInvariant() == "Command_Download_Zone_Config".ToUpperInvariant())
                {
                    return new ZoneInformationProgrammingRequestCommand();
                }
                else if (commandName.ToUpperInvariant() == "Command_Download_Output_Config".ToUpperInvariant())
                {
                    return new OutputInformationProgrammingRequestCommand();
                }
            }
            catch (Exception)
            {
            }

            // Reached both when no branch matched and when the catch swallowed an exception; the
            // caller cannot tell the two apart.
            return null;
        }
    }
}
