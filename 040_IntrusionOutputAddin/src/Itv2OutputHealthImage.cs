/*
 * Picks a health state image for an output. The constructor fills two parallel arrays of image and
 * description keys, and LoadCustomImage turns the data object into its lite object and sets
 * _currentKey to an index into those arrays based on HealthStatus.
 */
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using IntrusionLiteObjects;

namespace IntrusionOutputAddin
{
	/// <summary>
	/// Health state image of an output.
	/// </summary>
	public class Itv2OutputHealthImage : StateImageBase
	{
		#region public methods
		public Itv2OutputHealthImage()
        {
			// Array order must match the key enum: Unknown is index 0 and Normal is index 1.
			StateImageKeys = new string[] {"_4501_OutputHealth_Unknownxaml", "_4501_OutputHealth_Normal"};
			StateImageDescriptionKeys = new string[] {"HealthImageState_Unknown", "HealthImageState_Normal"};
		}

		public override void LoadCustomImage()
		{
			if (_dataObject == null)
			{
				return;
			}

			Itv2OutputLite liteObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as Itv2OutputLite;
			if (liteObject == null)
			{
				return;
			}

			// Any other health state leaves _currentKey unchanged.
			switch(liteObject.HealthStatus)
			{
                case JALBERIO.Unified.Client.Core.Misc.HealthStates.Normal: _currentKey = (int)key.OutputHealthNormal; break;
                case JALBERIO.Unified.Client.Core.Misc.HealthStates.Unknown: _currentKey = (int)key.OutputHealthUnknown; break;
			}
		}
		#endregion public methods

		#region private types
		/// <summary>
		/// These values are used as array indices, so reordering them breaks the image mapping.
		/// </summary>
		private enum key : int 
		{
			OutputHealthUnknown,
			OutputHealthNormal
		}
		#endregion private types

	}
}
