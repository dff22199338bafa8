/*
 * Second Token Ball step: it shows a message with a next button and forwards the same
 * LottoGameViewController to TBTutorial03. Its DisposeSelf only drops the view reference before
 * calling the base.
 */
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	public class TBTutorial02Controller : BaseTutorialController 
	{
		private LottoGameViewController m_GameView;
		
		public TBTutorial02Controller(object _data) : base("TBTutorial02_KProc.prefab")
		{
			// A direct cast, so a non-null _data of any other type throws InvalidCastException.
			m_GameView = (LottoGameViewController)_data;
			
			m_ShouldShowMessage = true;
			m_ShouldShowNextBtn = true;
			m_Message = "Each time you match a <#ffe92d>Token Ball</color>, you'll earn <#ffe92d>DRAVAVAN Tokens</color> which can be redeemed for chances to win great prizes at our <#ffe92d>DRAVAVAN Token Exchange!</color>";
		}
		
		protected override void OnNextBtnPressed ()
		{
			AppContent.Instance.TutorialManager.ShowTutorial("TBTutorial03", "TBTutorial02", m_GameView);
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
