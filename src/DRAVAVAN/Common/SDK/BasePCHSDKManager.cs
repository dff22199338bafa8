/*
 * Holds the two flags the SDK managers share: an enabled flag set at construction and an
 * availability flag that starts true and any caller may change. CanUse requires both.
 */
using UnityEngine;

using Altetia.Core;

namespace DRAVAVAN.Common.SDK
{
	public class BasePCHSDKManager : KAbstractDisposable
	{
		private bool m_IsEnabled;
		
		private bool m_IsAvailable;

		public BasePCHSDKManager (bool _isEnabled)
		{
			m_IsEnabled = _isEnabled;
			m_IsAvailable = true;
		}

		public bool IsEnabled
		{
			get
			{
				return m_IsEnabled;
			}
			private set
			{
				m_IsEnabled = value;
			}
		}

		public bool IsAvailable
		{
			get
			{
				return m_IsAvailable;
			}
			set
			{
				m_IsAvailable = value;
			}
		}

		protected override void DisposeSelf ()
		{
			base.DisposeSelf ();
		}

		protected bool CanUse()
		{
			return m_IsAvailable && m_IsEnabled;
		}
		
	}
}
