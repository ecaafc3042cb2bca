/*
 * In-memory record of a local panel: object key, numeric id, guid, name, account number and remote
 * IP, with no serialization attributes.
 */
using System;
using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;

public class Itv2LocalPanel
{
    public ObjectKey ObjectKey { get; set; }

    public int ObjectId { get; set; }

    public Guid Guid { get; set; }

    public string Name { get; set; }

    public string PanelAccountNumber { get; set; }

    public string RemoteIp { get; set; }

    /// <summary>
    /// UpdateLocalPanelName
    /// </summary>
    /// <param name="name"></param>
    public void UpdateLocalPanelName(string name)
    {
        // Assigns the name as given, with no null or empty check, exactly as the public setter
        // would.
        Name = name;
    }

}
