/*
 * Shows the result under a popped balloon. Initialize hides the display at quarter scale. Show
 * picks which icons and labels appear, grows the display to full size, plays the pop sounds and,
 * unless the game is over, plays star particles. ShowAfterScratch and ShowGrayState later change
 * the same widgets for a scratch prize or a dimmed look.
 */
using Altetia.Core;
using Altetia.TK2D;
using UnityEngine;

using DG.Tweening;
using Altetia.AssetManagement;

namespace DRAVAVAN.Lotto.UI
{
	public class BalloonPopResultsDisplay : KMonoBehaviour
	{
		#region Public UI Fields
		[SerializeField] public TMPro.TextMeshPro AmountLbl;
		[SerializeField] public TMPro.TextMeshPro DrawsLbl;
		[SerializeField] public tk2dBaseSprite CashSP;
		[SerializeField] public GameObject ScratchCardIcon;
		
		[SerializeField] public ParticleSystem StarParticles;

		[SerializeField] public GameObject IWEIcon;

		#endregion

		#region Public Methods

		public void Initialize()
		{
			InitHiddenState();
			
			StarParticles.Stop();
			StarParticles.gameObject.SetActive(false);
		}

		void InitHiddenState()
		{
			// The quarter scale is where the half-second DOScale to one in Show starts from.
			transform.localScale = new Vector3(0.25f, 0.25f, 1);
			gameObject.SetActive(false);
		}
		
		public void Show(int _amount, bool gameOver = false)
		{
			// A zero amount shows only the scratch card icon. Any other amount shows the amount
			// and draws labels, for example 3 shows "3".
			if (_amount == 0)
			{
				AmountLbl.gameObject.SetActive(false);
				DrawsLbl.gameObject.SetActive(false);
				CashSP.gameObject.SetActive(false);
				ScratchCardIcon.SetActive(true);
				IWEIcon.SetActive(false);
			}
			else
			{
				AmountLbl.gameObject.SetActive(true);
				DrawsLbl.gameObject.SetActive(true);
				CashSP.gameObject.SetActive(false);
				ScratchCardIcon.SetActive(false);
				
				AmountLbl.text = _amount.ToString();
				
				IWEIcon.SetActive(false);
			}
			gameObject.SetActive(true);
			
			transform.DOScale( Vector3.one, 0.5f).SetEase(Ease.OutQuad);
			AppContent.Instance.AudioManager.PlayUnique("LBPOP.wav");
			AppContent.Instance.AudioManager.PlayUnique( "LBPOPCHIME.wav");
			// At game over the display still appears and the sounds still play, but the stars stay
			// off.
			if (! gameOver)
			{
				StarParticles.gameObject.SetActive(true);
				StarParticles.Play();
			}
		}

		public void ShowGrayState(Material font)
		{
			AmountLbl.GetComponent<Renderer>().material = font;
			DrawsLbl.GetComponent<Renderer>().material = font;
			// The same half-transparent gray goes on both labels, the cash sprite and the scratch
			// card icon.
			AmountLbl.color = new Color(0.59f, 0.59f, 0.59f, 0.5f);
			DrawsLbl.color = new Color(0.59f, 0.59f, 0.59f, 0.5f);
			CashSP.color = new Color(0.59f, 0.59f, 0.59f, 0.5f);
			ScratchCardIcon.GetComponent<Renderer>().material.color = new Color(0.59f, 0.59f, 0.59f, 0.5f);
			
		}
		
		public void ShowAfterScratch(bool _isCash, int _amount)
		{
			// For cash, the sprite name is built from the amount, so 5 selects "Cash5". The cash
			// image goes on the IWE icon. Unlike Show, both branches keep the scratch card icon
			// visible.
			if (_isCash)
			{
				AmountLbl.gameObject.SetActive(false);
				DrawsLbl.gameObject.SetActive(false);
				CashSP.gameObject.SetActive(true);
				ScratchCardIcon.SetActive(true);
				CashSP.SetSprite("Cash" + _amount);

				IWEIcon.SetActive(true);
				IWEIcon.GetComponent<Renderer>().material.mainTexture = AppContent.Instance.IWECashImage;
			}
			else
			{
				AmountLbl.gameObject.SetActive(true);
				DrawsLbl.gameObject.SetActive(true);
				CashSP.gameObject.SetActive(false);
				ScratchCardIcon.SetActive(true);
				IWEIcon.SetActive(false);
				AmountLbl.text = _amount.ToString();
			}
		}
		#endregion
		#region IDisposable
		/// <summary>
		/// Stops the particles and the scale tween before base disposal, so neither keeps running
		/// on a disposed object.
		/// </summary>
		protected override void DisposeSelf()
		{
			StarParticles.Stop();
			
			transform.DOKill();

			base.DisposeSelf();
		}
		#endregion
	}
}
