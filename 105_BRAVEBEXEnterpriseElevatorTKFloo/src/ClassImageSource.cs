/*
 * Chooses which of four elevator-landing images represents a floor object by turning the floor's
 * status into an index. The constructor fills a four-slot description array, and StateImageKeys
 * supplies four image keys in the same slot order. LoadCustomImage reads the floor's lite object
 * and sets CurrentKey, which points into both arrays.
 */
using System.Windows;
using System.Windows.Controls;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.AddIn;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using JALBERIO.Unified.Client.Core.MiscControls;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using BRAVEBEX.Enterprise.Elevator.Helper;
using JALBERIO.Unified.Client.Core.Misc;

namespace BRAVEBEX.Enterprise.Elevator.TK.FloorAddin
{
   public class ClassImageSource : StateImageSourceBase
   {
          #region Constructors

          /// <summary>
          /// Chains with a null data object, so LoadCustomImage leaves CurrentKey untouched until a
          /// data object is supplied.
          /// </summary>
          public ClassImageSource():this(null) { }


          public ClassImageSource(CoreDSO dataObject) : base(dataObject)
        {
            // Four slots, one for each entry in StateImageKeys; slot 0 pairs the plain landing
            // image with the standard-state description.
            this.StateImageDescriptionKeys = new string[4];
            this.StateImageDescriptionKeys[0] = "ACVS.Enterprise.Client.Core.Objects.IconStateStandard";
          this.StateImageDescriptionKeys[(int)key.FLOOR_STATUS_NORMAL] = BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.FLOOR_STATUS_NORMAL.ToString();
          this.StateImageDescriptionKeys[(int)key.FLOOR_STATUS_SECURE] = BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.FLOOR_STATUS_SECURE.ToString();
          this.StateImageDescriptionKeys[(int)key.FLOOR_STATUS_UNSECURE] = BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.FLOOR_STATUS_UNSECURE.ToString();
        }

       /// <summary>
       /// Values 1 to 3 index both arrays directly, leaving 0 for the standard image.
       /// </summary>
       enum key
        {
          FLOOR_STATUS_NORMAL = 1,
          FLOOR_STATUS_SECURE = 2,
          FLOOR_STATUS_UNSECURE = 3,
        }

        #endregion


        #region ClassImage Image Handling


        protected override string ClassImageTypeName
        {
            get { return typeof(ClassImage).FullName; }
        }


        public override string[] StateImageKeys
        {
            // Order must match the key enum: for example, FLOOR_STATUS_SECURE gives CurrentKey 2,
            // which selects "4612-ElevatorLanding-OverrideSecured".
            get { return new string[]{ "4612-ElevatorLanding",
                                        "4612-ElevatorLanding-OverrideNormal",
                                        "4612-ElevatorLanding-OverrideSecured",
                                        "4612-ElevatorLanding-OverrideUnSecured"}; }
            }


        #endregion
        public override void LoadCustomImage()
        {
            if(this.DataObject!=null)
            {
                BelreRenESFloorLite floorLiteObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(DataObject) as BelreRenESFloorLite;
                // A data object that does not yield a floor lite object falls back to index 0.
                if(floorLiteObject!=null)
                {
                    // If the status equals none of the three values, CurrentKey keeps whatever
                    // value it had before.
                    if (floorLiteObject.FloorStatus == BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.FLOOR_STATUS_NORMAL)
                        this.CurrentKey = (int)key.FLOOR_STATUS_NORMAL;
                    if (floorLiteObject.FloorStatus == BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.FLOOR_STATUS_SECURE)
                        this.CurrentKey = (int)key.FLOOR_STATUS_SECURE;
                    if (floorLiteObject.FloorStatus == BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.FLOOR_STATUS_UNSECURE)
                        this.CurrentKey = (int)key.FLOOR_STATUS_UNSECURE;
                }
                else
                    this.CurrentKey = 0;
            }
        }

   }

}
