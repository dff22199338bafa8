/*
 * The type switch picks the handler, and every branch ends in CompleteCommand except the login
 * deeplink, which waits for the static login-flow events. Activity parameters come from an untyped
 * dictionary and are read as text: a missing key gives null, and an integer that is missing or
 * can't be parsed gives 0. Login listeners are removed both when the flow ends and on dispose.
 */
using System;
using System.Collections.Generic;
using Altetia.Command;
using DRAVAVAN.Common.Promo;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.UI;
using DRAVAVAN.Lotto.Util;
using UnityEngine;

namespace DRAVAVAN.Lotto.Command
{
	/// <summary>
	/// Carries out a launch activity of a promo reply on the main menu: a deeplink opens the part of
	/// the app it names, a lotto card or lotto path activity opens that path game. Completes once the
	/// activity has been started; a login deeplink completes when its login flow ends.
	/// </summary>
	public class HandleLaunchActivityCommand : AbstractCommand
	{
		private const string PARAM_DEEPLINK = "deeplink";
		private const string PARAM_PATH_GAME_SET_ITEM_ID = "pathGameSetItemId";
		private const string PARAM_PATH_GAME_SCHEDULE_ID = "pathGameScheduleId";

		private PromoLaunchActivityVO m_Activity;

		public HandleLaunchActivityCommand(PromoLaunchActivityVO _activity)
		{
			m_Activity = _activity;
		}

		protected override void DisposeSelf()
		{
			// Detaching here stops the static login events from calling back into a command
			// disposed before its login flow ended.
			RemoveLoginFlowListeners();
			m_Activity = null;
			base.DisposeSelf();
		}

		protected override void ExecuteActual()
		{
			Debug.Log("[Launch Activity] - " + m_Activity.Type);

			switch (m_Activity.Type)
			{
				case DeeplinkConstants.LAUNCH_ACTIVITY_TYPE_DEEPLINK:
					HandleDeeplink(GetStringParam(PARAM_DEEPLINK));
					break;

				case DeeplinkConstants.LAUNCH_ACTIVITY_TYPE_LOTTOCARD:
					// ShowLottoPath takes the set item id first and the schedule id second; each
					// path activity fills in only its own id and passes 0 for the other.
					AppContent.Instance.LottoPathManager.ShowLottoPath(GetIntParam(PARAM_PATH_GAME_SET_ITEM_ID), 0);
					CompleteCommand();
					break;

				case DeeplinkConstants.LAUNCH_ACTIVITY_TYPE_LOTTOPATH:
					AppContent.Instance.LottoPathManager.ShowLottoPath(0, GetIntParam(PARAM_PATH_GAME_SCHEDULE_ID));
					CompleteCommand();
					break;

				default:
					CompleteCommand();
					break;
			}
		}

		private void HandleDeeplink(string _deeplink)
		{
			switch (_deeplink)
			{
				case DeeplinkConstants.DEEPLINK_LOGIN:
					// Only a guest or Facebook-only user has an account to sign in to.
					if (AppContent.Instance.UserData.UserType == ServerConstants.USER_TYPE_GUEST || AppContent.Instance.UserData.UserType == ServerConstants.USER_TYPE_FB_ONLY)
					{
						// One handler serves success and failure, since the command completes
						// either way.
						LottoBlastUserLoginUtil.OnLoginFlowSuccess += HandleLoginFlowEnded;
						LottoBlastUserLoginUtil.OnLoginFlowFailure += HandleLoginFlowEnded;
						LottoBlastUserLoginUtil.AfterLoginViaDRAVAVAN();
						// Returning skips the CompleteCommand below, so completion waits for
						// HandleLoginFlowEnded.
						return;
					}
					// Other user types do nothing and fall through to complete at once.
					break;

				case DeeplinkConstants.DEEPLINK_BLAST_PRIZE_WHEEL:
					AppContent.Instance.ContentManager.Show(new PrizeWheelMinigameController(), false);
					break;

				case DeeplinkConstants.DEEPLINK_BLAST_FREE_CHIPS:
					StoreModalDataVO storeData = new StoreModalDataVO();
					storeData.TargetPage = StoreModalDataVO.StorePage.CHIPS;
					AppContent.Instance.ContentManager.Show(new StoreModalController(storeData), false);
					break;

				case DeeplinkConstants.DEEPLINK_LOTTO_PATH:
					AppContent.Instance.LottoPathManager.ShowLottoPath(0, 0);
					break;

				case DeeplinkConstants.DEEPLINK_CHECK_NUMBERS:
					AppContent.Instance.ContentManager.Show(new DidIWinPromptController(), false);
					break;

				case DeeplinkConstants.DEEPLINK_BLAST_MODE:
					AppContent.Instance.SwitchToTK2DMode(null);
					break;
			}

			// An unknown or null deeplink matches no case and so completes without showing
			// anything.
			CompleteCommand();
		}

		private void HandleLoginFlowEnded(object _sender, EventArgs _e)
		{
			RemoveLoginFlowListeners();
			CompleteCommand();
		}

		private void RemoveLoginFlowListeners()
		{
			LottoBlastUserLoginUtil.OnLoginFlowSuccess -= HandleLoginFlowEnded;
			LottoBlastUserLoginUtil.OnLoginFlowFailure -= HandleLoginFlowEnded;
		}

		private string GetStringParam(string _key)
		{
			Dictionary<string, object> parameters = m_Activity.Params;
			// The raw value goes through Convert.ToString, so a number stored in the dictionary
			// reads the same as its text.
			return parameters != null && parameters.ContainsKey(_key) ? Convert.ToString(parameters[_key]) : null;
		}

		private int GetIntParam(string _key)
		{
			int value;
			// For example, "12" gives 12, while null, "" or "abc" fail TryParse and give 0.
			return int.TryParse(GetStringParam(_key), out value) ? value : 0;
		}
	}
}
