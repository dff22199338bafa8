/*
 * Animates a main-menu ball and its shadow: a vertical drop-in and lift-out with a bouncing shadow
 * scale, and a spinning horizontal swipe in or out whose side depends on whether this is the lotto
 * game. Init must run first, since it records the starting rotation and places the ball; each
 * animation method returns its rotation or drop tweener so callers can chain or wait on it.
 */
using UnityEngine;
using UnityEngine.UI;
using Altetia.Core;

using DG.Tweening;

namespace DRAVAVAN.Lotto.UI
{
	public class MainMenuBallBounceElement : KMonoBehaviour
	{
		[SerializeField]
		private Image						BallImage;
		[SerializeField]
		private Image						BallShadow;

		private float						m_BallPosXStart;
		private float 						m_InitialRotZ;
		private bool						m_IsLottoGame;

		public void Init(bool isInitialScreen, bool isLottoGame)
		{
			BallImage.enabled = false;
			BallShadow.enabled = false;
			
			m_InitialRotZ = BallImage.rectTransform.localEulerAngles.z;

			m_IsLottoGame = isLottoGame;

			// Despite its name this value is used as the anchored Y the ball drops from and
			// returns to.
			m_BallPosXStart = 800.0f;

			if (isInitialScreen)
			{
				BallImage.rectTransform.anchoredPosition = new Vector2(0, m_BallPosXStart);
				BallShadow.rectTransform.localScale = Vector3.zero;
			}
			else
			{
				// Lotto parks both images 2000 units to the left, otherwise 2000 to the right,
				// keeping their Y.
				BallImage.rectTransform.anchoredPosition = (m_IsLottoGame) ? new Vector2(-2000.0f, BallImage.rectTransform.anchoredPosition.y) : new Vector2(2000.0f, BallImage.rectTransform.anchoredPosition.y);
				BallShadow.rectTransform.anchoredPosition = (m_IsLottoGame) ? new Vector2(-2000.0f, BallShadow.rectTransform.anchoredPosition.y) : new Vector2(2000.0f, BallShadow.rectTransform.anchoredPosition.y);
			}
		}
		
		public Tweener SwipeIn()
		{
			BallImage.enabled = true;
			BallShadow.enabled = true;

			var rotateTo = m_IsLottoGame ? -360.0f : 360.0f;

			// Pre-rotates one turn opposite the spin, then adds five turns over 0.75 s; lotto
			// starts at initial+360 and adds -1800, ending at the initial angle modulo 360.
			BallImage.rectTransform.localEulerAngles = new Vector3(0.0f, 0.0f, m_InitialRotZ - rotateTo);

			return BallImage.rectTransform.DOLocalRotate(new Vector3(0.0f, 0.0f, rotateTo * 5.0f), 0.75f, RotateMode.LocalAxisAdd)
				.OnStart(() =>
				{
					// The slide lasts 1 s while the returned rotation lasts 0.75 s, so callers
					// waiting on it resume before the ball has fully arrived.
					BallImage.rectTransform.DOAnchorPosX(0.0f, 1.0f);
					BallShadow.rectTransform.DOAnchorPosX(0.0f, 1.0f);
				});
		}

		public Tweener SwipeOut()
		{
			var rotateTo = m_IsLottoGame ? 360.0f : -360.0f;
			var endPositionX = m_IsLottoGame ? -2000.0f : 2000.0f;

			BallImage.rectTransform.localEulerAngles = new Vector3(0.0f, 0.0f, m_InitialRotZ - rotateTo);

			return BallImage.rectTransform.DOLocalRotate(new Vector3(0.0f, 0.0f, rotateTo * 5.0f), 0.75f, RotateMode.LocalAxisAdd)
				.OnStart(() =>
				{
					BallImage.rectTransform.DOAnchorPosX(endPositionX, 1.0f);
					BallShadow.rectTransform.DOAnchorPosX(endPositionX, 1.0f);

				})
				.OnComplete(() => {

					// Hidden when the spin ends, 0.25 s before the slide finishes.
					BallImage.enabled = false;
					BallShadow.enabled = false;
				});
		}

		public Tweener BallPlayIn()
		{
			BallImage.enabled = true;
			BallShadow.enabled = true;

			return BallImage.rectTransform.DOAnchorPosY(0.0f, 0.75f).SetEase(Ease.OutBounce)
				.OnStart(() =>
				{
					BallShadow.rectTransform.DOScale(1.0f, 0.75f).SetEase(Ease.OutBounce);
				});
		}

		public Tweener BallPlayOut()
		{
			return BallImage.rectTransform.DOAnchorPosY(m_BallPosXStart, 0.75f).SetEase(Ease.InBounce)
				.OnStart(() =>
				{
					BallShadow.rectTransform.DOScale(0.0f, 0.75f).SetEase(Ease.InBounce);
				});
		}

		protected override void DisposeSelf()
		{
			BallImage.rectTransform.DOKill();
			BallShadow.rectTransform.DOKill();
		}
	}
}
