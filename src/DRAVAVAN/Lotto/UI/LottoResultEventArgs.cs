/*
 * Immutable result of one lotto round, passed to listeners: payouts, XP, bonus-ball count,
 * free-spin letters, collection win details and curtain prize. All values are set once by the
 * constructor and exposed through properties with private setters.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto.UI
{
	public class LottoResultEventArgs : EventArgs
	{
		#region Properties
		public bool ShouldTriggerMinigame{ get; private set; }
		public bool ShouldTriggerCollectionWin{ get; private set; }
		public int FinalPayout{ get; private set; }
		public int FinalTokenPayout{ get; private set; }
		public int XPGained{ get; private set; }
		public List<bool> FreeSpinLettersEarned{ get; private set; }
		public int BonusBallCount{ get; private set; }
		public Transform CollectionSpawnTransform{ get; private set; }
		public Transform CollectionTileTransform{ get; private set; }
		public int CollectionNumber{ get; private set; }
		public CurtainPrizeVO CurtainPrize{ get; private set; }
		public bool IsBigHit{ get; private set; }
		#endregion

		#region Constructor
		/// <summary>
		/// Parameter order differs from property order: the token payout is the last argument,
		/// after isBigHit, so positional callers must pass it there.
		/// </summary>
		public LottoResultEventArgs(bool _shouldTriggerMinigame, bool _shouldTriggerCollectionWin, int _finalPayout, int _xpGained, int _bonusBallCount, List<bool> _freeSpinLettersEarned, 
			Transform _collectionSpawnTransform, Transform _collectionTileTransform, int _collectionNumber, CurtainPrizeVO _curtainPrize, bool _isBigHit, int _finalTokenPayout)
		{
			ShouldTriggerMinigame = _shouldTriggerMinigame;
			ShouldTriggerCollectionWin = _shouldTriggerCollectionWin;
			FinalPayout = _finalPayout;
			FinalTokenPayout = _finalTokenPayout;
			XPGained = _xpGained;
			BonusBallCount = _bonusBallCount;
			// The list is stored by reference, so later changes made by the caller show through
			// this property.
			FreeSpinLettersEarned = _freeSpinLettersEarned;
			CollectionSpawnTransform = _collectionSpawnTransform;
			CollectionTileTransform = _collectionTileTransform;
			CollectionNumber = _collectionNumber;
			CurtainPrize = _curtainPrize;
			IsBigHit = _isBigHit;
		}
		#endregion
	}
}
