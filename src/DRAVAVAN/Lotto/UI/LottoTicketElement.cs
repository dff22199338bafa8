/*
 * Drives one lotto ticket in the UI: its number cards, its add, remove and refresh buttons, a
 * loading overlay and a card-flip sound. A button press plays a sound and raises OnAddTicket,
 * OnRemoveTicket or OnRefreshTicket for an owner to handle, unless a blast is running. A refresh
 * is a round trip. The press disables the refresh button and drops its handler, the owner supplies
 * new numbers through RefreshTicketNumbers or SetTicketVO, and the button returns only after every
 * card has finished flipping.
 */
using UnityEngine;
using DG.Tweening;
using Altetia.Core;
using Altetia.TK2D.UIControl;
using Altetia.TK2D.Interaction;
using Altetia.Audio;

namespace DRAVAVAN.Lotto.UI
{
	public class LottoTicketElement : KMonoBehaviour
	{
		#region Editor Fields

		[Header("GameObjects"), SerializeField]
		public GameObject LoadingElement;
		[SerializeField]
		public GameObject DisabledShroudElement;

		[Header("Buttons"), SerializeField]
		public KSimpleButton AddBtn;
		[SerializeField]
		public KSimpleButton RemoveBtn;
		[SerializeField]
		public KSimpleButton RefreshBtn;

		[Header("Elements"), SerializeField]
		public ChipSpawnerElement ChipSpawner;
		[SerializeField]
		public LottoNumberChoiceElement[] TicketNumbers;

		#endregion

		#region private members

		private DRAVAVAN.Lotto.Data.LottoTicketVO m_DataVO;
		private bool m_IsEnabled;
		private bool m_IsTriplerBoostEnabled;
		private int m_NumMatches;
		/// <summary>
		/// Counts card-flip completions against m_CardAnimationsCompletedLimit, which
		/// FinishTicketAnimation sets to the number of ticket numbers.
		/// </summary>
		private int m_CardAnimationsCompleted;
		private int m_CardAnimationsCompletedLimit;
		private bool m_AllowRemoval;
		private bool m_IsGameBlasting;
		private DRAVAVAN.Lotto.Data.PayoutVO m_PayoutVO;
		/// <summary>
		/// Handle for the looping flip sound, stopped when all cards land and on disposal.
		/// </summary>
		private AudioElement m_SFXFlipCard;

		#endregion

		#region Public Events

		public event System.EventHandler<LottoTicketEventArgs> OnRemoveTicket;
		public event System.EventHandler<LottoTicketEventArgs> OnAddTicket;
		public event System.EventHandler<LottoTicketEventArgs> OnRefreshTicket;

		#endregion
		
		#region Public Properties
		
		public bool IsEnabled
		{
			get{ return m_IsEnabled; }
			// Acts only on a real change. Enabled shows Remove; disabled shows Add and the shroud.
			set{
				if(value != m_IsEnabled)
				{
					m_IsEnabled = value;
					AddBtn.gameObject.SetActive(!m_IsEnabled);
					RemoveBtn.gameObject.SetActive(m_IsEnabled);
					DisabledShroudElement.gameObject.SetActive(!m_IsEnabled);
				}
			}
		}

		public bool IsGameBlasting
		{
			get{ return m_IsGameBlasting; }
			// Blasting overrides the other states. Add and Refresh follow !blasting, and Remove is
			// usable only when removal is allowed and no blast is running. For example, with
			// AllowRemoval true, Remove is enabled when blasting is false and disabled when it is
			// true.
			set{
				m_IsGameBlasting = value;
				RefreshBtn.IsEnabled = AddBtn.IsEnabled = !m_IsGameBlasting;
				RemoveBtn.IsEnabled = m_AllowRemoval ? !m_IsGameBlasting : false;
			}
		}

		public bool AllowRemoval
		{
			get{ return m_AllowRemoval; }
			set{ 
				m_AllowRemoval = value;
				// Applies the same rule as IsGameBlasting from the other side, so the order in
				// which the two are set does not matter.
				RemoveBtn.IsEnabled = m_IsGameBlasting ? false : m_AllowRemoval;
			}
		}

		public bool IsTriplerBoostEnabled
		{
			get{ return m_IsTriplerBoostEnabled; }
			set{
				if(value != m_IsTriplerBoostEnabled)
				{
					m_IsTriplerBoostEnabled = value;
					ToggleTriplerBoost();
				}
			}
		}
		
		public int NumMatches
		{
			get{ return m_NumMatches; }
			// Each count from 0 to 4 plays its own clip from the five-clip group passed to
			// PlayUnique. Any other value is stored silently.
			set{ 
				m_NumMatches = value;
				if(m_NumMatches == 0)
				{
					AppContent.Instance.AudioManager.PlayUnique("LBMATCH1.wav",-1,0,0f,null,new string[]{"LBMATCH1.wav","LBMATCH2.wav","LBMATCH3.wav","LBMATCH4.wav","LBMATCH5.wav"});
				}
				else if(m_NumMatches == 1)
				{
					AppContent.Instance.AudioManager.PlayUnique("LBMATCH2.wav",-1,0,0f,null,new string[]{"LBMATCH1.wav","LBMATCH2.wav","LBMATCH3.wav","LBMATCH4.wav","LBMATCH5.wav"});
				}
				else if(m_NumMatches == 2)
				{
					AppContent.Instance.AudioManager.PlayUnique("LBMATCH3.wav",-1,0,0f,null,new string[]{"LBMATCH1.wav","LBMATCH2.wav","LBMATCH3.wav","LBMATCH4.wav","LBMATCH5.wav"});
				}
				else if(m_NumMatches == 3)
				{
					AppContent.Instance.AudioManager.PlayUnique("LBMATCH4.wav",-1,0,0f,null,new string[]{"LBMATCH1.wav","LBMATCH2.wav","LBMATCH3.wav","LBMATCH4.wav","LBMATCH5.wav"});
				}
				else if(m_NumMatches == 4)
				{
					AppContent.Instance.AudioManager.PlayUnique("LBMATCH5.wav",-1,0,0f,null,new string[]{"LBMATCH1.wav","LBMATCH2.wav","LBMATCH3.wav","LBMATCH4.wav","LBMATCH5.wav"});
				}
			}
		}

		public DRAVAVAN.Lotto.Data.LottoTicketVO DataVO
		{
			get{ return m_DataVO; }
			set{ m_DataVO = value; }
		}

		public DRAVAVAN.Lotto.Data.PayoutVO PayoutVO
		{
			get{ return m_PayoutVO; }
			set{ m_PayoutVO = value; }
		}

		#endregion

		#region Unity and Component Methods
		
		public override void Awake()
		{
			base.Awake();
			
			// Seeding the field with true makes the next assignment a real change, so the setter
			// runs and sets up the Add button, the Remove button and the shroud.
			m_IsEnabled = true;
			this.IsEnabled = false;
			AddListeners ();
		}

		public void Initialize()
		{
			this.ChipSpawner.Initialize();
		}
		
		#endregion
		
		#region Private Methods

		private void ToggleTriplerBoost()
		{
			int ctr = 0;
			int count = this.TicketNumbers.Length;
			for(ctr = 0; ctr < count; ctr++)
			{
				var element = this.TicketNumbers[ctr];
				element.IsBoosted = this.m_IsTriplerBoostEnabled;
			}
		}

		#endregion

		#region Public Methods
		
		public void ResetResults()
		{
			int ctr = 0;
			int count = this.TicketNumbers.Length;
			for(ctr = 0; ctr < count; ctr++)
			{
				this.TicketNumbers[ctr].Reset();
			}
			
			// Writes the field directly, so no match sound plays on a reset.
			this.m_NumMatches = 0;
		}

		public void SetTicketVO(DRAVAVAN.Lotto.Data.LottoTicketVO _ticketVO)
		{
			// Refresh stays disabled and unhooked until every card has landed, which blocks a
			// second refresh while the cards are flipping.
			this.RefreshBtn.IsEnabled = false;
			this.RefreshBtn.OnPressed -= HandleRefreshBtnOnPressed;

			// The flip sound starts here only if no handle is held yet.
			if(m_SFXFlipCard == null)
			{
				m_SFXFlipCard = AppContent.Instance.AudioManager.Play ("LBTIKRDM.wav", -1, -1, 0f, null);
			}

			Debug.Log("Ticket Set With Numbers " + _ticketVO.Numbers);
			this.LoadingElement.SetActive(false);
			this.UpdateTicketData(_ticketVO);

			this.FinishTicketAnimation(_ticketVO);
		}

		public void UpdateTicketData(DRAVAVAN.Lotto.Data.LottoTicketVO _ticketVO)
		{
			this.m_DataVO = _ticketVO;
			// Assumes the VO holds no more numbers than there are TicketNumbers elements. A card
			// is reassigned only when its number differs.
			for(int ctr = 0; ctr < _ticketVO.Numbers.Count; ctr++)
			{
				if(this.TicketNumbers[ctr].Number != _ticketVO.Numbers[ctr])
				{
					this.TicketNumbers[ctr].Number = _ticketVO.Numbers[ctr];
				}
			}
		}
		
		private void FinishTicketAnimation(DRAVAVAN.Lotto.Data.LottoTicketVO _ticketVO)
		{
			// The counter is reset before subscribing. Each card stops after its own random delay
			// of 0.4 to 1.2 seconds, so the cards land one by one.
			this.m_CardAnimationsCompleted = 0;
			this.m_CardAnimationsCompletedLimit = _ticketVO.Numbers.Count;
			for(int ctr = 0; ctr < _ticketVO.Numbers.Count; ctr++)
			{
				this.TicketNumbers[ctr].OnCardFlipAnimateCompleted += HandleOnCardFlipAnimateCompleted;
				this.TicketNumbers[ctr].StopAnimateCardFlip(Random.Range(0.4f,1.2f));
			}
		}
		
		private void HandleOnCardFlipAnimateCompleted (object _sender, System.EventArgs _args)
		{
			LottoNumberChoiceElement num = (LottoNumberChoiceElement)_sender;
			// Each card unsubscribes as it lands, so a later FinishTicketAnimation can subscribe
			// it again without doubling the handler. With 5 numbers, the fifth completion stops
			// the sound and re-arms refresh unless a blast is running.
			num.OnCardFlipAnimateCompleted -= HandleOnCardFlipAnimateCompleted;
			
			this.m_CardAnimationsCompleted ++;
			if(this.m_CardAnimationsCompleted >= this.m_CardAnimationsCompletedLimit)
			{
				if(m_SFXFlipCard != null)
				{
					m_SFXFlipCard.Stop ();
				}

				this.RefreshBtn.IsEnabled = m_IsGameBlasting ? false : true;
				this.RefreshBtn.OnPressed += HandleRefreshBtnOnPressed;
			}
		}

		public void ShowLoadingElement()
		{
			this.LoadingElement.SetActive(true);
		}

		#endregion
		
		#region Helpers
		
		private void AddListeners()
		{
			this.RefreshBtn.OnPressed += HandleRefreshBtnOnPressed;
			this.AddBtn.OnPressed += HandleAddBtnOnPressed;
			this.RemoveBtn.OnPressed += HandleRemoveBtnOnPressed;
		}
		
		private void RemoveListeners()
		{
			this.RefreshBtn.OnPressed -= HandleRefreshBtnOnPressed;
			this.AddBtn.OnPressed -= HandleAddBtnOnPressed;
			this.RemoveBtn.OnPressed -= HandleRemoveBtnOnPressed;
		}
		
		#endregion

		#region Event Handlers

		private void HandleRefreshBtnOnPressed(object _sender, InteractionEventArgs _args)
		{
			if(m_IsGameBlasting)
				return;

			AppContent.Instance.AudioManager.Play("LBBTN2.wav", -1, 0, 0f, null);

			this.RefreshBtn.IsEnabled = false;
			// The handler is removed before dispatching, so repeated presses raise OnRefreshTicket
			// only once per refresh.
			this.RefreshBtn.OnPressed -= HandleRefreshBtnOnPressed;
			this.OnRefreshTicket.Dispatch(this, new LottoTicketEventArgs(this));
		}

		/// <summary>
		/// Restarts the flip sound, starts every card flipping, then passes the numbers to
		/// SetTicketVO, which stops the flips and later re-arms refresh.
		/// </summary>
		public void RefreshTicketNumbers(DRAVAVAN.Lotto.Data.LottoTicketVO vo)
		{
			if(m_SFXFlipCard != null)
			{
				m_SFXFlipCard.Stop ();
			}
			m_SFXFlipCard = AppContent.Instance.AudioManager.Play ("LBTIKRDM.wav", -1, -1, 0f, null);
			int ctr = 0;
			int count = this.TicketNumbers.Length;
			for(ctr = 0; ctr < count; ctr++)
			{
				this.TicketNumbers[ctr].StartAnimateCardFlip ();
			}
			this.SetTicketVO (vo);
		}

		public void EnableRefreshButton()
		{
			this.RefreshBtn.IsEnabled = true;
			this.RefreshBtn.OnPressed += HandleRefreshBtnOnPressed;
		}
		
		private void HandleAddBtnOnPressed(object _sender, InteractionEventArgs _args)
		{
			if(m_IsGameBlasting)
				return;

			AppContent.Instance.AudioManager.Play("LBHILO2.wav", -1, 0, 0f, null);

			this.OnAddTicket.Dispatch(this, new LottoTicketEventArgs(this));
		}
		
		private void HandleRemoveBtnOnPressed(object _sender, InteractionEventArgs _args)
		{
			if(m_IsGameBlasting)
				return;

			AppContent.Instance.AudioManager.Play("LBLINEOFF.wav", -1, 0, 0f, null);

			this.OnRemoveTicket.Dispatch(this, new LottoTicketEventArgs(this));
		}
		
		#endregion

		#region Dispensable
		
		protected override void DisposeSelf ()
		{
			if(m_SFXFlipCard != null)
			{
				m_SFXFlipCard.Stop ();
				m_SFXFlipCard = null;
			}
			this.RemoveListeners();
			// Clearing the events detaches every owner, along with the button handlers removed
			// just above.
			this.OnRemoveTicket = null;
			this.OnAddTicket = null;
			this.OnRefreshTicket = null;
			base.DisposeSelf ();
		}
		
		#endregion
	}
}
