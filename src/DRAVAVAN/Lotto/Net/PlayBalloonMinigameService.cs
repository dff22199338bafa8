/*
 * Sends the player's balloon picks and, when the server accepts them, exposes the resulting
 * scratch prize.
 */
using System;
using System.Collections.Generic;
using DRAVAVAN.Lotto.Data;
using Altetia.Core;
using Altetia.Net;
using UnityEngine;

namespace DRAVAVAN.Lotto.Net
{
	public class PlayBalloonMinigameService : BaseLottoService
	{
		public ScratchPrizeVO ScratchPrize;
		private List<Int32> m_Choices;
		private BalloonGameRulesVO m_Rules;
		
		public PlayBalloonMinigameService(string _uuid, string _email, List<Int32> _choices, BalloonGameRulesVO _rules) : base(_uuid, _email)
		{
			URL = AppContent.Instance.Environment + "balloonGamePick";
			m_Choices = _choices;
			m_Rules = _rules;
			string str = string.Empty;
			for( int n = 0; n < _choices.Count; n++)
			{
				// Each choice is followed by a comma and the last comma is cut below, so picks {2,
				// 5} become "2,5".
				str += _choices[n] + ",";
			}
			//cuts off the last comma
			str = str.Substring(0, str.Length-1);
			AddParam("choices", str);
		}
		
		protected override bool ValidateResponseData( RESTResponseData _data )
		{
			PlayBalloonMinigameSRVO serverResponseVO = new PlayBalloonMinigameSRVO();
			if( DeserializeVO(serverResponseVO, _data, false, true) )
			{
				// The whole parsed response is logged as JSON before the validity check.
				Debug.Log( serverResponseVO.Serialization.SerializeToJSONString() );
				// A parse alone is not enough; ScratchPrize is set only for a valid response.
				if( IsValidResponse )
				{
					ScratchPrize = serverResponseVO.ScratchPrize;
					return true;
				}
			}
			
			return false;
		}
	}
}
