/*
 * Sets or clears a named tutorial flag on the server; only whether the reply parses matters.
 */
using System;
using DRAVAVAN.Lotto.Data;
using Altetia.Core;
using Altetia.Net;

namespace DRAVAVAN.Lotto.Net
{
	public class SetTutorialFlagService : BaseLottoService
	{
		public SetTutorialFlagService(String _uuid, String _email, String _value, Boolean _flag) : base(_uuid, _email)
		{
			URL = AppContent.Instance.Environment + "settutorialflag";
			AddParam("value", _value);
			AddParam("flag", _flag);
		}
		
		protected override bool ValidateResponseData( RESTResponseData _data )
		{
			// The base data type is enough, since no fields from the reply are kept.
			BaseServerDataVO serverResponseVO = new BaseServerDataVO();
			if( DeserializeVO(serverResponseVO, _data, false, true)  )
			{
				return true;
			}
			return false;
		}
	}
}
