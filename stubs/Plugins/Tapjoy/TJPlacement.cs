// Stand-in for the Tapjoy SDK's TJPlacement: content is filled (unless LOTTO_AD_NO_FILL=1) and is watched to the end as soon as it is shown.
using AdNetworks;
using UnityEngine;

namespace TapjoyUnity
{
	/// <summary>
	/// A named ad placement. RequestContent fills it at once; ShowContent raises OnContentShow
	/// and then OnContentDismiss, the content having played to its end.
	/// </summary>
	public class TJPlacement
	{
		public delegate void OnRequestSuccessHandler(TJPlacement placement);
		public delegate void OnRequestFailureHandler(TJPlacement placement, string error);
		public delegate void OnContentReadyHandler(TJPlacement placement);
		public delegate void OnContentShowHandler(TJPlacement placement);
		public delegate void OnContentDismissHandler(TJPlacement placement);
		public delegate void OnVideoErrorHandler(TJPlacement placement, string errorMessage);

		public static event OnRequestSuccessHandler OnRequestSuccess;
		public static event OnRequestFailureHandler OnRequestFailure;
		public static event OnContentReadyHandler OnContentReady;
		public static event OnContentShowHandler OnContentShow;
		public static event OnContentDismissHandler OnContentDismiss;
		public static event OnVideoErrorHandler OnVideoError;

		private readonly string m_Name;
		private bool m_HasContent;

		private TJPlacement(string _name)
		{
			m_Name = _name;
		}

		public static TJPlacement CreatePlacement(string _name)
		{
			return new TJPlacement(_name);
		}

		public string GetName()
		{
			return m_Name;
		}

		public bool IsContentAvailable()
		{
			return m_HasContent;
		}

		public bool IsContentReady()
		{
			return m_HasContent;
		}

		public void RequestContent()
		{
			Debug.Log("[Tapjoy] RequestContent " + m_Name);
			if (AdRewardCallback.IsNoFill)
			{
				m_HasContent = false;
				if (OnRequestFailure != null)
				{
					OnRequestFailure(this, "No fill");
				}
				return;
			}
			m_HasContent = true;
			if (OnRequestSuccess != null)
			{
				OnRequestSuccess(this);
			}
			if (OnContentReady != null)
			{
				OnContentReady(this);
			}
		}

		public void ShowContent()
		{
			if (!m_HasContent)
			{
				if (OnVideoError != null)
				{
					OnVideoError(this, "No content to show for " + m_Name);
				}
				return;
			}
			m_HasContent = false;
			Debug.Log("[Tapjoy] ShowContent " + m_Name + ": shown and watched to the end");
			if (OnContentShow != null)
			{
				OnContentShow(this);
			}
			AdRewardCallback.Send("tapjoy", Tapjoy.UserID, m_Name);
			if (OnContentDismiss != null)
			{
				OnContentDismiss(this);
			}
		}
	}
}
