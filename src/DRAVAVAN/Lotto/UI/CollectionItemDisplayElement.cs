/*
 * Behaviour with no members of its own beyond an empty constructor; everything else comes from
 * KMonoBehaviour.
 */
using Altetia.Core;
using Altetia.TK2D;
using UnityEngine;
using DG.Tweening;
using Altetia.Util;
using Altetia.AssetManagement;
using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto.UI
{
	public class CollectionItemDisplayElement : KMonoBehaviour
	{
		#region LIFECYCLE

		public CollectionItemDisplayElement ()
		{
		}

		#endregion

	}
}
