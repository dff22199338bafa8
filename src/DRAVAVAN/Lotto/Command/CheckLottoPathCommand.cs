/*
 * Asks LottoPathManager to check the lotto path and completes on the first availability-change
 * event, whatever the new state turns out to be.
 */
using UnityEngine;
using System;
using Altetia.Command;
using DRAVAVAN.Lotto.UI;
using Altetia.AssetManagement;
using Altetia.Core;

namespace DRAVAVAN.Lotto.Command
{
	public class CheckLottoPathCommand : AbstractCommand
	{
		public CheckLottoPathCommand() 
		{
			
		}
		
		protected override void DisposeSelf()
		{
			base.DisposeSelf();
		}
		
		protected override void ExecuteActual()
		{
			// Subscribing before the call means an event raised during CheckLottoPath still
			// completes the command.
			AppContent.Instance.LottoPathManager.OnAvailabilityChange += HandleLottoPathManagerOnAvailabilityChange;
			AppContent.Instance.LottoPathManager.CheckLottoPath();
		}
		
		private void HandleLottoPathManagerOnAvailabilityChange(object sender, EventArgs e)
		{
			AppContent.Instance.LottoPathManager.OnAvailabilityChange -= HandleLottoPathManagerOnAvailabilityChange;
			
			CompleteCommand();
		}
	}
}
