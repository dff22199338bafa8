/*
 * Handles picking numbers for blast mode. Init enables one button per ball, up to BallTotal. Each
 * press adds or removes a number in the first matching slot of selectedNumbers and updates the
 * display at that slot, keeping selectionCount and the slots in step. SetSelection and
 * ClearSelection rebuild the same state from outside. Events report when the selection becomes
 * complete or stops being complete.
 */
using System;
using UnityEngine;
using Altetia.TK2D.Interaction;
using Altetia.Core;
using Altetia.TK2D.UIControl;

namespace DRAVAVAN.Lotto.UI {
	public class NumberSelect : MonoBehaviour {
		#region FIELDS
		public event EventHandler<EventArgs> OnSelectComplete;
		public event EventHandler<EventArgs> OnSelectIncomplete;
		
		private const int MAX_SELECTIONS = 4;
		
		#region header buttons
		
		[SerializeField]
		private NumberSelectButton[] numberButtons;
		
		#endregion header buttons
		
		#region header misc
		[SerializeField]
		private NumberDisplay[] numberDisplays;
		
		#endregion header misc
		
		#region private variables
		private int[] selectedNumbers;
		private int selectionCount;
		#endregion private variables
		#endregion FIELDS
		
		public int[] SelectedNumbers { 
			get {
				return selectedNumbers;
			}
		}
		
		public void Init(){
			// Five slots, each -1 for empty.
			selectedNumbers = new int[5];
			selectionCount = 0;
			
			for(int _outer = 0; _outer < selectedNumbers.Length; _outer++){
				selectedNumbers[_outer] = -1;
			}
			
			for(int _outer = 0; _outer < numberButtons.Length; _outer++){
				// Button values run from 1 upward. Only those up to BallTotal are enabled and
				// handled, so with 20 balls and 30 buttons, buttons 21 to 30 are disabled.
				if((numberButtons[_outer].BtnValue = _outer + 1) <= AppContent.Instance.AppData.GamePlayBlastMode.BallTotal)
				{
					numberButtons[_outer].OnPressed += HandleOnPressed;
					numberButtons[_outer].IsEnabled = true;
				}
				else
				{
					numberButtons[_outer].OnPressed -= HandleOnPressed;
					numberButtons[_outer].IsEnabled = false;
				}
			}
		}
		
		/// <summary>
		/// Copies the given numbers into the selection; every number must be from 1 to the button
		/// count, and the array no longer than the displays.
		/// </summary>
		public void SetSelection(int[] numbers){
			ClearSelection();
			
			// At least five slots. Slots past the given numbers are padded with -1.
			this.selectedNumbers = new int[Math.Max(5, numbers.Length)];
			
			for(int _outer = 0; _outer < selectedNumbers.Length; _outer++){
				selectedNumbers[_outer] = _outer < numbers.Length ? numbers[_outer] : -1;
			}
			
			for(int _outer = 0; _outer < numbers.Length; _outer++){
				// A number n selects button n−1. Displays fill in the order the numbers are given.
				numberButtons[numbers[_outer] - 1].IsSelected = true;
				numberDisplays[selectionCount].SetValue(numbers[_outer]);
				selectionCount++;
			}
		}
		
		public void ClearSelection(){
			// Does nothing before Init has created the array.
			if(selectedNumbers == null) return;
			
			selectionCount = 0;
			
			selectedNumbers = new int[5];
			
			for(int _outer = 0; _outer < numberButtons.Length; _outer++){
				numberButtons[_outer].IsSelected = false;
			}
			
			for(int _outer = 0; _outer < numberDisplays.Length; _outer++){
				numberDisplays[_outer].Reset();
			}
			
			for(int _outer = 0; _outer < selectedNumbers.Length; _outer++){
				selectedNumbers[_outer] = -1;
			}
		}
		
		private void HandleOnPressed(object sender, InteractionEventArgs e){
			NumberSelectButton _currentButton = (NumberSelectButton)sender;
			
			if(_currentButton.IsSelected){
				_currentButton.IsSelected = false;
				
				// Only the first slot holding this value is cleared, along with its display.
				for(int _outer = 0; _outer < selectedNumbers.Length; _outer++){
					if(selectedNumbers[_outer] == _currentButton.BtnValue){
						selectedNumbers[_outer] = -1;
						numberDisplays[_outer].Reset();
						break;
					}
				}
				OnSelectIncomplete.Dispatch(this, null);
				AppContent.Instance.AudioManager.Play("LBROWOFF.wav");
				selectionCount--;
			} else {
				// With counts 0 to 3 a press just adds. At count 4 the fifth press fires
				// OnSelectComplete and is then stored, making the count 5. Any press at count 5
				// returns here.
				if(_currentButton.IsSelected || selectionCount > MAX_SELECTIONS || selectionCount < 0) return;
				
				if(selectionCount == MAX_SELECTIONS)
				{
					OnSelectComplete.Dispatch(this, null);
				}
				
				_currentButton.IsSelected = true;
				
				// The first free slot is used, so a freed slot in the middle is filled before
				// later ones.
				for(int _outer = 0; _outer < selectedNumbers.Length; _outer++){
					if(selectedNumbers[_outer] == -1){
						numberDisplays[_outer].Reset();
						selectedNumbers[_outer] = _currentButton.BtnValue;
						numberDisplays[_outer].SetValue(_currentButton.BtnValue);
						break;
					}
				}
				AppContent.Instance.AudioManager.Play("LBBTN2.wav");
				selectionCount++;
			}
		}
	}
}
