/*
 * Last Token Ball step. Pressing next saves flags for steps 01 to 03, hands control to the game
 * view through ActualHandleOnResultsComplete, and clears the step. DisposeSelf resets
 * IsTutorialPresent.
 */
using UnityEngine;


namespace DRAVAVAN.Lotto.UI
{
	public class TBTutorial03Controller : BaseTutorialController 
	{
		private LottoGameViewController m_GameView;
		
		public TBTutorial03Controller(object _data) : base("TBTutorial03_KProc.prefab")
		{
			m_GameView = (LottoGameViewController)_data;
			
			m_ShouldShowMessage = true;
			m_ShouldShowNextBtn = true;
			m_Message = "The more numbers you match per <#ffe92d>Token Ball</color>, the more you'll earn!";
		}
		
		protected override void OnNextBtnPressed ()
		{
			AppContent.Instance.TutorialManager.SaveFlag("TBTutorial01", true);
			AppContent.Instance.TutorialManager.SaveFlag("TBTutorial02", true);
			AppContent.Instance.TutorialManager.SaveFlag("TBTutorial03", true);
			
			// m_GameView is non-null only if every step passed a real game view; a null here would
			// throw before ClearSelf runs.
			m_GameView.ActualHandleOnResultsComplete();
			
			ClearSelf();
		}
		
		protected override void DisposeSelf()
		{
			// Clears the IsTutorialPresent flag that TBTutorial01Controller set.
			AppContent.Instance.IsTutorialPresent = false;
			
			m_GameView = null;
			
			base.DisposeSelf();
		}
	}
}
