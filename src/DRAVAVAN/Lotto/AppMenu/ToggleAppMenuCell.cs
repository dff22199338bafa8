/*
 * Draws a menu row with a label, an ON/OFF toggle and an optional divider, all driven by its
 * AppMenuItemVO. A click flips IsSelected, runs the item's callback and then the base click
 * dispatch. The "IsSelected" binding event this raises makes HandleOnPropertyChanged refresh the
 * toggle and its text, and UpdateData redraws every part when Data is assigned.
 */
using DG.Tweening;
using Altetia.Audio;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DRAVAVAN.Lotto.AppMenu
{
	public class ToggleAppMenuCell : AbstractAppMenuCell
	{
		//--------------------------------------
		// SERIALIZED PRIVATE VARIABLES
		//--------------------------------------

		[SerializeField]
		public TextMeshProUGUI LabelTxt;

		[SerializeField]
		public TextMeshProUGUI ToggleTxt;

		[SerializeField]
		public AppMenuToggle Toggle;

		[SerializeField]
		public GameObject Divider;

		//--------------------------------------
		// PUBLIC METHODS
		//--------------------------------------

		public override void OnPointerClick(PointerEventData eventData)
		{
			Data.IsSelected = !Data.IsSelected;

			TriggerCallback();

			DispatchOnClick();
		}

		//--------------------------------------
		// EVENT HANDLERS
		//--------------------------------------

		protected override	void HandleOnPropertyChanged(object sender, Altetia.Data.BindingEventArgs e)
		{
			base.HandleOnPropertyChanged(sender, e);

			switch (e.PropertyName)
			{
				case "IsSelected":
					UpdateToggle();
					break;
			}
		}

		//--------------------------------------
		// PROTECTED METHODS
		//--------------------------------------

		protected override void UpdateData()
		{
			base.UpdateData();

			UpdateLabel();
			UpdateToggle();
			UpdateDivider();
		}

		//--------------------------------------
		// PRIVATE METHODS
		//--------------------------------------

		private void UpdateLabel()
		{
			LabelTxt.text = Data.Label;
		}
		
		private void UpdateToggle()
		{
			// The toggle state and its ON/OFF text are both set from IsSelected here, so they stay
			// in step with the data.
			Toggle.IsOn = Data.IsSelected;
			if (Toggle.IsOn)
			{
				ToggleTxt.text = "ON";
			}
			else
			{
				ToggleTxt.text = "OFF";
			}
		}
		
		private void UpdateDivider()
		{
			// The divider is optional on the prefab, so a missing one is skipped.
			if (Divider != null)
			{
				Divider.SetActive(Data.ShowDivider);
			}
		}
	}

}
