/*
 * Describes a prize as a cash or token type with a whole-number amount and formats both for
 * display; any other type makes either formatter throw NotSupportedException.
 */
using System;
using Altetia.Core;
using Altetia.Data;
using UnityEngine;

namespace DRAVAVAN.Lotto.Game
{
	public class PrizeDataVO : KAbstractDataVO
	{
		public PrizeType Type;
		public int Value;

		public string GetTypeString()
		{
			switch (Type)
			{
				case PrizeType.Cash:
					return "Dollars";
				case PrizeType.Tokens:
					return "Tokens";
				default:
					throw new NotSupportedException();
			}
		}

		public string GetValueString()
		{
			// "N0" adds group separators and no decimals, so 1234567 becomes "1,234,567" under
			// en-US formatting, and "$1,234,567" for cash.
			string sz_val = Value.ToString("N0");
			
			switch (Type)
			{
				case PrizeType.Tokens:
					return sz_val;
				case PrizeType.Cash:
					return string.Format("${0}", sz_val);
				default:
					throw new NotSupportedException();
			}
		}
	}
}
