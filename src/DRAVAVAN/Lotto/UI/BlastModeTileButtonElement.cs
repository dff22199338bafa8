/*
 * A tile button for blast mode whose Awake only runs the base tile button setup.
 */
using DRAVAVAN.Lotto.Data;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class BlastModeTileButtonElement : TileButtonElement
	{
		#region Overriden Methods

		public override void Awake()
		{
			base.Awake();
		}
		#endregion
	}
}
