/*
 * Chest element that shows its lock object while locked. The object is toggled only when IsLocked
 * actually changes value.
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
	public class CollectionsPromptChestElement : KMonoBehaviour
	{
		#region INSPECTOR

		[SerializeField]
		private GameObject LockGameObject;

		#endregion

		#region MEMBER VARIABLES

		private bool m_IsLocked;

		#endregion

		#region PROPERTIES

		public bool IsLocked
		{
			get 
			{
				return m_IsLocked;
			}
			set
			{
				if (m_IsLocked != value)
				{
					m_IsLocked = value;

					LockGameObject.SetActive(m_IsLocked);
				}
			}
		}

		#endregion

		#region LIFECYCLE

		public CollectionsPromptChestElement ()
		{
		}

		public override void Awake()
		{
			base.Awake();

			// Awake sets the field without touching LockGameObject, so the lock object keeps its
			// prefab state until false is assigned. Assigning true first does nothing.
			m_IsLocked = true;
		}

		#endregion

	}
}
