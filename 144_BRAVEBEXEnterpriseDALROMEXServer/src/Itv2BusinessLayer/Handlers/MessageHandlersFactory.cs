/*
 * Maps ITV2 protocol message identifiers to delegates that create the handler for each message.
 * The constructor fills the table once. GetHandler looks up an identifier and invokes its
 * delegate, so every call returns a new handler instance and no handler state carries over between
 * messages. An identifier with no registration yields null, so callers must check the result
 * before calling Handle. When an identifier is registered twice, the first delegate is kept and
 * later ones are ignored.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
  internal class MessageHandlersFactory : IDisposable
  {
    /// <summary>
    /// Holds one creation delegate per message identifier. The constructor fills it, and the
    /// internal RegisterTypes overload can add identifiers that are not yet present.
    /// </summary>
    private readonly Dictionary<Itv2ProtocolCommonDefinition, MessageDelegate> _registeredHandlers = new Dictionary<Itv2ProtocolCommonDefinition, MessageDelegate>();

    internal MessageHandlersFactory()
    {
      // Registration happens here, so GetHandler works as soon as the object is constructed.
      RegisterTypes();
    }

    /// <summary>
    /// A parameterless factory signature; each creation method below matches it and is passed as a
    /// method group.
    /// </summary>
    internal delegate IHandler MessageDelegate();

    #region "Creation Methods"
    /// <summary>
    /// Each creation method builds a new handler with no arguments; none of them keeps or reuses an
    /// instance.
    /// </summary>
    private IHandler CreateHandleForOpenSession()
    {
      return new OpenSessionHandler();
    }

    private IHandler CreateHandleForRequestAccess()
    {
      return new RequestAccessHandler();
    }

    private IHandler CreateHandleForPoll()
    {
      return new PollHandler();
    }

    private IHandler CreateHandlerForSoftwareVersion()
    {
      return new SoftwareVersionHandler();
    }

    private IHandler CreateHandleForCommandError()
    {
      return new CommandErrorHandler();
    }

    private IHandler CreateHandleForSystemCapabilities()
    {
      return new SystemCapabilitiesHandler();
    }

    private IHandler CreateHandleForCommandResponse()
    {
      return new CommandResponseHandler();
    }

    private IHandler CreateHandleForSectionReadResponse()
    {
      return new SectionReadResponseHandler();
    }

    private IHandler CreateHandleForZoneStatusResponse()
    {
      return new ZoneStatusResponseHandler();
    }

    private IHandler CreateHandleForByPassZoneRead()
    {
      return new BypassZoneReadHandler();
    }

    private IHandler CreateHandleForLateToOpenControl()
    {
      return new LateToOpenControlHandler();
    }

    private IHandler CreateHandleForLateToOpenTime()
    {
      return new LateToOpenTimeHandler();
    }

    private IHandler CreateHandleForArmDisarmNotification()
    {
      return new ArmDisarmNotificationHandler();
    }

    private IHandler CreateHandleForExitDelayNotification()
    {
      return new ExitDelayNotificationHandler();
    }

    private IHandler CreateHandleForEntryDelayNotification()
    {
      return new EntryDelayNotificationHandler();
    }

    private IHandler CreateHandleForOutputActivation()
    {
      return new OutputActivationHandler();
    }

    private IHandler CreateHandleForSingleZoneBypassStatus()
    {
      return new SingleZoneBypassStatusHandler();
    }

    /// <summary>
    /// The access code read response is handled by AccessCodesResponseHandler, which is registered
    /// under UserAccessCodeReadResponse.
    /// </summary>
    private IHandler CreateHandleForUserReadAccessCodesResponse()
    {
      return new AccessCodesResponseHandler();
    }

    private IHandler CreateHandleForUserReadAccessCodesAttributesResponse()
    {
      return new AccessCodesAttributesResponseHandler();
    }

    private IHandler CreateHandleForStartDownload()
    {
      return new StartDownloadHandler();
    }

    private IHandler CreateHandleForCancelDownload()
    {
      return new CancelDownloadHandler();
    }

    private IHandler CreateNotificationHandler()
    {
      return new NotificationHandler();
    }

    private IHandler CreateAccessCodePartitionAssignmentHandler()
    {
      return new AccessCodePartitionAssignmentHandler();
    }

    private IHandler CreatePartitionStatusHandler()
    {
      return new PartitionStatusHandler();
    }

    private IHandler CreatePartitionReadyStatusNotificationHandler()
    {
      return new PartitionReadyStatusNotificationHandler();
    }

    private IHandler CreatePartitionAlarmInMemoryNotificationHandler()
    {
      return new PartitionAlarmInMemoryNotificationHandler();
    }

    /// <summary>
    /// This creates the lifestyle zone status handler, which is registered under
    /// ResponseCustomStatus rather than under an identifier with a zone-related name.
    /// </summary>
    private IHandler CreateLifeStyleZoneStatusNotificationHandler()
    {
      return new LifeStyleZoneStatusNotificationHandler();
    }

    private IHandler CreatePartitionBusyStatusHandler()
    {
      return new PartitionBusyStatusHandler();
    }

    private IHandler CreateHandleForSystemTroubleStatusResponseHandler()
    {
      return new SystemTroubleStatusResponseHandler();
    }

    private IHandler CreateTroubleDetailNotificationHandler()
    {
      return new TroubleDetailsNotificationHandler();
    }

    /// <summary>
    /// The event reporting configuration handler is reached through the ResponseEventsToPoll
    /// identifier.
    /// </summary>
    private IHandler CreateEventReportingConfigurationHandler()
    {
      return new EventReportingConfigurationHandler();
    }

    #endregion

    /// <summary>
    /// Returns a fresh handler for a registered identifier. For example, ExitDelayNotification
    /// returns a new ExitDelayNotificationHandler, while an identifier not listed in RegisterTypes
    /// returns null.
    /// </summary>
    internal IHandler GetHandler(Itv2ProtocolCommonDefinition id)
    {
      if (_registeredHandlers.ContainsKey(id))
      {
        // The delegate is invoked on every call, so two messages of the same type get two separate
        // handler objects.
        return _registeredHandlers[id]();
      }
      return null;
    }

    /// <summary>
    /// Register the handlers with the Command Servicer
    /// </summary>
    private void RegisterTypes()
    {
      // Each identifier appears only once in this list. Because the overload skips keys that are
      // already present, adding an earlier duplicate line would silently shadow a later one.
      RegisterTypes(Itv2ProtocolCommonDefinition.ResponseLoginRequest, CreateHandleForOpenSession);
      RegisterTypes(Itv2ProtocolCommonDefinition.ResponsePoll, CreateHandleForPoll);
      RegisterTypes(Itv2ProtocolCommonDefinition.ResponseSystemCapabilities, CreateHandleForSystemCapabilities);
      RegisterTypes(Itv2ProtocolCommonDefinition.SystemTroubleStatusResponse, CreateHandleForSystemTroubleStatusResponseHandler);
      RegisterTypes(Itv2ProtocolCommonDefinition.CommandStatusResponse, CreateHandleForCommandResponse);
      RegisterTypes(Itv2ProtocolCommonDefinition.SectionReadLongResponse, CreateHandleForSectionReadResponse);
      RegisterTypes(Itv2ProtocolCommonDefinition.ZoneStatusResponse, CreateHandleForZoneStatusResponse);
      RegisterTypes(Itv2ProtocolCommonDefinition.ByPassZoneReadResponse, CreateHandleForByPassZoneRead);
      RegisterTypes(Itv2ProtocolCommonDefinition.LateToOpenControlNotification, CreateHandleForLateToOpenControl);
      RegisterTypes(Itv2ProtocolCommonDefinition.LateToOpenTimeNotification, CreateHandleForLateToOpenTime);
      RegisterTypes(Itv2ProtocolCommonDefinition.ResponseCommandError, CreateHandleForCommandError);
      RegisterTypes(Itv2ProtocolCommonDefinition.ArmDisarmNotification, CreateHandleForArmDisarmNotification);
      RegisterTypes(Itv2ProtocolCommonDefinition.ExitDelayNotification, CreateHandleForExitDelayNotification);
      RegisterTypes(Itv2ProtocolCommonDefinition.EntryDelayNotification, CreateHandleForEntryDelayNotification);
      RegisterTypes(Itv2ProtocolCommonDefinition.OutputActivationStatus, CreateHandleForOutputActivation);
      RegisterTypes(Itv2ProtocolCommonDefinition.ZoneBypassStatus, CreateHandleForSingleZoneBypassStatus);
      RegisterTypes(Itv2ProtocolCommonDefinition.UserAccessCodeReadResponse, CreateHandleForUserReadAccessCodesResponse);
      RegisterTypes(Itv2ProtocolCommonDefinition.UserAccessCodeReadAttributesResponse, CreateHandleForUserReadAccessCodesAttributesResponse);
      RegisterTypes(Itv2ProtocolCommonDefinition.ITV2NotifyStartDownload, CreateHandleForStartDownload);
      RegisterTypes(Itv2ProtocolCommonDefinition.ITV2NotifyCancelDownload, CreateHandleForCancelDownload);
      // Every event category notification goes to one NotificationHandler, which then dispatches
      // again by its Category value.
      RegisterTypes(Itv2ProtocolCommonDefinition.CommandEventsNotification, CreateNotificationHandler);
      RegisterTypes(Itv2ProtocolCommonDefinition.UserAccessCodePartitionAssignment, CreateAccessCodePartitionAssignmentHandler);
      RegisterTypes(Itv2ProtocolCommonDefinition.PartitionStatusResponse, CreatePartitionStatusHandler);
      RegisterTypes(Itv2ProtocolCommonDefinition.PartitionReadyStatusNotification, CreatePartitionReadyStatusNotificationHandler);
      RegisterTypes(Itv2ProtocolCommonDefinition.PartitionAlarmsInMemoryNotification, CreatePartitionAlarmInMemoryNotificationHandler);
      // ResponseCustomStatus messages are treated as lifestyle zone open/closed status reports.
      RegisterTypes(Itv2ProtocolCommonDefinition.ResponseCustomStatus, CreateLifeStyleZoneStatusNotificationHandler);
      RegisterTypes(Itv2ProtocolCommonDefinition.ResponseAccessKey, CreateHandleForRequestAccess);
      RegisterTypes(Itv2ProtocolCommonDefinition.PartitionStatusBusyNotification, CreatePartitionBusyStatusHandler);
      RegisterTypes(Itv2ProtocolCommonDefinition.ResponseSoftwareVersion, CreateHandlerForSoftwareVersion);
      RegisterTypes(Itv2ProtocolCommonDefinition.TroubleDetailNotification, CreateTroubleDetailNotificationHandler);
      // ResponseEventsToPoll messages are routed to the handler that updates zone and panel event
      // reporting settings.
      RegisterTypes(Itv2ProtocolCommonDefinition.ResponseEventsToPoll, CreateEventReportingConfigurationHandler);
    }

    /// <summary>
    /// Register the handler for specific message type
    /// </summary>
    /// <param name="id">Command id</param>
    /// <param name="message"></param>
    internal void RegisterTypes(Itv2ProtocolCommonDefinition id, MessageDelegate message)
    {
      // A duplicate identifier is ignored without an error, so this overload cannot replace a
      // delegate that is already registered; it can only add new identifiers.
      if (!_registeredHandlers.ContainsKey(id))
      {
        _registeredHandlers.Add(id, message);
      }
    }

    /// <summary>
    /// Nothing is released here; the table is left to the garbage collector.
    /// </summary>
    public void Dispose()
    {
    }
  }
}
