namespace ITV2ProtocolLibrary
{
    /// <summary>
    /// Types of the devices an ITV2 panel reports troubles for (the keys of a system trouble status
    /// response are these names; a trouble detail's module type is read as one of them). Its members
    /// are the ones the driver (144) uses.
    /// </summary>
    public enum DeviceTypes
    {
        Panel,
        MotionDetector,
        PoweredCamera,
        GDAC,
        InteractiveControl,
        LongRangeRadio,
        VDMWireless,
        LRRWRelayExpansion,
        WiFi,
        ISDN2E,
        ISDN30E,
        ISDN30I,
        CSD,
        ALARMINTERCOM2,
        GPRS,
        GSM,
        IP,
        IPGEN2,
        PSTN,
        DialerCaptureExpansion,
        DoorControllerExpansion,
        Dry4_Bat2Expansion,
        KeypadSounderAndZoneExpansion,
        OutputExpansion,
        PowerSupplyExpansion,
        RelayExpansion,
        Siren3ACExpansion,
        SirenAndZoneExpansion,
        SirenExpansion,
        SmartPSUSantanaExpansion,
        ZoneExpansion,
    }
}
