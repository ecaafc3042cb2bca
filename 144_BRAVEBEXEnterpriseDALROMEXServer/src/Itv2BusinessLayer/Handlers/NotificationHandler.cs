/*
 * Routes event notifications to a category-specific handler chosen from the Category value. A new
 * handler object is created for each message and receives the panel and the values dictionary
 * unchanged. Tamper restore, module trouble restore and panel trouble restore set a flag that
 * makes the method return RequestTrouble. Every other category, any unknown category and any
 * caught exception return Default. Unknown categories are only written to the trace log.
 */
using System;
using System.Collections.Generic;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using ITV2ProtocolLibrary;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
  internal class NotificationHandler : IHandler
  {
    public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
    {
      try
      {
        // Set only by the three restore categories below, and checked once the switch has
        // finished.
        bool modulesOperation = false;
        // The Category value is unboxed to the enum. A missing key or a value of an incompatible
        // type throws, and the catch block logs it and returns Default.
        switch ((EventsCategoryEnum)(values["Category"]))
        {
          case EventsCategoryEnum.AlarmNotification:
            var alarmHandler = new AlarmsHandler();
            alarmHandler.HandleNotification(panel, values);
            break;
          case EventsCategoryEnum.AlarmRestore:
            var alarmRestoreHandler = new AlarmRestoresHandler();
            alarmRestoreHandler.HandleNotification(panel, values);
            break;
          case EventsCategoryEnum.TamperNotification:
            var tamperHandler = new TamperHandler();
            tamperHandler.HandleNotification(panel, values);
            break;
          case EventsCategoryEnum.TamperRestore:
            var tamperRestoreHandler = new TamperRestoreHandler();
            tamperRestoreHandler.HandleNotification(panel, values);
            // Tamper restore is the only tamper case that requests a trouble follow-up; a tamper
            // notification leaves the flag false.
            modulesOperation = true;
            break;
          case EventsCategoryEnum.FaultNotification:
            var faultNotification = new FaultHandler();
            faultNotification.HandleNotification(panel, values);
            break;
          case EventsCategoryEnum.FaultRestore:
            var faultRestoreHandler = new FaultRestoreHandler();
            faultRestoreHandler.HandleNotification(panel, values);
            break;
          case EventsCategoryEnum.ProgramChange:
            // Program changes and their restores go to log-only handlers rather than to the alarm,
            // fault or trouble handlers.
            var programChangeHandler = new LogOnlyEventHandler();
            programChangeHandler.HandleNotification(panel, values);
            break;
          case EventsCategoryEnum.ProgramChangeRestore:
            var programChangeRestoreHandler = new LogOnlyEventRestoreHandler();
            programChangeRestoreHandler.HandleNotification(panel, values);
            break;
          case EventsCategoryEnum.DeviceBatteryLow:
            var batteryLowCommandHandler = new DeviceLowBatteryHandler();
            batteryLowCommandHandler.HandleNotification(panel, values);
            break;
          case EventsCategoryEnum.DeviceBatteryLowRestore:
            var batteryLowRestoreCommandHandler = new DeviceLowBatteryRestoreHandler();
            batteryLowRestoreCommandHandler.HandleNotification(panel, values);
            break;
          case EventsCategoryEnum.ModuleTroubleRestore:
            var moduleRestoreCommandHandler = new ModuleTroubleRestoresHandler();
            moduleRestoreCommandHandler.HandleNotification(panel, values);
            // Module trouble restore sets the flag, but module trouble itself does not.
            modulesOperation = true;
            break;
          case EventsCategoryEnum.ModuleTrouble:
            var moduleTroubleHandler = new ModuleTroublesHandler();
            moduleTroubleHandler.HandleNotification(panel, values);
            break;
          case EventsCategoryEnum.PanelTroubleRestore:
            var panelTroubleRestoreHandler = new PanelTroubleRestoresHandler();
            panelTroubleRestoreHandler.HandleNotification(panel, values);
            // Panel trouble restore sets the flag, but panel trouble itself does not.
            modulesOperation = true;
            break;
          case EventsCategoryEnum.PanelTrouble:
            var panelTroubleHandler = new PanelTroublesHandler();
            panelTroubleHandler.HandleNotification(panel, values);
            break;
          case EventsCategoryEnum.TestEvent:
            var testNotifier = new TestEventHandler();
            testNotifier.HandleNotification(panel, values);
            break;
          case EventsCategoryEnum.TestEventRestore:
            var testRestoreNotifier = new TestEventRestoreHandler();
            testRestoreNotifier.HandleNotification(panel, values);
            break;
          default:
            // An unsupported category is traced and the method returns Default without calling any
            // handler.
            ITV2ServerHelper.WriteTraceLog("Not supported category event received by ITV2 driver");
            break;
        }
        // The flag is read only if the category handler returned normally. If a restore handler
        // throws, the catch block runs and the result is Default, not RequestTrouble.
        if (modulesOperation)
        {
          return MessageHandlingReturnType.RequestTrouble;
        }
      }
      catch (Exception e)
      {
        e.LogException($"NotificationHandler.Handle().", panel.Name);
      }
      // Reached for every non-flagged category, for unknown categories and after a logged
      // exception.
      return MessageHandlingReturnType.Default;
    }
  }
}
