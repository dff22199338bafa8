/*
 * Holds lottery winner records. Each WinnerDataVO maps named elements to fields through the
 * Serialization helper, and WinnersDataVO groups recent winners, jackpot winners and one featured
 * winner.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
	public class WinnerDataVO : KAbstractDataVO
	{
		public string name;
		public string location;
		public string prizeDescription;
		public int prizeValue;
		/// <summary>
		/// Raw text read from the "timeWon" element, and the only time value written back, so the
		/// parsed timeWon and the isNew flag never reach serialized output.
		/// </summary>
		public string strTimeWon;
		public DateTime timeWon;
		public bool isNew;

		public string imagePath;

		#region Serialization
		public override void SerializeProperties()
		{
			Serialization.SerializeElement<string>("name", name);
			Serialization.SerializeElement<string>("location", location);
			Serialization.SerializeElement<string>("prizeDescription", prizeDescription);
			Serialization.SerializeElement<int>("prizeValue", prizeValue);
			Serialization.SerializeElement<string>("timeWon", strTimeWon);

			Serialization.SerializeElement<string>("imagePath", imagePath);
		}

		public override void DeserializeProperties()
		{
			name = Serialization.DeserializeElement<string>("name");
			location = Serialization.DeserializeElement<string>("location");
			prizeDescription = Serialization.DeserializeElement<string>("prizeDescription");
			prizeValue = Serialization.DeserializeElement<int>("prizeValue");
			strTimeWon = Serialization.DeserializeElement<string>("timeWon");

			imagePath = Serialization.DeserializeElement<string>("imagePath");

			//Temp used for UserData, but we want them unseen by default
			isNew = false;
			
			// timeWon is parsed only when the text is present; otherwise it keeps its previous
			// value, and text that DateTime.Parse cannot read throws.
			if (strTimeWon != null)
				timeWon = DateTime.Parse(strTimeWon);
		}

		#endregion
	}

	public class WinnersDataVO : KAbstractDataVO
	{
		public List<WinnerDataVO> recentWinners;
		public List<WinnerDataVO> jackpotWinners;
		public WinnerDataVO featuredWinner;
	}
}
