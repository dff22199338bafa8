/*
 * Checks legacy tutorial completion, then completes at once if the tutorial flag MMTutorial01 is
 * passed. Otherwise it calls the supplied callback, and completing the command is left outside
 * this method.
 */
using System;
using UnityEngine;
using Altetia.Command;
using DRAVAVAN.Lotto.Util;

namespace DRAVAVAN.Lotto.Command
{
	public class CheckMainTutorialCommand : AbstractCommand
	{
		public Action m_OnMustHandleTutorial;
		
		public CheckMainTutorialCommand (Action _onMustHandleTutorial) : base ()
		{
			m_OnMustHandleTutorial = _onMustHandleTutorial;
		}
		
		protected override void ExecuteActual ()
		{
			//check if legacy tutorial is completed
			AppContent.Instance.TutorialManager.CheckLegacyTutorialCompletion ();
			
			if (AppContent.Instance.TutorialManager.IsFlagPassed ("MMTutorial01"))
			CompleteCommand ();
			else if (m_OnMustHandleTutorial != null)
			m_OnMustHandleTutorial ();
			
		}
		
		protected override void DisposeSelf()
		{
			base.DisposeSelf ();
		}
	}
}
