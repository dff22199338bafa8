using Altetia.Core;

using UnityEngine;

namespace Altetia.TK2D.AssetManagement
{
	/// <summary>
	/// Adds nothing to KMonoBehaviour.
	/// </summary>
	public class TK2DAssetPlatformSwapperIgnore : KMonoBehaviour
	{
		public TK2DAssetPlatformSwapperIgnore()
			: base()
		{
		}
	}
}
