/*
 * Sets a UGUI CanvasScaler's reference pixels per unit from the asset manager's current asset
 * multiplier. It does this in Awake and on each AdjustScaling call.
 */
using Altetia.AssetManagement;
using Altetia.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Altetia.UGUI.AssetManagement
{
	public class CanvasScalerPlatformSwapper : KMonoBehaviour
	{
		[SerializeField]
		public float OriginalPixelsPerUnit;

		protected AssetManager m_AssetManager;
		protected CanvasScaler m_CanvasScaler;

		
		public override void Awake ()
		{
			m_AssetManager = AssetManager.Instance;

			m_CanvasScaler = GetComponent<CanvasScaler> ();

			// With no asset mode set yet, scaling is left alone; AdjustScaling can be called
			// later.
			if (m_AssetManager.CurrentAssetMode == null)
			{
				return;
			}

			AdjustScaling ();
		}

		public void AdjustScaling ()
		{
			// A larger multiplier lowers the reference: 100 with multiplier 2 gives 50.
			m_CanvasScaler.referencePixelsPerUnit = OriginalPixelsPerUnit / m_AssetManager.CurrentAssetMode.AssetMultiplier;
		}

		protected override void DisposeSelf ()
		{
			m_AssetManager = null;
			m_CanvasScaler = null;

			base.DisposeSelf ();
		}


	}
}
