/*
 * Tracks the communication status of an elevator system's servers and keeps a cache of
 * ElevatorSystem objects keyed by object ID. The two SetOnlineStatusFor methods map an IP address
 * to one of five server keys, look the system up in the cache, and pass the key to a status
 * setter. SetEDAServerCommunicationStatus turns that key into a property name and sends only
 * changed values through ClientServerConnection.UpdateObject; an empty key resets all five
 * properties instead. Retry-watcher helpers add and clear queued commands by sender message ID.
 * Exceptions are caught and traced only when verbose tracing is on.
 */
#pragma warning disable SA1201
#pragma warning disable SA1306
#pragma warning disable SA1600

using System;
using System.Diagnostics;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.Server.ConcurrentTaskLibrary;
using BRAVEBEX.Intrusion.Common.IjournalProxy;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
  public partial class ElevatorSystem
  {
    public static void SetEDAServerCommunicationStatus(VeldadexES elevator, string server, CommunicationStateEnum status)
    {
      // Stays empty unless the status differs from the stored one; it also fills placeholder {3}
      // in the error message.
      var UpdateEDAProperty = string.Empty;
      try
      {
        // A null or empty server name takes the reset branch below rather than updating a single
        // property.
        if (!string.IsNullOrEmpty(server))
        {
          // An unknown key leaves UpdateEDAProperty empty, so no update is sent. For example,
          // "BackupIPAddress" with a status equal to EDABackupCommunicationStatus also sends
          // nothing.
          switch (server)
          {
            case "ServerIPAddress":
              if (elevator.EDAPrimaryCommunicationStatus != status)
              {
                UpdateEDAProperty = "EDAPrimaryCommunicationStatus";
              }

              break;
            case "BackupIPAddress":
              if (elevator.EDABackupCommunicationStatus != status)
              {
                UpdateEDAProperty = "EDABackupCommunicationStatus";
              }

              break;
            case "ServerCELIIPAddress":
              if (elevator.ServerEDACCommStatus != status)
              {
                UpdateEDAProperty = "ServerEDACCommStatus";
              }

              break;
            case "ServerDELIIPAddress":
              if (elevator.ServerEDADCommStatus != status)
              {
                UpdateEDAProperty = "ServerEDADCommStatus";
              }

              break;
            case "ServerEELIIPAddress":
              if (elevator.ServerEDAECommStatus != status)
              {
                UpdateEDAProperty = "ServerEDAECommStatus";
              }

              break;
          }

          if (!string.IsNullOrEmpty(UpdateEDAProperty))
          {
            // Properties are addressed by name string, so each name in the switch must match a
            // real VeldadexES property exactly.
            ClientServerConnection.Instance.UpdateObject(new ObjectKey(typeof(VeldadexES), elevator.ObjectID), new[] { UpdateEDAProperty }, new object[] { status });
          }
        }
        else
        {
          // if server is empty, reset the properties
          var edaObj = EDAObject.FindEdaObjectByElevatorObjectID(elevator.ObjectID);
          // If no EDA object is linked to this elevator, nothing is reset.
          if (edaObj != null)
          {
            // These five names are in the same order as the five address checks below.
            var propertyNames = new[] { "EDAPrimaryCommunicationStatus", "EDABackupCommunicationStatus", "ServerEDACCommStatus", "ServerEDADCommStatus", "ServerEDAECommStatus" };

            var newValues = new System.Collections.Generic.List<object>();
            // Each slot gets the incoming status only if that address is configured; unconfigured
            // ones get the enum default. Order must match the names in propertyNames above.
            newValues.Add(!string.IsNullOrEmpty(elevator.ServerIPAddress) ? status : default(CommunicationStateEnum));
            newValues.Add(!string.IsNullOrEmpty(elevator.BackupIPAddress) ? status : default(CommunicationStateEnum));
            newValues.Add(!string.IsNullOrEmpty(elevator.ServerCELIIPAddress) ? status : default(CommunicationStateEnum));
            newValues.Add(!string.IsNullOrEmpty(elevator.ServerDELIIPAddress) ? status : default(CommunicationStateEnum));
            newValues.Add(!string.IsNullOrEmpty(elevator.ServerEELIIPAddress) ? status : default(CommunicationStateEnum));
            // For example, if only ServerIPAddress and BackupIPAddress are set, the first two
            // properties get status and the last three get the enum default.
            ClientServerConnection.Instance.UpdateObject(new ObjectKey(typeof(VeldadexES), elevator.ObjectID), propertyNames, newValues.ToArray());
          }
        }
      }
      catch (Exception ex)
      {
        // If the failure happens before a property is chosen, {3} prints as empty.
        var messageCore = string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            "ElevatorSystem.SetEDAServerCommunicationStatus Elevator {3} = {0} \nexception = {1}\n{2}",
            status.ToString(),
            ex.Message,
            ex.StackTrace,
            UpdateEDAProperty);
        // Without verbose tracing, the exception is swallowed with no trace at all.
        Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, messageCore);
      }
    }

    public static void SetOnlineStatusForELICommunication(ElevatorSystem esObj, string IPAddress, CommunicationStateEnum status)
    {
      try
      {
        if (esObj != null)
        {
          // The first match wins. If two configured fields hold the same address, only the earlier
          // key is reported.
          var server = string.Empty;
          if (esObj.PrimaryIPAddress == IPAddress)
          {
            server = "ServerIPAddress";
          }
          else if (esObj.BackUpIPAddress == IPAddress)
          {
            server = "BackupIPAddress";
          }
          else if (esObj.ELIServerC == IPAddress)
          {
            server = "ServerCELIIPAddress";
          }
          else if (esObj.ELIServerD == IPAddress)
          {
            server = "ServerDELIIPAddress";
          }
          else if (esObj.ELIServerE == IPAddress)
          {
            server = "ServerEELIIPAddress";
          }


          // An address that matches none of the five fields changes nothing.
          if (server != string.Empty)
          {
            // The status is applied to the cached instance with the same ObjectID, not to esObj
            // itself.
            SetELIServerCommunicationStatus(ElevatorSystem.FindElevatorSystemObjectfromCache(esObj.ObjectID), server, status);
          }
        }
      }
      catch (Exception ex)
      {
        string message = string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "ElevatorSystem.SetOnlineStatusForELICommunication Elevator status = {0}\nexception = {1}\n{2}",
                    status.ToString(),
                    ex.Message,
                    ex.StackTrace);
        Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, message);
      }

    }

    public static void SetOnlineStatusForEDACommunication(ElevatorSystem esObj, string IPAddress, CommunicationStateEnum status)
    {
      try
      {
        if (esObj != null)
        {
          var server = string.Empty;
          if (esObj.PrimaryIPAddress == IPAddress)
          {
            server = "ServerIPAddress";
          }
          else if (esObj.BackUpIPAddress == IPAddress)
          {
            server = "BackupIPAddress";
          }
          else if (esObj.ELIServerC == IPAddress)
          {
            server = "ServerCELIIPAddress";
          }
          else if (esObj.ELIServerD == IPAddress)
          {
            server = "ServerDELIIPAddress";
          }
          else if (esObj.ELIServerE == IPAddress)
          {
            server = "ServerEELIIPAddress";
          }


          if (server != string.Empty)
          {
            // Uses the same lookup as the ELI variant but sends the key to the EDA property
            // setter.
            SetEDAServerCommunicationStatus(ElevatorSystem.FindElevatorSystemObjectfromCache(esObj.ObjectID), server, status);
          }
        }
      }
      catch (Exception ex)
      {
        string message = string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "ElevatorSystem.SetOnlineStatusForEDACommunication Elevator status = {0}\nexception = {1}\n{2}",
                    status.ToString(),
                    ex.Message,
                    ex.StackTrace);
        Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, message);
      }

    }

    /// <summary>
    /// Static delegate instances wrapping the created, changed and deleted handlers.
    /// </summary>
    private static System.EventHandler customCreatedCallback = new System.EventHandler(ElevatorSystemCreated);
    private static System.EventHandler customChangedCallback = new System.EventHandler(ElevatorSystemChanged);
    private static System.EventHandler customDeletedCallback = new System.EventHandler(ElevatorSystemDeleted);


    /// <summary>
    /// A concurrent dictionary, so lookups, adds and removes from different threads need no extra
    /// locking.
    /// </summary>
    private static System.Collections.Concurrent.ConcurrentDictionary<int, ElevatorSystem> _ESCollection = new System.Collections.Concurrent.ConcurrentDictionary<int, ElevatorSystem>();

    /// <summary>
    /// Both intervals start at zero until they are assigned.
    /// </summary>
    static public int HearbeatIntervalInSeconds = 0;
    static public int HearbeatTimeoutIntervalInSeconds = 0;

    /// <summary>
    /// TryAdd fails only when the ID is already present, and the loop then stops, so an existing
    /// entry is kept rather than replaced. The sleep-and-retry runs only if the entry disappears
    /// between TryAdd and ContainsKey.
    /// </summary>
    public static void AddtoDictionary(int ID, ElevatorSystem ESObj)
    {
      while (!_ESCollection.TryAdd(ID, ESObj))
      {
        if (_ESCollection.ContainsKey(ID))
        {
          break;
        }

        System.Threading.Thread.Sleep(1);
      }
    }

    /// <summary>
    /// Removes from dictionary.
    /// </summary>
    /// <param name="ObjectID">The object identifier.</param>
    /// <returns>Remove result.</returns>
    static private bool RemoveFromDictionary(int ObjectID)
    {
      // Returns true only when an entry was actually removed; a missing ID gives false.
      ElevatorSystem ESObj = null;
      _ESCollection.TryRemove(ObjectID, out ESObj);

      if (ESObj != null)
        return true;

      return false;
    }

    internal static void ManageDictionaryonESChange(VeldadexES esOBJ)
    {
      // need to remove the old object and add the new changed object.
      RemoveFromDictionary(esOBJ.ObjectID);
      // The old entry must be removed first, because AddtoDictionary keeps an existing entry for
      // the same ID. The new instance is not stored here.
      new ElevatorSystem(esOBJ);
    }

    public void AddToRetrytWatcher(CommandStructure message)
    {
      // A duplicate SenderMsgID is ignored, so the first command queued under that ID stays.
      _senderMsgIdCollection.TryAdd(message.SenderMsgID, message);
    }

    public void ClearRetrytWatcherDict()
    {
      // Drops every pending command at once, whatever its sender message ID.
      _senderMsgIdCollection.Clear();
    }
  }
}
