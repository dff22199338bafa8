/*
 * Shows one partial-win line: Init sets the description and counts the token amount up from zero.
 * InitCash also wires an info button that pops a message box, which can open the configured cash
 * info URL or close again. DisposeSelf kills the count tween and any box tweens.
 */
using DG.Tweening;
using Altetia.Core;
using Altetia.UGUI.Controls;
using DRAVAVAN.Lotto.Controls;
using DRAVAVAN.Lotto.Util;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	public class PartialWinElement : KMonoBehaviour
	{
		[Header("RectTransforms")]
		[SerializeField] RectTransform ElementContent;
		[SerializeField] RectTransform ElementTopPosition;
		[SerializeField] RectTransform InfoMessageBox;

		[Header("TextMeshProUGUIs")]
		[SerializeField] TextMeshProUGUI DescriptionLbl;
		[SerializeField] TextMeshProUGUI TokensAmountLbl;
		[SerializeField] TextMeshProUGUI InfoMessageLbl;
		[SerializeField] TextMeshProUGUI InfoMessageBtnLbl;

		[Header("Buttons")]
		[SerializeField] BaseLottoUGUIButton InfoBtn;
		[SerializeField] BaseLottoUGUIButton InfoMessageBtn;
		[SerializeField] BaseLottoUGUIButton InfoMessageCloseBtn;

		Tweener m_RollAmountTweener;
		int m_Amount;
		bool m_IsCash;
		bool m_HasInfoMessage;

		/// <summary>
		/// shouldReposition moves the content to ElementTopPosition's anchored position; rollDelay
		/// is the wait in seconds before counting starts.
		/// </summary>
		public void Init(string copy, int amount, float rollDelay, bool shouldReposition = false)
		{
			if (shouldReposition)
			{
				ElementContent.anchoredPosition = ElementTopPosition.anchoredPosition;
			}

			m_Amount = amount;

			DescriptionLbl.text = copy;

			m_RollAmountTweener = RollAmount(TokensAmountLbl, rollDelay);
		}

		public void InitCash()
		{
			m_IsCash = true;
			InfoMessageBox.gameObject.SetActive(false);
			AddListeners();
		}

		/// <summary>
		/// Tweens a local counter from 0 to m_Amount over one second with OutQuad, writing it on
		/// each update. For example, 1500 shows 0 during the delay, then climbs fast and slows near
		/// 1,500.
		/// </summary>
		Tweener RollAmount(TextMeshProUGUI amountLbl, float delay)
		{
			amountLbl.text = "0";
			int totalAmount = 0;
			return DOTween.To(() => totalAmount, (int value) => totalAmount = value, m_Amount, 1)
			.SetDelay(delay).SetEase(Ease.OutQuad).OnUpdate(() =>
			{
				amountLbl.text = totalAmount.ToString("N0");
			});
		}

		void HandleInfoBtnOnClick(object sender, UGUIInteractionEventArgs e)
		{
			InfoMessageBox.gameObject.SetActive(true);
			// Starting from zero scale lets DOScale pop the box open, with OutBack overshooting
			// slightly before settling.
			InfoMessageBox.localScale = Vector3.zero;
			InfoMessageBox.DOScale(1, 0.25f).SetEase(Ease.OutBack);
		}

		void HandleInfoMessageBtnOnClick(object sender, UGUIInteractionEventArgs e)
		{
			Application.OpenURL(AppContent.Instance.AppData.Config.CashInfoUrl);
			CloseInfoMessage();
		}

		void HandleInfoMessageCloseBtnOnClick(object sender, UGUIInteractionEventArgs e)
		{
			CloseInfoMessage();
		}

		void CloseInfoMessage()
		{
			// The box is deactivated only after the shrink ends, so the animation stays visible.
			InfoMessageBox.DOScale(0, 0.2f).OnComplete(() =>
			{
				InfoMessageBox.gameObject.SetActive(false);
			});
		}

		/// <summary>
		/// Listeners are attached only for cash elements; RemoveListeners checks the same flag, so
		/// adding and removing stay paired.
		/// </summary>
		void AddListeners()
		{
			if (m_IsCash)
			{
				InfoBtn.OnClick += HandleInfoBtnOnClick;
				InfoMessageBtn.OnClick += HandleInfoMessageBtnOnClick;
				InfoMessageCloseBtn.OnClick += HandleInfoMessageCloseBtnOnClick;
			}
		}

		void RemoveListeners()
		{
			if (m_IsCash)
			{
				InfoBtn.OnClick -= HandleInfoBtnOnClick;
				InfoMessageBtn.OnClick -= HandleInfoMessageBtnOnClick;
				InfoMessageCloseBtn.OnClick -= HandleInfoMessageCloseBtnOnClick;
			}
		}

		protected override void DisposeSelf()
		{
			if (m_RollAmountTweener != null)
			{
				m_RollAmountTweener.Kill();
				m_RollAmountTweener = null;
				TokensAmountLbl.DOKill();
			}

			if (InfoMessageBox != null)
			{
				InfoMessageBox.DOKill();
			}

			base.DisposeSelf();
		}
	}
}
