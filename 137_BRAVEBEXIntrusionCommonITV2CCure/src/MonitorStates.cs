namespace BRAVEBEX.Intrusion.Common.ITV2CCureObjects
{
    /// <summary>Monitored state of an ITV2 panel, as the MonitorState property derives it.</summary>
    public enum Itv2PanelMonitorState
    {
        Online,
        Offline,
        Disabled,
        Synchronizing,
        PanelTamper,
        PowerFail,
        PanelTrouble,
        BatteryTrouble,
        Tamper,
        Trouble,
    }

    /// <summary>Monitored state of an ITV2 partition.</summary>
    public enum Itv2PartitionMonitorState
    {
        Disarmed,
        DisarmReady,
        Arm,
        ArmedStay,
        Alarm,
        EntryDelay,
        Disabled,
        DisabledEntry,
    }

    /// <summary>Monitored state of an ITV2 zone.</summary>
    public enum Itv2ZoneMonitorState
    {
        Inactive,
        Open,
        Alarm,
        Bypass,
        Bypassed,
        Fault,
        Tamper,
        Disabled,
    }

    /// <summary>Monitored state of an ITV2 virtual zone.</summary>
    public enum Itv2VirtualZoneMonitorState
    {
        Close,
        Open,
        Disabled,
    }

    /// <summary>Monitored state of an ITV2 output.</summary>
    public enum Itv2OutputMonitorState
    {
        Inactive,
        Active,
        Disabled,
    }
}
