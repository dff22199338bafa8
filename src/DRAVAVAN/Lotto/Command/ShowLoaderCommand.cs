/*
 * Shows the generic loader with a message and an optional progress function. The command completes
 * once the loader reports that it is shown, not when it is hidden.
 */
using System;
using Altetia.Command;

namespace DRAVAVAN.Lotto.Command
{
	public class ShowLoaderCommand : AbstractCommand
	{
		private string m_Message;
		private Func<float> m_ProgressUpdateFunction;
		
		public ShowLoaderCommand (string _message, Func<float> _progressUpdateFunction = null)
		{
			m_Message = _message;
			m_ProgressUpdateFunction = _progressUpdateFunction;
		}
		
		protected override void ExecuteActual ()
		{
			AppContent.Instance.GenericLoader.ShowLoader(m_Message, HandleOnLoaderShown, m_ProgressUpdateFunction);
		}

		private void HandleOnLoaderShown ()
		{
			CompleteCommand();
		}
		
		protected override void DisposeSelf ()
		{
			// Drops the reference to the progress delegate and anything it captures.
			m_ProgressUpdateFunction = null;
			
			base.DisposeSelf ();
		}
	}
}
