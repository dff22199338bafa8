/*
 * Runs the bonus redemption flow in LottoBlastUserLoginUtil and finishes the command once that
 * flow reports either success or failure. Handlers are attached to the static login-flow events
 * before the redeem call starts. Each exit path detaches both handlers, so the static events keep
 * no reference to this command.
 */
using System;
using UnityEngine;
using Altetia.Command;
using DRAVAVAN.Lotto.Util;

namespace DRAVAVAN.Lotto.Command
{
	public class CheckDRAVAVANConnectionCommand : AbstractCommand
	{
		public CheckDRAVAVANConnectionCommand () : base ()
		{
		}

		protected override void ExecuteActual ()
		{
			// Subscribing before TryRedeemDRAVAVANBonus runs means an outcome raised during that
			// call is still caught.
			LottoBlastUserLoginUtil.OnLoginFlowSuccess += HandleOnRedeemFacebookBonusSuccess;
			LottoBlastUserLoginUtil.OnLoginFlowFailure += HandleOnRedeemFacebookBonusFailure;
			LottoBlastUserLoginUtil.TryRedeemDRAVAVANBonus();
		}

		private void HandleOnRedeemFacebookBonusSuccess (object sender, EventArgs e)
		{
			LottoBlastUserLoginUtil.OnLoginFlowSuccess -= HandleOnRedeemFacebookBonusSuccess;
			LottoBlastUserLoginUtil.OnLoginFlowFailure -= HandleOnRedeemFacebookBonusFailure;
			CompleteCommand ();
		}

		private void HandleOnRedeemFacebookBonusFailure (object sender, EventArgs e)
		{
			LottoBlastUserLoginUtil.OnLoginFlowSuccess -= HandleOnRedeemFacebookBonusSuccess;
			LottoBlastUserLoginUtil.OnLoginFlowFailure -= HandleOnRedeemFacebookBonusFailure;
			CompleteCommand ();
		}

		/// <summary>
		/// Unsubscribing here also covers a command that is disposed before either event fires.
		/// </summary>
		protected override void DisposeSelf()
		{
			LottoBlastUserLoginUtil.OnLoginFlowSuccess -= HandleOnRedeemFacebookBonusSuccess;
			LottoBlastUserLoginUtil.OnLoginFlowFailure -= HandleOnRedeemFacebookBonusFailure;
			base.DisposeSelf ();
		}
	}
}
