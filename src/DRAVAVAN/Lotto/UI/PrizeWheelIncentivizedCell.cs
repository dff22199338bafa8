/*
 * Incentive card that opens the prize wheel minigame once a cooldown has passed. An update handle
 * created in Awake runs HandleOnUpdate each tick. That method recomputes the unlocked flag from
 * the last play time and shows GoBtn only while the wheel is unlocked. Presses from GoBtn and from
 * the wheel element's button reach the same override, which does nothing while the wheel is
 * locked.
 */
using System;
using Altetia.Core;
using Altetia.TK2D.Interaction;
using DRAVAVAN.Lotto.Data;
using Altetia.DelayedExecution;
using DRAVAVAN.Lotto.Util;
using UnityEngine;


namespace DRAVAVAN.Lotto.UI
{
	public class PrizeWheelIncentivizedCell : IncentivizedCell
	{
		[SerializeField]
		private PrizeWheelElement PrizeWheelElement;

		/// <summary>
		/// Recomputed on every update tick; false from Awake until the first tick.
		/// </summary>
		bool prizeWheelUnlocked;
		private UpdateHandle m_UpdateHandle;

		#region MonoBehaviour

		public override void Awake()
		{
			base.Awake();
			prizeWheelUnlocked = false;

			if ( m_UpdateHandle == null )
				m_UpdateHandle = UpdateHandle.Create( "Prize Wheel Incentivized Cell " + name );
		}
		#endregion

		public override void SetData( IncentivePackVO _incentivePack )
		{

			base.SetData( _incentivePack );

			ChipIcon.SetActive( true );
			TokenIcon.SetActive( false );
			TitleLbl.text = "Prize Wheel!";
			DescriptionLbl.text = "Spin the prize wheel!";
			AmountLbl.text = "LOTS!";

			TitleLbl.gameObject.SetActive( false );
			TypeIcon.gameObject.SetActive( false );
			AmountLbl.gameObject.SetActive( true );

			// The wheel element's button gets the same handler that base.SetData attached to
			// GoBtn.
			AddListeners();

			m_UpdateHandle.OnUpdate += HandleOnUpdate;

		}

		void AddListeners()
		{
			PrizeWheelElement.ActiveBtn.OnPressed += HandleGoBtnPressed;
		}

		void RemoveListeners()
		{
			PrizeWheelElement.ActiveBtn.OnPressed -= HandleGoBtnPressed;
		}

		#region Public Methods 
		protected override void HandleGoBtnPressed( object sender, InteractionEventArgs e )
		{
			if (prizeWheelUnlocked) {
				base.HandleGoBtnPressed (sender, e);


				// Only the wheel button's listener is removed here; GoBtn stays attached.
				RemoveListeners();

				AppContent.Instance.ContentManager.Clear("TK2D MODAL");

				// When the rules location is already PRIZE_WHEEL, the modal layer is cleared but
				// no new minigame controller is shown.
				if (AppContent.Instance.RulesAndFactsLocation != RulesAndFactsLocationEnum.PRIZE_WHEEL) {
					AppContent.Instance.ContentManager.Show<PrizeWheelMinigameController>(new PrizeWheelMinigameController(), false);
				}
			}
		}

		private void HandleOnUpdate( object sender, EventArgs _args)
		{
			DateTime now = DateTime.Now;
			TimeSpan utcOffset = System.TimeZone.CurrentTimeZone.GetUtcOffset(now);

			// Subtracting the local UTC offset turns local time into UTC before it is compared
			// with the stored last-play ticks.
			now = now.Subtract (utcOffset);

			TimeSpan timeSinceLast = now.Subtract (new DateTime (AppContent.Instance.UserData.LastPlayedPrizeWheelAt));
			// Unlocked only when the elapsed seconds exceed the reset time. With a reset time of
			// 3600, 3600 s elapsed stays locked and 3601 s unlocks.
			prizeWheelUnlocked = (timeSinceLast.TotalSeconds <= AppContent.Instance.AppData.Config.PrizeWheelResetTime) == false;

			GoBtn.gameObject.SetActive (prizeWheelUnlocked);
		}
		#endregion

		#region KMonoBehaviour

		protected override void DisposeSelf()
		{
			// The handle is disposed first so no further update tick reaches the cell while it is
			// torn down.
			if ( this.m_UpdateHandle != null )
			{
				m_UpdateHandle.Dispose();
				m_UpdateHandle = null;
			}

			RemoveListeners();

			base.DisposeSelf();
		}
		#endregion
	}
}
