/*
 * A slam button variant that shows and hides by toggling its GameObject instead of animating.
 */
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	public class SlamButton : BaseLottoBlastButton
	{
		#region Editor Yielded Fields
		
		[Header("TextMeshPros"), SerializeField]
		public TMPro.TextMeshPro SlamLbl;
		
		#endregion

		#region Unity and Component Methods

		public override void Awake ()
		{
			base.Awake ();
		}
		
		#endregion

		#region Public Methods
		
		public void Hide()
		{
			this.gameObject.SetActive(false);
		}
		
		public void Show()
		{
			this.gameObject.SetActive(true);
		}

		#endregion
	}
}
