/*
 * Submits a player-chosen set of lotto numbers to create a ticket, optionally replacing an old
 * ticket, and hands back the first ticket the server returns. The ticket UI element passed in is
 * carried through unchanged, so the caller can match the result to it.
 */
using System;
using System.Collections.Generic;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.UI;
using Altetia.Core;
using Altetia.Net;
using UnityEngine;

namespace DRAVAVAN.Lotto.Net
{
	public class CustomNumberService : BaseLottoService
	{
		private LottoTicketVO ticket;
		private List<Int32> lottoTicketNumbers;
		private LottoTicketElement lottoTicketElement;
		
		public CustomNumberService(string _uuid, string _email, Int32[] numbers, String _oldTicketID, LottoTicketElement ticketElement = null) : base(_uuid, _email)
		{
			lottoTicketNumbers = new List<Int32>(numbers);
			URL = AppContent.Instance.Environment + "createlottoticketnumber";
			// The numbers are joined with commas, so {3, 14, 27} is sent as "3,14,27".
			AddParam("ticketNumbers", string.Join(",", lottoTicketNumbers.ConvertAll<string>(i => i.ToString()).ToArray()));
			AddParam("oldTicketID", _oldTicketID);
			lottoTicketElement = ticketElement;
		}
		
		public LottoTicketVO Ticket
		{
			get{ return ticket; }
		}
		
		public LottoTicketElement TicketElemet
		{
			get{ return lottoTicketElement; }
		}
		
		protected override bool ValidateResponseData( RESTResponseData _data )
		{
			GetLottoTicketNumbersSRVO serverResponseVO = new GetLottoTicketNumbersSRVO();
			
			// Needs both a successful parse and a valid response; only the first entry of Tickets
			// is kept.
			if( DeserializeVO(serverResponseVO, _data, false, true) && IsValidResponse)
			{
				ticket = serverResponseVO.Tickets[0];
				return true;
			}
			return false;
		}
		
		protected override void DisposeSelf()
		{
			// Ticket reads null after dispose.
			ticket = null;
			
			base.DisposeSelf();
		}
	}
}
