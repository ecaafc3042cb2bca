/*
 * Chooses which state image a zone icon shows. Every constructor funnels into the CoreDSO one,
 * which sets the description keys; LoadCustomImage converts DataObject to a ZoneLite and sets
 * CurrentKey from its ZoneStatus, and StateImageKeys supplies image names at matching positions.
 */
using System;
using JALBERIO.Unified.Client.Framework.AddInView;
using LanneDex.CrossFire.Common.DataServiceLayer;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Core.MiscControls;
using TORLEVO.Enterprise.Client.Core.Objects;
using BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite;
using JALBERIO.Unified.Client.Core.Misc;


namespace ZoneAddIn
{
  // An image source for Class Images
  public class ZoneClassImageSource : StateImageSourceBase
  {
    #region Public - Constructors        
    /// <summary>
    /// Passes null down the chain to the CoreDSO constructor.
    /// </summary>
    public ZoneClassImageSource()
      : this(null)
    { }

    //Required for control providers
    //This constructor is called when the addin end user supplied DataObject is of type Object
    public ZoneClassImageSource(object dataObject)
      : this(dataObject as CoreDSO)
    { }

    public ZoneClassImageSource(CoreDSO dataObject)
      : base(dataObject)
    {
      // Eight entries whose positions match the key enum values and StateImageKeys, with index 0
      // being the standard state.
      StateImageDescriptionKeys = new string[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard", "ZoneUnknown", "ZoneDisabled", "ZoneOpen", "ZoneNormal", "ZoneAlarm", "ZoneTamper", "ZoneFault" };
    }
    #endregion

    #region Public - Methods        
    public override void LoadCustomImage()
    {
      if (DataObject != null)
      {
        // Both a null DataObject and a failed ZoneLite conversion end at CurrentKey 0.
        ZoneLite dscZone = GuiStaticLibrary.GetLiteDsoFromCoreDso(DataObject) as ZoneLite;               

        // An object that is not a ZoneLite shows the standard image. A status not listed here
        // leaves CurrentKey unchanged, and Trouble shows the disabled image.
        if (dscZone == null)
          CurrentKey = 0;
        else if (dscZone.ZoneStatus == ConnectedPro.Common.DSC.Objects.DSCZoneStatus.Fault)
          CurrentKey = (int)key.ZoneFault;
        else if (dscZone.ZoneStatus == ConnectedPro.Common.DSC.Objects.DSCZoneStatus.Unknown)
          CurrentKey = (int)key.ZoneUnknown;
        else if (dscZone.ZoneStatus == ConnectedPro.Common.DSC.Objects.DSCZoneStatus.Trouble)
          CurrentKey = (int)key.ZoneDisabled;
        else if (dscZone.ZoneStatus == ConnectedPro.Common.DSC.Objects.DSCZoneStatus.Open)
          CurrentKey = (int)key.ZoneOpen;
        else if (dscZone.ZoneStatus == ConnectedPro.Common.DSC.Objects.DSCZoneStatus.Alarmed)
          CurrentKey = (int)key.ZoneAlarm;
        else if (dscZone.ZoneStatus == ConnectedPro.Common.DSC.Objects.DSCZoneStatus.Tamper)
          CurrentKey = (int)key.ZoneTamper;
        else if (dscZone.ZoneStatus == ConnectedPro.Common.DSC.Objects.DSCZoneStatus.Normal)
          CurrentKey = (int)key.ZoneNormal;
      }
      else
        CurrentKey = 0;
    }
    #endregion
    /// <summary>
    /// Values 1 to 7 index the two key arrays; 0 has no member here and stands for the standard
    /// image.
    /// </summary>
    private enum key
    {
      ZoneUnknown = 1,
      ZoneDisabled = 2,
      ZoneOpen = 3,
      ZoneNormal = 4,
      ZoneAlarm = 5,
      ZoneTamper = 6,
      ZoneFault = 7,

    }
    /// <summary>
    /// Index order must stay in step with the key enum. For example, Alarmed gives ZoneAlarm = 5,
    /// which selects "_4232_Zone_Alarm", while Normal (4) reuses the same name as index 0.
    /// </summary>
    public override string[] StateImageKeys
    {
      get
      {
        // Builds a new array on every read.
        return new string[]{"_4232_Zone",
                            "_4232_Zone_Unknown",
                            "_4232_Zone_Disabled",
                            "_4232_Zone_Open",
                            "_4232_Zone",
                            "_4232_Zone_Alarm",
                            "_4232_Zone_Tamper",
                            "_4232_Zone_ErrorFault"};
      }
    }

    #region Protected - Properties        
    // Class Image Source overrides
    protected override string ClassImageTypeName
    {
      get
      {
        // The full type name of ZoneClassImage, not an instance, is what this override supplies.
        return typeof(ZoneClassImage).FullName;
      }
    }
    #endregion
  }
}
