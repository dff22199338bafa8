/*
 * Shows a segmentation modal for one redeemed segment and waits for it. When the modal's play-out
 * finishes, the handler detaches itself, marks the segment as seen and completes the command. The
 * segment is a reference the caller passed in, so the caller sees HasBeenSeen afterwards.
 */
using UnityEngine;
using System;
using Altetia.AssetManagement;
using Altetia.Command;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.UI;

namespace DRAVAVAN.Lotto.Command
{
	public class CheckSegmentationCommand : AbstractCommand
	{
		private RedeemedSegmentVO m_SegmentVO;
		
		private SegmentationModalController m_SegmentationModalController;
		
		public CheckSegmentationCommand (RedeemedSegmentVO vo) 
		{
			m_SegmentVO = vo;
		}
		
		protected override void ExecuteActual () 
		{
			m_SegmentationModalController = AppContent.Instance.ContentManager.Show(new SegmentationModalController(m_SegmentVO), false);
			m_SegmentationModalController.OnPlayOutComplete += HandleSegmentationModalPlayOutComplete;
		}

		private void HandleSegmentationModalPlayOutComplete (object sender, EventArgs e)
		{
			m_SegmentationModalController.OnPlayOutComplete -= HandleSegmentationModalPlayOutComplete;
			
			m_SegmentVO.HasBeenSeen = true;
			
			CompleteCommand();
		}
		
		protected override void DisposeSelf ()
		{	
			m_SegmentVO = null;
			
			m_SegmentationModalController = null;
			
			base.DisposeSelf ();
		}
	}
}
