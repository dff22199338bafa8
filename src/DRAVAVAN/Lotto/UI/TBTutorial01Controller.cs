/*
 * Opens the Token Ball sequence, which runs TB01, TB02 and TB03 in order. The
 * LottoGameViewController from _data is passed along each step. This step sets IsTutorialPresent
 * after its prefab loads, and TBTutorial03Controller's DisposeSelf clears it.
 */
using UnityEngine;


namespace DRAVAVAN.Lotto.UI
{
	public class TBTutorial01Controller : BaseTutorialController 
	{
		private LottoGameViewController m_GameView;
		
		public TBTutorial01Controller(object _data) : base("TBTutorial01_KProc.prefab")
		{
			m_GameView = (LottoGameViewController)_data;
		}
		
		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();
			
			AppContent.Instance.IsTutorialPresent = true;
			
			m_ShouldShowMessage = true;
			m_ShouldShowNextBtn = true;
			m_Message = "You got a <#ffe92d>Token Ball!</color>";
		}
		
		protected override void OnNextBtnPressed ()
		{
			// Passes the game view on, because TBTutorial02 casts its _data back to
			// LottoGameViewController.
			AppContent.Instance.TutorialManager.ShowTutorial("TBTutorial02", "TBTutorial01", m_GameView);
		}
		
		protected override void PlayOut()
		{
			base.PlayOut();
		}
		
		protected override void DisposeSelf()
		{
			m_GameView = null;
			
			base.DisposeSelf();
		}
	}
}
