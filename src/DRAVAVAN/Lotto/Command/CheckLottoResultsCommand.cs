/*
 * Fetches lotto results for the current user in sequence. The non-power-prize service runs first,
 * and only its success starts the power-prize service. Each result is copied into its public field
 * before moving on, and the command completes after the second call succeeds. A failure at either
 * step shows a fatal out-of-sync error and completes at once. In that case the power field, and
 * after a first-step failure both fields, keep whatever value they held before.
 */
using System;
using Altetia.Command;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Net;
using DRAVAVAN.Lotto.UI;

namespace DRAVAVAN.Lotto.Command
{
	public class CheckLottoResultsCommand : AbstractCommand
	{
		public LottoPathCardsDataVO PowerPrizeCardsDataVO;
		public LottoPathCardsDataVO NonPowerPrizeCardsDataVO;
		
		private DateTime m_PowerPrizeDate;
		private DateTime m_NonPowerPrizeDate;
		
		/// <summary>
		/// The non-power-prize date comes first in the arguments and the power-prize date second,
		/// which is the reverse of the field order.
		/// </summary>
		public CheckLottoResultsCommand (DateTime _nonPowerPrizeDate, DateTime _powerPrizeDate) 
		{
			m_NonPowerPrizeDate = _nonPowerPrizeDate;
			m_PowerPrizeDate = _powerPrizeDate;
		}
		
		protected override void DisposeSelf ()
		{
			base.DisposeSelf ();
		}
		
		protected override void ExecuteActual ()
		{
			CheckNonPowerPrizeLottoResultsService nonPowerPrizeCheck = new CheckNonPowerPrizeLottoResultsService(AppContent.Instance.UserData.UUID, m_NonPowerPrizeDate);
			nonPowerPrizeCheck.Call(HandleNonPowerPrizeSuccess, HandleNonPowerPrizeFailure);
		}

		private void HandleNonPowerPrizeSuccess (object sender, Altetia.Net.RESTServiceEventArgs e)
		{
			CheckNonPowerPrizeLottoResultsService nonPowerPrize = e.CastService<CheckNonPowerPrizeLottoResultsService>();
			NonPowerPrizeCardsDataVO = nonPowerPrize.NonPowerPrizeCardsDataVO;

			CheckPowerPrizeLottoResultsService powerPrizeCheck = new CheckPowerPrizeLottoResultsService(AppContent.Instance.UserData.UUID, m_PowerPrizeDate);
			powerPrizeCheck.Call(HandlePowerPrizeSuccess, HandlePowerPrizeFailure);

		}
		
		private void HandlePowerPrizeSuccess (object sender, Altetia.Net.RESTServiceEventArgs e)
		{
			CheckPowerPrizeLottoResultsService powerPrize = e.CastService<CheckPowerPrizeLottoResultsService>();
			PowerPrizeCardsDataVO = powerPrize.PowerPrizeCardsDataVO;

			CompleteCommand();
		}

		/// <summary>
		/// Completes without starting the power-prize call, so PowerPrizeCardsDataVO is never set
		/// on this path.
		/// </summary>
		private void HandleNonPowerPrizeFailure (object sender, Altetia.Net.RESTServiceEventArgs e)
		{
			AppContent.Instance.ShowFatalError(GenericErrorDataVO.Create().AddHeader("Error").AddMessage("Out of sync with server"), e.Service.DebugLog, e.Service.CalledURL, "HandleNonPowerPrizeFailure");
			CompleteCommand();
		}
		
		private void HandlePowerPrizeFailure (object sender, Altetia.Net.RESTServiceEventArgs e)
		{
			AppContent.Instance.ShowFatalError(GenericErrorDataVO.Create().AddHeader("Error").AddMessage("Out of sync with server"), e.Service.DebugLog, e.Service.CalledURL, "HandlePowerPrizeFailure");
			CompleteCommand();
		}
	}
}
