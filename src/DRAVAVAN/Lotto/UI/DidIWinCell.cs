using Altetia.TK2D.Interaction;
using Altetia.TK2D.UIControl;
using DRAVAVAN.Lotto.Data;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	public class DidIWinCell : Altetia.Core.KMonoBehaviour 
	{
		public enum State
		{
			Default,
			MVP,
			VIP
		}

		/// <summary>
		/// Both backgrounds are hidden first, so only one stays on. MVP and VIP share the MVP
		/// background and differ only by icon. Each state also records the matching LottoNumberCell
		/// state: Default maps to Match.
		/// </summary>
		public State CurrentState
		{
			set
			{
				m_backgroundDefault.SetActive(false);
				m_backgroundMVP.SetActive(false);
				
				switch(value)
				{
				case State.MVP:
					m_backgroundMVP.SetActive(true);
					MVPIcon.SetActive(true);
					VIPIcon.SetActive(false);
					m_matchState = LottoNumberCell.State.MVP;
					break;
				case State.VIP:
					m_backgroundMVP.SetActive(true);
					MVPIcon.SetActive(false);
					VIPIcon.SetActive(true);
					m_matchState = LottoNumberCell.State.VIP;
					break;
				default:
					m_backgroundDefault.SetActive(true);
					MVPIcon.SetActive(false);
					VIPIcon.SetActive(false);
					m_matchState = LottoNumberCell.State.Match;
					break;
				}
			}
		}
		
		public string ContestName
		{
			set { contestName.text = value; }
		}

		public string ContestValue
		{
			set { contestValue.text = value; }
		}

		public int LuckyPickNumber
		{
			set
			{
				m_LuckyNumber = value;
				luckyPickNumber.text = value.ToString();
			}
		}

		public int NumbersToPick
		{
			set
			{
				m_NumbersToPick = value;
				// Fills m_pickText, so 6 shows "Pick 6". The value is also kept for the jackpot
				// check.
				numbersToPick.text = string.Format(m_pickText, value);
			}
		}

		public int NumberOfMatches
		{
			set
			{
				m_NumberOfMatches = value;
			}
		}
		
		public System.DateTime DrawDate
		{
			// Two-digit month, day and year, for example 03/07/24.
			set { drawDate.text = value.ToString("MM/dd/yy"); }
		}
		
		public string CardType
		{
			set { m_CardType = value; }
		}
		
		[SerializeField] public BaseLottoBlastButton LeftArrowBtn;
		[SerializeField] public BaseLottoBlastButton RightArrowBtn;

		[SerializeField] private TextMeshPro contestName;
		[SerializeField] private TextMeshPro contestValue;
		[SerializeField] private TextMeshPro numbersToPick;
		[SerializeField] private TextMeshPro drawDate;
		[SerializeField] private TextMeshPro luckyPickNumber;
		
		[SerializeField] private Transform winningNumbersContainer;
		[SerializeField] private Transform userNumbersContainer;
		
		[SerializeField] private GameObject m_backgroundDefault;
		[SerializeField] private GameObject m_backgroundMVP;
		
		[SerializeField] private GameObject m_notLoggedInMessage;
		
		[SerializeField] private TextMeshPro YourNumbersLbl;
		[SerializeField] private TextMeshPro SignInRegisterLbl;

		[SerializeField] private GameObject TokenIcon;
		[SerializeField] private TextMeshPro TokenValueLbl;
		
		[SerializeField] private GameObject DayIcon;
		[SerializeField] private GameObject NightIcon;
		[SerializeField] private GameObject MVPIcon;
		[SerializeField] private GameObject VIPIcon;

		[SerializeField] private GameObject Jackpot;
		
		[SerializeField] private GameObject m_goLuckyPick;

		[SerializeField] private GameObject NonCashStateGO;
		[SerializeField] private GameObject CashStateGO;
		[SerializeField] private BaseLottoBlastButton CashInfoBtn;
		
		private LottoNumberCell.State 	m_matchState;
		private string					m_CardType;
		private int 					m_LuckyNumber;
		private int 					m_NumberOfMatches;
		private int 					m_NumbersToPick;
		private int 					m_NumberOfWinningNumbers;
		bool							m_HasMatchedSecretNumber;
		bool							m_UseScrollableContianer;
		
		public bool HasMatchedSecretNumber
		{
			set{m_HasMatchedSecretNumber = value;}
		}
		
		
		public override void Awake()
		{
			base.Awake();
			
			// Removed again in DisposeSelf.
			CashInfoBtn.OnPressed += HandleCashInfoOnPressed;
		}

		void HandleCashInfoOnPressed(object sender, InteractionEventArgs e)
		{
		}

		void HandleCashInfoCancel()
		{
		}

		void HandleCashInfoOk()
		{
		}

		/// <summary>
		/// Populates card info for a given lotto card.
		/// </summary>
		/// <param name="winningNumbers">Winning numbers.</param>
		/// <param name="userNumbers">Users's numbers.  Pass in null if there are none yet.</param>
		public void SetLottoNumbers(List<int> winningNumbers,List<int> userNumbers,int luckPickNumber)
		{
			// A null or empty list counts as having no winning numbers.
			bool hasWinningNumbers = (winningNumbers != null)  && winningNumbers.Count > 0;

			// A lucky pick number of zero hides the lucky pick badge.
			if (luckPickNumber == 0) 
			{
				m_goLuckyPick.SetActive(false);
			}
			else
			{
				m_goLuckyPick.SetActive(true);
			}

			m_NumberOfWinningNumbers = hasWinningNumbers ? winningNumbers.Count : 0;
			// From nine winning numbers up, the list scrolls and the arrows appear. For example, 8
			// numbers hides the arrows and 9 shows them.
			m_UseScrollableContianer = m_NumberOfWinningNumbers >= 9 ;
			if(!m_UseScrollableContianer)
			{
				LeftArrowBtn.gameObject.SetActive(false);
				RightArrowBtn.gameObject.SetActive(false);
			}
			else
			{
				LeftArrowBtn.gameObject.SetActive(true);
				RightArrowBtn.gameObject.SetActive(true);
				LeftArrowBtn.OnPressed += HandleOnLeftArrowBtnPressed;
				RightArrowBtn.OnPressed += HandleOnRightArrowBtnPressed;
			}
			// With no winning numbers, the token icon and cash state are hidden, and neither
			// winning nor user numbers are filled in.
			if(hasWinningNumbers)
			{
				PopulateWinningNumbers(winningNumbers,luckPickNumber);
			}
			else
			{
				TokenIcon.SetActive(false);
				CashStateGO.SetActive(false);
			}
			
			// User numbers are filled in only when both lists have entries.
			if(userNumbers != null && userNumbers.Count > 0 && hasWinningNumbers)
			{
				PopulateUserNumbers(userNumbers,winningNumbers,luckPickNumber);
			}
			
			CalculateWinningTokenAmount(userNumbers,luckPickNumber);
		}

		void HandleOnRightArrowBtnPressed(object sender, InteractionEventArgs e)
		{
			// The right arrow moves the content 0.5 world units left, which brings later numbers
			// into view. The left arrow moves it the same distance right.
			WinningNumbersScrollableContainer.ScrollToWorldPosition(WinningNumbersScrollableContainer.Content.transform.position -  new Vector3(0.5f,0,0));
		}

		void HandleOnLeftArrowBtnPressed(object sender, InteractionEventArgs e)
		{
			WinningNumbersScrollableContainer.ScrollToWorldPosition(WinningNumbersScrollableContainer.Content.transform.position +  new Vector3(0.5f,0,0));
		}

		void CalculateWinningTokenAmount(List<int> userNumbers, int luckPickNumber)
		{
			// Jackpot shows when every number to pick was matched, for example 5 of 5. If neither
			// setter was called, both values are zero and the jackpot shows.
			if(m_NumbersToPick == m_NumberOfMatches)
			{
				Jackpot.SetActive(true);
				TokenValueLbl.gameObject.SetActive(false);
			}
			else
			{
				Jackpot.SetActive(false);
				TokenValueLbl.gameObject.SetActive(true);
			}
		}
		
		private void PopulateWinningNumbers(List<int> numbers,int luckPickNumber)
		{
			int count = numbers.Count;
			Vector3 origin = new Vector3(-0.9f * count / 2,0,0);
			
			if(m_UseScrollableContianer)
			{
				origin = WinningNumbersScrollableContainer.ContentMinBounds.localPosition +new Vector3(0.208f,0 ,0);

			}
			
			// The scroll range is sized from the count. Ten numbers set the max bound x to 0.65 ×
			// 11 = 7.15. The container then remeasures and moves the content back to its start.
			if(m_UseScrollableContianer)
			{
				Vector3 maxBounds = WinningNumbersScrollableContainer.ContentMaxBounds.localPosition;
				maxBounds.x = m_cellSize * (count+1);
				
				WinningNumbersScrollableContainer.ContentMaxBounds.localPosition = maxBounds;
				WinningNumbersScrollableContainer.RemeasureContentSize();
				WinningNumbersScrollableContainer.ResetContentPosition();

			}
		}
		
		private void PopulateUserNumbers(List<int> userNumbers, List<int> winningNumbers,int luckPickNumber)
		{
			int count = userNumbers.Count;
			Vector3 origin = new Vector3(-0.9f * count / 2,0,0);
			
			// Once user numbers are present, the not-logged-in message is hidden.
			m_notLoggedInMessage.SetActive(false);
			
		}

		#region IDisposable

		/// <summary>
		/// Removing a handler that was never added does nothing in C#, so the arrow handlers can be
		/// removed even when the list never scrolled.
		/// </summary>
		protected override void DisposeSelf()
		{
			CashInfoBtn.OnPressed -= HandleCashInfoOnPressed;
			LeftArrowBtn.OnPressed -= HandleOnLeftArrowBtnPressed;
			RightArrowBtn.OnPressed -= HandleOnRightArrowBtnPressed;
			
			base.DisposeSelf();
		}

		#endregion

		#region Exposed Variables

		[SerializeField] public KScrollableContainer WinningNumbersScrollableContainer;	

		#endregion

		#region Private Variables

		private const float m_cellSpacing = -0.0f;
		/// <summary>
		/// The width of one number cell. It is used to size the scroll bounds.
		/// </summary>
		private const float m_cellSize = 0.65f;
		private const string m_pickText = "Pick {0}";

		#endregion
	}

	/// <summary>
	/// These cell types add nothing to DidIWinCell.
	/// </summary>
	public class LottoCardCell : DidIWinCell {}
	public class MVPLottoCardCell : DidIWinCell {}
}
