using UnityEngine;
using UnityEngine.EventSystems;

namespace DRAVAVAN.Lotto.AppMenu
{
	/// <summary>
	/// Spacer cell that only takes up room in the list. Clicks do nothing here: no selection
	/// change, no callback and no click dispatch.
	/// </summary>
	public class SpacerAppMenuCell : AbstractAppMenuCell
	{
		//--------------------------------------
		// SERIALIZED PRIVATE VARIABLES
		//--------------------------------------

		[SerializeField]
		public GameObject Divider;

		//--------------------------------------
		// PRIVATE VARIABLES
		//--------------------------------------

		private AppMenuItemVO m_Data;

		//--------------------------------------
		// MonoBehaviour Event Handling
		//--------------------------------------

		public override void OnPointerClick(PointerEventData eventData)
		{
			// HACK: Need to override this method or else it complains that OnPointerClick
			//       isn't defined.  There's probably a better way around this issue.
		}


		//--------------------------------------
		// PRIVATE METHODS
		//--------------------------------------

		private void UpdateDivider()
		{
			// The divider is optional in the prefab. If it is absent it is skipped.
			if (Divider != null)
			{
				Divider.SetActive(m_Data.ShowDivider);
			}
		}

	}

}
