/*
 * Base for the lotto card tutorial steps, each wrapping the shared tutorial controller. Executing
 * a step hooks the tutorial blocker's click, and the hook is removed on the first click or on
 * disposal. Subclasses call base.ExecuteActual and base.HandleBlockerOnClick to keep this
 * subscription balanced, and use the blocker and flag helpers below.
 */
namespace DRAVAVAN.Lotto.Game.LottoCards
{
	public class BaseTutorialCommand : Altetia.Command.AbstractCommand
	{
		protected ViewLottoCardsTutorialController m_TutorialController;

		public BaseTutorialCommand(ViewLottoCardsTutorialController _tutController)
		{
			m_TutorialController = _tutController;
		}

		protected override void ExecuteActual()
		{
			m_TutorialController.ViewContent.TutorialBlocker.OnClick += HandleBlockerOnClick;
		}

		protected override void DisposeSelf()
		{
			m_TutorialController.ViewContent.TutorialBlocker.OnClick -= HandleBlockerOnClick;

			base.DisposeSelf();
		}

		protected void EnableBlocker()
		{
			m_TutorialController.EnableBlocker();
		}

		protected void DisableBlocker()
		{
			m_TutorialController.DisableBlocker();
		}

		protected bool IsFlagPassed(string _flag)
		{
			// In debug mode every flag reports as not passed, so tutorial steps are never skipped.
			return !m_TutorialController.IsDebug && AppContent.Instance.TutorialManager.IsFlagPassed(_flag);
		}

		protected void SaveFlag(string _key, bool _status)
		{
			AppContent.Instance.TutorialManager.SaveFlag(_key, _status);
		}

		protected virtual void HandleBlockerOnClick(object sender, Altetia.UGUI.Controls.UGUIInteractionEventArgs e)
		{
			m_TutorialController.ViewContent.TutorialBlocker.OnClick -= HandleBlockerOnClick;
		}
	}
}
