using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// Inspector references for the daily chips prompt of the arcade mode: one ball per day of the
	/// streak.
	/// </summary>
	public class DailyRewardsPromptContent : BaseLottoTK2DContent
	{
		[Header("Transforms")]
		[SerializeField]
		public Transform ModalTransform;

		[Header("Elements")]
		[SerializeField]
		public DailyRewardBallElement[] DayBalls;

		[Header("TextMeshPros")]
		[SerializeField]
		public TMPro.TextMeshPro TitleLbl;

		[SerializeField]
		public TMPro.TextMeshPro TotalChipsLbl;

		[Header("Buttons")]
		[SerializeField]
		public BaseLottoBlastButton CollectBtn;

		[Header("Misc")]
		[SerializeField]
		public tk2dBaseSprite BlockerSprite;
	}
}
