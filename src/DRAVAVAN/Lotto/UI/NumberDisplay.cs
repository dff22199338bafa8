/*
 * One drawn-number card that plays a flip animation until SetValue shows a number. After a random
 * delay of 0.3 to 1 second, the animation stops and is hidden. Reset restarts the flip.
 */
using System.Collections;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI {
	public class NumberDisplay : MonoBehaviour {
		#region header images
		[Header("GameObjects")]
		[SerializeField] private GameObject normalCard;
		
		#endregion header images
		
		#region header text
		[Header("TextMeshPros")]
		[SerializeField] private TMPro.TextMeshPro cardLbl;
		
		#endregion header text
		
		#region header animation
		
		[Header("Misc")]

		[SerializeField] private tk2dSpriteAnimator cardFlipAnim;
		#endregion header animation
		
		public void Awake(){
			cardFlipAnim.gameObject.SetActive(true);
		}
		
		public void SetValue(int val){
			// -1 means an empty slot: the label is blank and the flip keeps playing.
			if (val == -1) {
				
				cardLbl.text = " ";
				
				return;
			}

			cardLbl.text = val.ToString();
			
			StartCoroutine("StopAnimation");
		}

		public void Reset(){
			// Stopping a pending stop first keeps an earlier SetValue from hiding the animation
			// that was just restarted.
			StopCoroutine("StopAnimation");
			cardFlipAnim.gameObject.SetActive(true);
			cardFlipAnim.Play();
		}
		
		private IEnumerator StopAnimation(){
			yield return new WaitForSeconds(Random.Range(0.3f, 1.0f));
			cardFlipAnim.Stop();
			cardFlipAnim.gameObject.SetActive(false);
		}
	}
}
