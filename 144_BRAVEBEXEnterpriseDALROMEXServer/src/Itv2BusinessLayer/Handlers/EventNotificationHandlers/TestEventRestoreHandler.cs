/*
 * Has the same HandleNotification signature as the other event notification handlers, but the
 * method body is empty. Any panel and values passed in are ignored, and nothing is stored,
 * journaled or logged.
 */
using Quartz;
using LanneDex.CrossFire.Common.Core;
using LanneDex.NextGen.Common.SecurityObjects;
using System.Collections.Generic;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers
{
    internal class TestEventRestoreHandler 
    {
        public void HandleNotification(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
        }
    }
}
