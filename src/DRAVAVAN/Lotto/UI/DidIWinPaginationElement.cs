/*
 * Shows one of two pagination graphics, active or inactive, and remembers which one is showing.
 * Init attaches the element to a parent layout and starts it in the inactive state.
 */
using UnityEngine;
using Altetia.Core;

namespace DRAVAVAN.Lotto.UI
{
	public class DidIWinPaginationElement : KMonoBehaviour
	{
		#region Editor Fields

		[Header("GameObjects"), SerializeField]
		public GameObject ActivePagination;
		[SerializeField]
		public GameObject InactivePagination;

		#endregion

		#region Private Members

		private bool m_IsActive;
		
		#endregion

		#region Public Properties

		public bool IsActive {
			get {
				return this.m_IsActive;
			}
		}

		#endregion

		#region Unity and Component Methods

		public void Init(Transform parent)
		{
			this.transform.SetParent(parent);
			this.transform.localScale = Vector3.one;
			this.transform.localPosition = Vector3.zero;
			this.GetComponent<RectTransform>().sizeDelta = Vector2.zero;

			this.SetActive(false);
		}

		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// Keeps the two graphics mutually exclusive, so exactly one of them is visible after every
		/// call.
		/// </summary>
		public void SetActive(bool active)
		{
			this.m_IsActive = active;
			this.ActivePagination.SetActive(active);
			this.InactivePagination.SetActive(!active);
		}

		#endregion
	}
}
